/*
 * Publish and subscribe by message name. Send broadcasts from a sender, and Subscribe registers a
 * callback that receives a sender of type TSender for that message.
 */
using System;

namespace Library.Common
{
    public interface IMessagingCenter
    {
        void Send<TSender>(TSender sender, string message) where TSender : class;
        void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback)
            where TSender : class;
    }
}
