/*
 * Tests the two MFA providers resolved from the container. The e-mail provider mails a six-digit
 * code and later checks a submitted code against what it stored on the MfaUser. The authenticator
 * app provider checks a time-based one-time password. HostMfa plays the host's
 * IMfaApplicationInterface registered with mfaEnabled; without it, the library's default interface
 * is used.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using OtpNet;
using Xunit;
using Zalrivel.Utils.Mfa;
using Zalrivel.Utils.Mfa.Interfaces;

namespace Zalrivel.Utils.Tests;

public class MfaTests
{
    /// <summary>
    /// Finds a provider by Id; Single fails the test if that id is registered none or several
    /// times.
    /// </summary>
    private static IMfaProvider Provider(ServiceProvider services, string id) =>
        services.GetServices<IMfaProvider>().Single(x => x.Id == id);

    [Fact]
    public async Task EmailProviderMailsACodeThatValidatesUntilItExpires()
    {
        using var smtp = new LocalSmtp();
        using var services = smtp.BuildServices(x => x.AddSingleton<IMfaApplicationInterface>(new HostMfa()), mfaEnabled: true);
        var provider = Provider(services, EmailMfaProvider.ProviderId);
        // The display name here and the organization name in HostMfa hold characters that must be
        // HTML-encoded in the body, as the Contains checks below assert.
        var user = new MfaUser { Email = "ann@example.com", DisplayName = "Ann <Admin>" };

        await provider.OnPreSecurityCodeFormAsync(user, "10.0.0.7");

        var message = LocalSmtp.Parse(smtp.Received().Single());
        Assert.Equal(("ann@example.com", "Your Acme & Sons Authentication Code"), (message.To.Mailboxes.Single().Address, message.Subject));
        Assert.Contains("Dear Ann &lt;Admin&gt;,", message.HtmlBody);
        Assert.Contains("your Acme &amp; Sons account", message.HtmlBody);
        Assert.Contains("expire in 5 minutes", message.HtmlBody);
        Assert.Contains("<p>10.0.0.7</p>", message.HtmlBody);
        // The code is taken from the delivered mail, so validation is tested with exactly what the
        // user receives.
        var code = Regex.Match(message.HtmlBody, "<strong>([0-9]{6})</strong>").Groups[1].Value;
        Assert.True(provider.IsEnabled());
        Assert.True(provider.IsConfigured(user));
        Assert.False(provider.IsConfigured(new MfaUser()));
        Assert.True(await provider.ValidateSecurityCodeAsync(user, code));
        // Picks a six-digit value that is certain to differ from the mailed code.
        Assert.False(await provider.ValidateSecurityCodeAsync(user, code == "000000" ? "111111" : "000000"));
        // Shifting the saved time back by HostMfa's five-minute expiry puts the code just past
        // expiry, so the same code must now fail.
        user.SecurityCodeSavedUtc = user.SecurityCodeSavedUtc.Value.AddMinutes(-5);
        Assert.False(await provider.ValidateSecurityCodeAsync(user, code));
    }

    [Fact]
    public async Task EmailProviderUsesTheApplicationsOwnSubjectAndBody()
    {
        using var smtp = new LocalSmtp();
        // Non-null custom subject and body from the host replace the built-in subject and body
        // entirely.
        var host = new HostMfa { Subject = "Sign-in code", Body = "<b>Custom</b>" };
        using var services = smtp.BuildServices(x => x.AddSingleton<IMfaApplicationInterface>(host), mfaEnabled: true);

        await Provider(services, EmailMfaProvider.ProviderId).OnPreSecurityCodeFormAsync(new MfaUser { Email = "ann@example.com" });

        var message = LocalSmtp.Parse(smtp.Received().Single());
        Assert.Equal(("Sign-in code", "<b>Custom</b>"), (message.Subject, message.HtmlBody));
    }

    [Fact]
    public async Task DefaultApplicationInterfaceEnablesNoProviderAndKeepsTheCodeOnTheUser()
    {
        using var smtp = new LocalSmtp();
        using var services = smtp.BuildServices();
        var user = new MfaUser { Email = "bob@example.com", DisplayName = "Bob" };
        var provider = Provider(services, EmailMfaProvider.ProviderId);

        await provider.OnPreSecurityCodeFormAsync(user);

        // The default interface enables no provider, yet the e-mail provider still sends and
        // validates when called directly.
        Assert.All(services.GetServices<IMfaProvider>(), x => Assert.False(x.IsEnabled()));
        var message = LocalSmtp.Parse(smtp.Received().Single());
        Assert.Equal("Your Application Authentication Code", message.Subject);
        // The generated code is kept on the user in SecurityCode, and that is what the mailed body
        // shows and validation accepts.
        Assert.Contains($"<strong>{user.SecurityCode}</strong>", message.HtmlBody);
        Assert.True(await provider.ValidateSecurityCodeAsync(user, user.SecurityCode));
        // A null user or a blank code throws ArgumentNullException instead of returning false.
        await Assert.ThrowsAsync<ArgumentNullException>(() => provider.ValidateSecurityCodeAsync(null, "123456"));
        await Assert.ThrowsAsync<ArgumentNullException>(() => provider.ValidateSecurityCodeAsync(user, " "));
    }

    [Fact]
    public async Task AuthenticatorAppProviderChecksTheCurrentTimeBasedCode()
    {
        using var services = new LocalSmtp().BuildServices();
        var provider = Provider(services, AuthenticatorAppMfaProvider.ProviderId);
        var user = new MfaUser { AuthenticatorAppCode = "user-secret-0042" };
        // The expected code is computed with Otp.NET from the UTF-8 bytes of AuthenticatorAppCode,
        // so the provider must derive its key the same way, and a code from another secret must
        // fail.
        var current = new Totp(Encoding.UTF8.GetBytes(user.AuthenticatorAppCode)).ComputeTotp();

        Assert.True(await provider.ValidateSecurityCodeAsync(user, current));
        Assert.False(await provider.ValidateSecurityCodeAsync(user, new Totp(Encoding.UTF8.GetBytes("other")).ComputeTotp()));
        Assert.True(provider.IsConfigured(user));
        Assert.False(provider.IsConfigured(new MfaUser()));
        Assert.Throws<ArgumentNullException>(() => provider.IsConfigured(null));
        await Assert.ThrowsAsync<ArgumentNullException>(() => provider.ValidateSecurityCodeAsync(null, current));
        await Assert.ThrowsAsync<ArgumentNullException>(() => provider.ValidateSecurityCodeAsync(user, ""));
    }

    /// <summary>The host's own MFA settings, as registered with mfaEnabled.</summary>
    internal class HostMfa : MfaApplicationInterface
    {
        public string Subject { get; init; }

        public string Body { get; init; }

        /// <summary>
        /// Enabling both provider ids is what the registration test's count of two enabled
        /// providers depends on.
        /// </summary>
        public override System.Collections.Generic.IList<string> GetEnabledMfaProviderIds() =>
            new[] { EmailMfaProvider.ProviderId, AuthenticatorAppMfaProvider.ProviderId };

        public override string GetCustomEmailSubject(MfaUser user, string requestIp) => Subject;

        public override string GetCustomEmailBody(MfaUser user, string requestIp) => Body;

        public override string GetOrganizationName() => "Acme & Sons";

        /// <summary>
        /// Five minutes, which both the expiry assertion and the "expire in 5 minutes" text depend
        /// on.
        /// </summary>
        public override int GetTokenExpirationInMinutes() => 5;
    }
}
