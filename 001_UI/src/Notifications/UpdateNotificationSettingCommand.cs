using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using Library.Notifications;

namespace UI.Notifications
{
    /// <summary>
    ///     Saves one notification setting, passed as the command parameter, through the notifications service
    /// </summary>
    public sealed class UpdateNotificationSettingCommand : AsyncCommand<bool>, IUpdateNotificationSettingCommand
    {
        public UpdateNotificationSettingCommand(INotificationsService settingsService)
            : base(o => UpdateSettingAsync(o, settingsService))
        {
        }

        private static async Task<bool> UpdateSettingAsync(object o, INotificationsService service)
        {
            await service.UpdateNotificationSetting((NotificationSetting) o);
            return true;
        }

        public override bool CanExecute(object parameter)
        {
            // A switch fires Toggled while loaded settings reach it, before its parameter is bound:
            // with no setting there is nothing to save.
            return parameter != null && base.CanExecute(parameter);
        }
    }
}
