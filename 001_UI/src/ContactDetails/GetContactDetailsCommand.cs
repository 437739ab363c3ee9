/*
 * Loads the full details for the contact whose overview is held on the page model and stores them
 * in the model's ContactDetails. The page model is the command parameter, and the async result is
 * always true.
 */
using System.Threading.Tasks;
using Library.Contacts;
using UI.Common.AsyncCommand;

namespace UI.ContactDetails
{
    public sealed class GetContactDetailsCommand : AsyncCommand<bool>, IGetContactDetailsCommand
    {
        public GetContactDetailsCommand(IContactService contactService)
            : base
            (
                o => GetContactDetailsAsync(contactService, o)
            )
        {
        }

        private static async Task<bool> GetContactDetailsAsync(IContactService contactService, object o)
        {
            var pageModel = (IContactDetailsPageModel) o;
            // ContactOverview must already be set, which ContactDetailsPageModel makes sure of
            // before running this command.
            pageModel.ContactDetails = await contactService.GetContactDetails(pageModel.ContactOverview);

            return true;
        }
    }
}
