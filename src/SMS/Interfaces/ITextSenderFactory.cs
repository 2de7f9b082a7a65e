namespace Zalrivel.Utils.SMS.Interfaces
{
    /// <summary>Creates the text sender the application's settings name.</summary>
    public interface ITextSenderFactory
    {
        /// <summary>Creates the text sender named by the SMS provider class path.</summary>
        ITextSender CreateTextSender();
    }
}
