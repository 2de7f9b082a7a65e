// Stand-in for the Plivo SMS client, which is not served here and whose service can't be reached.
// It sends nothing: every message it is handed is kept in MessageInterface.SentMessages.
using Plivo.Resource.Message;

namespace Plivo
{
    public class PlivoApi
    {
        public PlivoApi(string authId, string authToken)
        {
            Message = new MessageInterface(authId);
        }

        public MessageInterface Message { get; }
    }
}
