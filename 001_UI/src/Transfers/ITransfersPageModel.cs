/*
 * Transfers page model with the statement and forced-refresh flag from IMoneyManagementPageModel,
 * plus change notification and navigation. It holds a read-only transfer request, a settable
 * source account, the available destination choices, and a settable validity flag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Library.Accounts;
using Library.Accounts.Transfers;
using UI.Accounts;
using UI.Common.Wrappers;
using FreshMvvm;

namespace UI.Transfers
{
    public interface ITransfersPageModel : IMoneyManagementPageModel, INavigablePageModel, INotifyPropertyChanged
    {
        TransferRequest Request { get; }
        ZalroVoAccount TransferSource { get; set; }
        IList<TransferDestination> TransferDestinationChoices { get; }
        bool IsTransferValid { get; set; }
    }
}
