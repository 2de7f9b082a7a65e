/*
 * Gathers every type it can load from the .dll files in the directory of the assembly returned by
 * the assembly wrapper's GetExecutingAssembly. Files that fail to load or are not managed
 * assemblies are skipped. Assemblies whose types only partly load still contribute the types that
 * did load.
 */
using Zalrivel.Utils.Files.Interfaces;
using Zalrivel.Utils.Objects.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zalrivel.Utils.Objects
{
    /// <inheritdoc />
    public class LoadableTypeReader : ILoadableTypeReader
    {
        #region Private constructor

        private readonly IPathWrapper _pathWrapper;
        private readonly IAssemblyWrapper _assemblyWrapper;
        private readonly IDirectoryWrapper _directoryWrapper;

        /// <inheritdoc />
        public LoadableTypeReader(IPathWrapper pathWrapper, IAssemblyWrapper assemblyWrapper, IDirectoryWrapper directoryWrapper)
        {
            _pathWrapper = pathWrapper ?? throw new ArgumentNullException(nameof(pathWrapper));
            _assemblyWrapper = assemblyWrapper ?? throw new ArgumentNullException(nameof(assemblyWrapper));
            _directoryWrapper = directoryWrapper ?? throw new ArgumentNullException(nameof(directoryWrapper));
        }

        #endregion Private constructor

        #region Public methods

        /// <inheritdoc />
        public IList<Type> GetTypesFromAllAssemblies()
        {
            // With the real AssemblyWrapper this is the folder holding the wrapper's own assembly,
            // because GetExecutingAssembly runs inside the wrapper.
            var binRoot = _pathWrapper.GetDirectoryName(_assemblyWrapper.GetExecutingAssembly().Location);
            var fileNames = _directoryWrapper.GetFiles(binRoot, "*.dll");
            var assemblies = new List<Assembly>();

            foreach (var fileName in fileNames)
            {
                try
                {
                    // A FileLoadException, or the BadImageFormatException raised for native or
                    // other non-managed DLLs, drops just that file; any other exception stops the
                    // scan.
                    var assembly = _assemblyWrapper.LoadFile(fileName);
                    assemblies.Add(assembly);
                }
                catch (System.IO.FileLoadException)
                {
                }
                catch (BadImageFormatException)
                {
                }
            }

            var typeList = new List<Type>();

            foreach (var assembly in assemblies)
            {
                try
                {
                    typeList.AddRange(assembly.GetTypes());
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // The exception's Types array holds null for each type that failed to load, so
                    // only the non-null entries are kept.
                    typeList.AddRange(ex.Types.Where(x => x != null).ToList());
                }
            }

            return typeList;
        }

        #endregion Public methods
    }
}
