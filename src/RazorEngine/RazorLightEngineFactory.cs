using Zalrivel.Utils.RazorEngine.Interfaces;
using RazorLight;

namespace Zalrivel.Utils.RazorEngine
{
    /// <inheritdoc />
    public class RazorLightEngineFactory : IRazorLightEngineFactory
    {
        #region Public methods

        /// <inheritdoc />
        public IRazorLightEngine GetEngine()
        {
            // Templates load from resources embedded in this assembly and are cached in memory,
            // and each call builds a new engine.
            return new RazorLightEngineBuilder()
                .UseEmbeddedResourcesProject(typeof(RazorLightEngineFactory))
                .UseMemoryCachingProvider()
                .Build();
        }

        #endregion Public methods
    }
}
