namespace Zalrivel.Utils.Mfa.Interfaces
{
    /// <summary>Makes security codes.</summary>
    public interface IValidationTokenGenerator
    {
        /// <summary>Makes a new security code.</summary>
        string GenerateToken();
    }
}
