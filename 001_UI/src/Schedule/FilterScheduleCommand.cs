/*
 * Lets the user pick a schedule filter from an action sheet, then refreshes and repositions the
 * schedule page. The command parameter must be the schedule page model. The chosen text is matched
 * back to an option, which is stored on the page model only when its filter type differs. The page
 * model's get-schedule command then runs, followed by the go-to-day command, in that order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Library;
using Library.Common;
using Library.Games;
using UI.Common.AsyncCommand;

namespace UI.Schedule
{
    public sealed class FilterScheduleCommand : AsyncCommand<bool>, IFilterScheduleCommand
    {
        public FilterScheduleCommand(IGoToDayCommand goToDayCommand, IAnalytics analytics) :
            base(
                a => FilterScheduleAsync(goToDayCommand, analytics, a)
            )
        {
            
        }

        /// <summary>
        /// Shared option list. Each SelectingDisplayText must stay unique, since the sheet's answer
        /// is looked up by that text alone.
        /// </summary>
        public static readonly IEnumerable<ScheduleFilterOption> FilterOptions = new[]
        {
            new ScheduleFilterOption { SelectedDisplayText = "Filter", SelectingDisplayText = "All", FilterType = GameFilterType.All },
            new ScheduleFilterOption { SelectedDisplayText = "New", SelectingDisplayText = "New", FilterType = GameFilterType.Unaccepted },
            new ScheduleFilterOption { SelectedDisplayText = "Report", SelectingDisplayText = "Postgame Report", FilterType = GameFilterType.PostGame },
            new ScheduleFilterOption { SelectedDisplayText = "Unpaid", SelectingDisplayText = "Unpaid", FilterType = GameFilterType.Unpaid },
            new ScheduleFilterOption { SelectedDisplayText = "Paid", SelectingDisplayText = "Paid", FilterType = GameFilterType.Paid },
            new ScheduleFilterOption { SelectedDisplayText = "Games", SelectingDisplayText = "Games Only", FilterType = GameFilterType.GamesOnly }
        };

        private static async Task<bool> FilterScheduleAsync(IGoToDayCommand goToDayCommand, IAnalytics analytics, object o)
        {
            var pageModel = (ISchedulePageModel)o;

            var selected = await pageModel.CoreMethods.DisplayActionSheet("Select a schedule filter:", "Cancel", null, FilterOptions.Select(f => f.SelectingDisplayText).ToArray());
            // "Cancel" matches no SelectingDisplayText, so choosing it leaves this null and
            // nothing below runs.
            var selectedFilter = FilterOptions.FirstOrDefault(f => f.SelectingDisplayText == selected);
            if (selectedFilter != null)
            {
                analytics.LogUserAction(Constants.LoggerEventTypes.SCHEDULE, "Filter selected: " + selectedFilter.FilterType);

                if (pageModel.ScheduleFilterOption.FilterType != selectedFilter.FilterType)
                {
                    // The flag is raised only on a real change. Re-picking the current filter
                    // still reloads and scrolls below.
                    pageModel.IsFilterChanging = true;
                    pageModel.ScheduleFilterOption = selectedFilter;
                }
                pageModel.GetScheduleCommand.Execute(pageModel);

                goToDayCommand.Execute(pageModel);
            }
            // Returns true on every path, including cancel.
            return true;
        }
    }
}
