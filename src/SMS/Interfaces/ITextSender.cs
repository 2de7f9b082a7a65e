using System.Threading.Tasks;

namespace Zalrivel.Utils.SMS.Interfaces
{
    /// <summary>Sends a text message to a phone.</summary>
    public interface ITextSender
    {
        /// <summary>The sender address to use, where the sender sends through e-mail.</summary>
        string? FromAddress { get; set; }

        /// <summary>True when the sender needs the carrier domain of the phone.</summary>
        bool RequiresDomain { get; }

        /// <summary>Sends a text message.</summary>
        /// <param name="phone">The recipient's phone number.</param>
        /// <param name="carrierDomain">The domain of the recipient's carrier, i.e. vtext.com.</param>
        /// <param name="content">The message.</param>
        /// <param name="tag">A user-defined tag passed on to the sent event.</param>
        void SendText(string? phone, string? carrierDomain, string? content, string? tag = "");

        /// <summary>Sends a text message asynchronously.</summary>
        /// <param name="phone">The recipient's phone number.</param>
        /// <param name="carrierDomain">The domain of the recipient's carrier, i.e. vtext.com.</param>
        /// <param name="content">The message.</param>
        /// <param name="tag">A user-defined tag passed on to the sent event.</param>
        Task SendTextAsync(string? phone, string? carrierDomain, string? content, string? tag = "");
    }
}
