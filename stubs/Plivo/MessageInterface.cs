// Stand-in for the Plivo SMS client's message resource: it keeps each message instead of sending it
// and answers with a new message id for each destination.
using System;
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

        public MessageCreateResponse Create(List<string> dst, string text, string src)
        {
            var messageIds = dst.Select(x => Guid.NewGuid().ToString()).ToList();
            lock (_sentMessages)
            {
                _sentMessages.Add(new SentMessage(_authId, src, dst.ToList(), text, messageIds));
            }
            return new MessageCreateResponse { MessageIds = messageIds };
        }

        public Task<MessageCreateResponse> CreateAsync(List<string> dst, string text, string src)
        {
            return Task.FromResult(Create(dst, text, src));
        }
    }

    public record SentMessage(string AuthId, string Source, IList<string> Destinations, string Text, IList<string> MessageIds);

    public class MessageCreateResponse
    {
        public IList<string> MessageIds { get; set; }
    }
}
