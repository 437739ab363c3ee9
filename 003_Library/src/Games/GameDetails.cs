/*
 * Holds the full details of one game as a bindable object. Each property setter first compares the
 * incoming value with the stored one, and only when they differ does it store the value and call
 * OnPropertyChanged to raise PropertyChanged. Strings are compared ordinally and value types
 * through object.Equals. Object-valued properties (the two sequences, Assigner, Payer and
 * PostgameReport) are compared by reference, so edits inside an object already assigned raise
 * nothing. The constructor fills those properties with empty or new instances. IsEqualForUpdate
 * lets schedule code match two copies of the same game by Id.
 */
using System.Collections.Generic;
using Library.Contacts;

namespace Library.Games
{
    /// <summary>
    /// Sealed, so no subclass can override how its setters compare values or raise notifications.
    /// </summary>
    public sealed class GameDetails : IAddressedEntity, IGame, System.ComponentModel.INotifyPropertyChanged
    {
        string id;
        string tag;
        string assigningGroupName;
        string homeTeamName;
        string awayTeamName;
        string sport;
        string level;
        string gender;
        /// <summary>
        /// Backs SiteName; the setter raises the property name, not the field name.
        /// </summary>
        string site;
        /// <summary>
        /// Backs SubsiteName.
        /// </summary>
        string subsite;
        int distance;
        InvitationStatus invitationStatus;
        string gameStatus;
        IEnumerable<Official> officials;
        IEnumerable<UserOverview> siteContacts;
        UserOverview assigner;
        Payer payer;
        System.DateTime? paidDate;
        decimal travelFee;
        decimal perdiem;
        decimal gameFee;
        /// <summary>
        /// Stored on its own: setting GameFee, TravelFee or PerDiem never changes it. With GameFee
        /// 50 and TravelFee 10, TotalFee stays whatever was last assigned.
        /// </summary>
        decimal totalFee;
        string uniqueSlotId;
        string positionName;
        string address1;
        string address2;
        string city;
        string state;
        string postalCode;
        /// <summary>
        /// Backs StartTime; end backs EndTime. Nothing here checks that the start comes before the
        /// end.
        /// </summary>
        System.DateTime begin;
        System.DateTime end;
        PostgameReport postGameReport;
        bool isHoldDate;
        string groupId;
        bool hasContract;

        /// <summary>
        /// Starts the reference-typed properties at empty sequences or new objects, so a fresh
        /// instance can be read without null checks. A caller can still assign null later, since no
        /// setter rejects it.
        /// </summary>
        public GameDetails()
        {
            // Assigning through the properties runs their setters. No handler can be subscribed
            // yet inside the constructor, so OnPropertyChanged returns without raising anything.
            Officials = System.Linq.Enumerable.Empty<Official>();
            SiteContacts = System.Linq.Enumerable.Empty<UserOverview>();
		    Assigner = new UserOverview();
		    this.Payer = new Payer();
            this.PostgameReport = new PostgameReport();
        }

        public string Id
        {
            get { return id; }
            set
            {
                // Ordinal comparison is case-sensitive and culture-free. Changing "abc" to "ABC"
                // raises Id, null over null raises nothing, and null to an empty string raises
                // because the two are not equal.
                if (string.Equals (id, value, System.StringComparison.Ordinal)) return;
                id = value;
                OnPropertyChanged ("Id");
            }
        }

        public string Tag
        {
            get { return tag; }
            set
            {
                if (string.Equals (tag, value, System.StringComparison.Ordinal)) return;
                tag = value;
                OnPropertyChanged ("Tag");
            }
        }

        public string AssigningGroupName
        {
            get { return assigningGroupName; }
            set
            {
                if (string.Equals (assigningGroupName, value, System.StringComparison.Ordinal)) return;
                assigningGroupName = value;
                OnPropertyChanged ("AssigningGroupName");
            }
        }

        public string HomeTeamName
        {
            get { return homeTeamName; }
            set
            {
                if (string.Equals (homeTeamName, value, System.StringComparison.Ordinal)) return;
                homeTeamName = value;
                OnPropertyChanged ("HomeTeamName");
            }
        }

        public string AwayTeamName
        {
            get { return awayTeamName; }
            set
            {
                if (string.Equals (awayTeamName, value, System.StringComparison.Ordinal)) return;
                awayTeamName = value;
                OnPropertyChanged ("AwayTeamName");
            }
        }

        public string Sport
        {
            get { return sport; }
            set
            {
                if (string.Equals (sport, value, System.StringComparison.Ordinal)) return;
                sport = value;
                OnPropertyChanged ("Sport");
            }
        }

        public string Level
        {
            get { return level; }
            set
            {
                if (string.Equals (level, value, System.StringComparison.Ordinal)) return;
                level = value;
                OnPropertyChanged ("Level");
            }
        }

        public string Gender
        {
            get { return gender; }
            set
            {
                if (string.Equals (gender, value, System.StringComparison.Ordinal)) return;
                gender = value;
                OnPropertyChanged ("Gender");
            }
        }

        /// <summary>
        /// The event name passed is SiteName, matching the property, which is the name binding
        /// listeners look for.
        /// </summary>
        public string SiteName
        {
            get { return site; }
            set
            {
                if (string.Equals (site, value, System.StringComparison.Ordinal)) return;
                site = value;
                OnPropertyChanged ("SiteName");
            }
        }

        public string SubsiteName
        {
            get { return subsite; }
            set
            {
                if (string.Equals (subsite, value, System.StringComparison.Ordinal)) return;
                subsite = value;
                OnPropertyChanged ("SubsiteName");
            }
        }

        public int Distance {
            get {
                return distance;
            }
            set {
                // object.Equals boxes both ints and compares their values, so assigning 12 over 12
                // neither stores nor raises anything.
                if (object.Equals (distance, value)) {
                    return;
                }
                distance = value;
                OnPropertyChanged ("Distance");
            }
        }

        public InvitationStatus InvitationStatus {
            get {
                return invitationStatus;
            }
            set {
                // Enum values are compared by their underlying value, so setting the current
                // status again raises nothing.
                if (object.Equals (invitationStatus, value)) {
                    return;
                }
                invitationStatus = value;
                OnPropertyChanged ("InvitationStatus");
            }
        }

        public string GameStatus {
            get {
                return gameStatus;
            }
            set {
                if (string.Equals (gameStatus, value, System.StringComparison.Ordinal)) {
                    return;
                }
                gameStatus = value;
                OnPropertyChanged ("GameStatus");
            }
        }

        public IEnumerable<Official> Officials
        {
            get { return officials; }
            set
            {
                // This is a reference check only. Assigning a new sequence holding the same
                // officials still raises Officials. Items changed in the collection behind the
                // current sequence raise nothing here.
                if (object.ReferenceEquals (officials, value)) return;
                officials = value;
                OnPropertyChanged ("Officials");
            }
        }

        public IEnumerable<UserOverview> SiteContacts
        {
            get { return siteContacts; }
            set
            {
                if (object.ReferenceEquals (siteContacts, value)) return;
                siteContacts = value;
                OnPropertyChanged ("SiteContacts");
            }
        }

        public UserOverview Assigner
        {
            get { return assigner; }
            set
            {
                // Replacing the assigner with another object raises Assigner even if its contents
                // match. Changes made inside the existing UserOverview are not reported by this
                // class.
                if (object.ReferenceEquals (assigner, value)) return;
                assigner = value;
                OnPropertyChanged ("Assigner");
            }
        }

        public Payer Payer {
            get { return payer; }
            set {
                if (object.ReferenceEquals (payer, value)) {
                    return;
                }
                payer = value;
                OnPropertyChanged ("Payer");
            }
        }

        public System.DateTime? PaidDate {
            get { return paidDate; }
            set {
                // For the nullable date, null over null raises nothing. Null to a date, or a date
                // to null, raises PaidDate. Two equal dates raise nothing.
                if (object.Equals (paidDate, value)) {
                    return;
                }
                paidDate = value;
                OnPropertyChanged ("PaidDate");
            }
        }

        public decimal TravelFee {
            get {
                return travelFee;
            }
            set {
                // Decimal equality ignores scale. Replacing 10.0 with 10.00 raises nothing, and
                // the stored value keeps its old scale of 10.0; the same holds for the other fee
                // setters.
                if (object.Equals (travelFee, value)) {
                    return;
                }
                travelFee = value;
                OnPropertyChanged ("TravelFee");
            }
        }

        public decimal PerDiem {
            get {
                return perdiem;
            }
            set {
                if (object.Equals (perdiem, value)) {
                    return;
                }
                perdiem = value;
                OnPropertyChanged ("PerDiem");
            }
        }

        public decimal GameFee {
            get {
                return gameFee;
            }
            set {
                if (object.Equals (gameFee, value)) {
                    return;
                }
                gameFee = value;
                OnPropertyChanged ("GameFee");
            }
        }

        public decimal TotalFee {
            get {
                return totalFee;
            }
            set {
                if (object.Equals (totalFee, value)) {
                    return;
                }
                totalFee = value;
                OnPropertyChanged ("TotalFee");
            }
        }

        public string UniqueSlotId
        {
            get {
                return uniqueSlotId;
            }
            set
            {
                if (string.Equals (uniqueSlotId, value, System.StringComparison.Ordinal)) {
                    return;
                }
                uniqueSlotId = value;
                OnPropertyChanged ("UniqueSlotId");
            }
        }

        public string PositionName
        {
            get {
                return positionName;
            }
            set
            {
                if (string.Equals (positionName, value, System.StringComparison.Ordinal)) {
                    return;
                }
                positionName = value;
                OnPropertyChanged("PositionName");
            }
        }

        public string Address1
        {
            get { return address1; }
            set
            {
                if (string.Equals (address1, value, System.StringComparison.Ordinal)) {
                    return;
                }
                address1 = value;
                OnPropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get { return address2; }
            set
            {
                if (string.Equals (address2, value, System.StringComparison.Ordinal)) {
                    return;
                }
                address2 = value;
                OnPropertyChanged("Address2");
            }
        }

        public string City
        {
            get { return city; }
            set
            {
                if (string.Equals (city, value, System.StringComparison.Ordinal)) {
                    return;
                }
                city = value;
                OnPropertyChanged("City");
            }
        }

        public string State
        {
            get { return state; }
            set
            {
                if (string.Equals (state, value, System.StringComparison.Ordinal)) {
                    return;
                }
                state = value;
                OnPropertyChanged("State");
            }
        }

        public string PostalCode
        {
            get { return postalCode; }
            set
            {
                if (string.Equals (postalCode, value, System.StringComparison.Ordinal)) {
                    return;
                }
                postalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }

        public System.DateTime StartTime
        {
            get { return begin; }
            set
            {
                // DateTime equality compares ticks only. A value that differs just in Kind, such
                // as the same clock time marked UTC instead of local, counts as unchanged, and the
                // new Kind is not stored.
                if (object.Equals (begin, value)) {
                    return;
                }
                begin = value;
                OnPropertyChanged("StartTime");
            }
        }

        public System.DateTime EndTime
        {
            get { return end; }
            set
            {
                if (object.Equals (end, value)) {
                    return;
                }
                end = value;
                OnPropertyChanged("EndTime");
            }
        }

        /// <summary>
        /// Matches only another GameDetails whose Id is equal under the ordinal string ==. A
        /// GameOverview for the same game gives false, and two instances whose Id is null count as
        /// equal.
        /// </summary>
        public bool IsEqualForUpdate (Schedule.IScheduleItem item)
        {
            var details = item as GameDetails;
            return details != null && details.Id == Id;
        }

        public PostgameReport PostgameReport
        {
            get { return postGameReport; }
            set
            {
                // As with Payer, a different report object raises PostgameReport; edits inside the
                // current report are not reported.
                if (object.ReferenceEquals (postGameReport, value)) {
                    return;
                }
                postGameReport = value;
                OnPropertyChanged("PostgameReport");
            }
        }

        public bool IsHoldDate {
            get {
                return isHoldDate;
            }
            set {
                if (object.Equals (isHoldDate, value)) {
                    return;
                }
                isHoldDate = value;
                OnPropertyChanged("IsHoldDate");
            }
        }

        public string GroupId {
            get {
                return groupId;
            }
            set
            {
                if (string.Equals (groupId, value, System.StringComparison.Ordinal)) {
                    return;
                }
                groupId = value;
                OnPropertyChanged("GroupId");
            }
        }

        public bool HasContract {
            get {
                return hasContract;
            }
            set {
                if (object.Equals (hasContract, value)) {
                    return;
                }
                hasContract = value;
                OnPropertyChanged("HasContract");
            }
        }

        /// <summary>
        /// The field target applies NonSerialized to the event's backing delegate, so binary
        /// serialization of this object leaves its subscribers out.
        /// </summary>
        [field: System.NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot make the invocation hit null. It is public,
        /// so outside code can raise a notification for any property name, including names this
        /// class does not have.
        /// </summary>
        public void OnPropertyChanged (string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler == null) return;
            handler (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
        }
    }
}
