using System.Collections.Generic;
using System;
using System.Threading.Tasks;

namespace Zalrivel.Utils.Emails.Interfaces;

/// <summary>
/// The exception argument is required; a null exception throws ArgumentNullException before
/// anything is sent.
/// </summary>
public interface IErrorEmail
{
    /// <summary>
    /// Sends a basic error email. This email is meant to be used when an exception occurs.
    /// </summary>
    /// <param name="subject">The subject of the email.</param>
    /// <param name="emailTo">The people who should receive the message.</param>
    /// <param name="ex">An exception that will be output to the body of the message as a string.</param>
    void SendErrorEmail(string subject, IList<string> emailTo, Exception ex);

    /// <summary>
    /// Sends a basic error email asynchronously.
    /// </summary>
    /// <param name="subject">The subject of the email.</param>
    /// <param name="emailTo">The people who should receive the message.</param>
    /// <param name="ex">An exception that will be output to the body of the message as a string.</param>
    Task SendErrorEmailAsync(string subject, IList<string> emailTo, Exception ex);
}
