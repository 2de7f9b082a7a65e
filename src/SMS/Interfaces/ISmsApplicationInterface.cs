using System.Threading.Tasks;

namespace Zalrivel.Utils.SMS.Interfaces
{
    /// <summary>Hooks the application supplies to hear about texts the senders send.</summary>
    public interface ISmsApplicationInterface
    {
        /// <summary>Called after a text has been sent.</summary>
        void OnSmsSent(OnSmsSentArgs args);

        /// <summary>Called after a text has been sent asynchronously.</summary>
        Task OnSmsSentAsync(OnSmsSentArgs args);
    }
}
