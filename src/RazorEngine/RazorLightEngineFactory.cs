using Zalrivel.Utils.RazorEngine.Interfaces;
using RazorLight;
using System;

namespace Zalrivel.Utils.RazorEngine
{
    /// <inheritdoc />
    public class RazorLightEngineFactory : IRazorLightEngineFactory
    {
        #region Private fields

        // Templates load from resources embedded in this assembly and are cached in memory; the
        // engine is shared, so a template compiled under a key is reused by later calls.
        private static readonly Lazy<IRazorLightEngine> _engine = new Lazy<IRazorLightEngine>(() =>
            new RazorLightEngineBuilder()
                .UseEmbeddedResourcesProject(typeof(RazorLightEngineFactory))
                .UseMemoryCachingProvider()
                .Build());

        #endregion Private fields

        #region Public methods

        /// <inheritdoc />
        public IRazorLightEngine GetEngine()
        {
            return _engine.Value;
        }

        #endregion Public methods
    }
}
