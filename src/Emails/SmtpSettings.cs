/*
 * Holds the host, port, SSL flag and optional credentials read by SmtpClientBuilder, plus the
 * sender address EmailBase uses when none is given.
 */
namespace Zalrivel.Utils.Emails;

/// <summary>
/// Provides configuration for an SmtpClient.
/// </summary>
public class SmtpSettings
{
    #region Public Properties

    public bool EnableSSL { get; set; }

    public string Host { get; set; }


    public int Port { get; set; }

    public string UserName { get; set; }

    public string Password { get; set; }

    public string DefaultSenderEmailAddress { get; set; }

    #endregion Public Properties
}
