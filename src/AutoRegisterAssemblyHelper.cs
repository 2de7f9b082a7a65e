/*
 * Registers each non-abstract class of an assembly as a transient service for every interface of
 * that assembly it implements, skipping types with no namespace and excluded types on both sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace Zalrivel.Utils;

public static class AutoRegisterAssemblyHelper
{
	public static void AutoRegisterAssembly(this IServiceCollection services, Assembly assembly, IList<Type> excludeTypes = null)
	{
		excludeTypes = excludeTypes ?? new List<Type>();
		List<Type> assemblyTypes = assembly.GetTypes().Where(x => x.Namespace != null &&
				excludeTypes.All(excluded => x.FullName != excluded.FullName)).ToList();
		List<Type> interfaceTypes = assemblyTypes.Where(x => x.IsInterface).ToList();
		foreach (Type interfaceType in interfaceTypes)
		{
			List<Type> matchingTypes = assemblyTypes.Where(x => x.IsClass &&
				interfaceType.IsAssignableFrom(x) &&
				!x.IsAbstract).ToList();
			foreach (Type matchingType in matchingTypes)
			{
				// A class that implements several interfaces is registered once under each of
				// them.
				services.AddTransient(interfaceType, matchingType);
			}
		}
	}
}
