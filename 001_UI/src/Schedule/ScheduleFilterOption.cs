/*
 * Filter type paired with its picker label and shorter chosen label.
 */
using Library.Games;

namespace UI.Schedule
{
    public sealed class ScheduleFilterOption
    {
        public string SelectingDisplayText { get; set; }

        public string SelectedDisplayText { get; set; }

        public GameFilterType FilterType { get; set; }
    }
}
