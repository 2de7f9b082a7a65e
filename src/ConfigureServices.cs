/*
 * Wires this library into a service collection. Its own interface-implementing classes are
 * auto-registered, except the listed types, which are added by hand below or left out.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Zalrivel.Utils;
using Zalrivel.Utils.Files;
using Zalrivel.Utils.Mfa;
using Zalrivel.Utils.Mfa.Interfaces;
using Zalrivel.Utils.Objects;
using Zalrivel.Utils.SMS;
using Microsoft.Extensions.DependencyInjection;

namespace Zalrivel.Utils;

public static class ConfigureServices
{
	/// <summary>
	/// A new list is built on every read.
	/// </summary>
	private static IList<Type> Excluding => new List<Type>()
	{
		typeof(EmbeddedResource),
		typeof(EmailTextSender),
		typeof(PlivoTextSender),
		typeof(MfaApplicationInterface),
		typeof(Web.PathHelperWrapper)
	};

	public static void AddZalrivelUtils(this IServiceCollection services, bool mfaEnabled = false)
	{
		services.AutoRegisterAssembly(Assembly.GetExecutingAssembly(), Excluding);

		services.AddTransient(x => AppDomain.CurrentDomain);
		services.AddTransient<EmailTextSender>();
		services.AddTransient<PlivoTextSender>();
		// Open generic mapping: a request for Lazy<T> is served by LazyLoader<T>.
		services.AddTransient(typeof(Lazy<>), typeof(LazyLoader<>));

		if (!mfaEnabled)
		{
			// MfaApplicationInterface is excluded from the scan, so this is its only registration.
			services.AddSingleton<IMfaApplicationInterface, MfaApplicationInterface>();
		}
	}
}
