/*
 * Creates objects from a type or a type name, filling their constructor parameters from the
 * service provider given at construction. The string overload resolves the name with Type.GetType
 * and then hands off to the Type overload. That overload builds the object through
 * ActivatorUtilities and casts it to the requested type.
 */
using Zalrivel.Utils.Objects.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Zalrivel.Utils.Objects
{
    /// <inheritdoc />
    public class InstanceHelper : IInstanceHelper
    {
        #region Private constructor

        private readonly IServiceProvider _services;

        /// <summary>Creates an instance helper for resolving type instances.</summary>
        /// <param name="services">Uses the prebuilt service provider</param>
        /// <exception cref="ArgumentNullException"></exception>
        public InstanceHelper(IServiceProvider services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            _services = services;
        }

        #endregion Private constructor

        #region Public methods

        /// <inheritdoc />
        public T GetInstance<T>(string classPath)
        {
            if (classPath == null)
            {
                throw new ArgumentNullException(nameof(classPath));
            }

            if (classPath.Trim() == "")
            {
                throw new ArgumentException("Invalid class path");
            }

            // An assembly-qualified name such as
            // "Zalrivel.Utils.SMS.EmailTextSender,Zalrivel.Utils" is needed for types outside the
            // calling assembly and the core library; otherwise GetType returns null and the next
            // check throws.
            var type = Type.GetType(classPath);

            if (type == null)
            {
                throw new NullReferenceException("Could not get CLR type for " + classPath);
            }

            return GetInstance<T>(type);
        }

        /// <inheritdoc />
        public T GetInstance<T>(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            // ActivatorUtilities takes constructor arguments from the container, and the cast
            // throws InvalidCastException when the created type is not a T.
            var instance = (T)ActivatorUtilities.CreateInstance(_services, type);

            if (instance == null)
            {
                throw new NullReferenceException("Could not create instance for " + type.FullName);
            }

            return instance;
        }

        #endregion Public methods
    }
}
