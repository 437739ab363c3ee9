using System;
using UI.Common.CustomElements;
using Xamarin.Forms;

namespace UI.SaveBlock
{
    public partial class SaveBlockPage : BaseContentPage
    {
        public SaveBlockPage()
        {
            InitializeComponent();

            _startTime.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName != nameof(TimePicker.Time)) return;
                // Keeps the end time after the start: a 9:00 start with a 9:00 or earlier end
                // moves the end to 10:00. A start of 23:00 or later yields an end past 24 hours,
                // which TimePicker may not accept.
                if (_startTime.Time >= _endTime.Time)
                    _endTime.Time = _startTime.Time.Add(new TimeSpan(1, 0, 0));
            };

            // Keeps the repeat-through date strictly after the start date.
            _startDate.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName != nameof(DatePicker.Date)) return;
                if (_startDate.Date >= _repeatThroughDate.Date)
                    SetRepeatThroughDateToDayAfterStartDate();
            };

            _repeatToggle.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName != nameof(Switch.IsToggled)) return;
                // Only turning repeat on resets the through date; turning it off leaves it
                // unchanged.
                if (_repeatToggle.IsToggled)
                    SetRepeatThroughDateToDayAfterStartDate();
            };
        }

        private void SetRepeatThroughDateToDayAfterStartDate()
        {
            _repeatThroughDate.Date = _startDate.Date.AddDays(1);
        }
    }
}
