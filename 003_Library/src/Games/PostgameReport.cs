/*
 * Bindable post-game report holding a permission, both scores and a comment. Each setter stores
 * the new value and raises PropertyChanged with the property's name. A setter does nothing when
 * the value is unchanged, so listeners see exactly one event per real change.
 */
using System;
using System.ComponentModel;

namespace Library.Games
{
    public sealed class PostgameReport : INotifyPropertyChanged
    {
        private PostgameReportPermission _permission;
        private string _homeScore;
        private string _awayScore;
        private string _comment;

        public PostgameReportPermission Permission
        {
            get
            {
                return this._permission;
            }
            set
            {
                // The values are compared with object.Equals, so assigning a value equal to the
                // current one raises no event.
                if (object.Equals(this._permission, value))
                    return;
                
                this._permission = value;
                this.OnPropertyChanged("Permission");
            }
        }

        public string HomeScore
        {
            get { return this._homeScore; }
            set
            {
                // The comparison is ordinal: setting "2" over "2" is skipped, but a change in
                // letter case only, or a change to or from null, counts as a change and raises the
                // event.
                if (String.Equals(this._homeScore, value, StringComparison.Ordinal))
                    return;

                this._homeScore = value;
                this.OnPropertyChanged("HomeScore");
            }
        }

        public string AwayScore
        {
            get { return this._awayScore; }
            set
            {
                if (String.Equals(this._awayScore, value, StringComparison.Ordinal))
                    return;

                this._awayScore = value;
                this.OnPropertyChanged("AwayScore");
            }
        }

        public string Comment
        {
            get { return this._comment; }
            set
            {
                if (String.Equals(this._comment, value, StringComparison.Ordinal))
                    return;

                this._comment = value;
                this.OnPropertyChanged("Comment");
            }
        }

        /// <summary>
        /// The attribute keeps subscribed handlers out of serialization of the event's backing
        /// field.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied first, so a handler removed on another thread after the null
            // check cannot make the call fail.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
