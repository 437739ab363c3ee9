/*
 * Exposed by NotificationSettingsPageModel for binding; adds nothing to IAsyncCommand<bool>.
 */
using UI.Common.AsyncCommand;

namespace UI.Notifications
{
    public interface IUpdateNotificationSettingCommand : IAsyncCommand<bool>
    { }
}
