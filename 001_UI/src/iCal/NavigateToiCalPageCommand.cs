/*
 * Async command that pushes the calendar instructions page for the device's platform. It navigates
 * with the core methods of the page model given as the command parameter, and returns true after
 * the push completes.
 */
using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using UI.Common.Wrappers;

namespace UI.iCal
{
    public sealed class NavigateToiCalPageCommand : AsyncCommand<bool>, INavigateToiCalPageCommand
    {
        public NavigateToiCalPageCommand(IDeviceWrapper device) : base(
            o => NavigateToiCalPageAsync(device, o))
        {
        }

        static async Task<bool> NavigateToiCalPageAsync(IDeviceWrapper device, object o)
        {
            // The parameter must be an INavigablePageModel, otherwise the cast throws.
            var pageModel = (INavigablePageModel)o;
            // Exact, case-sensitive match: every other OS value, not only Android, gets the
            // Android page.
            if (device.OS == "iOS")
            {
                await pageModel.CoreMethods.PushPageModel<iCaliOSPageModel>();
            }
            else
            {
                await pageModel.CoreMethods.PushPageModel<iCalAndroidPageModel>();
            }
            return true;
        }
    }
}
