/*
 * A sealed Xamarin.Forms ListView whose layout comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.CustomElements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class SidebarNavigationListView : ListView
    {
        public SidebarNavigationListView()
        {
            // Loads the XAML-defined content; without this call, that markup is never applied.
            InitializeComponent();
        }
    }
}
