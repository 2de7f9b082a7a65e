using Zalrivel.Utils.Objects.Interfaces;
using System;
using System.Reflection;

namespace Zalrivel.Utils.Objects
{
    /// <inheritdoc />
    public class AppDomainWrapper : IAppDomainWrapper
    {
        #region Private constructor

        /// <summary>
        /// Wrapper around the application domain so assembly listing can be replaced in tests.
        /// </summary>
        private readonly AppDomain _domain;

        /// <summary>Create a new instance from the application domain to wrap.</summary>
        /// <param name="domain"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public AppDomainWrapper(AppDomain domain)
        {
            // The domain is required at construction, so a null value fails here and not on first
            // use.
            _domain = domain ?? throw new ArgumentNullException(nameof(domain));
        }

        #endregion Private constructor

        #region Public methods

        /// <inheritdoc />
        public Assembly[] GetAssemblies()
        {
            return _domain.GetAssemblies();
        }

        #endregion Public methods
    }
}
