/*
 * Sends a text message as an email to an address built from the phone number and carrier domain.
 * The content goes out as a plain-text body with an empty subject through the injected
 * IStringEmail. The three-argument overload passes null for the sender address, sender name and
 * SMTP override to the full overload.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Utils.Emails;
using Zalrivel.Utils.Emails.Interfaces;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web
{
    public class EmailTextSender : ITextSender, IEmailTextSender
    {
        private readonly IStringEmail _stringEmail;

        public EmailTextSender(IStringEmail stringEmail)
        {
            _stringEmail = stringEmail ?? throw new ArgumentNullException("stringEmail");
        }

        public void SendText(string phone, string carrierDomain, string content)
        {
            SendText(phone, carrierDomain, content, null, null, null);
        }

        public void SendText(string phone, string carrierDomain, string content, string fromAddress
            , string fromName, SmtpSettings smtpOverride)
        {
            // Blank or whitespace-only phone or domain is rejected before any address is built;
            // content is not checked.
            if (string.IsNullOrWhiteSpace(phone))
                throw new ArgumentNullException("phone");

            if (string.IsNullOrWhiteSpace(carrierDomain))
                throw new ArgumentNullException("carrierDomain");

            string toAddress = string.Format("{0}@{1}", phone.Trim(), carrierDomain.Trim());

            var emailArgs = new StringEmailArgs
            {
                ToAddresses = new List<string> {toAddress}
                ,Subject = ""
                ,Body = content
                ,IsHtml = false
                ,SmtpSettingsOverride = smtpOverride
                ,FromAddress = fromAddress
                ,FromName = fromName
            };

            _stringEmail.SendStringEmail(emailArgs);
        }
    }
}
