/*
 * A change-notifying pair of string identifiers that links one block to one group. Each setter
 * raises PropertyChanged only when the value actually changes, so bindings are not refreshed by
 * repeated assignments of the same value.
 */
using System;
using System.ComponentModel;

namespace Library.Blocks
{
    public sealed class BlockGroupAssociation : INotifyPropertyChanged
    {
        private string _blockId;
        private string _groupId;

        public string BlockId
        {
            get => _blockId;
            set
            {
                // The comparison is ordinal and case-sensitive, and two nulls count as equal, so
                // assigning null to an unset id raises no event.
                if (string.Equals(_blockId, value, StringComparison.Ordinal)) return;
                _blockId = value;
                OnPropertyChanged(nameof(BlockId));
            }
        }

        public string GroupId
        {
            get => _groupId;
            set
            {
                if (string.Equals(_groupId, value, StringComparison.Ordinal)) return;
                _groupId = value;
                OnPropertyChanged(nameof(GroupId));
            }
        }

        #region Property Change Notification

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            // Copying the event to a local first means a handler removed on another thread between
            // the check and the call cannot cause a null dereference.
            var handler = PropertyChanged;

            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
