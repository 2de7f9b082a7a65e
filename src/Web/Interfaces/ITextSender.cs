/*
 * Contract for sending content to a phone number at a carrier domain.
 */
namespace Zalrivel.Utils.Web.Interfaces
{
    public interface ITextSender
    {
        void SendText(string phone, string carrierDomain, string content);
    }
}
