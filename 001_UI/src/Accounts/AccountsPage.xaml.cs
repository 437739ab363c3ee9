/*
 * Xamarin.Forms page whose constructor only builds the layout declared in its XAML.
 */
using Xamarin.Forms;

using UI.Common.CustomElements;

namespace UI.Accounts
{
    public partial class AccountsPage : BaseContentPage
    {
        public AccountsPage()
        {
            InitializeComponent ();
        }
    }
}
