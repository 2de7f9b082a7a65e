/*
 * Sends real messages through the library's e-mail services to the local SMTP server from
 * LocalSmtp and parses what arrives with MimeKit. It covers string, file-template,
 * embedded-template and error e-mails, the address validator and the carrier-gateway text sender.
 * Each test gets its own server and container, so received counts start at zero. Failures are
 * provoked by pointing SMTP settings at port 1 on the loopback address, where nothing is expected
 * to listen.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Testing;
using MimeKit;
using Xunit;
using Zalrivel.Utils.Emails;
using Zalrivel.Utils.Emails.Interfaces;
using Zalrivel.Utils.Files;
using Zalrivel.Utils.Files.Interfaces;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Tests;

public class EmailTests
{
    public record Person(string Name);

    [Fact]
    public void StringEmailArrivesWithItsRecipientsSenderAndAttachment()
    {
        using var smtp = new LocalSmtp();
        using var services = smtp.BuildServices();
        // One ToAddresses entry holds several addresses split by ';' and ','. The piece that is
        // not an address must be dropped without failing the send, leaving ann and bob in that
        // order.
        var args = new StringEmailArgs
        {
            Subject = "Greetings",
            Body = "<p>Hi there</p>",
            ToAddresses = { "ann@example.com; not an address, bob@example.com" },
            CC = { "cid@example.com" },
            BCC = { "dee@example.com" },
            ReplyTo = "help@example.com",
            FromName = "The Team"
        };
        args.AddAttachment("notes.txt", Encoding.UTF8.GetBytes("attached text"));

        services.GetRequiredService<IStringEmail>().SendStringEmail(args);

        var received = smtp.Received().Single();
        // Bcc recipients appear only in the SMTP envelope, so they are read from the server's
        // record, while the parsed headers must carry no Bcc at all.
        Assert.Equal("dee@example.com", received.BccAddresses.Single().Address);
        var message = LocalSmtp.Parse(received);
        Assert.Equal(new[] { "ann@example.com", "bob@example.com" }, message.To.Mailboxes.Select(x => x.Address));
        Assert.Equal("cid@example.com", message.Cc.Mailboxes.Single().Address);
        Assert.Empty(message.Bcc);
        Assert.Equal("help@example.com", message.ReplyTo.Mailboxes.Single().Address);
        var from = message.From.Mailboxes.Single();
        // No FromAddress is given, so the sender address falls back to DefaultSenderEmailAddress
        // from the settings, while FromName is still applied.
        Assert.Equal((LocalSmtp.DefaultSender, "The Team"), (from.Address, from.Name));
        Assert.Equal("Greetings", message.Subject);
        Assert.Equal("<p>Hi there</p>", message.HtmlBody);
        var attachment = (MimePart)message.Attachments.Single();
        Assert.Equal("notes.txt", attachment.FileName);
        using var content = new MemoryStream();
        attachment.Content.DecodeTo(content);
        Assert.Equal("attached text", Encoding.UTF8.GetString(content.ToArray()));
    }

    [Fact]
    public async Task StringEmailAsyncUsesTheOverrideSettingsAndTheGivenSender()
    {
        using var smtp = new LocalSmtp();
        // The host's own settings point at a port where nothing listens.
        using var services = smtp.BuildServices(settings: new SmtpSettings { Host = "127.0.0.1", Port = 1 });
        var args = new StringEmailArgs
        {
            Subject = "Plain",
            Body = "Just text",
            IsHtml = false,
            ToAddresses = { "ann@example.com" },
            FromAddress = "sales@example.com",
            SuppressExceptions = false,
            SmtpSettingsOverride = smtp.Settings
        };

        await services.GetRequiredService<IStringEmail>().SendStringEmailAsync(args);

        var message = LocalSmtp.Parse(smtp.Received().Single());
        Assert.Equal("sales@example.com", message.From.Mailboxes.Single().Address);
        Assert.Equal("Just text", message.TextBody);
    }

    [Fact]
    public async Task SendFailuresAreRetriedAndLoggedWhenSuppressedAndThrownOtherwise()
    {
        using var smtp = new LocalSmtp();
        // Port 1 makes every attempt fail; with SuppressExceptions left at its default, both sends
        // return normally and only log.
        using var services = smtp.BuildServices(settings: new SmtpSettings { Host = "127.0.0.1", Port = 1, DefaultSenderEmailAddress = LocalSmtp.DefaultSender });
        var email = services.GetRequiredService<IStringEmail>();
        var args = new StringEmailArgs { Body = "Lost", ToAddresses = { "ann@example.com" } };

        email.SendStringEmail(args);
        await email.SendStringEmailAsync(args);

        var errors = services.GetFakeLogCollector().GetSnapshot().Where(x => x.Level == LogLevel.Error);
        // Eight error entries across the two suppressed sends is the count this test pins, so
        // changing how often a failed send is retried or logged changes this number.
        Assert.Equal(8, errors.Count());
        args.SuppressExceptions = false;
        // Turning suppression off on the same args makes both the sync and async paths surface the
        // SmtpException.
        Assert.Throws<SmtpException>(() => email.SendStringEmail(args));
        await Assert.ThrowsAsync<SmtpException>(() => email.SendStringEmailAsync(args));
    }

    [Fact]
    public void BlankBodyIsRefusedBeforeSending()
    {
        using var smtp = new LocalSmtp();
        using var services = smtp.BuildServices();

        // A whitespace-only body gives ArgumentException, and the zero count on the server shows
        // the check happens before any delivery.
        Assert.Throws<ArgumentException>(() => services.GetRequiredService<IStringEmail>().SendStringEmail(
            new StringEmailArgs { Body = " ", ToAddresses = { "ann@example.com" } }));
        Assert.Equal(0, smtp.Server.ReceivedEmailCount);
    }

    [Fact]
    public async Task TemplateEmailRendersTheFileWithTheModel()
    {
        using var smtp = new LocalSmtp();
        using var services = smtp.BuildServices();
        var email = services.GetRequiredService<ITemplateEmail>();
        // The template is read from this file at send time; the finally block deletes it even when
        // a send throws.
        var path = Path.GetTempFileName();
        File.WriteAllText(path, "<p>Hello, @Model.Name</p>");
        try
        {
            email.SendTemplateEmail(new TemplateEmailArgs { TemplatePath = path, ToAddresses = { "ann@example.com" } }, new Person("Ann"));
            // The ampersand checks that model values are HTML-encoded, so the body must contain
            // &amp;.
            await email.SendTemplateEmailAsync(new TemplateEmailArgs { TemplatePath = path, ToAddresses = { "bob@example.com" } }, new Person("Bob & Co"));
        }
        finally
        {
            File.Delete(path);
        }

        // The bodies are sorted so the comparison does not depend on arrival order.
        var bodies = smtp.Received(2).Select(x => LocalSmtp.Parse(x).HtmlBody).Order();
        Assert.Equal(new[] { "<p>Hello, Ann</p>", "<p>Hello, Bob &amp; Co</p>" }, bodies);
        // Once the file is deleted, the same path gives ArgumentException instead of sending
        // anything.
        Assert.Throws<ArgumentException>(() => email.SendTemplateEmail(
            new TemplateEmailArgs { TemplatePath = path, ToAddresses = { "ann@example.com" } }, new Person("Ann")));
    }

    [Fact]
    public async Task EmbeddedTemplateEmailRendersAndReusesTheCompiledTemplateForItsKey()
    {
        using var smtp = new LocalSmtp();
        using var services = smtp.BuildServices();
        var email = services.GetRequiredService<IEmbeddedTemplateEmail>();
        var welcome = new EmbeddedResource(typeof(EmailTests).Assembly, "Zalrivel.Utils.Tests.Templates.Welcome.cshtml");
        // A fresh key per run keeps the compiled template cached under it apart from any other
        // test's.
        var key = Guid.NewGuid();

        email.SendTemplateEmail(new EmbeddedTemplateEmailArgs { Template = welcome, ToAddresses = { "ann@example.com" } }, new Person("Ann"), key);
        Assert.Equal("Hello, Ann", LocalSmtp.Parse(smtp.Received().Single()).HtmlBody.Trim());
        // Clearing the server lets the next Received() wait for the second message alone.
        smtp.Server.ClearReceivedEmail();
        // OtherTemplate would render "Goodbye", but the same key is passed, so the expected
        // "Hello, Bob" shows that the template compiled for that key is reused and the new text is
        // ignored.
        await email.SendTemplateEmailAsync(new EmbeddedTemplateEmailArgs { Template = new OtherTemplate(), ToAddresses = { "bob@example.com" } }, new Person("Bob"), key);

        Assert.Equal("Hello, Bob", LocalSmtp.Parse(smtp.Received().Single()).HtmlBody.Trim());
    }

    [Fact]
    public async Task ErrorEmailSendsTheExceptionFromTheDefaultSender()
    {
        using var smtp = new LocalSmtp();
        using var services = smtp.BuildServices();
        var email = services.GetRequiredService<IErrorEmail>();

        // No sender is given, so both error e-mails must come from the default sender, with the
        // given subject.
        email.SendErrorEmail("Failure", new[] { "ops@example.com" }, new InvalidOperationException("Disk full"));
        await email.SendErrorEmailAsync("Failure", new[] { "ops@example.com" }, new TimeoutException("Too slow"));

        var messages = smtp.Received(2).Select(LocalSmtp.Parse).ToList();
        Assert.All(messages, x => Assert.Equal((LocalSmtp.DefaultSender, "Failure"), (x.From.Mailboxes.Single().Address, x.Subject)));
        // The body is plain text only, starting with the exception's type name followed by its
        // message.
        Assert.All(messages, x => Assert.Null(x.HtmlBody));
        Assert.Contains(messages, x => x.TextBody.StartsWith("System.InvalidOperationException: Disk full"));
        Assert.Contains(messages, x => x.TextBody.StartsWith("System.TimeoutException: Too slow"));
    }

    [Fact]
    public void EmailValidatorNeedsOneAtWithTextOnBothSides()
    {
        // An address needs exactly one '@' with text on both sides; blank input, a missing local
        // part and a second '@' all fail.
        var validator = new EmailValidator();

        Assert.True(validator.GetIsValid("ann@example.com"));
        Assert.False(validator.GetIsValid(" "));
        Assert.False(validator.GetIsValid("@example.com"));
        Assert.False(validator.GetIsValid("ann@b@example.com"));
    }

    [Fact]
    public void WebEmailTextSenderMailsTheCarrierGateway()
    {
        using var smtp = new LocalSmtp();
        using var services = smtp.BuildServices(settings: new SmtpSettings());

        // The phone is trimmed and joined to the carrier domain to form the recipient, and the
        // settings passed in the call are used, not the accessor's empty SmtpSettings.
        services.GetRequiredService<IEmailTextSender>().SendText(" 4155550123 ", "txt.example.com", "Your table is ready",
            "host@example.com", "Host", smtp.Settings);

        var message = LocalSmtp.Parse(smtp.Received().Single());
        Assert.Equal("4155550123@txt.example.com", message.To.Mailboxes.Single().Address);
        Assert.Equal(("host@example.com", "Host"), (message.From.Mailboxes.Single().Address, message.From.Mailboxes.Single().Name));
        Assert.Equal("Your table is ready", message.TextBody);
    }

    /// <summary>
    /// Template source whose text differs from Welcome.cshtml, used to show that the template
    /// cached for a key wins.
    /// </summary>
    private class OtherTemplate : IEmbeddedResource
    {
        public string GetString() => "Goodbye, @Model.Name";
    }
}
