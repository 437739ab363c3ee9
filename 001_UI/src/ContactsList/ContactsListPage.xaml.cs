/*
 * Constructs the contacts list page, building its declared controls through InitializeComponent.
 */
using UI.Common.Behaviors;
using Xamarin.Forms;

namespace UI.ContactsList
{
    public partial class ContactsListPage
    {
        public ContactsListPage()
        {
            InitializeComponent();
        }
    }
}
