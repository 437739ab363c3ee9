/*
 * Drives the availability-block pages end to end: each test opens a signed-in app session, sends
 * text commands through app.Run and app.Tap, and checks both the rendered screen text and the
 * server's in-memory ApiState. The screen is plain text, so day headers are rebuilt by Header and
 * group switch states are read back by GroupSwitches. Block counts are read from state.Blocks
 * before acting, so the blocks a test adds can be picked out by position afterwards. Each session
 * is disposed with await using, which stops its server before the next test.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CyretixApi;
using Microsoft.Extensions.DependencyInjection;
using Tests.App;
using Tests.Library;
using Xunit;

namespace Tests.Blocks
{
    /// <summary>
    /// The block jobs through the host stand-in, signed in as Jordan Reyes (groups Metro Youth
    /// Soccer 101, Lakeside High School Basketball 102 and Riverside Adult Softball 103, listed in
    /// that order on the block page).
    /// </summary>
    [Collection(ApiCollection.Name)]
    public class BlocksTests
    {
        [Fact]
        public async Task AddSavesTheBlockForTheChosenGroupsAndShowsItOnItsDay()
        {
            await using var app = await AppSession.SignedIn();
            // The server's own ApiState comes out of its DI container, so saved blocks can be
            // checked directly, not only through what the page shows.
            var state = app.Server.Services.GetRequiredService<ApiState>();
            // Recorded before any action: the red X check below proves that cancelling adds
            // nothing, and Skip(count) later picks out exactly the blocks this test saved.
            var count = state.Blocks.Count;

            Assert.Contains("== Add Block ==", app.Run("tap plus"));
            Assert.Contains("== Schedule ==", app.Run("tap image: redx"));
            Assert.Equal(count, state.Blocks.Count);

            // A date eight days ahead; the date picker has no label to pick by, so it is addressed
            // by the number app.Number finds for it.
            var day = DateTime.Today.AddDays(8);
            app.Run("tap plus");
            app.Run("pick " + app.Number("date \"") + " " + day.ToString("yyyy-MM-dd"));
            // All Day starts on (the repeating test saves an All Day block without touching it),
            // so this toggle turns it off and exposes the From and To pickers.
            app.Run("toggle All Day");

            // The end follows a late start to the last minute of the day.
            var screen = app.Run("pick From 23:30");
            Assert.Contains("time \"To\": 23:59", screen);
            app.Run("type Note Late shift");
            // Toggling switch number 5 leaves groups 101 and 103 chosen, as the group check below
            // confirms.
            app.Run("toggle " + app.Number("switch \"", 5));
            screen = app.Run("tap image: greencheck");

            Assert.Contains("shown for a moment: Block(s) have been added.", screen);
            // The new row must sit directly under its day's header and be followed by another
            // header; 23:30 to 23:59 shows as 11:30 PM - 11:59 PM.
            Assert.Matches(Regex.Escape(Header(day)) + @"\n.*\] 11:30 PM - 11:59 PM \| Late shift\n#", screen);
            // After saving, the list reports the row it scrolled to; this pins that row's exact
            // text.
            Assert.Contains("scrolled to: 6:30 PM | Softball Adult Men | To be announced\n", screen);
            var added = state.Blocks.Skip(count).ToList();
            // One block per chosen group, in group order; group 102 gets none.
            Assert.Equal(new[] { "101", "103" }, added.Select(b => b.Group));
            // AddHours(23.5) is 23:30 and AddMinutes(23 * 60 + 59) is 23:59 on the same day,
            // matching the end the page clamped to.
            Assert.All(added, b => Assert.Equal((day.AddHours(23.5), day.AddMinutes(23 * 60 + 59), "Late shift"), (b.StartTime, b.EndTime, b.Note)));
        }

        [Fact]
        public async Task AddRepeatingAllDayBlockSavesOneBlockADayThroughTheDate()
        {
            await using var app = await AppSession.SignedIn();

            var day = DateTime.Today.AddDays(10);
            app.Run("tap plus");
            app.Run("pick " + app.Number("date \"") + " " + day.ToString("yyyy-MM-dd"));
            app.Run("toggle Repeat");
            // Repeating through two days after the start covers three days, day to day + 2, which
            // the loop below checks one header at a time.
            app.Run("pick Through " + day.AddDays(2).ToString("yyyy-MM-dd"));
            app.Run("toggle " + app.Number("switch \"", 5));
            app.Run("toggle " + app.Number("switch \"", 6));
            var screen = app.Run("tap image: greencheck");

            for (var i = 0; i < 3; i++)
            {
                // Each day's header must be followed straight away by an All Day row, because All
                // Day was left on for this block.
                Assert.Matches(Regex.Escape(Header(day.AddDays(i))) + @"\n.*\] All Day\n", screen);
            }
        }

        [Fact]
        public async Task EditSavesTimesGroupsAndNoteAndReadOnlyBlocksOnlyShow()
        {
            await using var app = await AppSession.SignedIn();
            var state = app.Server.Services.GetRequiredService<ApiState>();

            // The block is found by its time text; the edit page shows that block's times in
            // 24-hour form.
            var screen = app.Tap("6:00 PM - 9:00 PM");
            Assert.Contains("== Edit Block ==", screen);
            Assert.Contains("time \"From\": 18:00", screen);
            Assert.Contains("time \"To\": 21:00", screen);
            // Only the first group switch is on, so this block belongs to group 101 alone.
            Assert.Equal(new[] { "on", "off", "off" }, GroupSwitches(screen));
            app.Run("pick From 17:00");
            // Toggling switch number 4 adds group 102, as the group list asserted below shows.
            app.Run("toggle " + app.Number("switch \"", 4));
            app.Run("type Note Practice");
            screen = app.Run("tap image: greencheck");

            Assert.Contains("shown for a moment: Block has been updated.", screen);
            Assert.Contains("] 5:00 PM - 9:00 PM | Practice\n", screen);
            Assert.DoesNotContain("6:00 PM - 9:00 PM", screen);
            var practice = state.Blocks.Where(b => b.Note == "Practice").ToList();
            Assert.Equal(new[] { "101", "102" }, practice.Select(b => b.Group));
            // The first Practice block keeps Id 503, so saving updates the existing block in place
            // instead of replacing it.
            Assert.Equal(503, practice[0].Id);
            // The block was five days out; only its start moved, to 17:00, and every group's copy
            // got the same start.
            Assert.All(practice, b => Assert.Equal(DateTime.Today.AddDays(5).AddHours(17), b.StartTime));

            // Groups taken off the block lose it.
            screen = app.Tap("Family wedding");
            Assert.Equal(new[] { "on", "on", "off" }, GroupSwitches(screen));
            // Toggling switch number 3 takes one of the two groups off this block.
            app.Run("toggle " + app.Number("switch \"", 3));
            app.Run("tap image: greencheck");
            // Of the two Family wedding blocks only Id 502 is left, so a group taken off loses its
            // block on save.
            Assert.Equal(new long[] { 502 }, state.Blocks.Where(b => b.Note == "Family wedding").Select(b => b.Id));

            screen = app.Tap("Set by assigner");
            Assert.Contains("== View Block ==\nThis block is read-only.\n", screen);
            Assert.Contains("time \"From\": 08:00 (disabled)", screen);
            // No delete icon and no green check, so nothing on the read-only page can change or
            // remove the block.
            Assert.DoesNotContain("delete", screen);
            Assert.DoesNotContain("greencheck", screen);
        }

        [Fact]
        public async Task DeleteAsksFirstThenDeletesTheBlockFromEveryGroup()
        {
            await using var app = await AppSession.SignedIn();
            var state = app.Server.Services.GetRequiredService<ApiState>();

            app.Tap("Family wedding");
            var screen = app.Run("tap delete");
            Assert.Contains("-- alert: Delete Block? --\nAre you sure you want to delete this block?\nbuttons: [Delete]  [Cancel]", screen);
            // Cancel returns to the edit page, and the assertion after it confirms both group
            // copies are still stored.
            Assert.Contains("== Edit Block ==", app.Run("answer Cancel"));
            Assert.Equal(2, state.Blocks.Count(b => b.Note == "Family wedding"));

            app.Run("tap delete");
            // Confirming removes the block from both groups at once, as the state check below
            // shows.
            screen = app.Run("answer Delete");
            Assert.Contains("shown for a moment: Block has been deleted.", screen);
            Assert.DoesNotContain("Family wedding", screen);
            Assert.DoesNotContain(state.Blocks, b => b.Note == "Family wedding");
        }

        private static string Header(DateTime day)
        {
            // A fixed en-US culture keeps the day and month names the same as the page shows on
            // any machine.
            return "# " + day.ToString("ddd, MMM dd, yyyy", new CultureInfo("en-US"));
        }

        /// <summary>The group switches, the last three switches on the block page.</summary>
        private static string[] GroupSwitches(string screen)
        {
            // Reads every "on" or "off" switch value in screen order and keeps only the last
            // three, which are the group switches.
            return Regex.Matches(screen, @"switch ""[^""]*"": (on|off)").Select(m => m.Groups[1].Value).TakeLast(3).ToArray();
        }
    }
}
