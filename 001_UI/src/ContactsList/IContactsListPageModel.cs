/*
 * A contact list that can be searched by text, filtered by group, loaded page by page, and used to
 * open contact details. Paging state is a page number plus a contact item that acts as the
 * next-page trigger, and search runs through its own command.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Library.Contacts;
using UI.Common.Wrappers;
using UI.ContactDetails;

namespace UI.ContactsList
{
    public interface IContactsListPageModel : IContactDetailsNavigationSource
    {
        ObservableCollection<ContactOverview> Contacts { get; set; }
        string QueryText { get; set; }
        bool IsTextQueryMode { get; set; }
        IEnumerable<GroupOverview> Groups { get; set; }
        ContactOverview NextPageTrigger { get; set; }
        ISearchContactsCommand SearchContactsCommand { get; }
        GroupOverview SelectedGroupFilter { get; set; }
        int PageNumber { get; set; }
    }
}
