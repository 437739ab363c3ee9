/*
 * An IAsyncCommand<bool> under its own name, declaring no extra members.
 */
using UI.Common.AsyncCommand;

namespace UI.Settings
{
    public interface INavigateToBiometricSettingsCommand : IAsyncCommand<bool>
    { }
}
