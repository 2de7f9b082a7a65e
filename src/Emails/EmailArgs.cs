using System.Collections.Generic;
using System.IO;
using System.Net.Mail;

namespace Zalrivel.Utils.Emails;

/// <summary>
/// Defaults: HTML body and exceptions suppressed, which turns on the retry loop in EmailBase.
/// </summary>
public class EmailArgs
{
    public EmailArgs()
    {
        ToAddresses = new List<string>();
        CC = new List<string>();
        BCC = new List<string>();
        IsHtml = true;
        SuppressExceptions = true;
        // Attachments created here are handed to the MailMessage as they are, not copied.
        Attachments = new List<Attachment>();
    }

    #region Public Properties

    public IList<string> ToAddresses { get; set; }
    public IList<string> CC { get; set; }
    public IList<string> BCC { get; set; }
    public string FromAddress { get; set; }

    public string FromName { get; set; }

    public string Subject { get; set; }

    public string ReplyTo { get; set; }

    public bool IsHtml { get; set; }

    public bool SuppressExceptions { get; set; }

    /// <summary>
    /// Applies a SmtpSettings override for an email, based off a non-native configuration.
    /// </summary>
    public SmtpSettings SmtpSettingsOverride { get; set; }

    public IList<Attachment> Attachments { get; set; }

    #endregion Public Properties

    /// <summary>
    /// Provides a mechanism for attaching documents.
    /// </summary>
    /// <param name="fileName">The name you want the document to be named with its extension.</param>
    /// <param name="bytes">An array of bytes, usually derived from a physical file or a byte array.</param>
    public void AddAttachment(string fileName, byte[] bytes)
    {
        // The stream stays open for the Attachment to read when the message is sent.
        var stream = new MemoryStream(bytes);
        var attachment = new Attachment(stream, fileName);

        Attachments.Add(attachment);
    }
}
