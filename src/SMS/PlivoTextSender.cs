/*
 * Sends text messages through the Plivo API, using credentials and a source number read once, in
 * the constructor, from the SMS provider config JSON. Each send checks the phone and content,
 * strips the phone with the phone utilities and adds a leading 1 to ten-digit results. It then
 * creates a fresh API client, sends, and calls the SMS application hook. The carrier domain plays
 * no part in sending and is only passed on to the hook.
 */
using Zalrivel.Utils.Objects.Interfaces;
using Zalrivel.Utils.Settings.Interfaces;
using Zalrivel.Utils.SMS.Interfaces;
using Zalrivel.Utils.Strings.Interfaces;
using Plivo.Resource.Message;
using System;
using System.Threading.Tasks;

namespace Zalrivel.Utils.SMS
{
    /// <inheritdoc />
    public class PlivoTextSender : ITextSender
    {
        #region Private constructor

        private readonly IUtilsAppSettings _appSettings;
        private readonly IJsonProvider _json;
        private readonly IPlivoApiFactory _plivoApiFactory;
        private readonly ISmsApplicationInterface _smsApplicationInterface;
        private readonly IPhoneUtils _phoneUtils;
        /// <summary>
        /// Read once at construction, so changed config takes effect only in a new sender instance.
        /// </summary>
        private readonly PlivoSettings _plivoSettings;

        #endregion Private constructor

        #region Public properties

        /// <inheritdoc />
        public bool RequiresDomain => false;

        /// <inheritdoc />
        public string? FromAddress { get; set; }

        #endregion Public properties

        #region Public methods

        /// <inheritdoc />
        public PlivoTextSender(
            IUtilsAppSettings appSettings,
            IJsonProvider json,
            IPlivoApiFactory plivoApiFactory,
            ISmsApplicationInterface smsApplicationInterface,
            IPhoneUtils phoneUtils)
        {
            _appSettings = appSettings;
            _json = json;
            _plivoApiFactory = plivoApiFactory;
            _smsApplicationInterface = smsApplicationInterface;
            _phoneUtils = phoneUtils;
            _plivoSettings = GetSettings();
        }

        /// <inheritdoc />
        public void SendText(string? phone, string? carrierDomain, string? content, string? tag = "")
        {
            if (string.IsNullOrWhiteSpace(phone))
            {
                throw new ArgumentNullException(nameof(phone));
            }

            if (string.IsNullOrWhiteSpace(content))
            {
                throw new ArgumentNullException(nameof(content));
            }

            var stripped = _phoneUtils.StripPhone(phone, false);

            // A ten-digit number gets a leading 1, so "4435550100" becomes "14435550100"; any
            // other length is sent unchanged.
            if (stripped.Length == 10)
            {
                stripped = "1" + stripped;
            }

            // A new client is created for every message from the stored credentials.
            var api = _plivoApiFactory.GetInstance(_plivoSettings.AuthId!, _plivoSettings.AuthToken!);
            // The message goes to a single destination from the configured source phone; the
            // call's response is not inspected.
            api.Message.Create(new System.Collections.Generic.List<string>() { stripped }, content, _plivoSettings.SourcePhone!);

            // The hook receives the phone as given, not the stripped form that was sent.
            _smsApplicationInterface.OnSmsSent(new OnSmsSentArgs()
            {
                CarrierDomain = carrierDomain,
                Message = content,
                Phone = phone,
                Tag = tag
            });
        }

        /// <inheritdoc />
        public async Task SendTextAsync(string? phone, string? carrierDomain, string? content, string? tag = "")
        {
            if (string.IsNullOrWhiteSpace(phone))
            {
                throw new ArgumentNullException(nameof(phone));
            }

            if (string.IsNullOrWhiteSpace(content))
            {
                throw new ArgumentNullException(nameof(content));
            }

            var stripped = _phoneUtils.StripPhone(phone, false);

            if (stripped.Length == 10)
            {
                stripped = "1" + stripped;
            }

            var api = _plivoApiFactory.GetInstance(_plivoSettings.AuthId!, _plivoSettings.AuthToken!);
            // Same steps as SendText, with the send awaited before the hook runs.
            await api.Message.CreateAsync(new System.Collections.Generic.List<string>() { stripped }, content, _plivoSettings.SourcePhone!);

            await _smsApplicationInterface.OnSmsSentAsync(new OnSmsSentArgs()
            {
                CarrierDomain = carrierDomain,
                Message = content,
                Phone = phone,
                Tag = tag
            });
        }

        #endregion Public methods

        #region Private methods

        private PlivoSettings GetSettings()
        {
            var json = _appSettings.SMSProviderConfigJson;
            // Decoded without camel case, so the JSON keys must match AuthId, AuthToken and
            // SourcePhone case-sensitively; with the default config value "{}" every setting is
            // null.
            var settings = _json.Decode<PlivoSettings>(json);

            return settings;
        }

        #endregion Private methods
    }
}
