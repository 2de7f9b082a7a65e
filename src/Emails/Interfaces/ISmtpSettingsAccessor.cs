namespace Zalrivel.Utils.Emails.Interfaces;

/// <summary>
/// A means to access email SMTP settings, such as AppSettings.
/// </summary>
public interface ISmtpSettingsAccessor
{
    /// <summary>
    ///  Gets SMTP settings.  These settings must be present in some way (app settings, DB, etc.) in all inherited classes, or exceptions are guaranteed to be thrown when an email gets sent.
    /// </summary>
    SmtpSettings Settings { get; }
}
