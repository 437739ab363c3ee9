using UI.Common.AsyncCommand;
using UI.Common;
using Library;
using Library.Common;
using System.Threading.Tasks;
using System.Linq;

namespace UI.ContactsList
{
    /// <summary>
    /// Command for filtering your contact list by group name
    /// </summary>
    public sealed class FilterContactsCommand : AsyncCommand<bool>, IFilterContactsCommand
    {
        /// <summary>
        /// Create an instance of <see cref="FilterContactsCommand"/>
        /// </summary>
        /// <param name="analytics">The analytics service</param>
        public FilterContactsCommand(IAnalytics analytics) : base((e) => FilterContactsAsync(analytics, e))
        {
        }

        /// <summary>
        /// Filter your contact list by group
        /// </summary>
        private static async Task<bool> FilterContactsAsync(IAnalytics analytics, object o)
        {
            // The selection is logged as soon as the menu is requested, before the user picks or
            // cancels.
            analytics.LogUserAction(Constants.LoggerEventTypes.CONTACTS, "Group filter selected");
            var pageModel = (IContactsListPageModel)o;
            // "All" is listed first and maps to no group filter; it is the only choice while the
            // groups have not loaded. A group named "All" or "Cancel" would be taken as those
            // choices instead of as a group.
            var filterName =
                await pageModel.CoreMethods.DisplayActionSheet(
                    "Select group filter:", "Cancel", null,
                    new[] { "All" }.Concat(pageModel.Groups?.Select(g => g.Name) ?? new string[0]).ToArray());
            switch (filterName)
            {
                // A dismissed or cancelled menu leaves the filter and the list unchanged and runs
                // no search.
                case null:
                case "Cancel":
                    return true;
                case "All":
                    {
                        pageModel.SelectedGroupFilter = null;
                        break;
                    }
                default:
                    {
                        // When several groups share a name, the first one in Groups is chosen.
                        // This needs Groups to be loaded and to contain the chosen name; otherwise
                        // First throws.
                        pageModel.SelectedGroupFilter = pageModel.Groups.First(g => g.Name == filterName);
                        break;
                    }
            }

            // The list is cleared and paging restarts at page 1, so results for the new filter
            // replace the list instead of being appended.
            pageModel.Contacts = null;
            pageModel.PageNumber = ContactsListPageModel.FirstPage;
            pageModel.SearchContactsCommand.Execute(pageModel);
            return true;
        }
    }
}
