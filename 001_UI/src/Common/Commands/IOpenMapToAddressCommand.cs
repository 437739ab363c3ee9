/*
 * An IAsyncCommand<bool> under its own name, declaring no extra members.
 */
using UI.Common.AsyncCommand;

namespace UI.Common.Commands
{
    public interface IOpenMapToAddressCommand : IAsyncCommand<bool>
    { }
}
