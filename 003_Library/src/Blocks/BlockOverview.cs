/*
 * A schedule entry for a block that holds its time span, its note, its firm and read-only flags,
 * and the group links it belongs to. Every setter skips equal values and otherwise raises
 * PropertyChanged. IsEqualForUpdate matches two entries by shared block and group ids, not by
 * their times or notes.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Library.Schedule;

#endregion

namespace Library.Blocks
{
    public sealed class BlockOverview : IScheduleItem, INotifyPropertyChanged
    {
        private IEnumerable<BlockGroupAssociation> _groups;
        private string _note;
        private DateTime _startTime;
        private DateTime _endTime;
        private bool _isFirm;
        private bool _isReadOnly;

        public IEnumerable<BlockGroupAssociation> Groups
        {
            get => _groups;
            set
            {
                // This is a reference comparison, so assigning a different collection with the
                // same contents still raises the event.
                if (_groups == value) return;
                _groups = value;
                OnPropertyChanged(nameof(Groups));
            }
        }

        public string Note
        {
            get => _note;
            set
            {
                if (string.Equals(_note, value, StringComparison.Ordinal)) return;
                _note = value;
                OnPropertyChanged(nameof(Note));
            }
        }

        public DateTime StartTime
        {
            get => _startTime;
            set
            {
                if (Equals(_startTime, value)) return;
                _startTime = value;
                OnPropertyChanged(nameof(StartTime));
            }
        }

        public DateTime EndTime
        {
            get => _endTime;
            set
            {
                if (Equals(_endTime, value)) return;
                _endTime = value;
                OnPropertyChanged(nameof(EndTime));
            }
        }

        /// <summary>
        /// Returns true when at least one link in the other entry has the same GroupId and BlockId
        /// as some link here. For example, here {(b1,g1)} and there {(b1,g2),(b1,g1)} gives true. A
        /// non-BlockOverview or an empty link list on either side gives false.
        /// </summary>
        public bool IsEqualForUpdate(IScheduleItem item)
        {
            if (!(item is BlockOverview otherBlock)) return false;
            return otherBlock.Groups.Any(otherGroup => Groups.Any(g =>
                g.GroupId == otherGroup.GroupId && g.BlockId == otherGroup.BlockId));
        }

        public bool IsFirm
        {
            get => _isFirm;
            set
            {
                if (Equals(_isFirm, value)) return;
                _isFirm = value;
                OnPropertyChanged(nameof(IsFirm));
            }
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                if (Equals(_isReadOnly, value)) return;
                _isReadOnly = value;
                OnPropertyChanged(nameof(IsReadOnly));
            }
        }

        public BlockOverview()
        {
            // A new entry starts with an empty list, so Groups is not null unless a caller later
            // assigns null.
            Groups = new List<BlockGroupAssociation>();
        }

        #region Property Change Notification
        /// <summary>
        /// The attribute applies to the event's backing field, which keeps subscribed handlers out
        /// of serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;

            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
