using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using UI.Common.Wrappers;

namespace UI.Settings
{
    public sealed class NavigateToBiometricSettingsCommand: AsyncCommand<bool>, INavigateToBiometricSettingsCommand
    {
        public NavigateToBiometricSettingsCommand() : base(NavigateAsync)
        {
        }

        private static async Task<bool> NavigateAsync(object arg)
        {
            // The argument must be an INavigablePageModel; pushes the biometric settings page onto
            // the section's stack (true is its init data, not the modal flag).
            await ((INavigablePageModel) arg).CoreMethods.PushPageModel<BiometricSettingsPageModel>(true);
            // The result carries no outcome and is always false.
            return false;
        }
    }
}
