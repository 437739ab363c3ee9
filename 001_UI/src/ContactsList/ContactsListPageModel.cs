using System.Windows.Input;
using UI.ContactDetails;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Library.Contacts;
using UI.Common;
using System.Collections.Generic;
using UI.Common.Wrappers;
using System.Linq;
using Library.Common;

namespace UI.ContactsList
{
    /// <summary>
    /// Page model for the ContactsList
    /// </summary>
    public sealed class ContactsListPageModel : BasePageModel, IContactsListPageModel, IContactDetailsNavigationSource, INavigablePageModel
    {

        /// <summary>
        /// Initialize an instance of <see cref="ContactsListPageModel"/>
        /// </summary>
        /// <param name="searchContactsCommand">The command to execute searching for contacts, with query and performing paging</param>
        /// <param name="navCommand">The command to execute to navigate to contact details</param>
        /// <param name="toggleSearchBarCommand">The command to handle toggling query search on a user tap of the query search textbox</param>
        /// <param name="getGroupsCommand">The command to get the groups that a user is a part of</param>
        /// <param name="filterContactsCommand">The command to handle when a user wants to filter their result by group with a popup menu</param>
        /// <param name="analytics">The analytics service</param>
        public ContactsListPageModel(
            ISearchContactsCommand searchContactsCommand,
            UI.Common.Commands.INavigateToContactDetailsCommand navCommand,
            IToggleSearchBarCommand toggleSearchBarCommand,
            IGetGroupsCommand getGroupsCommand,
            IFilterContactsCommand filterContactsCommand,
            IAnalytics analytics)
            : base(analytics)
        {
            // The page model is passed as the parameter to every command, so the commands read and
            // write its state instead of holding their own.
            FilterContactsCommand = filterContactsCommand;
            GetGroupsCommand = getGroupsCommand;
            ToggleSearchBarCommand = toggleSearchBarCommand;
            SearchContactsCommand = searchContactsCommand;
            // A new query starts over: the list is cleared and the page reset, so results for the
            // new text replace the old list instead of being appended to it.
            SearchWithQueryCommand = new Command(() =>
            {
                // Setting Contacts to null makes the search command build a fresh collection
                // instead of adding to the current one.
                Contacts = null;
                PageNumber = FirstPage;
                SearchContactsCommand.Execute(this);
            });
            // The toggle command's CanExecute depends on whether a search can run, so it is
            // re-evaluated whenever the search command's availability changes. The cast requires
            // the injected toggle command to implement IChangeableCanExecute.
            SearchContactsCommand.CanExecuteChanged += (sender, args) => { ((IChangeableCanExecute)ToggleSearchBarCommand).ChangeCanExecute(); };
            ContactTappedCommand = new Command<object>(o =>
            {
                // The parameter is expected to be the ItemTappedEventArgs of a list tap, and its
                // item a UserOverview; any other type throws an InvalidCastException.
                var args = (ItemTappedEventArgs) o;
                TappedUser = (UserOverview) args.Item;
                navCommand.Execute(this);
            });
            // Paging is 1-based and starts at FirstPage, so the first request asks for page 1.
            PageNumber = FirstPage;
            ItemAppearingCommand = new Command<object>((obj) =>
            {
                ItemVisibilityEventArgs args = (ItemVisibilityEventArgs)obj;
                // Only the appearance of the trigger item asks for the next page. Because the
                // trigger is reset after every load, scrolling past older items never repeats a
                // request.
                if (args.Item == NextPageTrigger)
                {
                    // The page is advanced before the search runs, because the search reads
                    // PageNumber from this page model.
                    PageNumber = PageNumber + 1;
                    SearchContactsCommand.Execute(this);
                }
            });
        }
        /// <summary>
        /// Groups and the first page of contacts are requested each time the page is about to
        /// appear. The two commands run independently, so their results can arrive in either order.
        /// </summary>
        public override void PrepareToAppear()
        {
            base.PrepareToAppear();
            GetGroupsCommand.Execute(this);
            Contacts = null;
            PageNumber = FirstPage;
            SearchContactsCommand.Execute(this);
        }

        private string _queryText;
        /// <summary>
        /// The first page to request; paging is 1-based.
        /// </summary>
        internal const int FirstPage = 1;

        /// <summary>
        /// The command to execute SearchContactsCommand from the "search" button of the keyboard
        /// </summary>
        public Command SearchWithQueryCommand { get; }

        /// <summary>
        /// The command to execute to search for contacts
        /// </summary>
        public ISearchContactsCommand SearchContactsCommand { get; }

        /// <summary>
        /// The command to execute to filter your contact list by group
        /// </summary>
        public IFilterContactsCommand FilterContactsCommand { get; }

        /// <summary>
        /// The query text
        /// </summary>
        public string QueryText
        {
            get { return _queryText; }
            set
            {
                // Unchanged values raise no change notification, so bindings are not refreshed for
                // no reason. The other setters in this class follow the same rule.
                if (string.Equals(_queryText, value)) return;
                _queryText = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<ContactOverview> _contacts;

        /// <summary>
        /// The list of contacts of the user
        /// </summary>
        public ObservableCollection<ContactOverview> Contacts
        {
            get { return _contacts; }
            set
            {
                // The comparison is by reference, so assigning a different collection with the
                // same items still notifies the view.
                if (ReferenceEquals(_contacts, value)) return;
                _contacts = value;
                RaisePropertyChanged();
            }
        }

        private UserOverview _tappedUser;
        /// <summary>
        /// The last tapped user
        /// </summary>
        public UserOverview TappedUser
        {
            get { return _tappedUser; }
            private set
            {
                if (ReferenceEquals(_tappedUser, value)) return;
                _tappedUser = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The command to execute when a contact is tapped (to navigate to contact details)
        /// </summary>
        public ICommand ContactTappedCommand { get; }

        /// <summary>
        /// The command to execute to toggle whether text query is enabled or not
        /// </summary>
        public IToggleSearchBarCommand ToggleSearchBarCommand { get; }

        private bool _isTextQueryMode;

        /// <summary>
        /// Whether or not text query mode is enabled
        /// </summary>
        public bool IsTextQueryMode
        {
            get { return _isTextQueryMode; }
            set
            {
                if (Equals(_isTextQueryMode, value)) return;
                _isTextQueryMode = value;
                RaisePropertyChanged();
            }
        }

        private IEnumerable<GroupOverview> _groups;

        /// <summary>
        /// The groups a user is a part of
        /// </summary>
        public IEnumerable<GroupOverview> Groups
        {
            get { return _groups; }
            set
            {
                if (ReferenceEquals(_groups, value)) return;
                _groups = value;
                RaisePropertyChanged();
            }
        }

        private GroupOverview _selectedGroupFilter;

        /// <summary>
        /// The group to filter your contact list by
        /// </summary>
        public GroupOverview SelectedGroupFilter
        {
            get { return _selectedGroupFilter; }
            set
            {
                if (ReferenceEquals(_selectedGroupFilter, value)) return;
                _selectedGroupFilter = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The command to get the groups for a user
        /// </summary>
        private IGetGroupsCommand GetGroupsCommand { get; }
        private int _pageNumber;

        /// <summary>
        /// The page number of a contact request
        /// </summary>
        public int PageNumber
        {
            get { return _pageNumber; }
            set
            {
                if (Equals(_pageNumber, value)) return;
                _pageNumber = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// This is the first contact of the most recently loaded page, or null when that page came
        /// back empty. Null stops auto-paging because no list item equals it.
        /// </summary>
        private ContactOverview _nextPageTrigger;
        /// <summary>
        /// The contact whose appearance triggers a request for the next page
        /// </summary>
        public ContactOverview NextPageTrigger
        {
            get { return _nextPageTrigger; }
            set
            {
                if (ReferenceEquals(_nextPageTrigger, value)) { return; }
                _nextPageTrigger = value;
                RaisePropertyChanged();
            }
        }

        private Command _itemAppearingCommand;
        /// <summary>
        /// The command to detect when the next page trigger appears, for auto-paging
        /// </summary>
        public Command ItemAppearingCommand
        {
            get { return _itemAppearingCommand; }
            set
            {
                if (ReferenceEquals(_itemAppearingCommand, value)) return;
                _itemAppearingCommand = value;
                RaisePropertyChanged();
            }
        }


    }
}
