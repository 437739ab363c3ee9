/*
 * Opens the full-size profile picture from the contact details page, pushing
 * ProfilePicturePageModel with the contact details as init data. Contacts without a picture open
 * nothing, yet the command still returns true.
 */
using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using UI.ContactDetails;

namespace UI.ProfilePicture
{
    public sealed class NavigateToProfilePicturePageCommand : AsyncCommand<bool>, INavigateToProfilePicturePageCommand
    {
        public NavigateToProfilePicturePageCommand()
            : base(ShowProfilePictureAsync)
        {
        }

        private static async Task<bool> ShowProfilePictureAsync(object o)
        {
            var pageModel = (IContactDetailsPageModel)o;

            if (pageModel.ContactDetails.HasPicture)
            { 
                await pageModel.CoreMethods.PushPageModel<ProfilePicturePageModel>(pageModel.ContactDetails);
            }

            return true;
        }
    }
}
