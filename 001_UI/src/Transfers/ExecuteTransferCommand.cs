/*
 * Runs the transfer request held by the transfers page model through the account service, then
 * pops the current page. CanExecute refuses a null argument, anything the base command refuses, or
 * a page model whose transfer is not valid.
 */
using System;
using System.Threading.Tasks;
using Library.Accounts;
using UI.Common.Wrappers;
using UI.Common.AsyncCommand;

namespace UI.Transfers
{
    public sealed class ExecuteTransferCommand : AsyncCommand<bool>, IExecuteTransferCommand
    {
        public ExecuteTransferCommand( IAccountService accountService ) : base( o => ExecuteTransferAsync( accountService, o ) ) { }

        private static async Task<bool> ExecuteTransferAsync( IAccountService accountService, object arg )
        {
            var pageModel = (ITransfersPageModel)arg;

            // If Transfer throws, the await rethrows and the page is never popped.
            await accountService.Transfer( pageModel.Request );

            await pageModel.CoreMethods.PopPageModel( new object() );

            return true;
        }

        public override bool CanExecute( object arg )
        {
            return arg != null && base.CanExecute( arg ) && ( (ITransfersPageModel)arg ).IsTransferValid;
        }
    }
}
