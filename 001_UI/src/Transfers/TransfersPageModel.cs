/*
 * Page model for moving funds out of an account. Init stores the statement passed as navigation
 * data. PrepareToAppear builds the destination list from it and selects its first account as the
 * source, so Init must run first. Choosing a source or a destination writes into one shared
 * TransferRequest. Changes to IsTransferValid make ExecuteTransferCommand re-check whether it can
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UI.Accounts;
using FreshMvvm;
using Library.Accounts;
using Library.Accounts.Transfers;
using Library.Common;
using UI.Common;
using UI.Common.Wrappers;

namespace UI.Transfers
{
    public sealed class TransfersPageModel : BasePageModel, ITransfersPageModel
    {
        private ZalroVoAccount _transferSource;

        public IPickTransferSourceCommand PickTransferSourceCommand { get; }

        public ZalroVoAccount TransferSource
        {
            get { return _transferSource; }
            set
            {
                // Reference comparison: assigning the same account object again leaves the request
                // untouched, including any amount the user edited.
                if (_transferSource == value)
                    return;
                _transferSource = value;
                RaisePropertyChanged();
                // The amount defaults to the source's whole balance as text, and value must be
                // non-null because Balance is read here.
                Request.Amount = value.Balance.ToString();
                Request.AccountNumber = value.AccountNumber;
            }
        }

        /// <summary>
        /// Created once in the constructor and changed in place by the setters, so bindings to its
        /// members keep one object.
        /// </summary>
        public TransferRequest Request { get; }

        public IExecuteTransferCommand ExecuteTransferCommand { get; }

        private string _transferDestinationDescription;
        public string TransferDestinationDescription
        {
            get { return _transferDestinationDescription; }
            set
            {
                if (string.Equals(_transferDestinationDescription, value, StringComparison.Ordinal))
                    return;
                _transferDestinationDescription = value;
                RaisePropertyChanged();
            }
        }

        private int _transferDestinationIndex;
        public int TransferDestinationIndex
        {
            get { return _transferDestinationIndex; }
            set
            {
                if (Equals(_transferDestinationIndex, value))
                    return;
                _transferDestinationIndex = value;
                RaisePropertyChanged();
                // A negative index, such as the -1 used while resetting, only stores the index and
                // does not touch the description or the request.
                if (value >= 0)
                {
                    // An index at or beyond the list's count makes ElementAt throw
                    // ArgumentOutOfRangeException.
                    var destination = TransferDestinationChoices.ElementAt(value);
                    TransferDestinationDescription = destination.Description;
                    // Example: with a debit card, index 0 is the card, so the flag is true;
                    // without one, index 0 is the bank account, so the flag is false.
                    Request.IsDestinationDebitCard = destination.Type == TransferDestinationType.DebitCard;
                }
            }
        }

        private IList<TransferDestination> _transferDestinationChoices;
        public IList<TransferDestination> TransferDestinationChoices
        {
            get { return _transferDestinationChoices; }
            private set
            {
                if (_transferDestinationChoices == value)
                    return;
                _transferDestinationChoices = value;
                RaisePropertyChanged();
            }
        }

        private ZalroVoStatement _statement;
        public ZalroVoStatement Statement
        {
            get { return _statement; }
            set
            {
                if (_statement == value)
                    return;
                _statement = value;
                RaisePropertyChanged();
            }
        }

        private bool _requestForcedRefresh;
        public bool RequestForcedRefresh
        {
            get { return _requestForcedRefresh; }
            set
            {
                if (Equals(_requestForcedRefresh, value))
                    return;
                _requestForcedRefresh = value;
                RaisePropertyChanged();
            }
        }

        private bool _isTransferValid;
        public bool IsTransferValid
        {
            get { return _isTransferValid; }
            set
            {
                if (Equals(_isTransferValid, value))
                    return;
                _isTransferValid = value;
                RaisePropertyChanged();
                // The command's enabled state depends on this flag, so it is re-checked on every
                // real change.
                ExecuteTransferCommand.ChangeCanExecute();
            }
        }

        public TransfersPageModel(IPickTransferSourceCommand pickTransferSourceCommand, IExecuteTransferCommand executeTransferCommand, IAnalytics analytics) : base(analytics)
        {
            ExecuteTransferCommand = executeTransferCommand;
            PickTransferSourceCommand = pickTransferSourceCommand;
            // Set before Request exists; this setter only raises a property change and never reads
            // Request.
            RequestForcedRefresh = true;
            Request = new TransferRequest();
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            Statement = (ZalroVoStatement)initData;
        }

        public override void PrepareToAppear()
        {
            base.PrepareToAppear();

            // Destinations are rebuilt on every appearance because the debit card option exists
            // only when the statement has a card.
            SetDestinationChoices(Statement.DebitCard != null);

            // First throws InvalidOperationException if the statement has no accounts.
            TransferSource = Statement.Accounts.First();
        }

        void SetDestinationChoices(bool withDebitCard)
        {
            if (!withDebitCard)
            {
                TransferDestinationChoices = new List<TransferDestination>
                {
                    GetBankAccountDestination()
                };
            }
            else
            {
                // The debit card goes first, so it becomes the default choice at index 0.
                TransferDestinationChoices = new List<TransferDestination>
                {
                    new TransferDestination
                    {
                        Type = TransferDestinationType.DebitCard,
                        Name = "ZalroVo Debit Card",
                        Description = "Funds Available Immediately"
                    },
                    GetBankAccountDestination()
                };
            }

            // The setter skips equal values, so going through -1 makes the assignment of 0 always
            // run. For example, on a second appearance with index already 0: 0 to -1 changes
            // nothing else, then -1 to 0 reads the new list's first entry and updates the
            // description and flag.
            TransferDestinationIndex = -1;
            TransferDestinationIndex = 0;
        }

        /// <summary>
        /// Returns a new instance on each call, so the two lists never share a destination object.
        /// </summary>
        static TransferDestination GetBankAccountDestination()
        {
            return new TransferDestination
            {
                Type = TransferDestinationType.BankAccount,
                Name = "Personal Bank Account",
                Description = "Funds Available in 2-3 Business Days"
            };
        }
        #region INavigablePageModel implementation
        /// <summary>
        /// Forwards to the base CoreMethods so NavigateToiCalPageCommand-style callers can navigate
        /// from this page through the interface.
        /// </summary>
        IPageModelCoreMethods INavigablePageModel.CoreMethods
        {
            get { return CoreMethods; }
            set { CoreMethods = value; }
        }
        #endregion
    }
}
