/*
 * Run by NotificationSettingsPageModel on each appearance, with that model as parameter.
 */
using UI.Common.AsyncCommand;

namespace UI.Notifications
{
    public interface IGetNotificationSettingsCommand : IAsyncCommand<bool>
    { }
}
