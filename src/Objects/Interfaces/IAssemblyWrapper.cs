using System;
using System.Reflection;

namespace Zalrivel.Utils.Objects.Interfaces
{
    /// <summary>Instance wrapper over the static members of <see cref="Assembly"/> so they can be replaced in tests.</summary>
    public interface IAssemblyWrapper
    {
        /// <summary>Creates the name of a type qualified by the display name of its assembly.</summary>
        string CreateQualifiedName(string assemblyName, string typeName);

        /// <summary>Gets the assembly in which the specified type is defined.</summary>
        Assembly GetAssembly(Type type);

        /// <summary>Gets the assembly of the method that invoked the currently executing method.</summary>
        Assembly GetCallingAssembly();

        /// <summary>Gets the process executable in the default application domain.</summary>
        Assembly GetEntryAssembly();

        /// <summary>Gets the assembly that contains the code that is currently executing.</summary>
        Assembly GetExecutingAssembly();

        /// <summary>Loads the assembly with a common object file format (COFF)-based image.</summary>
        Assembly Load(byte[] rawAssembly);

        /// <summary>Loads an assembly given its name.</summary>
        Assembly Load(AssemblyName assemblyRef);

        /// <summary>Loads an assembly with the specified name.</summary>
        Assembly Load(string assemblyString);

        /// <summary>Loads the assembly with a COFF-based image, optionally with its symbols.</summary>
        Assembly Load(byte[] rawAssembly, byte[]? rawSymbolStore);

        /// <summary>Loads the contents of an assembly file on the specified path.</summary>
        Assembly LoadFile(string path);

        /// <summary>Loads an assembly given its file name or path.</summary>
        Assembly LoadFrom(string assemblyFile);

        /// <summary>Loads an assembly given its file name or path, hash value, and hash algorithm.</summary>
        Assembly LoadFrom(string assemblyFile, byte[]? hashValue, System.Configuration.Assemblies.AssemblyHashAlgorithm hashAlgorithm);

        /// <summary>Loads an assembly into the load-from context, bypassing some security checks.</summary>
        Assembly UnsafeLoadFrom(string assemblyFile);
    }
}
