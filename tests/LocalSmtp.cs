using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using MimeKit;
using netDumbster.smtp;
using Zalrivel.Utils.Emails;
using Zalrivel.Utils.Emails.Interfaces;

namespace Zalrivel.Utils.Tests;

/// <summary>
/// An SMTP server on a loopback port that is free at run time, and a container set up the way a
/// host does: AddZalrivelUtils, then the host's own ISmtpSettingsAccessor pointing at the server.
/// </summary>
public sealed class LocalSmtp : IDisposable
{
    public const string DefaultSender = "noreply@example.com";

    public SimpleSmtpServer Server { get; } =
        Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build();

    public SmtpSettings Settings => new SmtpSettings
    {
        Host = "127.0.0.1",
        Port = Server.Configuration.Port,
        DefaultSenderEmailAddress = DefaultSender
    };

    public ServiceProvider BuildServices(Action<IServiceCollection> configure = null, SmtpSettings settings = null, bool mfaEnabled = false)
    {
        var services = new ServiceCollection();
        services.AddFakeLogging();
        services.AddZalrivelUtils(mfaEnabled);
        services.AddSingleton<ISmtpSettingsAccessor>(new HostSmtpSettingsAccessor(settings ?? Settings));
        configure?.Invoke(services);
        return services.BuildServiceProvider();
    }

    /// <summary>Waits for the server to hold the given number of e-mails, and returns them.</summary>
    public SmtpMessage[] Received(int count = 1)
    {
        for (var i = 0; i < 100 && Server.ReceivedEmailCount < count; i++)
        {
            Thread.Sleep(50);
        }
        return Server.ReceivedEmail.ToArray();
    }

    /// <summary>The message as a mail reader sees it: body decoded, attachments apart.</summary>
    public static MimeMessage Parse(SmtpMessage message) =>
        MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(message.Data)));

    public void Dispose() => Server.Dispose();

    private class HostSmtpSettingsAccessor(SmtpSettings settings) : ISmtpSettingsAccessor
    {
        public SmtpSettings Settings => settings;
    }
}
