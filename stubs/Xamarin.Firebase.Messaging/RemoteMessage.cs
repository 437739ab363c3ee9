// Stand-in for Firebase's RemoteMessage: a push message's id and its data key/value pairs.
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public class RemoteMessage
    {
        public RemoteMessage(string messageId, IDictionary<string, string> data)
        {
            MessageId = messageId;
            Data = data;
        }

        public string MessageId { get; }

        public IDictionary<string, string> Data { get; }
    }
}
