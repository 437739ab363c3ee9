/*
 * Groups one setting object per notification kind into a single bindable container. Each setter
 * stores a replacement object and raises PropertyChanged with that property's name. Toggling a
 * flag inside a held setting raises the event on that setting, not on this container. A listener
 * that needs to see individual toggles must therefore also subscribe to each setting.
 */
using System;
using System.ComponentModel;

namespace Library.Notifications
{
	public sealed class NotificationSettings : INotifyPropertyChanged
	{
		private GameChangeNotificationSetting gameChangeSetting;
		private NewGameAssignmentNotificationSetting newGameSetting;
		private GamePaidNotificationSetting gamePaidSetting;
		private GroupAnnouncementNotificationSetting groupAnnouncementSetting;
		private GameReminderNotificationSetting gameReminderSetting;
		private MassEmailNotificationSetting massEmailSetting;
		private PostGameReportReminderNotificationSetting postGameReportReminderSetting;

		public GameChangeNotificationSetting GameChangeSetting
		{
			get { return gameChangeSetting; }
			set
			{
				// No setting type shown overrides Equals, so this compares references. Reassigning
				// the same instance does nothing, while a new instance with identical values still
				// raises the event.
				if (Equals(gameChangeSetting, value)) { return; }

				gameChangeSetting = value;
				OnPropertyChanged(nameof(GameChangeSetting));
			}
		}

		public NewGameAssignmentNotificationSetting NewGameSetting
		{
			get { return newGameSetting; }
			set
			{
				if (Equals(newGameSetting, value)) { return; }

				newGameSetting = value;
				OnPropertyChanged(nameof(NewGameSetting));
			}
		}

		public GamePaidNotificationSetting GamePaidSetting
		{
			get { return gamePaidSetting; }
			set
			{
				if (Equals(gamePaidSetting, value)) { return; }

				gamePaidSetting = value;
				OnPropertyChanged(nameof(GamePaidSetting));
			}
		}

		public GroupAnnouncementNotificationSetting GroupAnnouncementSetting
		{
			get { return groupAnnouncementSetting; }
			set
			{
				if (Equals(groupAnnouncementSetting, value)) { return; }

				groupAnnouncementSetting = value;
				OnPropertyChanged(nameof(GroupAnnouncementSetting));
			}
		}

		public GameReminderNotificationSetting GameReminderSetting
		{
			get { return gameReminderSetting; }
			set
			{
				if (Equals(gameReminderSetting, value)) { return; }

				gameReminderSetting = value;
				OnPropertyChanged(nameof(GameReminderSetting));
			}
		}

		public MassEmailNotificationSetting MassEmailSetting
		{
			get { return massEmailSetting; }
			set
			{
				if (Equals(massEmailSetting, value)) { return; }

				massEmailSetting = value;
				OnPropertyChanged(nameof(MassEmailSetting));
			}
		}

		public PostGameReportReminderNotificationSetting PostGameReportReminderSetting
		{
			get { return postGameReportReminderSetting; }
			set
			{
				if (Equals(postGameReportReminderSetting, value)) { return; }

				postGameReportReminderSetting = value;
				OnPropertyChanged(nameof(PostGameReportReminderSetting));
			}
		}

		/// <summary>
		/// Kept out of serialization, so saving the settings never tries to write out their
		/// subscribers.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate first means that if the last subscriber detaches on another
			// thread, the value cannot become null between the check and the call.
			var handler = PropertyChanged;

			handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
