// Stand-in for the Plivo SMS client's message resource: it keeps each message instead of sending it.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plivo.Resource.Message
{
    public class MessageInterface
    {
        private static readonly List<SentMessage> _sentMessages = new List<SentMessage>();
        private readonly string _authId;

        public MessageInterface(string authId)
        {
            _authId = authId;
        }

        /// <summary>Every message handed to any client, oldest first.</summary>
        public static IReadOnlyList<SentMessage> SentMessages
        {
            get
            {
                lock (_sentMessages)
                {
                    return _sentMessages.ToList();
                }
            }
        }

        /// <summary>
        /// Returns nothing, unlike Plivo, whose Create returns a MessageCreateResponse carrying the
        /// created message identifiers.
        /// </summary>
        public void Create(List<string> dst, string text, string src)
        {
            lock (_sentMessages)
            {
                _sentMessages.Add(new SentMessage(_authId, src, dst.ToList(), text));
            }
        }

        public Task CreateAsync(List<string> dst, string text, string src)
        {
            Create(dst, text, src);
            return Task.CompletedTask;
        }
    }

    public record SentMessage(string AuthId, string Source, IList<string> Destinations, string Text);
}
