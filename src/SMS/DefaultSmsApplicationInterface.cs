/*
 * Provides no-op sent-message hooks for when nothing needs to happen after a text is sent; both
 * versions return at once.
 */
using System.Threading.Tasks;

namespace Zalrivel.Utils.SMS
{
    /// <inheritdoc />
    public class DefaultSmsApplicationInterface : Interfaces.ISmsApplicationInterface
    {
        #region Public methods

        /// <inheritdoc />
        public void OnSmsSent(OnSmsSentArgs args)
        {
        }

        /// <inheritdoc />
        public Task OnSmsSentAsync(OnSmsSentArgs args)
        {
            return Task.CompletedTask;
        }

        #endregion Public methods
    }
}
