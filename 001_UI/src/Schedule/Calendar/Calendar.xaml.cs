/*
 * Shows a six-week month grid whose 42 cells are reused Day models, bound once to the cell layout
 * and re-dated in place whenever the shown month changes. The first-of-month date drives
 * SetUpDays, which fills the leading previous-month cells, the target month and the trailing
 * next-month cells, then sets each cell's flags and the month and year labels. The bound game and
 * block date lists only toggle markers on existing cells. A tap clears every cell's tapped flag,
 * marks one cell and passes its date to the bound command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace UI.Schedule.Calendar
{
    public sealed partial class Calendar : StackLayout
    {
        /// <summary>
        /// Six rows of seven columns, which always holds a full month: at most six leading cells
        /// plus 31 days is 37.
        /// </summary>
        private const int DAYS_IN_CALENDAR = 42;

        /// <summary>
        /// The default is a do-nothing command, so TapDay can call Execute before any binding
        /// supplies one.
        /// </summary>
        public static readonly BindableProperty DateTappedCommandProperty = BindableProperty.Create("DateTappedCommand",
            typeof(Command), typeof(Calendar), new Command(() => { }), BindingMode.TwoWay);

        /// <summary>
        /// Markers are found with Contains on whole DateTime values, so bound dates must be at
        /// midnight to match the cells' dates.
        /// </summary>
        public static readonly BindableProperty DatesWithBlocksProperty = BindableProperty.Create("DatesWithBlocks",
            typeof(IEnumerable<DateTime>), typeof(Calendar), new DateTime[0], BindingMode.TwoWay, propertyChanged: OnDatesWithEventsChanged);

        public static readonly BindableProperty DatesWithGamesProperty = BindableProperty.Create("DatesWithGames",
            typeof(IEnumerable<DateTime>), typeof(Calendar), new DateTime[0], BindingMode.TwoWay, propertyChanged: OnDatesWithEventsChanged);

        public Command DateTappedCommand
        {
            get { return (Command)GetValue(DateTappedCommandProperty); }
            set
            {
                // The equality guard skips SetValue and the extra notification when the same
                // instance is assigned again.
                if (Equals(DateTappedCommand, value)) return;
                SetValue(DateTappedCommandProperty, value);
                OnPropertyChanged();
            }
        }

        // when the dates with events change, update the game and block markers of every day
        private static void OnDatesWithEventsChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var calendar = (Calendar)bindable;
            // If either list is null, no marker is refreshed, and the cells keep their earlier
            // flags.
            if (calendar.DatesWithBlocks == null || calendar.DatesWithGames == null) return;

            foreach (var day in calendar.Days)
            {
                day.HasBlocks = calendar.DatesWithBlocks.Contains(day.Date);
                day.HasGames = calendar.DatesWithGames.Contains(day.Date);
            }
        }

        public IEnumerable<DateTime> DatesWithBlocks
        {
            get { return (IEnumerable<DateTime>)GetValue(DatesWithBlocksProperty); }
            set
            {
                if (Equals(DatesWithBlocks, value)) return;
                SetValue(DatesWithBlocksProperty, value);
                OnPropertyChanged();
            }
        }

        public IEnumerable<DateTime> DatesWithGames
        {
            get { return (IEnumerable<DateTime>)GetValue(DatesWithGamesProperty); }
            set
            {
                if (Equals(DatesWithGames, value)) return;
                SetValue(DatesWithGamesProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The same array and Day instances live for the control's lifetime, so the grid's bindings
        /// stay valid when months change.
        /// </summary>
        private Day[] Days
        {
            get { return _days; }
            set
            {
                if (Equals(_days, value)) return;
                _days = value;
                OnPropertyChanged();
            }
        }
        private Day[] _days;

        private DateTime Today
        {
            get { return _today; }
            set
            {
                if (Equals(_today, value)) return;
                _today = value;
                OnPropertyChanged();
            }
        }
        private DateTime _today;

        private DateTime FirstDayOfTargetMonth
        {
            get { return _firstDayOfTargetMonth; }
            set
            {
                if (Equals(_firstDayOfTargetMonth, value)) return;
                _firstDayOfTargetMonth = value;
                OnPropertyChanged();
            }
        }
        private DateTime _firstDayOfTargetMonth;

        private DateTime TappedDate
        {
            get { return _tappedDate; }
            set
            {
                if (Equals(_tappedDate, value)) return;
                _tappedDate = value;
                OnPropertyChanged();
            }
        }
        private DateTime _tappedDate;

        public Calendar()
        {
            InitializeComponent();

            // The cells must exist before SetUpDays, which only writes into existing slots.
            Days = new Day[DAYS_IN_CALENDAR];
            for (int i = 0; i < DAYS_IN_CALENDAR; i++)
            {
                Days[i] = new Day();
            }

            var firstDay = DateTime.Today;
            FirstDayOfTargetMonth = new DateTime(firstDay.Year, firstDay.Month, 1);
            SetUpDays();

            // SetUpDays has just set Today, so this finds today's cell when today falls in the
            // shown month, which it does on first build.
            var todayModel = Days.FirstOrDefault(d => d.Date == Today);
            if (todayModel != null)
            {
                // today is tapped by default
                TapDay(todayModel);
            }

            // The binding context is set last, after every cell has dates and flags.
            _calendarCells.BindingContext = Days;
        }

        /// <summary>
        /// Set up gadgets with current month day appearance.
        /// </summary>
        private void SetUpDays()
        {
            // Today is refreshed on every rebuild, so moving between months picks up a changed
            // date.
            Today = DateTime.Today;

            var year = FirstDayOfTargetMonth.Year;
            var month = FirstDayOfTargetMonth.Month;

            // model for last month gadget
            var yearForLastMonth = month == 1 ? year - 1 : year;
            var monthForLastMonth = month == 1 ? 12 : month - 1;

            var lastMonthDaysCount = DateTime.DaysInMonth(yearForLastMonth, monthForLastMonth);
            // DayOfWeek counts Sunday as 0, so column 0 is Sunday and this value is also the
            // number of leading cells from the previous month.
            var firstDayDayOfWeek = (int)(new DateTime(year, month, 1).DayOfWeek);
            // For example, if the month starts on Wednesday (3) after a 30-day month, this gives
            // 28, and cells 0 to 2 show the 28th to the 30th.
            var previousMonthFirstDay = lastMonthDaysCount - firstDayDayOfWeek + 1;

            for (int i = 0; i < firstDayDayOfWeek; i++)
            {
                var day = Days[i];
                day.Date = new DateTime(yearForLastMonth, monthForLastMonth, previousMonthFirstDay + i);
                SetDecorators(day, false);
            }

            // this month
            var targetMonthDaysCount = DateTime.DaysInMonth(year, month);
            // Cell i shows day i minus this offset. With the Wednesday start above, cell 3 shows
            // day 1.
            var previousMonthOffset = firstDayDayOfWeek - 1;
            for (int i = firstDayDayOfWeek; i < targetMonthDaysCount + firstDayDayOfWeek; i++)
            {
                var day = Days[i];
                day.Date = new DateTime(year, month, i - previousMonthOffset);
                SetDecorators(day, true);
            }

            // model for next month gadget
            var yearForNextMonth = month == 12 ? year + 1 : year;
            var monthForNextMonth = month == 12 ? 1 : month + 1;
            // For a 31-day month starting on Wednesday, the offset is 33, so cells 34 to 41 show
            // days 1 to 8 of the next month.
            var nextMonthOffset = targetMonthDaysCount + firstDayDayOfWeek - 1;
            for (int i = targetMonthDaysCount + firstDayDayOfWeek; i < DAYS_IN_CALENDAR; i++)
            {
                var day = Days[i];
                day.Date = new DateTime(yearForNextMonth, monthForNextMonth, i - nextMonthOffset);
                SetDecorators(day, false);
            }

            SetTargetMonthAndYearLabel();
        }

        private void SetTargetMonthAndYearLabel()
        {
            // The month name comes from the current culture's formatting.
            _monthLabel.Text = FirstDayOfTargetMonth.ToString("MMMM");
            _yearLabel.Text = FirstDayOfTargetMonth.ToString("yyyy");
        }

        private void SetDecorators(Day day, bool isInCurrentMonth)
        {
            // The cell dates are built at midnight and DateTime.Today is also at midnight, so
            // plain equality finds today's cell.
            day.IsToday = day.Date == Today;
            // Comparing against the stored TappedDate keeps the highlight when the user navigates
            // away and back. Before the first tap it matches no cell.
            day.IsTapped = day.Date == TappedDate;
            day.IsInCurrentMonth = isInCurrentMonth;

            // The null checks leave the existing marker flags untouched when a list has been bound
            // to null.
            if (DatesWithGames != null)
            {
                day.HasGames = DatesWithGames.Contains(day.Date);
            }
            if (DatesWithBlocks != null)
            {
                day.HasBlocks = DatesWithBlocks.Contains(day.Date);
            }
        }

        private void OnRightMonthTapped(object sender, EventArgs e)
        {
            // AddMonths on the first of the month always lands on the first, so the day arithmetic
            // in SetUpDays stays valid.
            FirstDayOfTargetMonth = FirstDayOfTargetMonth.AddMonths(1);
            SetUpDays();
        }

        private void OnLeftMonthTapped(object sender, EventArgs e)
        {
            FirstDayOfTargetMonth = FirstDayOfTargetMonth.AddMonths(-1);
            SetUpDays();
        }

        /// <summary>
        /// Handles day tapped events from calendar.
        /// </summary>
        private void OnDayTapped(object sender, EventArgs e)
        {
            // The sender's binding context must be a Day from the grid. Any other context makes
            // this cast throw.
            var tappedDay = (Day)((BindableObject)sender).BindingContext;
            TapDay(tappedDay);
        }

        /// <summary>
        /// Update UI after tapping one day.
        /// </summary>
        private void TapDay(Day tappedDay)
        {
            // TappedDate is stored before the flags change, so later rebuilds through
            // SetDecorators re-mark this date.
            TappedDate = tappedDay.Date;
            // Every cell is cleared so only one cell is ever tapped. The 42 cells can hold the
            // same date only once, so one flag suffices.
            foreach (var day in Days)
            {
                day.IsTapped = false;
            }
            tappedDay.IsTapped = true;

            // The command receives the DateTime as its parameter, both on user taps and on the
            // default tap of today from the constructor.
            DateTappedCommand.Execute(TappedDate);
        }
    }
}
