using System.Text.RegularExpressions;
using Zalrivel.Utils.Emails.Interfaces;

namespace Zalrivel.Utils.Emails;

public class EmailValidator : IEmailValidator
{
    private const string EmailRegex = "^[^@]+@[^@]+$";

    /// <summary>
    /// Processes the email address in the following manner:
    /// - Must not be null or empty / whitespace
    /// - Must contain 1 @ symbol and at least one character before and after it.
    /// </summary>
    /// <param name="email">An email string to be tested.</param>
    /// <returns>True if valid, false if not.</returns>
    public bool GetIsValid(string email)
    {
        if (string.IsNullOrWhiteSpace(email)) return false;

        var regex = new Regex(EmailRegex);

        return regex.IsMatch(email);
    }
}
