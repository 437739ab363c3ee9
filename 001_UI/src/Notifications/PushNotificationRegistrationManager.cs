using System;
using System.Threading.Tasks;
using Library.Notifications;

namespace UI.Notifications
{
    /// <summary>
    ///     IPushNotificationRegistrationManager implementation that registers
    ///     the device for push notifications with our own server through the API
    /// </summary>
    public sealed class PushNotificationRegistrationManager : IPushNotificationRegistrationManager
    {
        private readonly INotificationsService _notificationsService;

        /// <summary>
        ///     Object used to request the registration
        /// </summary>
        public PushNotificationRegistrationRequest RegistrationRequest { get; }

        /// <summary>
        ///     Takes the notifications service by dependency injection.
        /// </summary>
        public PushNotificationRegistrationManager(INotificationsService notificationsService)
        {
            this.RegistrationRequest = new PushNotificationRegistrationRequest();
            this._notificationsService = notificationsService;
        }

        /// <summary>
        ///     implements IPushNotificationRegistrationManager.RegisterForPushNotifications
        ///     needs to be public to implement the interface and needs to be void
        ///     because the implementation of the interface defines it so
        /// </summary>
        // ReSharper disable once AsyncConverter.AsyncMethodNamingHighlighting
        public async void RegisterForPushNotifications()
        {
            // Because this is async void, the caller cannot await completion; exceptions are
            // already caught inside ExecuteRegistrationAsync.
            await ExecuteRegistrationAsync();
        }

        /// <summary>
        ///     Encapsulates the logic of registering for push notifications
        ///     through the notifications service
        /// </summary>
        public async Task ExecuteRegistrationAsync()
        {
            // Registration is skipped until a Firebase token has been set on the request; a null
            // token means nothing is sent.
            if (this.RegistrationRequest.FirebaseToken == null)
                return;
            try
            {
                // The same request instance created in the constructor is sent each time, so
                // callers fill it in before registering.
                await this._notificationsService.RegisterForPushNotifications(this.RegistrationRequest);
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
            }
        }
    }
}
