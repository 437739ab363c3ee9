using System;
using System.ComponentModel;

namespace Library.Inbox
{
    /// <summary>
    /// One row of the inbox, an email or an announcement; IsUnread raises PropertyChanged so the
    /// list drops the bold text once the item is opened.
    /// </summary>
    public sealed class InboxItemOverview : INotifyPropertyChanged
    {
        public string Id { get; set; }
        public string Source { get; set; }
        public string From { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public DateTime Date { get; set; }
        public InboxOrigin Origin { get; set; }
        public bool IsTruncated { get; set; }

        public bool IsUnread
        {
            get { return _isUnread; }
            set
            {
                if (_isUnread == value)
                    return;
                _isUnread = value;
                OnPropertyChanged("IsUnread");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler tmp = PropertyChanged;
            if (tmp != null)
            {
                tmp(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Fields

        private bool _isUnread;

        #endregion
    }
}
