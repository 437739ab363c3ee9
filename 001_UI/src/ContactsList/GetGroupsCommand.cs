using Library.Contacts;
using UI.Common.AsyncCommand;
using System.Threading.Tasks;

namespace UI.ContactsList
{
    /// <summary>
    /// Command to get the groups a user is a part of
    /// </summary>
    public sealed class GetGroupsCommand : AsyncCommand<bool>, IGetGroupsCommand
    {
        /// <summary>
        /// Create an instance of <see cref="GetGroupsCommand"/>
        /// </summary>
        /// <param name="contactService">The contact service</param>
        public GetGroupsCommand(IContactService contactService) : base(o => GetGroupsAsync(contactService, o))
        {
        }

        /// <summary>
        /// Get the groups a user is a part of
        /// </summary>
        private static async Task<bool> GetGroupsAsync(IContactService contactService, object o)
        {
            // Groups stays unset until this call finishes; the filter command reads Groups when
            // building its menu.
            var pageModel = (IContactsListPageModel)o;
            // The whole sequence from the service is replaced, and the change notification goes
            // out only when the reference differs.
            pageModel.Groups = await contactService.GetGroups();
            return true;
        }
    }
}
