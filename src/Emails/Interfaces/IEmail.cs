/*
 * Contract for sending an email built from arguments and an optional model.
 */
namespace Zalrivel.Utils.Emails.Interfaces
{
    public interface IEmail
    {
        void Send(EmailArgs args, object model = null);
    }
}
