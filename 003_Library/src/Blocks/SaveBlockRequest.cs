/*
 * Bindable form state for creating or editing a block. Each setter stores its value only when it
 * differs, then raises PropertyChanged with the property's name. BlocksService.SaveBlock reads
 * ExistingBlock and GroupIds to decide which group links to delete, then posts the whole request
 * as the save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Library.Blocks
{
    public sealed class SaveBlockRequest : INotifyPropertyChanged
    {
        public SaveBlockRequest()
        {
            // Starts empty rather than null, so SaveBlock's Contains check works when no group is
            // chosen.
            GroupIds = new List<string>();
        }

        public BlockOverview ExistingBlock
        {
            get { return _existingBlock; }
            set
            {
                // Compared by reference: assigning a different object with equal contents still
                // raises the event. A null value makes SaveBlock skip the delete step.
                if (_existingBlock == value)
                    return;
                _existingBlock = value;
                OnPropertyChanged("ExistingBlock");
            }
        }

        public IEnumerable<string> GroupIds
        {
            get { return _groupIds; }
            set
            {
                // Also compared by reference, so a new list holding the same ids counts as a
                // change. SaveBlock calls Contains on this value when ExistingBlock is set, so it
                // expects it not to be null.
                if (_groupIds == value)
                    return;
                _groupIds = value;
                OnPropertyChanged("GroupIds");
            }
        }

        /// <summary>
        /// Kept as a TimeSpan, separate from the DateTime held in StartDate.
        /// </summary>
        public TimeSpan StartTime
        {
            get { return _startTime; }
            set
            {
                // Equals on these value types compares values, so setting the same time again
                // raises nothing.
                if (Equals(_startTime, value))
                    return;
                _startTime = value;
                OnPropertyChanged("StartTime");
            }
        }

        public TimeSpan EndTime
        {
            get { return _endTime; }
            set
            {
                if (Equals(_endTime, value))
                    return;
                _endTime = value;
                OnPropertyChanged("EndTime");
            }
        }

        public bool IsAllDay
        {
            get { return _isAllDay; }
            set
            {
                if (Equals(_isAllDay, value))
                    return;
                _isAllDay = value;
                OnPropertyChanged("IsAllDay");
            }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (Equals(_startDate, value))
                    return;
                _startDate = value;
                OnPropertyChanged("StartDate");
            }
        }

        public DateTime RepeatThroughDate
        {
            get { return _repeatThroughDate; }
            set
            {
                if (Equals(_repeatThroughDate, value))
                    return;
                _repeatThroughDate = value;
                OnPropertyChanged("RepeatThroughDate");
            }
        }

        public bool IsRepeat
        {
            get { return _isRepeat; }
            set
            {
                if (Equals(_isRepeat, value))
                    return;
                _isRepeat = value;
                OnPropertyChanged("IsRepeat");
            }
        }

        public string Note
        {
            get { return _note; }
            set
            {
                // Ordinal comparison: text that differs only in case counts as a change.
                if (string.Equals(_note, value, StringComparison.Ordinal))
                    return;
                _note = value;
                OnPropertyChanged("Note");
            }
        }

        public bool IsFirm
        {
            get { return _isFirm; }
            set
            {
                if (Equals(_isFirm, value))
                    return;
                _isFirm = value;
                OnPropertyChanged("IsFirm");
            }
        }

        /// <summary>
        /// The attribute targets the generated delegate field, so subscribers are not serialized
        /// with the request.
        /// </summary>
        [field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            // Copying to a local means a handler removed on another thread between the check and
            // the call cannot cause a null invoke.
            PropertyChangedEventHandler tmp = PropertyChanged;
            if (tmp != null)
            {
                tmp(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Fields

        /// <summary>
        /// Until set, the fields hold their defaults: null block and note, zero times,
        /// DateTime.MinValue dates and false flags.
        /// </summary>
        private BlockOverview _existingBlock;
        private IEnumerable<string> _groupIds;
        private TimeSpan _startTime;
        private TimeSpan _endTime;
        private bool _isAllDay;
        private DateTime _startDate;
        private DateTime _repeatThroughDate;
        private bool _isRepeat;
        private string _note;
        private bool _isFirm;

        #endregion
    }
}
