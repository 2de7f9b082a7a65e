using Microsoft.Extensions.DependencyInjection;
using System;

namespace Zalrivel.Utils.Objects
{
    /// <summary>Serves a requested Lazy&lt;T&gt;: the value is resolved from the service provider on first use.</summary>
    public class LazyLoader<T> : Lazy<T>
    {
        /// <summary>Creates a lazy value that the service provider resolves when it is first read.</summary>
        /// <param name="services">The service provider the value comes from.</param>
        public LazyLoader(IServiceProvider services) : base(() => services.GetRequiredService<T>())
        {
        }
    }
}
