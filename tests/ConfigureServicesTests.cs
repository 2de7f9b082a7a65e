/*
 * Checks the service registrations made by AddZalrivelUtils. Every interface with a concrete class
 * in the library's assembly must resolve from a scope, and a few registrations must give specific
 * types. The mfaEnabled flag changes who supplies IMfaApplicationInterface. Each test builds its
 * own WebApplication through BuildApp, so registrations never carry over between tests.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zalrivel.Utils.Data.Interfaces;
using Zalrivel.Utils.Files.Interfaces;
using Zalrivel.Utils.Mfa;
using Zalrivel.Utils.Mfa.Interfaces;
using Zalrivel.Utils.Objects;
using Zalrivel.Utils.Objects.Interfaces;
using Zalrivel.Utils.SMS.Interfaces;

namespace Zalrivel.Utils.Tests;

public class ConfigureServicesTests
{
    /// <summary>
    /// The configure callback runs after AddZalrivelUtils, so a registration a test adds through it
    /// comes last, and with the default container the last registration is the one a single-service
    /// resolve returns.
    /// </summary>
    private static WebApplication BuildApp(bool mfaEnabled = false, Action<IServiceCollection> configure = null)
    {
        var builder = WebApplication.CreateBuilder();
        builder.Services.AddHttpContextAccessor();
        builder.Services.AddZalrivelUtils(mfaEnabled);
        configure?.Invoke(builder.Services);
        return builder.Build();
    }

    [Fact]
    public void EveryImplementedInterfaceResolves()
    {
        using var app = BuildApp();
        using var scope = app.Services.CreateScope();
        var types = typeof(ConfigureServices).Assembly.GetTypes();
        // An embedded resource is made by its caller from an assembly and a resource name, and the
        // SMS text sender comes from ITextSenderFactory.
        var madeElsewhere = new[] { typeof(IEmbeddedResource), typeof(SMS.Interfaces.ITextSender) };
        // An interface counts only when some non-abstract class in the same assembly implements
        // it, so interfaces the library never implements itself are not asked for.
        var interfaces = types.Where(x => x.IsInterface && !madeElsewhere.Contains(x) &&
            types.Any(t => t.IsClass && !t.IsAbstract && x.IsAssignableFrom(t))).ToList();

        // Guards against the filter matching nothing, which would let the loop below pass without
        // checking anything.
        Assert.NotEmpty(interfaces);
        foreach (var interfaceType in interfaces)
        {
            var instance = scope.ServiceProvider.GetService(interfaceType);
            Assert.True(instance != null, interfaceType.FullName + " did not resolve");
            Assert.IsAssignableFrom(interfaceType, instance);
        }

        // Under the builder's default configuration, Lazy<IGuidUtils> must be the library's
        // LazyLoader wrapping GuidUtils, and the SMS factory must give the e-mail gateway sender.
        var lazy = scope.ServiceProvider.GetRequiredService<Lazy<IGuidUtils>>();
        Assert.IsType<LazyLoader<IGuidUtils>>(lazy);
        Assert.IsType<GuidUtils>(lazy.Value);
        Assert.IsType<Data.ScriptSplitter>(scope.ServiceProvider.GetRequiredService<IScriptSplitter>());
        Assert.IsType<SMS.EmailTextSender>(scope.ServiceProvider.GetRequiredService<ITextSenderFactory>().CreateTextSender());
    }

    [Fact]
    public void MfaEnabledLeavesTheApplicationInterfaceToTheHost()
    {
        // Without the flag, the library's own MfaApplicationInterface is registered, and the root
        // provider returns the same instance on each resolve.
        using (var app = BuildApp())
        {
            var first = app.Services.GetRequiredService<IMfaApplicationInterface>();
            Assert.IsType<MfaApplicationInterface>(first);
            Assert.Same(first, app.Services.GetRequiredService<IMfaApplicationInterface>());
        }

        using (var app = BuildApp(true))
        {
            // With the flag, nothing is registered for the interface, so a host that enables MFA
            // must add its own.
            Assert.Null(app.Services.GetService<IMfaApplicationInterface>());
        }

        var hostOwn = new MfaTests.HostMfa();
        using (var app = BuildApp(true, services => services.AddSingleton<IMfaApplicationInterface>(hostOwn)))
        {
            // HostMfa lists both provider ids, so both registered providers must report enabled;
            // this ties IsEnabled to the host's list.
            var providers = app.Services.GetServices<IMfaProvider>().ToList();
            Assert.Equal(2, providers.Count);
            Assert.All(providers, x => Assert.True(x.IsEnabled()));
        }
    }
}
