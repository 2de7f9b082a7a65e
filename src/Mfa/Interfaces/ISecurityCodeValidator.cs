namespace Zalrivel.Utils.Mfa.Interfaces
{
    /// <summary>Checks security codes against the one saved for the user.</summary>
    public interface ISecurityCodeValidator
    {
        /// <summary>True when the code matches the user's saved security code and has not expired.</summary>
        bool ValidateSecurityCode(MfaUser user, string securityCode);
    }
}
