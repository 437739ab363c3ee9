/*
 * Runs the accounts screen: it fetches the statement through injected commands, opens transaction
 * history for a tapped account and reacts to push notifications. Each time the page appears it
 * checks the tapped-notification store; if one is stored, it records the notification's resource
 * id, runs the transaction lookup and clears the store, and then it fetches the statement.
 * ReverseInit also forces a refresh and fetches again. Every command gets this page model as its
 * parameter, so the properties it may read are set before it runs. Sidebar notifications are
 * removed from the store and from the bindable collection together.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Library.Accounts;
using Library.Common;
using Library.Contacts;
using Library.Games;
using Library.Notifications;
using UI.Common;
using UI.Common.AsyncCommand;
using UI.Common.Commands;
using UI.Common.Wrappers;
using UI.Notifications;
using UI.TransactionHistory;
using UI.Transfers;
using Xamarin.Forms;

namespace UI.Accounts
{
    public sealed class AccountsPageModel : BasePageModel, IAccountsPageModel
    {
        private IZalroVoMoneyHolder _targetAccount;
        private readonly ITappedNotificationStore _tappedNotificationStore;
        private readonly ISidebarNotificationStore _sidebarStore;
        private IFindTransactionDetailsCommand _findTransactionDetailsCommand;
        private string _targetTransactionId;
        private ZalroVoStatement _statement;
        /// <summary>
        /// This class only ever sets this to true. The setter is public through
        /// IMoneyManagementPageModel, so other code can set it back.
        /// </summary>
        private bool _requestForcedRefresh;
        private ICommand _targetTappedCommand;
        private ObservableCollection<PushNotification> _sidebarNotifications;

        public INavigateToTransfersCommand NavigateToTransfersCommand { get; }
        public INavigateToTransactionHistoryCommand NavigateToTransactionHistoryCommand { get; }
        public IGetZalroVoStatementCommand GetZalroVoStatementCommand { get; }

        /// <summary>
        /// Setters like this one return early on an equal value, so bindings are notified only on a
        /// real change; reference-typed properties compare with ==.
        /// </summary>
        public IZalroVoMoneyHolder TargetAccount { get { return _targetAccount; } private set { if (_targetAccount == value) { return; } _targetAccount = value; RaisePropertyChanged(); } }
        public IFindTransactionDetailsCommand FindTransactionDetailsCommand { get { return _findTransactionDetailsCommand; } private set { if (_findTransactionDetailsCommand == value) { return; } _findTransactionDetailsCommand = value; RaisePropertyChanged(); } }
        /// <summary>
        /// String.Equals compares characters, so a different string instance with the same id
        /// raises no notification.
        /// </summary>
        public string TargetTransactionId { get { return _targetTransactionId; } private set { if (String.Equals(_targetTransactionId, value)) { return; } _targetTransactionId = value; RaisePropertyChanged(); } }

        public ZalroVoStatement Statement { get { return _statement; } set { if (_statement == value) { return; } _statement = value; RaisePropertyChanged(); } }
        public bool RequestForcedRefresh { get { return _requestForcedRefresh; } set { if (Equals(_requestForcedRefresh, value)) { return; } _requestForcedRefresh = value; RaisePropertyChanged(); } }

        public ICommand TargetTappedCommand { get { return _targetTappedCommand; } private set { if (_targetTappedCommand == value) { return; } _targetTappedCommand = value; RaisePropertyChanged(); } }

        public ObservableCollection<PushNotification> SidebarNotifications { get { return _sidebarNotifications; } set { if (_sidebarNotifications == value) { return; } _sidebarNotifications = value; RaisePropertyChanged(); } }

        public AccountsPageModel(
            IGetZalroVoStatementCommand getZalroVoStatementCommand,
            INavigateToTransactionHistoryCommand navigateToTransactionHistoryCommand,
            INavigateToTransfersCommand navigateToTransfersCommand,
            ITappedNotificationStore tappedNotificationStore,
            IFindTransactionDetailsCommand findTransactionDetailsCommand,
            ISidebarNotificationStore sidebarStore,
            IAnalytics analytics) : base(analytics)
        {
            _tappedNotificationStore = tappedNotificationStore;
            _sidebarStore = sidebarStore;
            FindTransactionDetailsCommand = findTransactionDetailsCommand;
            NavigateToTransactionHistoryCommand = navigateToTransactionHistoryCommand;
            NavigateToTransfersCommand = navigateToTransfersCommand;
            GetZalroVoStatementCommand = getZalroVoStatementCommand;
            // Starting with an empty collection lets PrepareToAppear call Any() on the first
            // appearance without a null check.
            SidebarNotifications = new ObservableCollection<PushNotification>();

            TargetTappedCommand = new Command(args =>
            {
                // The cast throws if the command parameter is not an IZalroVoMoneyHolder; a
                // null parameter passes and leaves TargetAccount null.
                TargetAccount = (IZalroVoMoneyHolder)args;
                // Runs after TargetAccount is assigned, because the command gets this page model
                // and can read the tapped account from it.
                NavigateToTransactionHistoryCommand.Execute(this);
            });
        }

        public override void PrepareToAppear()
        {
            base.PrepareToAppear();
            // A tapped notification points to one transaction: its ResourceId becomes
            // TargetTransactionId before the details command runs with this model.
            if (_tappedNotificationStore.HasNotification())
            {
                TargetTransactionId = _tappedNotificationStore.GetNotification().ResourceId;
                RequestForcedRefresh = true;
                FindTransactionDetailsCommand.Execute(this);
                // Cleared after the lookup, so the same notification is not handled again the next
                // time the page appears.
                _tappedNotificationStore.ClearNotification();
            }
            // Pending sidebar notifications also force a refresh. For example, one item in
            // SidebarNotifications sets the flag even when no notification was tapped.
            if (_tappedNotificationStore.HasNotification() || SidebarNotifications.Any())
            {
                RequestForcedRefresh = true;
            }
            // Runs last on every appearance, after RequestForcedRefresh has its final value for
            // this pass.
            GetZalroVoStatementCommand.Execute(this);
        }

        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            // Coming back always forces a fresh statement; returnedData goes only to the base
            // class.
            RequestForcedRefresh = true;
            GetZalroVoStatementCommand.Execute(this);
        }

        public bool CanHandleNotification(PushNotification notification)
        {
            // Accepts GamePaid notifications only. A null notification throws when its type is
            // read.
            return notification.NotificationType == NotificationType.GamePaid;
        }

        public void ClearSidebarNotifications()
        {
            // Deletes from the store first and clears the collection once after the loop, because
            // clearing during enumeration would throw. If a delete throws, the collection keeps
            // all of its items.
            foreach (var notification in SidebarNotifications)
            {
                _sidebarStore.DeleteNotification(notification);
            }
            SidebarNotifications.Clear();
        }
    }
}
