using System.Threading.Tasks;
using Library.Common;
using UI.Common.AsyncCommand;
using UI.Common.Wrappers;

namespace UI.ContactDetails
{
    public sealed class CallContactCommand : AsyncCommand<bool>, ICallContactCommand
    {
        public CallContactCommand(IDeviceWrapper deviceWrapper, IAnalytics analytics)
            : base
            (
                o => DialPhoneAsnyc(deviceWrapper, analytics, o)
            )
        {
        }

        private static async Task<bool> DialPhoneAsnyc(IDeviceWrapper deviceWrapper, IAnalytics analytics, object o)
        {
            // The parameter must be an IContactDetailsPageModel with TappedPhoneNumber already
            // set, or the cast or the title text throws.
            var pageModel = (IContactDetailsPageModel) o;

            var tappedOption = await pageModel.CoreMethods.DisplayActionSheet(pageModel.TappedPhoneNumber.Type + " - choose an action:", "Cancel", null, "Call", "Text");

            // Cancel, dismissing the sheet, or any other choice leaves this null, so nothing is
            // opened and nothing is logged.
            string urlParam = null;
            if (tappedOption == "Call")
            {
                urlParam = "tel:";
            }
            else if (tappedOption == "Text")
            {
                urlParam = "sms:";
            }

            if (urlParam != null)
            {
                deviceWrapper.OpenUri(urlParam + pageModel.TappedPhoneNumber.Number);
                analytics.LogUserAction("User Event: Contacts", tappedOption + " contact choice pressed");
            }

            // Always returns true, including when the user cancels.
            return true;
        }
    }
}
