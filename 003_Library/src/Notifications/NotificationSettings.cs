using System;
using System.ComponentModel;

namespace Library.Notifications
{
	/// <summary>
	/// Groups one setting object per notification kind and raises PropertyChanged when any of them
	/// is replaced.
	/// </summary>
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
				// Equals uses reference equality here, so assigning the same instance raises no
				// event, while a new instance always does.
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
		/// Keeps the handler list out of serialization so listeners are not carried along with the
		/// data.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler propertyChanged;
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// Lock-free subscribe: rebuild the list from a snapshot and retry if another
				// thread swapped the field first.
				var propertyChangedPrev = propertyChanged;
				PropertyChangedEventHandler propertyChangedNext;
				do
				{
					propertyChangedNext = propertyChangedPrev;
					var propertyChangedNew = (PropertyChangedEventHandler)Delegate.Combine((Delegate)propertyChangedNext, (Delegate)value);
					// CompareExchange writes only when the field still holds the snapshot; it
					// returns the value it saw, which drives the retry test.
					propertyChangedPrev = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, propertyChangedNew, propertyChangedNext);
				}
				while ((object)propertyChangedPrev != (object)propertyChangedNext);
			}
			remove
			{
				// Same retry loop as add; removing a handler that is not present leaves the list
				// unchanged.
				var propertyChangedPrev = propertyChanged;
				PropertyChangedEventHandler propertyChangedNext;
				do
				{
					propertyChangedNext = propertyChangedPrev;
					var propertyChangedNew = (PropertyChangedEventHandler)Delegate.Remove((Delegate)propertyChangedNext, (Delegate)value);
					propertyChangedPrev = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, propertyChangedNew, propertyChangedNext);
				}
				while ((object)propertyChangedPrev != (object)propertyChangedNext);
			}
		}

		public void OnPropertyChanged(string propertyName)
		{
			// Copying the field first keeps a concurrent unsubscribe from nulling it between the
			// check and the call.
			var propertyChangedCopy = this.propertyChanged;
			if (propertyChangedCopy != null)
			{
				propertyChangedCopy(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
