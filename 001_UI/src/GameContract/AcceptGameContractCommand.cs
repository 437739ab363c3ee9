/*
 * Accepts the contract by popping the contract page. The parameter must be an
 * IGameContractPageModel, or the cast throws.
 */
using System;
using System.Threading.Tasks;
using UI.Common.AsyncCommand;

namespace UI.GameContract
{
    public sealed class AcceptGameContractCommand : AsyncCommand<bool>, IAcceptGameContractCommand
    {
        public AcceptGameContractCommand() : base(AcceptGameContractAsync)
        {
        }

        private static async Task<bool> AcceptGameContractAsync(object o)
        {
            var pageModel = (IGameContractPageModel)o;
            // Hands true back to the previous page model, with a non-modal, animated pop.
            await pageModel.CoreMethods.PopPageModel(true, false, true);
            return true;
        }
    }
}
