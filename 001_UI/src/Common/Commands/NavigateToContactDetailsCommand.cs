/*
 * Pushes the contact details page for the user tapped on the source page, using the parameter's
 * own navigation methods, and always returns true.
 */
using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using UI.ContactDetails;

namespace UI.Common.Commands
{
    public sealed class NavigateToContactDetailsCommand : AsyncCommand<bool>, INavigateToContactDetailsCommand
    {
        public NavigateToContactDetailsCommand()
            : base(ShowContactDetailsAsync)
        {}

        private static async Task<bool> ShowContactDetailsAsync(object o)
        {
            // The parameter must implement IContactDetailsNavigationSource. TappedUser is passed
            // as the data for the new page model.
            var navigationSource = (IContactDetailsNavigationSource)o;
            await navigationSource.CoreMethods.PushPageModel<ContactDetailsPageModel>(navigationSource.TappedUser);
            return true;
        }
    }
}
