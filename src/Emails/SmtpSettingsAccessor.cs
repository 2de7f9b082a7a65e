using Zalrivel.Utils.Emails.Interfaces;

namespace Zalrivel.Utils.Emails;

/// <summary>
/// Returns a new, empty SmtpSettings instance on each access, so Host and the default sender are
/// null.
/// </summary>
public class SmtpSettingsAccessor : ISmtpSettingsAccessor
{
    /// <summary>
    /// Gets SMTP settings.  These settings must be present in some way (app settings, DB, etc.) in all inherited classes, or exceptions are guaranteed to be thrown when an email gets sent.
    /// </summary>
    public SmtpSettings Settings => new SmtpSettings();
}
