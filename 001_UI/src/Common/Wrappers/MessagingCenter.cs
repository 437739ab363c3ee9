/*
 * Forwards the library's messaging interface to Xamarin.Forms MessagingCenter, which matches
 * subscribers by sender type and message key.
 */
using Library.Common;
using System;
using Xamarin.Forms;

namespace UI.Common.Wrappers
{
    public class MessagingCenter : Library.Common.IMessagingCenter
    {
        public void Send<TSender>(TSender sender, string message) where TSender : class
        {
            // The global:: prefix is needed because this class's own name shadows the
            // Xamarin.Forms MessagingCenter.
            global::Xamarin.Forms.MessagingCenter.Send<TSender>(sender, message);
        }

        public void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender: class
        {
            global::Xamarin.Forms.MessagingCenter.Subscribe<TSender>(subscriber, message, callback);
        }
    }
}
