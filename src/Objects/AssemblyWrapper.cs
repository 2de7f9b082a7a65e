/*
 * Passes each call straight to the matching static method on System.Reflection.Assembly, giving
 * callers an instance they receive through IAssemblyWrapper that can be replaced with a
 * substitute. No state is kept and no arguments are checked, so results and exceptions are exactly
 * those of the framework methods.
 */
using Zalrivel.Utils.Objects.Interfaces;
using System;
using System.Configuration.Assemblies;
using System.Reflection;

namespace Zalrivel.Utils.Objects
{
    /// <inheritdoc />
    public class AssemblyWrapper : IAssemblyWrapper
    {
        #region Public methods

        /// <inheritdoc />
        public string CreateQualifiedName(string assemblyName, string typeName)
        {
            return Assembly.CreateQualifiedName(assemblyName, typeName);
        }

        /// <inheritdoc />
        public Assembly GetAssembly(Type type)
        {
            return Assembly.GetAssembly(type);
        }

        /// <inheritdoc />
        public Assembly GetCallingAssembly()
        {
            // Because the framework method runs inside this wrapper method, the result is the
            // assembly of the code that called the wrapper.
            return Assembly.GetCallingAssembly();
        }

        /// <inheritdoc />
        public Assembly GetEntryAssembly()
        {
            return Assembly.GetEntryAssembly();
        }

        /// <inheritdoc />
        public Assembly GetExecutingAssembly()
        {
            // Called from inside the wrapper, this returns the assembly that contains
            // AssemblyWrapper itself, not the assembly of whoever calls it.
            return Assembly.GetExecutingAssembly();
        }

        /// <inheritdoc />
        public Assembly Load(byte[] rawAssembly)
        {
            return Assembly.Load(rawAssembly);
        }

        /// <inheritdoc />
        public Assembly Load(AssemblyName assemblyRef)
        {
            return Assembly.Load(assemblyRef);
        }

        /// <inheritdoc />
        public Assembly Load(string assemblyString)
        {
            return Assembly.Load(assemblyString);
        }

        /// <inheritdoc />
        public Assembly Load(byte[] rawAssembly, byte[]? rawSymbolStore)
        {
            return Assembly.Load(rawAssembly, rawSymbolStore);
        }

        /// <inheritdoc />
        public Assembly LoadFile(string path)
        {
            // LoadFile loads exactly the file at the given path, which must be an absolute path.
            return Assembly.LoadFile(path);
        }

        /// <inheritdoc />
        public Assembly LoadFrom(string assemblyFile)
        {
            return Assembly.LoadFrom(assemblyFile);
        }

        /// <inheritdoc />
        public Assembly LoadFrom(string assemblyFile, byte[]? hashValue, System.Configuration.Assemblies.AssemblyHashAlgorithm hashAlgorithm)
        {
            return Assembly.LoadFrom(assemblyFile, hashValue, hashAlgorithm);
        }

        /// <inheritdoc />
        public Assembly UnsafeLoadFrom(string assemblyFile)
        {
            return Assembly.UnsafeLoadFrom(assemblyFile);
        }

        #endregion Public methods
    }
}
