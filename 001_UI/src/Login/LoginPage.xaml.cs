/*
 * Code-behind that builds a login page from its XAML layout.
 */
using UI.Common.CustomElements;
using Xamarin.Forms;

namespace UI.Login
{
    public partial class LoginPage : BaseContentPage
    {
        public LoginPage()
        {
            // Builds the XAML-declared elements; they are unavailable before this call.
            InitializeComponent();
        }
    }
}
