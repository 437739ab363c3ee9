/*
 * Holds a short summary of one game: identity, sport and level, start and end times, invitation
 * and game status, site names, and flags for a needed postgame report, a hold date and payment. As
 * in GameDetails, each setter stores the value and raises PropertyChanged only when it differs
 * from the stored one, comparing strings ordinally and value types with object.Equals. It has no
 * constructor, so strings start null, flags false and both times at DateTime.MinValue.
 */
namespace Library.Games
{
    public sealed class GameOverview : IGame, System.ComponentModel.INotifyPropertyChanged
    {
        string id;
        string sport;
        string level;
        System.DateTime begin;
        System.DateTime end;
        InvitationStatus invitationStatus;
        string gameStatus;
        string siteName;
        string subsiteName;
        bool needsPostgame;
        bool isHoldDate;
		/// <summary>
		/// Only a flag; nothing in this class derives it from a paid date.
		/// </summary>
		bool isPaid;

        public string Id {
            get { return this.id; }
            set
            {
                if (string.Equals (id, value, System.StringComparison.Ordinal)) return;
                this.id = value;
                OnPropertyChanged("Id");
            }
        }

        public string Sport
        {
            get { return this.sport; }
            set
            {
                if (string.Equals (sport, value, System.StringComparison.Ordinal)) return;
                this.sport = value;
                OnPropertyChanged("Sport");
            }
        }

        public string Level {
            get { return this.level; }
            set
            {
                if (string.Equals (level, value, System.StringComparison.Ordinal)) return;
                this.level = value;
                OnPropertyChanged("Level");
            }
        }

        public System.DateTime StartTime {
            get { return this.begin; }
            set
            {
                // DateTime equality ignores Kind, so the same ticks with a different Kind leave
                // the stored value and raise nothing.
                if (object.Equals (begin, value)) return;
                this.begin = value;
                OnPropertyChanged("StartTime");
            }
        }

        public System.DateTime EndTime {
            get { return this.end; }
            set
            {
                if (object.Equals (end, value)) return;
                this.end = value;
                OnPropertyChanged("EndTime");
            }
        }

        /// <summary>
        /// Matches only another GameOverview with an equal Id; a GameDetails for the same game
        /// gives false, and two null Ids count as equal.
        /// </summary>
        public bool IsEqualForUpdate (Schedule.IScheduleItem item)
        {
            var overview = item as GameOverview;
            return overview != null && overview.Id == Id;
        }

        public InvitationStatus InvitationStatus
        {
            get { return this.invitationStatus; }
            set
            {
                if (object.Equals (invitationStatus, value)) return;
                this.invitationStatus = value;
                OnPropertyChanged("InvitationStatus");
            }
        }

        public string GameStatus
        {
            get { return this.gameStatus; }
            set
            {
                if (string.Equals (gameStatus, value, System.StringComparison.Ordinal)) return;
                this.gameStatus = value;
                OnPropertyChanged("GameStatus");
            }
        }

        public string SiteName
        {
            get { return this.siteName; }
            set
            {
                if (string.Equals (siteName, value, System.StringComparison.Ordinal)) {
                    return;
                }
                this.siteName = value;
                OnPropertyChanged("SiteName");
            }
        }

        public string SubsiteName
        {
            get { return this.subsiteName; }
            set
            {
                if (string.Equals (subsiteName, value, System.StringComparison.Ordinal)) {
                    return;
                }
                this.subsiteName = value;
                OnPropertyChanged("SubsiteName");
            }
        }

        /// <summary>
        /// Backed by needsPostgame, and raises the property name NeedsPostgameReport rather than
        /// the field name.
        /// </summary>
        public bool NeedsPostgameReport
        {
            get { return this.needsPostgame; }
            set
            {
                if (object.Equals (needsPostgame, value)) {
                    return;
                }
                this.needsPostgame = value;
                OnPropertyChanged("NeedsPostgameReport");
            }
        }

        public bool IsHoldDate {
            get { return this.isHoldDate; }
            set {
                if (object.Equals (isHoldDate, value)) {
                    return;
                }
                this.isHoldDate = value;
                OnPropertyChanged ("IsHoldDate");
            }
        }

        public bool IsPaid {
            get { return this.isPaid; }
            set {
                if (object.Equals (isPaid, value)) {
                    return;
                }
                this.isPaid = value;
                OnPropertyChanged ("IsPaid");
            }
        }

        /// <summary>
        /// NonSerialized on the backing delegate keeps subscribers out of binary serialization of
        /// the summary.
        /// </summary>
        [field: System.NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy guards against the handler being removed between the null check and the
        /// call. It is public, so callers can raise any property name.
        /// </summary>
        public void OnPropertyChanged (string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler == null) return;
            handler (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
        }
    }
}
