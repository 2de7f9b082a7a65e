using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zalrivel.Utils.Mfa.Interfaces
{
    /// <summary>What the application supplies to the MFA providers.</summary>
    public interface IMfaApplicationInterface
    {
        /// <summary>Gets the IDs of the providers the application enables.</summary>
        IList<string> GetEnabledMfaProviderIds();

        /// <summary>Saves a security code sent to the user and when it was made.</summary>
        Task SaveSecurityCodeAsync(MfaUser user, string securityCode, DateTime utcNow);

        /// <summary>Gets the subject of the security code e-mail; blank gives the default subject.</summary>
        string GetCustomEmailSubject(MfaUser user, string requestIp);

        /// <summary>Gets the body of the security code e-mail; blank gives the default body.</summary>
        string GetCustomEmailBody(MfaUser user, string requestIp);

        /// <summary>Gets the organization name used in the default e-mail.</summary>
        string GetOrganizationName();

        /// <summary>Gets how many minutes a security code stays valid.</summary>
        int GetTokenExpirationInMinutes();
    }
}
