/*
 * Code-behind for the settings page, whose constructor only loads its compiled XAML layout.
 */
using UI.Common.CustomElements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : BaseContentPage
    {
        public SettingsPage()
            => InitializeComponent();
    }
}
