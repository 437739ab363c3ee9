/*
 * A plain ICommand, not the async kind, under its own interface type.
 */
using System.Windows.Input;

namespace UI.Settings
{
    public interface IOpenFeedbackCommand : ICommand
    { }
}
