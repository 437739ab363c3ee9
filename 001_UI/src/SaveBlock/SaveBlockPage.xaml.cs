/*
 * Keeps the block-editing form's pickers consistent: handlers attached in the constructor keep the
 * end time after the start time, and move the repeat-through date to the day after the start date.
 */
using System;
using Library.Blocks;
using UI.Common.CustomElements;
using Xamarin.Forms;

namespace UI.SaveBlock
{
    public partial class SaveBlockPage : BaseContentPage
    {
        public SaveBlockPage()
        {
            // Must run before the handlers are attached, because it assigns the named XAML
            // controls they use.
            InitializeComponent();

            _startTime.PropertyChanged += (sender, args) =>
            {
                // PropertyChanged fires for every property, so only Time changes count.
                if (args.PropertyName != nameof(TimePicker.Time)) return;
                // Keeps the end time after the start: a 9:00 start with a 9:00 or earlier end
                // moves the end to 10:00. The end stops at 23:59, the last time of the day.
                if (_startTime.Time >= _endTime.Time)
                    _endTime.Time = new TimeSpan(Math.Min(_startTime.Time.Add(new TimeSpan(1, 0, 0)).Ticks, IsBlockAllDayValueConverterHelper.BlockAllDayEndTime.Ticks));
            };

            _startDate.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName != nameof(DatePicker.Date)) return;
                // A start moved to the 10th with repeat-through on the 10th or earlier moves
                // repeat-through to the 11th.
                if (_startDate.Date >= _repeatThroughDate.Date)
                    SetRepeatThroughDateToDayAfterStartDate();
            };

            _repeatToggle.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName != nameof(Switch.IsToggled)) return;
                // Switching repeat on always resets the date, even a valid later one; switching
                // off leaves it.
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
