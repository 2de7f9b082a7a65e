using System.Net.Mail;

namespace Zalrivel.Utils.Emails.Interfaces;

/// <summary>
/// Builds an SmtpClient given an ISmtpSettingsAccessor.
/// </summary>
public interface ISmtpClientBuilder
{
    /// <summary>
    /// Gets a new SmtpClient based on the settings in this object.
    /// </summary>
    /// <param name="smtpSettingsOverride">Optional SmtpSettingsOverride parameter to pass to the client.</param>
    SmtpClient GetClient(SmtpSettings smtpSettingsOverride = null);
}
