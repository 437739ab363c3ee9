/*
 * Holds one calendar day's date and display flags. Each setter raises PropertyChanged with its
 * property's name only when the new value differs from the stored one, so bound views refresh only
 * on real changes.
 */
using System;
using System.ComponentModel;

namespace UI.Schedule.Calendar {
	public sealed class Day : INotifyPropertyChanged {
		DateTime _Date;
		public DateTime Date {
			get { return _Date; }
			set {
				// Assigning the same date returns here, so no event is raised.
				if (Equals(_Date, value))
					return;
				_Date = value;
				OnPropertyChanged("Date");
			}
		}

		/// <summary>
		/// The explicit event accessors let this attribute apply to the backing delegate field,
		/// which keeps subscribers out of any serialized copy.
		/// </summary>
		[NonSerialized]
		PropertyChangedEventHandler _propertyChanged;
		public event PropertyChangedEventHandler PropertyChanged {
			add { _propertyChanged += value; }
			remove { _propertyChanged -= value; }
		}

		public void OnPropertyChanged(string propertyName) {
			// Copying the delegate to a local means a handler that unsubscribes between the null
			// check and the call cannot cause a null dereference.
			var changed = _propertyChanged;
			if (changed != null)
				changed(this, new PropertyChangedEventArgs(propertyName));
		}

		bool _IsToday;
		public bool IsToday {
			get { return _IsToday; }
			set {
				if (Equals(_IsToday, value))
					return;
				_IsToday = value;
				OnPropertyChanged("IsToday");
			}
		}

		bool _IsInCurrentMonth;
		public bool IsInCurrentMonth {
			get { return _IsInCurrentMonth; }
			set {
				if (Equals(_IsInCurrentMonth, value))
					return;
				_IsInCurrentMonth = value;
				OnPropertyChanged("IsInCurrentMonth");
			}
		}

		bool _IsTapped;
		public bool IsTapped {
			get { return _IsTapped; }
			set {
				if (Equals(_IsTapped, value))
					return;
				_IsTapped = value;
				OnPropertyChanged("IsTapped");
			}
		}

		bool _HasBlocks;
		public bool HasBlocks {
			get { return _HasBlocks; }
			set {
				if (Equals(_HasBlocks, value))
					return;
				_HasBlocks = value;
				OnPropertyChanged("HasBlocks");
			}
		}

		bool _HasGames;
		public bool HasGames {
			get { return _HasGames; }
			set {
				if (Equals(_HasGames, value))
					return;
				_HasGames = value;
				OnPropertyChanged("HasGames");
			}
		}
	}
}
