/*
 * A plain ICommand, not the async kind, under its own interface type.
 */
using System.Windows.Input;

namespace UI.Common.Commands
{
    public interface INavigateToContactDetailsCommand : ICommand
    { }
}
