// Stands in for the Firebase Cloud Messaging SDK (Firebase.Messaging): keeps the topics it is asked to join; no server sends tokens or messages.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Messaging
{
    public class FirebaseMessage
    {
        public string From { get; set; }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; }
    }

    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>The topics joined so far.</summary>
        public static readonly HashSet<string> Topics = new HashSet<string>();

        public static Task SubscribeAsync(string topic)
        {
            Topics.Add(topic);
            return Task.CompletedTask;
        }

        public static Task UnsubscribeAsync(string topic)
        {
            Topics.Remove(topic);
            return Task.CompletedTask;
        }
    }
}
