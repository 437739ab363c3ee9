/*
 * Lists each account of the page model's statement in an action sheet as its number and
 * currency-formatted balance, then stores the chosen account as TransferSource. A null result or
 * Cancel leaves the source unchanged and returns false.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UI.Accounts;
using UI.Common.Wrappers;
using UI.Common.AsyncCommand;

namespace UI.Transfers
{
    public sealed class PickTransferSourceCommand : AsyncCommand<bool>, IPickTransferSourceCommand
    {
        public PickTransferSourceCommand() : base( PickSourceAsync ) { }

        private static async Task<bool> PickSourceAsync( object arg )
        {
            var pageModel = (ITransfersPageModel)arg;
            // A null AccountNumber is formatted as empty text, so the entry still shows the
            // balance.
            var accountStrings = pageModel.Statement.Accounts.Select( a => string.Format( "{0} - {1:C}", a.AccountNumber ?? "", a.Balance ) ).ToArray();
            var selectedAccountString = await pageModel.CoreMethods.DisplayActionSheet( "Choose an account to transfer from:", "Cancel", null, accountStrings );

            // Returning false here leaves TransferSource as it was.
            if ( selectedAccountString == null || selectedAccountString == "Cancel" ) return false;

            // The action sheet returns the display text, so the account is the one at that text's
            // position in the list.
            pageModel.TransferSource = pageModel.Statement.Accounts.ElementAt( Array.IndexOf( accountStrings, selectedAccountString ) );

            return true;
        }
    }
}
