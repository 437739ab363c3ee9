/*
 * Fetches notification preferences from the notifications service and assigns them to the page
 * model passed as the command parameter, with GetSettingsAsync as the delegate run by the async
 * command base.
 */
using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using Library.Notifications;

namespace UI.Notifications
{
    /// <summary>
    ///     Retrieves the notification settings by making the request via notifications services
    /// </summary>
    public sealed class GetNotificationSettingsCommand : AsyncCommand<bool>, IGetNotificationSettingsCommand
    {
        public GetNotificationSettingsCommand(INotificationsService settingsService)
            : base(o => GetSettingsAsync(o, settingsService))
        {
        }

        private static async Task<bool> GetSettingsAsync(object o, INotificationsService service)
        {
            // The parameter must implement INotificationSettingsPageModel, or this cast throws.
            var pageModel = (INotificationSettingsPageModel)o;
            pageModel.Settings = await service.GetNotificationPreferences();
            return false;
        }
    }
}
