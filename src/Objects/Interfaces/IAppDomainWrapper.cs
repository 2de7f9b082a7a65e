using System.Reflection;

namespace Zalrivel.Utils.Objects.Interfaces
{
    /// <summary>Wrapper around an application domain so its assembly listing can be replaced in tests.</summary>
    public interface IAppDomainWrapper
    {
        /// <summary>Gets the assemblies loaded into the wrapped application domain.</summary>
        Assembly[] GetAssemblies();
    }
}
