/*
 * Page model holding the loaded NotificationSettings and the two commands the page binds to. The
 * setter raises a change only when a different instance is assigned, so reassigning the same
 * object redraws nothing.
 */
using Library.Common;
using Library.Notifications;
using UI.Common;

namespace UI.Notifications
{
    /// <summary>
    /// Loads the notification settings each time the page appears; each switch saves its own setting.
    /// </summary>
    public sealed class NotificationSettingsPageModel : BasePageModel, INotificationSettingsPageModel
    {
        private NotificationSettings _settings;

        public NotificationSettings Settings { get { return _settings; } set { if (_settings == value) { return; } _settings = value; RaisePropertyChanged(); } }
        public IGetNotificationSettingsCommand GetNotificationSettingsCommand { get; }
        public IUpdateNotificationSettingCommand UpdateNotificationSettingCommand { get; }

        public NotificationSettingsPageModel(IGetNotificationSettingsCommand getNotificationSettingsCommand, IUpdateNotificationSettingCommand updateNotificationSettingCommand, IAnalytics analytics)
            : base(analytics)
        {
            GetNotificationSettingsCommand = getNotificationSettingsCommand;
            UpdateNotificationSettingCommand = updateNotificationSettingCommand;
        }

        public override void PrepareToAppear()
        {
            base.PrepareToAppear();
            // Passes itself as the parameter, giving the command this model to work on. It runs on
            // every appearance, not only the first, so the settings are read afresh each time.
            GetNotificationSettingsCommand.Execute(this);
        }
    }
}
