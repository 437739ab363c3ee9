/*
 * Gives an IAsyncCommand<bool> its own interface type; nothing is added.
 */
using UI.Common.AsyncCommand;

namespace UI.SaveBlock
{
    public interface IDeleteBlockCommand : IAsyncCommand<bool>
    { }
}
