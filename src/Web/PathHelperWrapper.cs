/*
 * Forwards each IPathHelper call unchanged to the single PathHelper given at construction. The
 * wrapper adds no logic of its own beyond rejecting a null helper, so all URL and path behaviour
 * lives in PathHelper.
 */
using System;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web
{
    /// <summary>
    /// Instance wrapper over a PathHelper so callers can take IPathHelper by injection and swap it
    /// in tests.
    /// </summary>
    public class PathHelperWrapper : IPathHelper
    {
        /// <summary>
        /// Fixed for the wrapper's lifetime, so every call goes to the same helper.
        /// </summary>
        private readonly PathHelper _pathHelper;

        public PathHelperWrapper(PathHelper pathHelper)
        {
            // Failing here means no method below needs its own null check.
            _pathHelper = pathHelper ?? throw new ArgumentNullException(nameof(pathHelper));
        }

        /// <summary>
        /// The default "/" applies only when the caller omits def. The value is passed on, and
        /// PathHelper decides when to fall back to it.
        /// </summary>
        public string DecodeReturnUrl(string encodedUrl, string def = "/")
        {
            return _pathHelper.DecodeReturnUrl(encodedUrl,def);
        }

        public string GenerateReturnUrl(string url)
        {
            return _pathHelper.GenerateReturnUrl(url);
        }

        public string GetCurrentUrl()
        {
            return _pathHelper.GetCurrentUrl();
        }

        public string GetCurrentUrlWithoutQueryString()
        {
            return _pathHelper.GetCurrentUrlWithoutQueryString();
        }

        public string GetProtocolAndDomain()
        {
            return _pathHelper.GetProtocolAndDomain();
        }

        /// <summary>
        /// The exclude array is passed on as one array rather than expanded again. A call naming
        /// nothing passes an empty array.
        /// </summary>
        public string GetQueryString(params string[] exclude)
        {
            return _pathHelper.GetQueryString(exclude);
        }

        public string GetRelativeUrl()
        {
            return _pathHelper.GetRelativeUrl();
        }

        public Uri GetUri()
        {
            return _pathHelper.GetUri();
        }

        public bool IsRelativeUrl(string path)
        {
            return _pathHelper.IsRelativeUrl(path);
        }

        public string MapPath(string path)
        {
            return _pathHelper.MapPath(path);
        }

        public string ToAbsolute(string url)
        {
            return _pathHelper.ToAbsolute(url);
        }
    }
}
