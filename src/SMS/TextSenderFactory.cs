/*
 * Creates the configured text sender by passing the class path from app settings to the instance
 * helper, which fills the sender's constructor from the service provider. Every call builds a new
 * sender.
 */
using Zalrivel.Utils.Objects.Interfaces;
using Zalrivel.Utils.Settings.Interfaces;
using ITextSender = Zalrivel.Utils.SMS.Interfaces.ITextSender;

namespace Zalrivel.Utils.SMS
{
    /// <inheritdoc />
    public class TextSenderFactory : Interfaces.ITextSenderFactory
    {
        #region Private constructor

        private readonly IInstanceHelper _instanceHelper;
        private readonly IUtilsAppSettings _utilsAppSettings;

        /// <inheritdoc />
        public TextSenderFactory(IInstanceHelper instanceHelper, IUtilsAppSettings utilsAppSettings)
        {
            _instanceHelper = instanceHelper;
            _utilsAppSettings = utilsAppSettings;
        }

        #endregion Private constructor

        #region Public methods

        /// <inheritdoc />
        public ITextSender CreateTextSender()
        {
            // Without a configured ClassPath, the settings default names EmailTextSender.
            var classPath = _utilsAppSettings.SMSProviderClassPath;
            return _instanceHelper.GetInstance<ITextSender>(classPath);
        }

        #endregion Public methods
    }
}
