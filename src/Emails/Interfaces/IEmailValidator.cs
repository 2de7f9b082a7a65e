namespace Zalrivel.Utils.Emails.Interfaces;

/// <summary>
/// Only checks the '@' count and that it has text on each side; it does not validate the domain.
/// </summary>
public interface IEmailValidator
{
    /// <summary>
    /// Uses a regex method via .NET to validate an email string.
    /// </summary>
    /// <param name="email">The email string to be validated.</param>
    /// <returns>True if valid, false if not.</returns>
    bool GetIsValid(string email);
}
