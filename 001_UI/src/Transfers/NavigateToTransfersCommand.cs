/*
 * Opens the transfers page from the accounts page model, passing that page model's Statement as
 * the new page's init data; the argument must be an IAccountsPageModel or the cast throws.
 */
using System.Threading.Tasks;
using UI.Accounts;
using UI.Common.AsyncCommand;

namespace UI.Transfers
{
    public sealed class NavigateToTransfersCommand : AsyncCommand<bool>, INavigateToTransfersCommand
    {
        public NavigateToTransfersCommand() : base( NavigateAsync ) { }

        private static async Task<bool> NavigateAsync( object arg )
        {
            var pageModel = (IAccountsPageModel)arg;

            await pageModel.CoreMethods.PushPageModel<TransfersPageModel>( pageModel.Statement );

            return true;
        }
    }
}
