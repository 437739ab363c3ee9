/*
 * Lets the user call or text the phone number that was tapped on a contact details page. The
 * command runs against the page model passed to it: it asks the user to choose Call or Text in an
 * action sheet, builds a tel: or sms: URI from the tapped number, opens it through the device
 * wrapper and logs the choice.
 */
using System.Threading.Tasks;
using Library;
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
                o => DialPhoneAsync(deviceWrapper, analytics, o)
            )
        {
        }

        private static async Task<bool> DialPhoneAsync(IDeviceWrapper deviceWrapper, IAnalytics analytics, object o)
        {
            var pageModel = (IContactDetailsPageModel) o;

            var tappedOption = await pageModel.CoreMethods.DisplayActionSheet(pageModel.TappedPhoneNumber.Type + " - choose an action:", "Cancel", null, "Call", "Text");

            // Only the Call and Text answers set a scheme, so any other result, such as Cancel,
            // leaves this null and nothing is opened or logged.
            string uriScheme = null;
            if (tappedOption == "Call")
            {
                uriScheme = "tel:";
            }
            else if (tappedOption == "Text")
            {
                uriScheme = "sms:";
            }

            if (uriScheme != null)
            {
                // For example, choosing Text for number 555 opens "sms:555".
                deviceWrapper.OpenUri(uriScheme + pageModel.TappedPhoneNumber.Number);
                analytics.LogUserAction(Constants.LoggerEventTypes.CONTACTS, tappedOption + " contact choice pressed");
            }

            // The result is true whether or not the user made a choice.
            return true;
        }
    }
}
