/*
 * Code-behind for a page whose XAML is compiled at build time; the constructor only builds the
 * markup's layout.
 */
using Library.Common;
using UI.Common.CustomElements;
using UI.Common.Wrappers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.ProfilePicture
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePicturePage : BaseContentPage
    {
        public ProfilePicturePage()
        {
            InitializeComponent();
        }
    }
}
