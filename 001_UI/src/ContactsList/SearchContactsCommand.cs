/*
 * Runs one page of a contact search for the contacts list page model, reading its query text,
 * group filter and page number and writing the results back. A null Contacts collection marks a
 * fresh search, so callers clear it and reset the page before executing; otherwise the page is
 * appended. The first contact of each page becomes the trigger whose appearance requests the next
 * page.
 */
using UI.Common.AsyncCommand;
using System.Threading.Tasks;
using Library.Contacts;
using System.Linq;
using System.Collections.ObjectModel;

namespace UI.ContactsList
{
    /// <summary>
    /// Command for searching for contacts
    /// </summary>
    public sealed class SearchContactsCommand : AsyncCommand<bool>, ISearchContactsCommand
    {
        /// <summary>
        /// Create an instance of <see cref="SearchContactsCommand"/>
        /// </summary>
        /// <param name="contactService">The contact service</param>
        public SearchContactsCommand(IContactService contactService) : base(o => SearchContactsAsync(contactService, o))
        {
        }

        /// <summary>
        /// Search for contacts
        /// </summary>
        private static async Task<bool> SearchContactsAsync(IContactService contactService, object o)
        {
            var pageModel = (IContactsListPageModel)o;
            var results = await contactService.SearchContacts(new ContactsSearchCriteria
            {
                QueryText = pageModel.QueryText,
                Group = pageModel.SelectedGroupFilter,
                PageNumber = pageModel.PageNumber
            });
            // An empty page sets the trigger to null, so no later contact matches it and paging
            // stops.
            pageModel.NextPageTrigger = results.Contacts.Any() ? results.Contacts.First() : null;
            if (pageModel.Contacts == null)
            {
                // Replacing the collection raises a property change, so the bound list rebinds to
                // the new first page.
                pageModel.Contacts = new ObservableCollection<ContactOverview>(results.Contacts);
            }
            else
            {
                foreach (var contact in results.Contacts)
                {
                    // Adding each contact to the existing collection notifies the list of the new
                    // rows.
                    pageModel.Contacts.Add(contact);
                }
            }
            return true;
        }
    }
}
