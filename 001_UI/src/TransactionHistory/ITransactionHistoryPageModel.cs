/*
 * Transaction history page model: the read-only account, its transactions as a bindable
 * collection, and a settable target transaction that callers can read or replace.
 */
using System.Collections.ObjectModel;
using Library.Accounts;
using Library.Accounts.TransactionHistory;
using UI.Common.Wrappers;

namespace UI.TransactionHistory
{
    public interface ITransactionHistoryPageModel : INavigablePageModel
    {
        ObservableCollection<Transaction> Transactions { get; set; }
        IZalroVoMoneyHolder Account { get; }
        Transaction TargetTransaction { get; set; }
    }
}
