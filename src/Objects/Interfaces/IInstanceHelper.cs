using System;

namespace Zalrivel.Utils.Objects.Interfaces
{
    /// <summary>Creates instances of types whose constructor arguments come from the service provider.</summary>
    public interface IInstanceHelper
    {
        /// <summary>Creates an instance of the type named by an assembly-qualified class path.</summary>
        /// <typeparam name="T">The type the instance is returned as.</typeparam>
        /// <param name="classPath">The type name with its assembly, i.e. "Namespace.Class,Assembly".</param>
        T GetInstance<T>(string classPath);

        /// <summary>Creates an instance of the given type.</summary>
        /// <typeparam name="T">The type the instance is returned as.</typeparam>
        /// <param name="type">The type to create.</param>
        T GetInstance<T>(Type type);
    }
}
