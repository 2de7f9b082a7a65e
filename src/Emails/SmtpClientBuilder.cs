/*
 * Creates a new SmtpClient on each call, from either a per-email override or the accessor's
 * settings. It applies the host, port and SSL flag, and sets credentials when they are given.
 */
using Zalrivel.Utils.Emails.Interfaces;
using System;
using System.Net;
using System.Net.Mail;

namespace Zalrivel.Utils.Emails;

public class SmtpClientBuilder : ISmtpClientBuilder
{
    private readonly ISmtpSettingsAccessor _smtpSettingsAccessor;

    public SmtpClientBuilder(ISmtpSettingsAccessor smtpSettingsAccessor)
    {
        _smtpSettingsAccessor = smtpSettingsAccessor ?? throw new ArgumentNullException(nameof(smtpSettingsAccessor));
    }

    /// <summary>
    /// Gets a new SmtpClient based on the settings in this object.
    /// </summary>
    public SmtpClient GetClient(SmtpSettings smtpSettingsOverride = null)
    {
        // An override replaces the accessor's settings as a whole, and its fields are not merged
        // with them.
        var settings = smtpSettingsOverride ?? _smtpSettingsAccessor.Settings;
        if (settings == null) throw new ArgumentNullException(nameof(settings));

        var client = new SmtpClient(settings.Host, settings.Port);

        client.EnableSsl = settings.EnableSSL;

        // Credentials are set only when both the user name and the password are non-blank;
        // otherwise the client keeps its default credentials.
        if (!string.IsNullOrWhiteSpace(settings.UserName) &&
            !string.IsNullOrWhiteSpace(settings.Password))
        {
            client.Credentials = new NetworkCredential(settings.UserName, settings.Password);
        }

        return client;
    }
}
