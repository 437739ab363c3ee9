/*
 * Page model that holds one transaction to display, received as the navigation init data.
 */
using Library.Accounts.TransactionHistory;
using Library.Common;
using UI.Common;

namespace UI.TransactionDetails
{
    public sealed class TransactionDetailsPageModel : BasePageModel
    {
        private Transaction _transaction;
        /// <summary>
        /// Raises PropertyChanged only when a different instance is assigned.
        /// </summary>
        public Transaction Transaction { get { return this._transaction; } private set { if (this._transaction != value) { this._transaction = value; this.RaisePropertyChanged(nameof(Transaction)); } } }

        public TransactionDetailsPageModel(IAnalytics analytics)
          : base(analytics)
        {
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            // Init data must be a Transaction or null, or the cast throws; the setter is private,
            // so outside code cannot reassign the transaction.
            this.Transaction = (Transaction)initData;
        }
    }
}
