/*
 * Contract for sending a text by email with an optional sender and SMTP settings.
 */
using Zalrivel.Utils.Emails;

namespace Zalrivel.Utils.Web.Interfaces
{
    public interface IEmailTextSender
    {
        void SendText(string phone, string carrierDomain, string content, string fromAddress
            , string fromName, SmtpSettings smtpOverride);
    }
}
