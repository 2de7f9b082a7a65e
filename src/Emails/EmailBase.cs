using Zalrivel.Utils.Emails.Interfaces;
using Zalrivel.Utils.RazorEngine.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;
using RazorLight;
using System.Collections.Generic;

namespace Zalrivel.Utils.Emails;

public abstract class EmailBase
{
    /// <summary>
    /// Derived classes use the factory directly to render templates under their own cache keys.
    /// </summary>
    protected readonly IRazorLightEngineFactory _razorLightEngineFactory;
    private readonly ILogger<EmailBase> _logger;
    private readonly ISmtpSettingsAccessor _settings;
    private readonly ISmtpClientBuilder _builder;

    protected EmailBase(ISmtpClientBuilder builder, ISmtpSettingsAccessor settings,
        IRazorLightEngineFactory razorLightEngineFactory, ILogger<EmailBase> logger)
    {
        _builder = builder ?? throw new ArgumentNullException(nameof(builder));
        _settings = settings ?? throw new ArgumentNullException(nameof(settings));
        // The factory and logger are not null-checked; a null logger fails only when a send error
        // is logged.
        _razorLightEngineFactory = razorLightEngineFactory;
        _logger = logger;
    }

    /// <summary>
    /// Sends an email.  If it throws an exception, it will retry 3 times by default.
    /// </summary>
    protected virtual void Send(EmailArgs args, object model = null)
    {
        // The message is built before any send, so build errors such as missing recipients are
        // thrown even when SuppressExceptions is set.
        var message = BuildMessage(args, model);
        using var client = _builder.GetClient(args.SmtpSettingsOverride);

        int attempts = 0;

        if (args.SuppressExceptions)
        {
            // The condition allows up to four sends in total: the first try plus three retries. If
            // all fail, the method returns with nothing thrown.
            while (attempts <= 3)
            {
                try
                {
                    client.Send(message);
                    break;
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, ex.Message);
                    attempts++;
                }
            }
        }
        else
        {
            client.Send(message);
        }
    }

    /// <summary>
    /// Sends an email asynchronously.  If it throws an exception, it will retry 3 times by default.
    ///
    /// If EmailArgs.SuppressExceptions is enabled, this method will swallow exceptions.
    /// </summary>
    /// <param name="args">Email arguments.</param>
    /// <param name="model">Data that will be used to bind over a template, using razor.</param>
    protected virtual async Task SendAsync(EmailArgs args, object model = null)
    {
        // The async path renders the body through GetBodyAsync instead of the synchronous GetBody.
        var message = await BuildMessageAsync(args, model);
        using var client = _builder.GetClient(args.SmtpSettingsOverride);

        int attempts = 0;

        if (args.SuppressExceptions)
        {
            while (attempts <= 3)
            {
                try
                {
                    await client.SendMailAsync(message);
                    break;
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, ex.Message);
                    attempts++;
                }
            }
        }
        else
        {
            await client.SendMailAsync(message);
        }
    }

    /// <summary>
    /// Gets template content.  This is used for building a string using razor.
    /// </summary>
    /// <returns>The content this class uses for building a string to apply to an email.</returns>
    protected virtual string GetTemplateContent()
    {
        // The empty default means a class that overrides neither GetTemplateContent nor GetBody
        // renders an empty body.
        return "";
    }

    /// <summary>
    /// Gets template content.  This is used for building a string using razor.
    /// </summary>
    /// <returns>The content this class uses for building a string to apply to an email.</returns>
    protected virtual Task<string> GetTemplateContentAsync()
    {
        return Task.FromResult(GetTemplateContent());
    }

    /// <summary>
    /// Compiles and renders the email body.
    /// </summary>
    /// <param name="model">The object that will be used to bind over the template.</param>
    /// <returns>A string result of a template.</returns>
    protected virtual string GetBody(object model = null)
    {
        var template = GetTemplateContent();

        // A new GUID key on each call means Razor compiles the template again every time.
        var task = _razorLightEngineFactory
            .GetEngine()
            .CompileRenderStringAsync(Guid.NewGuid().ToString(), template, model);

        // Blocks the calling thread until rendering completes.
        task.Wait();

        return task.Result;
    }

    /// <summary>
    /// Compiles and renders the email body.
    /// </summary>
    /// <param name="model">The object that will be used to bind over the template.</param>
    /// <returns>A string result of a template.</returns>
    protected virtual async Task<string> GetBodyAsync(object model = null)
    {
        var template = await GetTemplateContentAsync();

        var result = await _razorLightEngineFactory
            .GetEngine()
            .CompileRenderStringAsync(Guid.NewGuid().ToString(), template, model);

        return result;
    }

    #region Routine methods

    private async Task<MailMessage> BuildMessageAsync(EmailArgs args, object model = null)
    {
        // setBody is false so the synchronous render is skipped; the body is then filled in
        // asynchronously.
        var message = BuildMessage(args, model, false);
        message.Body = await GetBodyAsync(model);
        return message;
    }

    private MailMessage BuildMessage(EmailArgs args, object model = null, bool setBody = true)
    {
        if (args == null)
            throw new ArgumentNullException(nameof(args));

        if (args.ToAddresses == null || args.ToAddresses.Count == 0)
            throw new InvalidOperationException("To Addresses missing");

        if (string.IsNullOrWhiteSpace(args.FromAddress))
            args.FromAddress = _settings.Settings.DefaultSenderEmailAddress;

        var message = new MailMessage
        {
            Subject = args.Subject,
            IsBodyHtml = args.IsHtml,
            BodyEncoding = Encoding.UTF8,
            SubjectEncoding = Encoding.UTF8,
            Body = setBody ? GetBody(model) : "",
        };

        if (args.Attachments != null)
        {
            foreach (var a in args.Attachments)
            {
                message.Attachments.Add(a);
            }
        }

        // an email only HAS to have from, subject, and to.  body and cc are optional.

        if (!string.IsNullOrWhiteSpace(args.FromName))
        {
            message.From = new MailAddress(args.FromAddress, args.FromName.Trim());
        }
        else
        {
            message.From = new MailAddress(args.FromAddress);
        }

        SetEmails(message.To, args.ToAddresses);

        // Every To entry may fail to parse and be dropped, which leaves the list empty; that is
        // thrown like missing recipients.
        if (message.To.Count <= 0) throw new InvalidOperationException("To Addresses missing"); // this must be set or the email is invalid.

        SetEmails(message.CC, args.CC);
        SetEmails(message.Bcc, args.BCC);

        if (!string.IsNullOrWhiteSpace(args.ReplyTo))
        {
            // ReplyTo goes through the same splitter, so it can hold several addresses separated
            // by ',' or ';'.
            SetEmails(message.ReplyToList, new List<string> { args.ReplyTo });
        }

        return message;
    }

    private void SetEmails(MailAddressCollection collection, IList<string> source)
    {
        if (source == null) return;

        foreach (var row in source)
        {
            foreach (var email in row.Split(';', ',')) // assume commas and semi-colons
            {
                if (!string.IsNullOrWhiteSpace(email))
                {
                    var trimmedEmail = email.Trim();
                    try
                    {
                        collection.Add(new MailAddress(trimmedEmail));
                    }
                    catch
                    {
                        // swallow
                    }
                }
            }
        }
    }

    #endregion Routine methods
}
