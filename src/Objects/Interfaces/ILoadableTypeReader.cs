using System;
using System.Collections.Generic;

namespace Zalrivel.Utils.Objects.Interfaces
{
    /// <summary>Reads the types of the assemblies that can be loaded from the application's folder.</summary>
    public interface ILoadableTypeReader
    {
        /// <summary>Gets every type that loads from the assemblies beside this library.</summary>
        IList<Type> GetTypesFromAllAssemblies();
    }
}
