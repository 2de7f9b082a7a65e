using System.Threading.Tasks;

namespace Zalrivel.Utils.Mfa.Interfaces
{
    /// <summary>A way for a user to prove a sign-in with a security code.</summary>
    public interface IMfaProvider
    {
        /// <summary>The provider's ID, as listed by IMfaApplicationInterface.GetEnabledMfaProviderIds.</summary>
        string Id { get; }

        /// <summary>The name shown to the user.</summary>
        string DisplayName { get; }

        /// <summary>Where the provider is listed among the others, lowest first.</summary>
        int SortOrder { get; }

        /// <summary>True when a new code can be sent on request.</summary>
        bool SupportsRefresh { get; }

        /// <summary>True when the application enables this provider.</summary>
        bool IsEnabled();

        /// <summary>True when the user has what this provider needs.</summary>
        bool IsConfigured(MfaUser user);

        /// <summary>Runs before the user is asked for the security code, i.e. to send one.</summary>
        Task OnPreSecurityCodeFormAsync(MfaUser user, string requestIp = "", string data = "");

        /// <summary>Checks the security code the user entered.</summary>
        Task<bool> ValidateSecurityCodeAsync(MfaUser user, string securityCodeToValidate);
    }
}
