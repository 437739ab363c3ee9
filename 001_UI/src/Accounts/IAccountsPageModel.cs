/*
 * The accounts page model contract: the tapped account and the notification's transaction id, plus
 * money-management, navigation and notification handling.
 */
using Library.Accounts;
using UI.Common.Wrappers;
using UI.Notifications;

namespace UI.Accounts
{
    public interface IAccountsPageModel : IMoneyManagementPageModel, INavigablePageModel, INotificationHandler
    {
        IZalroVoMoneyHolder TargetAccount { get; }
        string TargetTransactionId { get; }
    }
}
