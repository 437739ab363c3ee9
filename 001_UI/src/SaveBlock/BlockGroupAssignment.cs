/*
 * Pairs a contact group with a selected flag, one item per group in the block editor's group list.
 * Both properties raise PropertyChanged only when their value actually changes, so a bound check
 * box and this object stay in step.
 */
using System;
using System.ComponentModel;
using Library.Contacts;

namespace UI.SaveBlock
{
    public sealed class BlockGroupAssignment : INotifyPropertyChanged
    {
        private bool isSelected;
        private GroupOverview group;

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                // Compares the two bools by value; setting the same value again raises no event.
                if (Equals(this.isSelected, value))
                {
                    return;
                }

                this.isSelected = value;
                this.OnPropertyChanged(nameof(IsSelected));
            }
        }

        public GroupOverview Group
        {
            get
            {
                return this.group;
            }
            set
            {
                // Returns early when the same group is assigned again, so no notification is
                // raised for it.
                if (this.group == value)
                {
                    return;
                }

                this.group = value;
                this.OnPropertyChanged(nameof(Group));
            }
        }

        /// <summary>
        /// The attribute is applied to the compiler-generated field behind the event, so
        /// serializing this object does not try to serialize its subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, the null-conditional call does nothing.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
