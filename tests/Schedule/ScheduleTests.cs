/*
 * Checks the schedule screen: the list grouped under day headers, calendar mode with its dots and
 * day lists, filters, restoring saved state after a restart, scrolling to today, and refreshing
 * once the cache expires. Header builds the expected day headers from today's date, so they match
 * whatever day the tests run. Cells maps the calendar's numbered cells to dates. One test calls
 * the ObservableCollection Sort extension directly, without the app.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CyretixApi;
using Library.Common;
using Microsoft.Extensions.DependencyInjection;
using Tests.App;
using Tests.Library;
using UI.Common.CustomElements;
using Xunit;

namespace Tests.Schedule
{
    /// <summary>
    /// The schedule jobs through the host stand-in on the backend stand-in's seed, whose dates are
    /// days from today.
    /// </summary>
    [Collection(ApiCollection.Name)]
    public class ScheduleTests
    {
        /// <summary>
        /// Uses a fixed en-US culture so that day and month names in the expected strings match the
        /// screen, whatever the machine's culture setting.
        /// </summary>
        private static readonly CultureInfo _enUs = new CultureInfo("en-US");

        [Fact]
        public async Task ListGroupsGamesAndBlocksByDayAndCalendarMarksAndListsDays()
        {
            await using var app = await AppSession.SignedIn();

            var screen = app.Screen;
            Assert.Contains(Header(1) + "\n  [", screen);
            Assert.Matches(@"\] 9:00 AM \| Soccer U12 \| Accept/Decline \| Northgate Park - Field 3\n.*\] 11:00 AM \| Soccer U12", screen);
            Assert.Contains("10:30 AM | Soccer U16 | Report | Northgate Park - Field 1", screen);
            Assert.Contains("7:30 PM | Basketball Varsity | Accept/Decline | Lakeside High School - Main Gym | Rescheduled", screen);
            Assert.Contains("TBA | Basketball Freshman", screen);
            Assert.Matches(Regex.Escape(Header(3)) + @"\n.*\] All Day \| Family wedding\n", screen);
            Assert.Matches(Regex.Escape(Header(5)) + @"\n.*\] 6:00 PM - 9:00 PM\n", screen);
            // Only today gets a header with a placeholder row when it has no items, and the regex
            // requires that row to be the only one under it.
            Assert.Matches(Regex.Escape(Header(0)) + @"\n  \[\d+\] You have no events today\.\n", screen);

            screen = app.Run("tap calendar");
            Assert.Contains("toolbar: list", screen);
            // In calendar mode the toolbar offers the list instead, and the Go to Today button is
            // gone.
            Assert.DoesNotContain("Go to Today", screen);
            var cells = Cells(screen);
            Assert.Contains("image: gameDot.svg", cells[DateTime.Today.AddDays(1)].Text);
            Assert.Contains("image: blockDot.svg", cells[DateTime.Today.AddDays(3)].Text);
            // Game days carry the game dot and block days the block dot. Today is empty, so it
            // carries neither.
            Assert.DoesNotContain("Dot", cells[DateTime.Today].Text);

            screen = app.Run("tap " + cells[DateTime.Today.AddDays(1)].Number);
            // Tapping a day cell by its number lists that day alone: the date line and its two
            // games, and the closing $ rules out any further rows.
            Assert.Matches(DateTime.Today.AddDays(1).ToString("ddd, MMM dd, yyyy", _enUs) + @"\n\[\d+\] 9:00 AM \| Soccer U12 .*\n\[\d+\] 11:00 AM \| Soccer U12 .*\n$", screen);

            var next = DateTime.Today.AddMonths(1);
            screen = app.Run("tap ▶");
            // The forward arrow moves to next month, shown as the month name and the year on lines
            // of their own.
            Assert.Contains(next.ToString("MMMM", _enUs) + "\n" + next.Year + "\n", screen);
        }

        [Fact]
        public async Task FilterShowsTheChosenGamesAndNamesItselfWhenNothingIsLeftToday()
        {
            await using var app = await AppSession.SignedIn("sam.okafor@example.com", "offside456");

            var screen = app.Run("tap Filter");
            Assert.Contains("buttons: [All]  [New]  [Postgame Report]  [Unpaid]  [Paid]  [Games Only]  [Cancel]", screen);
            screen = app.Run("answer Cancel");
            Assert.Contains("toolbar: Filter", screen);
            Assert.Contains("12:00 PM - 4:00 PM | Work", screen);

            app.Run("tap Filter");
            screen = app.Run("answer New");
            Assert.Contains("toolbar: New", screen);
            Assert.Contains("6:00 PM | Softball Adult Co-ed | Accept/Decline", screen);
            Assert.Contains("2:00 PM | Soccer U16 | Accept/Decline", screen);
            // The New filter keeps only games awaiting accept or decline, dropping report rows and
            // blocks.
            Assert.DoesNotContain("Report", screen);
            Assert.DoesNotContain("Work", screen);

            // The toolbar button now carries the current filter's name, so the next tap uses that
            // name.
            app.Run("tap New");
            screen = app.Run("answer Unpaid");
            Assert.Contains("toolbar: Unpaid", screen);
            Assert.Contains("10:30 AM | Soccer U16 | Report", screen);
            Assert.Contains("4:00 PM | Soccer U18 | Report", screen);
            Assert.DoesNotContain("Accept/Decline", screen);

            app.Run("tap Unpaid");
            screen = app.Run("answer Paid");
            Assert.Contains("toolbar: Paid", screen);
            // Exactly three lines sit between the title and today's header. The placeholder names
            // the filter, and the \2 backreference requires the scroll target to be that same
            // message.
            Assert.Matches(@"== Schedule ==\n(.*\n){3}" + Regex.Escape(Header(0)) +
                "\n  \\[\\d+\\] (You have no events today based on your current filter. Tap \"PAID\" on the top bar to choose another filter.)\n\\[\\d+\\] button: Go to Today\nscrolled to: \\2\n$", screen);
        }

        [Fact]
        public async Task AStartAfterASleepShowsTheSavedScheduleFilterAndModeWhenTheBackendIsDown()
        {
            await using var app = await AppSession.SignedIn();
            app.Run("tap Filter");
            app.Run("answer New");
            app.Run("tap calendar");
            app.Run("sleep");

            // An unreachable address makes the fetch after restart fail. The filter, the mode and
            // the rows must therefore come from what was saved, alongside the connection message.
            Environment.SetEnvironmentVariable("API_BASE_URL", "http://127.0.0.1:1");
            var screen = app.Restart();
            Assert.Contains("toolbar: New", screen);
            Assert.Contains("toolbar: list", screen);
            Assert.Contains("Please check your internet connection and try again.", screen);

            screen = app.Run("tap list");
            Assert.Contains("9:00 AM | Soccer U12 | Accept/Decline", screen);
            Assert.Contains("TBA | Basketball Freshman | Accept/Decline", screen);
            Assert.DoesNotContain("Family wedding", screen);
        }

        [Fact]
        public async Task GoToTodayScrollsToTheLastItemBeforeToday()
        {
            await using var app = await AppSession.SignedIn();

            var screen = app.Run("tap Go to Today");

            // Group 1 captures yesterday's last row, and the screen must end scrolled to that row,
            // which sits just above today's header.
            Assert.Matches(Regex.Escape(Header(-1)) + @"\n.*\] (6:00 PM \| Softball Adult Co-ed \|.*)\n" + Regex.Escape(Header(0)) + @"\n(.*\n)*.*button: Go to Today\nscrolled to: \1\n$", screen);
        }

        [Fact]
        public async Task ResumeRefreshesTheScheduleOnceTheCacheHasExpired()
        {
            await using var app = await AppSession.SignedIn();
            var state = app.Server.Services.GetRequiredService<ApiState>();
            // The backend is changed now: block 503 is dropped, a Dentist block is added eight
            // days out from 7 to 8 AM, and game G1009 moves to day four at 3 PM.
            state.Blocks.RemoveAll(b => b.Id == 503);
            state.Blocks.Add(new ApiState.Block
            {
                Id = state.NextId(), Official = "U100", Group = "101", Note = "Dentist",
                StartTime = DateTime.Today.AddDays(8).AddHours(7), EndTime = DateTime.Today.AddDays(8).AddHours(8)
            });
            state.Games.Single(g => g.Id == "G1009").StartTime = DateTime.Today.AddDays(4).AddHours(15);

            app.Run("sleep");
            var screen = app.Run("resume");
            Assert.Contains("6:00 PM - 9:00 PM", screen);
            // A resume straight after sign-in reuses the cache, so none of the changes show yet.
            Assert.DoesNotContain("Dentist", screen);

            try
            {
                // Moving the clock 8 minutes ahead makes the cache count as expired on resume. The
                // finally block restores the real clock so that later tests are unaffected.
                SystemTime.Now = () => DateTime.Now.AddMinutes(8);
                app.Run("sleep");
                screen = app.Run("resume");
            }
            finally
            {
                SystemTime.ResetToDefault();
            }

            Assert.Matches(Regex.Escape(Header(8)) + @"\n.*\] 7:00 AM - 8:00 AM \| Dentist\n", screen);
            Assert.Contains("] 3:00 PM | Soccer U16 | Northgate Park - Field 1\n", screen);
            Assert.DoesNotContain("6:00 PM - 9:00 PM", screen);
            // After the refresh the new block and the moved game show. Day five loses its header
            // because the removed block was its only item.
            Assert.DoesNotContain(Header(5), screen);
        }

        [Fact]
        public void SortKeepsPlacedDuplicatesInOrder()
        {
            var items = new ObservableCollection<int> { 2, 1, 2, 1 };

            // {2, 1, 2, 1} is sorted in place to {1, 1, 2, 2}.
            items.Sort((a, b) => a.CompareTo(b));

            Assert.Equal(new[] { 1, 1, 2, 2 }, items);
        }

        [Fact]
        public async Task TappingARowOpensTheGameOrTheBlock()
        {
            await using var app = await AppSession.SignedIn();

            Assert.Contains("Game 1006\n", app.Tap("9:00 AM | Soccer U12"));
            app.Run("back");
            Assert.Contains("== Edit Block ==", app.Tap("Family wedding"));
        }

        private static string Header(int days)
        {
            // Builds the day header as the list renders it. For example, 1 gives "# " followed by
            // tomorrow's date in ddd, MMM dd, yyyy form.
            return "# " + DateTime.Today.AddDays(days).ToString("ddd, MMM dd, yyyy", _enUs);
        }

        /// <summary>The calendar's 42 day cells by date: their number and text.</summary>
        private static Dictionary<DateTime, (string Number, string Text)> Cells(string screen)
        {
            var first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // Steps back to the Sunday that starts the grid. A month beginning on a Wednesday
            // (DayOfWeek 3) starts the grid three days earlier.
            first = first.AddDays(-(int)first.DayOfWeek);
            // Matching starts after the Sat weekday heading and takes 42 cells, six weeks of
            // seven. Cell i is dated i days after that Sunday.
            return Regex.Matches(screen.Substring(screen.IndexOf("\nSat\n")), @"\[(\d+)\] (\d+.*)").Take(42)
                .Select((m, i) => (Date: first.AddDays(i), Cell: (m.Groups[1].Value, m.Groups[2].Value)))
                .ToDictionary(c => c.Date, c => c.Cell);
        }
    }
}
