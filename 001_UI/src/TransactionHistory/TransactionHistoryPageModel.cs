/*
 * Page model for one account's transaction history. Init stores the passed money holder, sets a
 * title for accounts and debit cards, then runs the history command with this model as its
 * argument. Tapping a list item stores the tapped Transaction in TargetTransaction and then runs
 * the details navigation command with this model, which reads the transaction back from
 * TargetTransaction, so these two steps must stay in that order. Every notifying setter skips
 * PropertyChanged when the new value equals the current one.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using FreshMvvm;
using Library.Accounts;
using Library.Accounts.TransactionHistory;
using Library.Common;
using UI.Common;
using UI.Common.Wrappers;
using UI.TransactionDetails;
using UI.Transfers;
using Xamarin.Forms;

namespace UI.TransactionHistory
{
    public sealed class TransactionHistoryPageModel : BasePageModel, ITransactionHistoryPageModel, INavigablePageModel
    {
        private IZalroVoMoneyHolder account;
        public IZalroVoMoneyHolder Account
        {
            get { return account; }
            private set
            {
                // On an interface type this is a reference comparison, so assigning the same
                // instance again raises no PropertyChanged.
                if (account == value) { return; }
                account = value;
                RaisePropertyChanged(nameof(Account));
            }
        }

        private string accountName;
        public string AccountName
        {
            get { return accountName; }
            private set
            {
                // Ordinal comparison, so a name that differs only in letter case still counts as a
                // change and raises a notification.
                if (string.Equals(accountName, value, StringComparison.Ordinal)) { return; }
                accountName = value;
                RaisePropertyChanged(nameof(AccountName));
            }
        }

        private ObservableCollection<Transaction> transactions;
        public ObservableCollection<Transaction> Transactions
        {
            get { return transactions; }
            // Replacing the whole list raises PropertyChanged here, while additions and removals
            // are reported by the ObservableCollection itself.
            set
            {
                if (transactions == value) { return; }
                transactions = value;
                RaisePropertyChanged(nameof(Transactions));
            }
        }

        public IGetTransactionHistoryCommand GetTransactionHistoryCommand { get; }
        public INavigateToTransfersCommand NavigateToTransfersCommand { get; }

        private ICommand transactionTappedCommand;
        public ICommand TransactionTappedCommand
        {
            get { return transactionTappedCommand; }
            set
            {
                if (transactionTappedCommand == value) { return; }
                transactionTappedCommand = value;
                RaisePropertyChanged(nameof(TransactionTappedCommand));
            }
        }

        private Transaction targetTransaction;
        /// <summary>
        /// Written by the tap handler just before navigation, so it holds the most recently tapped
        /// transaction.
        /// </summary>
        public Transaction TargetTransaction
        {
            get { return targetTransaction; }
            set
            {
                if (targetTransaction == value) { return; }
                targetTransaction = value;
                RaisePropertyChanged(nameof(TargetTransaction));
            }
        }

        private INavigateToTransactionDetailsCommand navigateToTransactionDetailsCommand;
        public INavigateToTransactionDetailsCommand NavigateToTransactionDetailsCommand
        {
            get { return navigateToTransactionDetailsCommand; }
            set
            {
                if (navigateToTransactionDetailsCommand == value) { return; }
                navigateToTransactionDetailsCommand = value;
                RaisePropertyChanged(nameof(NavigateToTransactionDetailsCommand));
            }
        }

        public TransactionHistoryPageModel(
            INavigateToTransfersCommand navigateToTransfersCommand,
            IGetTransactionHistoryCommand getTransactionHistoryCommand,
            INavigateToTransactionDetailsCommand navigateToTransactionDetailsCommand,
            IAnalytics analytics) : base(analytics)
        {

            // Assigned through the notifying property, and the tap handler reads it through that
            // property when a tap happens, so a later replacement is the one that runs.
            NavigateToTransactionDetailsCommand = navigateToTransactionDetailsCommand;
            GetTransactionHistoryCommand = getTransactionHistoryCommand;
            NavigateToTransfersCommand = navigateToTransfersCommand;

            TransactionTappedCommand = new Command((obj) =>
            {
                // The cast throws if the command parameter is not an ItemTappedEventArgs, so the
                // command must be bound to an item-tapped event.
                var e = (ItemTappedEventArgs)obj;

                TargetTransaction = (Transaction)e.Item;

                // Passing this works because the details command casts its argument to
                // ITransactionHistoryPageModel, which this class implements.
                NavigateToTransactionDetailsCommand.Execute(this);
            });
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // The direct cast throws if initData is not an IZalroVoMoneyHolder, so the caller must
            // always pass the account or card being shown.
            Account = (IZalroVoMoneyHolder)initData;

            // The title is only set for an ZalroVoAccount or a DebitCard; for any other holder
            // AccountName keeps its previous value, which is null on first use.
            var accountData = initData as ZalroVoAccount;
            if (accountData != null)
            {
                AccountName = $"Account {accountData.AccountNumber}";
            }
            // This test comes after the account test, so an object that matched both would end up
            // titled "Debit Card".
            if (initData is DebitCard)
            {
                AccountName = "Debit Card";
            }

            // Runs only after Account and AccountName are set, and runs again on every call to
            // Init.
            GetTransactionHistoryCommand.Execute(this);
        }

        /// <summary>
        /// Explicit INavigablePageModel implementation that reads and writes the base class's
        /// CoreMethods, so both views of the object share one value.
        /// </summary>
        IPageModelCoreMethods INavigablePageModel.CoreMethods
        {
            get { return base.CoreMethods; }
            set { base.CoreMethods = value; }
        }
    }
}
