/*
 * Code-behind for a XAML-defined settings page whose markup is compiled at build time; it adds no
 * logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using UI.Common.CustomElements;

namespace UI.Notifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationSettingsPage : BaseContentPage
    {
        public NotificationSettingsPage()
        {
            // Builds the page from its compiled XAML; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
