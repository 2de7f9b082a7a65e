/*
 * Tests the text senders that ITextSenderFactory creates. Without an SMS provider in configuration
 * it gives the e-mail gateway sender; when configuration names PlivoTextSender by class path with
 * JSON settings, it gives that sender. SentTexts records the OnSmsSent callbacks, so tests can
 * check what the host is told. Each Plivo test uses a fresh GUID as AuthId and filters
 * MessageInterface.SentMessages by it, because that list is static and shared. The last test
 * builds the same factory under Ninject instead of Microsoft's container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Ninject;
using Ninject.Extensions.Factory;
using Plivo.Resource.Message;
using Xunit;
using Zalrivel.Utils.Objects;
using Zalrivel.Utils.Objects.Interfaces;
using Zalrivel.Utils.Settings;
using Zalrivel.Utils.Settings.Interfaces;
using Zalrivel.Utils.SMS;
using Zalrivel.Utils.SMS.Interfaces;
using Zalrivel.Utils.Strings;
using Zalrivel.Utils.Strings.Interfaces;

namespace Zalrivel.Utils.Tests;

public class SmsTests
{
    /// <summary>
    /// Assembly-qualified type name: the type name, then the assembly name after the comma.
    /// </summary>
    private const string PlivoClassPath = "Zalrivel.Utils.SMS.PlivoTextSender,Zalrivel.Utils";

    private static IConfiguration SmsConfiguration(string authId) => new ConfigurationBuilder()
        .AddInMemoryCollection(new Dictionary<string, string>
        {
            ["Zalrivel:SMSProvider:ClassPath"] = PlivoClassPath,
            ["Zalrivel:SMSProvider:ConfigJson"] = "{\"AuthId\":\"" + authId + "\",\"AuthToken\":\"token\",\"SourcePhone\":\"+14435550100\"}"
        }).Build();

    private static ServiceProvider BuildServices(LocalSmtp smtp, SentTexts sent, IConfiguration configuration = null) =>
        smtp.BuildServices(services =>
        {
            // An empty configuration leaves the SMS provider unset, which is what makes the
            // factory give the e-mail sender.
            services.AddSingleton(configuration ?? new ConfigurationBuilder().Build());
            services.AddSingleton<ISmsApplicationInterface>(sent);
        });

    [Fact]
    public async Task EmailTextSenderMailsTheGatewayAndRaisesSent()
    {
        using var smtp = new LocalSmtp();
        var sent = new SentTexts();
        using var services = BuildServices(smtp, sent);
        var sender = services.GetRequiredService<ITextSenderFactory>().CreateTextSender();
        sender.FromAddress = "texts@example.com";

        sender.SendText("(415) 555-0123", "txt.example.com", "Table ready", "table");
        await sender.SendTextAsync("415-555-0124", " txt.example.com ", "Still ready", "again");

        var messages = smtp.Received(2).Select(LocalSmtp.Parse).ToList();
        Assert.Equal(new[] { "4155550123@txt.example.com", "4155550124@txt.example.com" },
            messages.Select(x => x.To.Mailboxes.Single().Address).Order());
        // FromAddress set on the sender takes the place of the default sender from the settings.
        Assert.All(messages, x => Assert.Equal("texts@example.com", x.From.Mailboxes.Single().Address));
        Assert.Contains(messages, x => x.TextBody == "Table ready");
        Assert.Equal(new[] { "(415) 555-0123|txt.example.com|Table ready|table", "415-555-0124| txt.example.com |Still ready|again" },
            sent.Texts.Select(x => $"{x.Phone}|{x.CarrierDomain}|{x.Message}|{x.Tag}"));
        // A blank phone or carrier domain throws ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => sender.SendText(" ", "txt.example.com", "Hi"));
        await Assert.ThrowsAsync<ArgumentNullException>(() => sender.SendTextAsync("4155550123", "", "Hi"));
    }

    [Fact]
    public async Task PlivoTextSenderSendsFromTheConfiguredNumberWithTheCountryCode()
    {
        using var smtp = new LocalSmtp();
        var sent = new SentTexts();
        var authId = Guid.NewGuid().ToString();
        using var services = BuildServices(smtp, sent, SmsConfiguration(authId));
        var sender = services.GetRequiredService<ITextSenderFactory>().CreateTextSender();

        Assert.IsType<PlivoTextSender>(sender);
        // The source is SourcePhone from the JSON; ten digits gain a leading 1 (4435550101 becomes
        // 14435550101), while twelve digits are kept once '+' and spaces are removed.
        sender.SendText("(443) 555-0101", null, "Ten digits", "a");
        await sender.SendTextAsync("+44 20 7946 0958", null, "Twelve digits", "b");

        var kept = MessageInterface.SentMessages.Where(x => x.AuthId == authId).ToList();
        Assert.Equal(new[] { "+14435550100|14435550101|Ten digits", "+14435550100|442079460958|Twelve digits" },
            kept.Select(x => $"{x.Source}|{x.Destinations.Single()}|{x.Text}"));
        Assert.Equal(new[] { "(443) 555-0101", "+44 20 7946 0958" }, sent.Texts.Select(x => x.Phone));
        // A blank message or phone throws before anything reaches the client, as the unchanged
        // count of two confirms.
        Assert.Throws<ArgumentNullException>(() => sender.SendText("4435550101", null, " "));
        await Assert.ThrowsAsync<ArgumentNullException>(() => sender.SendTextAsync("", null, "Hi"));
        Assert.Equal(2, MessageInterface.SentMessages.Count(x => x.AuthId == authId));
    }

    [Fact]
    public void NinjectFactoryCreatesTheSenderTheSettingsName()
    {
        var authId = Guid.NewGuid().ToString();
        using var kernel = new StandardKernel();
        kernel.Bind<IUtilsAppSettings>().ToConstant(new UtilsAppSettings(SmsConfiguration(authId)));
        kernel.Bind<IJsonProvider>().To<JsonProvider>();
        kernel.Bind<IPlivoApiFactory>().To<PlivoApiFactory>();
        kernel.Bind<ISmsApplicationInterface>().To<DefaultSmsApplicationInterface>();
        kernel.Bind<IPhoneUtils>().To<PhoneUtils>();
        // Ninject.Extensions.Factory generates the factory implementation, and
        // TextSenderInstanceProvider decides what CreateTextSender builds.
        kernel.Bind<ITextSenderFactory>().ToFactory(() => new TextSenderInstanceProvider());

        var sender = kernel.Get<ITextSenderFactory>().CreateTextSender();
        sender.SendText("4435550102", null, "From Ninject");

        Assert.IsType<PlivoTextSender>(sender);
        // Single both finds the message and asserts that only one was sent for this AuthId.
        Assert.Equal("14435550102", MessageInterface.SentMessages.Single(x => x.AuthId == authId).Destinations.Single());
    }

    /// <summary>The host's own SMS callbacks, keeping what was reported sent.</summary>
    private class SentTexts : ISmsApplicationInterface
    {
        /// <summary>
        /// Both the sync and async callbacks append here, in call order.
        /// </summary>
        public List<OnSmsSentArgs> Texts { get; } = new List<OnSmsSentArgs>();

        public void OnSmsSent(OnSmsSentArgs args) => Texts.Add(args);

        public Task OnSmsSentAsync(OnSmsSentArgs args)
        {
            Texts.Add(args);
            return Task.CompletedTask;
        }
    }
}
