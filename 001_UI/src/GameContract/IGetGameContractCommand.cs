/*
 * An IAsyncCommand<bool> under its own name, declaring no extra members.
 */
using UI.Common.AsyncCommand;

namespace UI.GameContract
{
    public interface IGetGameContractCommand : IAsyncCommand<bool>
    { }
}
