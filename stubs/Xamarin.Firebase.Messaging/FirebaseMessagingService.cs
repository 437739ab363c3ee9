// Stand-in for Firebase's FirebaseMessagingService: the base of the app's push services. A new token
// comes to OnNewToken and a message to OnMessageReceived; here a host hands both in through
// PushDelivery.
namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        public virtual void OnNewToken(string token)
        {
        }
    }
}
