/*
 * Sends notification calls through the injected ICyretixRestClient to register the device for
 * push, read the notification preferences and update one preference. Each method awaits a single
 * call to a fixed endpoint from Constants.Endpoints and keeps no state apart from the client.
 */
using System.Threading.Tasks;
using Library.Common;

namespace Library.Notifications
{
    public sealed class NotificationsService : INotificationsService
    {
        private readonly ICyretixRestClient _restClient;

        public NotificationsService(ICyretixRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<bool> RegisterForPushNotifications(PushNotificationRegistrationRequest request)
        {
            // The request is mapped to PushNotificationRegistrationRequestDto and posted; the reply
            // is only checked for success.
            await _restClient.ExecutePost<PushNotificationRegistrationRequest, PushNotificationRegistrationRequestDto>(
                Constants.Endpoints.UPDATE_DEVICE_INFORMATION,
                request);
            // The post's result is not read, so any call that finishes without throwing yields
            // true.
            return true;     
        }
        
        public async Task<NotificationSettings> GetNotificationPreferences()
        {
            return await _restClient.ExecuteGet<NotificationPreferencesDto, NotificationSettings>(Constants.Endpoints.GET_NOTIFICATION_PREFERENCES);
        }

        public async Task UpdateNotificationSetting(NotificationSetting setting)
        {
            // Completes with no value, so a failed update can reach the caller only as an
            // exception.
            await _restClient.ExecutePost<NotificationSetting, NotificationPreferenceUpdateRequestDto>(Constants.Endpoints.UPDATE_NOTIFICATION_PREFERENCE, setting);
        }

    }
}
