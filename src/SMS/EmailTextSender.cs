/*
 * Sends a text message as a plain-text email to a carrier's email-to-SMS gateway, addressed to the
 * stripped phone number at the carrier domain. The sync and async paths both validate the phone
 * and domain, build the same email arguments and send. Only after the send returns do they notify
 * the SMS application hook with the original phone, domain, content and tag.
 */
using Zalrivel.Utils.Emails;
using Zalrivel.Utils.Emails.Interfaces;
using Zalrivel.Utils.SMS.Interfaces;
using Zalrivel.Utils.Strings.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zalrivel.Utils.SMS
{
    /// <summary>Used to send a text via email to SMS gateway companies.</summary>
    public class EmailTextSender(IStringEmail stringEmail, ISmsApplicationInterface smsApplicationInterface, IPhoneUtils phoneUtils) : ITextSender
    {
        #region Public methods

        /// <inheritdoc />
        public string FromAddress { get; set; }

        /// <inheritdoc />
        public bool RequiresDomain => true;

        /// <inheritdoc />
        public void SendText(string phone, string carrierDomain, string content, string tag = "")
        {
            if (string.IsNullOrWhiteSpace(phone))
            {
                throw new ArgumentNullException(nameof(phone));
            }

            if (string.IsNullOrWhiteSpace(carrierDomain))
            {
                throw new ArgumentNullException(nameof(carrierDomain));
            }

            // The content is not checked, so an empty message is still sent.
            var args = GetArgs(phone, carrierDomain, content);
            stringEmail.SendStringEmail(args);

            // If sending throws, this hook is not reached, so only completed sends are reported.
            smsApplicationInterface.OnSmsSent(new OnSmsSentArgs()
            {
                CarrierDomain = carrierDomain,
                Message = content,
                Phone = phone,
                Tag = tag
            });
        }

        /// <inheritdoc />
        public async Task SendTextAsync(string phone, string carrierDomain, string content, string tag = "")
        {
            if (string.IsNullOrWhiteSpace(phone))
            {
                throw new ArgumentNullException(nameof(phone));
            }

            if (string.IsNullOrWhiteSpace(carrierDomain))
            {
                throw new ArgumentNullException(nameof(carrierDomain));
            }

            var args = GetArgs(phone, carrierDomain, content);
            await stringEmail.SendStringEmailAsync(args);

            await smsApplicationInterface.OnSmsSentAsync(new OnSmsSentArgs()
            {
                CarrierDomain = carrierDomain,
                Message = content,
                Phone = phone,
                Tag = tag
            });
        }

        #endregion Public methods

        #region Private methods

        private StringEmailArgs GetArgs(string phone, string carrierDomain, string content)
        {
            var stripped = phoneUtils.StripPhone(phone, false).Trim();

            var address = $"{stripped}@{carrierDomain.Trim()}";

            // The subject is left empty; only the body carries the message content.
            var result = new Emails.StringEmailArgs()
            {
                ToAddresses = new List<string>() { address },
                Subject = "",
                Body = content,
                IsHtml = false
            };

            // The from address is set only when FromAddress is non-blank; otherwise
            // StringEmailArgs keeps its own initial value.
            if (!string.IsNullOrWhiteSpace(FromAddress))
            {
                result.FromAddress = FromAddress;
            }

            return result;
        }

        #endregion Private methods
    }
}
