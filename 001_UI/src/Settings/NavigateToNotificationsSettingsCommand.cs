using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using UI.Common.Wrappers;
using UI.Notifications;

namespace UI.Settings
{
    public sealed class NavigateToNotificationsSettingsCommand: AsyncCommand<bool>, INavigateToNotificationsSettingsCommand
    {
        public NavigateToNotificationsSettingsCommand() : base(NavigateAsync)
        {
        }

        private static async Task<bool> NavigateAsync(object arg)
        {
            // The argument must be an INavigablePageModel, otherwise the cast throws; pushes the
            // notification settings page onto the section's stack (true is its init data, not the
            // modal flag).
            await ((INavigablePageModel) arg).CoreMethods.PushPageModel<NotificationSettingsPageModel>(true);
            // Always returns false; no caller-visible result is produced.
            return false;
        }
    }
}
