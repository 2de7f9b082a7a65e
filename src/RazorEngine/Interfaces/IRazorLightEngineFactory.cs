using RazorLight;

namespace Zalrivel.Utils.RazorEngine.Interfaces
{
    /// <summary>Builds the Razor engine that renders e-mail templates.</summary>
    public interface IRazorLightEngineFactory
    {
        /// <summary>Gets a Razor engine.</summary>
        IRazorLightEngine GetEngine();
    }
}
