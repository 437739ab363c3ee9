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

        /// <summary>
        /// Always returns true once the post completes; a failed request surfaces only as an
        /// exception from the client, never as false.
        /// </summary>
        public async Task<bool> RegisterForPushNotifications(PushNotificationRegistrationRequest request)
        {
            // The request is posted as-is; the second type argument names the response shape,
            // which is discarded here.
            await _restClient.ExecutePost<PushNotificationRegistrationRequest, PushNotificationRegistrationRequestDto>(
                "/v3.8/notifications/updatedeviceinformation",
                request);
            return true;     
        }
        
        public async Task<NotificationSettings> GetNotificationPreferences()
        {
            // Reads preferences from the fixed "official" path; the client converts the response
            // shape into NotificationSettings.
            return await _restClient.ExecuteGet<NotificationPreferencesDto, NotificationSettings>("/v3.8/notifications/getPreferences/official");
        }

        public async Task UpdateNotificationSetting(NotificationSetting setting)
        {
            await _restClient.ExecutePost<NotificationSetting, NotificationPreferenceUpdateRequestDto>("/v3.8/notifications/savePreference", setting);
        }

    }
}
