/*
 * Command that pops the current page model without animation and without disposing it, then
 * completes with true.
 */
using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using UI.Common.Wrappers;

namespace UI.Common.Commands
{
    public sealed class CancelAndPopCommand : AsyncCommand<bool> , ICancelAndPopCommand
    {
        public CancelAndPopCommand()
            : base(CancelAndPopAsync)
        {
        }

        private static async Task<bool> CancelAndPopAsync(object o)
        {
            // The command parameter must be an INavigablePageModel; any other object makes this
            // cast throw.
            await ((INavigablePageModel)o).CoreMethods.PopPageModel(animate: false,doNotDispose: true);
            return true;
        }
    }
}
