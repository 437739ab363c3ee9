/*
 * Loads the user's accounts and debit card balance for the money-management page model passed as
 * the command parameter, then stores the result on that page model as a statement. The constructor
 * captures both services, so the command always runs GetAccountsAsync. That method fetches the
 * account balances, then starts one debit card request per account and runs them in parallel. It
 * then logs which of three states the user is in, assigns the statement and clears sidebar
 * notifications if the parameter also implements INotificationHandler.
 */
using System.Linq;
using System.Threading.Tasks;
using Library;
using Library.Accounts;
using Library.Common;
using UI.Common.AsyncCommand;
using System;
using UI.Notifications;

namespace UI.Accounts
{
    public sealed class GetZalroVoStatementCommand : AsyncCommand<bool>, IGetZalroVoStatementCommand
    {
        public GetZalroVoStatementCommand(IAccountService accountService, IAnalytics analytics)
            : base(o => GetAccountsAsync(accountService, analytics, o))
        { }

        private static async Task<bool> GetAccountsAsync(IAccountService accountService, IAnalytics analytics, object o)
        {
            // The parameter must implement IMoneyManagementPageModel; any other object throws
            // InvalidCastException before any service is called.
            var pageModel = (IMoneyManagementPageModel)o;
            // RequestForcedRefresh is passed through to both the account balance call and every
            // debit card call.
            var statement = await GetStatementAsync(accountService, pageModel.RequestForcedRefresh);
            LogUserState(analytics, statement);

            pageModel.Statement = statement;
            (o as INotificationHandler)?.ClearSidebarNotifications();

            return true;
        }

        private static async Task<ZalroVoStatement> GetStatementAsync(IAccountService accountService, bool forceRefresh)
        {
            var accountBalances = await accountService.GetAccountBalances(forceRefresh);
            // A result that is already an array is reused, so the sequence is enumerated once; the
            // Select below and the statement share this one array.
            var accountsArray = accountBalances as ZalroVoAccount[] ?? accountBalances.ToArray();
            // ToList starts every debit card request at once, one per account. With zero accounts
            // the list is empty, WhenAll completes at once and DebitCard ends up null.
            var debitCardTasks = accountsArray.Select(zalroVoAccount => accountService.GetDebitCardBalance(new DebitCardBalanceRequest
            {
                ZalroVoAccountNumber = zalroVoAccount.AccountNumber
            }, forceRefresh)).ToList();
            await Task.WhenAll(debitCardTasks);

            return new ZalroVoStatement
            {
                Accounts = accountsArray,
                DebitCard = debitCardTasks.Select(t => t.Result).FirstOrDefault(r => r != null)
            };
        }

        private static void LogUserState(IAnalytics analytics, ZalroVoStatement statement)
        {
            // The checks run in order and each returns, so every statement logs exactly one
            // message; "no accounts" wins even though DebitCard is then null as well.
            if (!statement.Accounts.Any())
            {
                analytics.LogUserAction(Constants.LoggerEventTypes.ZALROVO, "User has no accounts");
                return;
            }

            if (statement.DebitCard == null)
            {
                analytics.LogUserAction(Constants.LoggerEventTypes.ZALROVO, "User does not have debit card");
                return;
            }

            analytics.LogUserAction(Constants.LoggerEventTypes.ZALROVO, "User has debit card");
        }
    }
}
