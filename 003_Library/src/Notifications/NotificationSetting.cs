/*
 * Holds one notification setting's id and enabled flag, and raises PropertyChanged only when one
 * of them actually changes, so bound views can react. Subclasses add nothing except a fixed
 * notification type.
 */
using System;
using System.ComponentModel;

namespace Library.Notifications
{
	public class NotificationSetting : INotifyPropertyChanged
	{
		private string id;
		private bool isEnabled;

		public string Id
		{
			get { return id; }
			set
			{
				if (String.Equals(id, value, StringComparison.Ordinal)) { return; }

				id = value;
				OnPropertyChanged(nameof(Id));
			}
		}

		/// <summary>
		/// The base class returns the enum's default value; every subclass shown overrides it with
		/// its own constant.
		/// </summary>
		public virtual NotificationType Type { get; }

		public bool IsEnabled
		{
			get { return isEnabled; }
			set
			{
				if (Equals(isEnabled, value)) { return; }

				isEnabled = value;
				OnPropertyChanged(nameof(IsEnabled));
			}
		}

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		public virtual void OnPropertyChanged(string propertyName)
		{
			var handler = PropertyChanged;

			handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
