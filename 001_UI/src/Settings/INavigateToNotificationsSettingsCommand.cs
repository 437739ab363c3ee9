/*
 * Marker interface over IAsyncCommand<bool>; callers depend on this distinct type.
 */
using UI.Common.AsyncCommand;

namespace UI.Settings
{
    public interface INavigateToNotificationsSettingsCommand : IAsyncCommand<bool>
    { }
}
