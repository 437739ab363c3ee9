/*
 * Drives the account screens through text commands on an AppSession and checks the rendered screen
 * text, so each assertion looks for labels, rows or buttons exactly as the app shows them. Every
 * test opens its own signed-in session and disposes it with await using, so no state carries over
 * between tests. C and Row rebuild currency and date strings the way the app formats them, and
 * Type fills the amount entry. The transfer tests depend on order: each balance they expect
 * follows from the balances that earlier steps in the same test left behind.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Tests.App;
using Tests.Library;
using Xunit;

namespace Tests.Accounts
{
    /// <summary>
    /// The ZalroVo jobs, run through the host stand-in on the backend stand-in's seed: Jordan Reyes has
    /// account ZV-100-01 (245.50, transactions T1-T3) and a debit card (60.00, C1-C2); Sam Okafor has
    /// ZV-101-01 (80.00) and ZV-101-011 (35.25, no transactions) and no card; Casey Lin has no account.
    /// Money and dates are written as the app writes them, in the process's culture.
    /// </summary>
    [Collection(ApiCollection.Name)]
    public class AccountsTests
    {
        /// <summary>
        /// These credentials are used by the two tests that need a user holding two accounts, one
        /// of whose numbers is a prefix of the other's.
        /// </summary>
        private const string Sam = "sam.okafor@example.com";
        private const string SamPassword = "offside456";

        [Fact]
        public async Task BalancesShowEachAccountAndTheCardOrSayNoneIsLinked()
        {
            // The sessions are block-scoped, so the first one is disposed before the second user
            // signs in.
            await using (var app = await AppSession.SignedIn())
            {
                var screen = app.Run("menu ZalroVo");
                Assert.Contains("Account ZV-100-01 | " + C(245.50m), screen);
                Assert.Contains("Debit Card | " + C(60m), screen);
                Assert.Contains("button: Transfer Funds", screen);
            }

            await using (var app = await AppSession.SignedIn("casey.lin@example.com", "corner789"))
            {
                var screen = app.Run("menu ZalroVo");
                Assert.Contains("You don't currently have an ZalroVo account linked", screen);
                // With no account there is no source of funds, so the transfer button must be
                // absent, not just disabled.
                Assert.DoesNotContain("Transfer Funds", screen);
            }
        }

        [Fact]
        public async Task HistoryListsTheAccountsOrTheCardsTransactionsOrSaysThereAreNone()
        {
            await using (var app = await AppSession.SignedIn())
            {
                app.Run("menu ZalroVo");
                var screen = app.Tap("Account ZV-100-01");
                Assert.Contains("== Transaction History ==", screen);
                // Each `.*\n.*` allows only one line break between rows, so this match holds only
                // if T3, T2 and T1 are on consecutive lines, newest first. Credits carry a leading
                // "+" and debits a leading "-".
                Assert.Matches(Row("T3", -1, "+" + C(92.50m)) + @".*\n.*" + Row("T2", -7, "+" + C(50m)) + @".*\n.*" + Row("T1", -9, "-" + C(100m)), screen);

                app.Run("back");
                screen = app.Tap("Debit Card");
                // The trailing newline matches the page heading, not the "Debit Card | …" balance
                // row, which has the same words.
                Assert.Contains("Debit Card\n", screen);
                Assert.Matches(Row("C2", -4, "-" + C(40m)) + @".*\n.*" + Row("C1", -9, "+" + C(100m)), screen);
            }

            await using (var app = await AppSession.SignedIn(Sam, SamPassword))
            {
                app.Run("menu ZalroVo");
                var screen = app.Tap("Account ZV-101-011");
                // As with the card, the newline picks out the heading. ZV-101-011 is the account
                // in the seed that has no transactions.
                Assert.Contains("Account ZV-101-011\n", screen);
                Assert.Contains("There are no transactions from the past 60 days.", screen);
            }
        }

        [Fact]
        public async Task TransactionDetailsShowIdAmountDateStatusAndDescription()
        {
            await using var app = await AppSession.SignedIn();
            app.Run("menu ZalroVo");
            app.Tap("Account ZV-100-01");

            // The trailing space matches the spacing Row puts after an id, so the tap is not aimed
            // at another label that only begins with T1.
            var screen = app.Tap("T1 ");

            Assert.Contains("== Transaction Details ==", screen);
            // The seed dates T1 at noon nine days ago, and details show the full date and time in
            // the general "G" format, unlike the short M/d/yy date in history rows.
            Assert.Contains("Transaction\nT1\nAmount:\n" + C(-100m) + "\nDate:\n" + DateTime.Today.AddDays(-9).AddHours(12).ToString("G") +
                "\nStatus:\nCompleted\nDescription:\nTransfer to debit card", screen);
        }

        [Fact]
        public async Task TransferIsEnabledForAValidAmountAndMovesTheMoney()
        {
            await using var app = await AppSession.SignedIn();
            app.Run("menu ZalroVo");
            var screen = app.Run("tap Transfer Funds");
            // The amount entry starts at the full balance, written as a plain number, not as
            // currency.
            Assert.Contains("entry \"$\": 245.50", screen);
            Assert.Contains("ZalroVo Debit Card (ZalroVo Debit Card / Personal Bank Account)", screen);

            // The three rejected amounts are zero, an amount with more than two decimals, and one
            // cent above the 245.50 balance.
            foreach (var mistake in new[] { "0", "12.345", "245.51" })
            {
                Assert.Contains("button: Transfer (disabled)", Type(app, mistake));
            }
            // 45.5 moves from the account to the card: 245.50 − 45.50 = 200.00 and 60.00 + 45.50 =
            // 105.50.
            Type(app, "45.5");
            screen = app.Run("tap Transfer");
            Assert.Contains("Account ZV-100-01 | " + C(200m), screen);
            Assert.Contains("Debit Card | " + C(105.50m), screen);

            app.Run("tap Transfer Funds");
            // Picking the external destination takes 20 from 200.00, giving 180.00, while the card
            // stays at 105.50, so the money leaves both tracked balances.
            app.Run("pick " + app.Number("picker") + " Personal Bank Account");
            Type(app, "20");
            screen = app.Run("tap Transfer");
            Assert.Contains("Account ZV-100-01 | " + C(180m), screen);
            Assert.Contains("Debit Card | " + C(105.50m), screen);
        }

        [Fact]
        public async Task TransferFromThePickedAccountMovesItsMoney()
        {
            await using var app = await AppSession.SignedIn(Sam, SamPassword);
            app.Run("menu ZalroVo");
            app.Run("tap Transfer Funds");
            Assert.Contains("Personal Bank Account (Personal Bank Account)", app.Screen);

            // The second account's number starts with the first one's.
            app.Run("tap From:");
            // The answer names the account and its balance. The check after it proves the longer
            // number ZV-101-011 was chosen and not the ZV-101-01 it starts with. Then 35.25 − 10 =
            // 25.25, while ZV-101-01 keeps its 80.00.
            var screen = app.Run("answer ZV-101-011 - " + C(35.25m));
            Assert.Contains("ZV-101-011\n", screen);
            Type(app, "10");
            screen = app.Run("tap Transfer");
            Assert.Contains("Account ZV-101-01 | " + C(80m), screen);
            Assert.Contains("Account ZV-101-011 | " + C(25.25m), screen);
        }

        /// <summary>
        /// Formats in the process's current culture, as the app does. Under en-US, C(245.50m) is
        /// "$245.50".
        /// </summary>
        private static string C(decimal amount) => amount.ToString("C");

        /// <summary>
        /// Regex.Escape makes "|", "$", "." and "+" in the row match literally. Example: Row("C2",
        /// -4, "-$40.00") escapes "C2 | &lt;today minus 4 days as M/d/yy&gt; | -$40.00 |" into a
        /// literal pattern.
        /// </summary>
        private static string Row(string id, int day, string amount) =>
            Regex.Escape(id + " | " + DateTime.Today.AddDays(day).ToString("M/d/yy") + " | " + amount + " |");

        /// <summary>
        /// app.Number looks up the number of the entry labelled "$" for the type command, and the
        /// returned string is the screen after typing.
        /// </summary>
        private static string Type(AppSession app, string amount) => app.Run("type " + app.Number("entry \"$\"") + " " + amount);
    }
}
