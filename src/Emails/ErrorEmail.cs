/*
 * Sends plain-text emails whose body is an exception's ToString() text. Both public methods reject
 * null arguments, put the subject and recipients into an EmailArgs with IsHtml turned off, and
 * pass the exception to the base Send or SendAsync as the model. The overridden body methods build
 * the text from that model directly, without Razor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zalrivel.Utils.Emails.Interfaces;
using Zalrivel.Utils.RazorEngine.Interfaces;
using Microsoft.Extensions.Logging;

namespace Zalrivel.Utils.Emails;

public class ErrorEmail : EmailBase, IErrorEmail
{
    /// <summary>
    /// Fallback body that GetBody returns when it is given a null model.
    /// </summary>
    private const string DefaultText = "An error has ocurred. I bet you'd like to know what that error is.  Well, I would too, but the exception was null.";

    public ErrorEmail(ISmtpClientBuilder builder, ISmtpSettingsAccessor settings,
        IRazorLightEngineFactory razorLightEngineFactory, ILogger<EmailBase> logger) : base(builder, settings, razorLightEngineFactory,
        logger)
    {
    }

    public void SendErrorEmail(string subject, IList<string> emailTo, Exception ex)
    {
        if (subject == null) throw new ArgumentNullException(nameof(subject));

        if (emailTo == null) throw new ArgumentNullException(nameof(emailTo));

        if (ex == null) throw new ArgumentNullException(nameof(ex));

        var args = new EmailArgs
        {
            Subject = subject,
            ToAddresses = emailTo,
            IsHtml = false
        };

        // The EmailArgs constructor leaves SuppressExceptions on, so send failures are logged and
        // retried rather than thrown, but an empty emailTo list still throws from the base message
        // builder.
        Send(args, ex);
    }

    /// <summary>
    /// Sends a basic error email asynchronously.
    /// </summary>
    /// <param name="subject">The subject of the email.</param>
    /// <param name="emailTo">The people who should receive the message.</param>
    /// <param name="ex">An exception that will be output to the body of the message as a string.</param>
    public async Task SendErrorEmailAsync(string subject, IList<string> emailTo, Exception ex)
    {
        if (subject == null) throw new ArgumentNullException(nameof(subject));

        if (emailTo == null) throw new ArgumentNullException(nameof(emailTo));

        if (ex == null) throw new ArgumentNullException(nameof(ex));

        var args = new EmailArgs
        {
            Subject = subject,
            ToAddresses = emailTo,
            IsHtml = false
        };

        await SendAsync(args, ex);
    }

    #region Routine methods

    protected override string GetBody(object model = null)
    {
        // A model that is not an Exception throws InvalidCastException here, while a null model
        // passes the cast and yields DefaultText.
        var ex = (Exception)model;
        return ex != null ? ex.ToString() : DefaultText;
    }

    protected override Task<string> GetBodyAsync(object model = null)
    {
        return Task.FromResult(GetBody(model));
    }

    #endregion Routine methods
}
