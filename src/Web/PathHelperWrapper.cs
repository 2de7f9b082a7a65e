using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web
{
    /// <summary>
    /// Instance wrapper over the static PathHelper so callers can take IPathHelper by injection and
    /// swap it in tests.
    /// </summary>
    public class PathHelperWrapper : IPathHelper
    {
        /// <summary>
        /// def is passed through unchanged; its default "/" is what callers get unless they give
        /// another.
        /// </summary>
        public string DecodeReturnUrl(string encodedUrl, string def = "/")
        {
            return PathHelper.DecodeReturnUrl(encodedUrl,def);
        }

        public string GenerateReturnUrl(string url)
        {
            return PathHelper.GenerateReturnUrl(url);
        }

        public string GetCurrentUrl()
        {
            return PathHelper.GetCurrentUrl();
        }

        public string GetCurrentUrlWithoutQueryString()
        {
            return PathHelper.GetCurrentUrlWithoutQueryString();
        }

        public string GetProtocolAndDomain()
        {
            return PathHelper.GetProtocolAndDomain();
        }

        /// <summary>
        /// Names in exclude are passed to PathHelper to leave out of the query string.
        /// </summary>
        public string GetQueryString(params string[] exclude)
        {
            return PathHelper.GetQueryString(exclude);
        }

        public string GetRelativeUrl()
        {
            return PathHelper.GetRelativeUrl();
        }

        public bool IsRelativeUrl(string path)
        {
            return PathHelper.IsRelativeUrl(path);
        }

        public string ToAbsolute(string url)
        {
            return PathHelper.ToAbsolute(url);
        }
    }
}
