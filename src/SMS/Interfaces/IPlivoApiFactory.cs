using Plivo;

namespace Zalrivel.Utils.SMS.Interfaces
{
    /// <summary>Creates Plivo API clients.</summary>
    public interface IPlivoApiFactory
    {
        /// <summary>Creates a Plivo API client for the given credentials.</summary>
        /// <param name="authId">The Plivo auth ID.</param>
        /// <param name="authToken">The Plivo auth token.</param>
        PlivoApi GetInstance(string authId, string authToken);
    }
}
