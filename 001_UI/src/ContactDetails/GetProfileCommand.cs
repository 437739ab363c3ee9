/*
 * Loads the signed-in user's own profile and puts it in the page model's ContactDetails. The page
 * model is the command parameter. It is used when the details page has no contact overview.
 */
using System.Threading.Tasks;
using Library.Contacts;
using Library.Users;
using UI.Common.AsyncCommand;

namespace UI.ContactDetails
{
    public sealed class GetProfileCommand : AsyncCommand<bool>, IGetProfileCommand
    {
        public GetProfileCommand(IContactService contactService, IUserService userService)
            : base
            (
                o => GetProfileAsync(contactService, userService, o)
            )
        {
        }

        private static async Task<bool> GetProfileAsync(IContactService contactService, IUserService userService, object o)
        {
            var pageModel = (IContactDetailsPageModel) o;
            // The current user comes first because the profile lookup needs that user as its
            // input; the two awaits run one after the other.
            var self = await userService.GetSelf();

            pageModel.ContactDetails = await contactService.GetProfile(self);

            return true;
        }
    }
}
