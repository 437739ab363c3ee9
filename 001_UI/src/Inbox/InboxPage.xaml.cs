/*
 * Page derived from BaseContentPage whose constructor only loads its compiled XAML layout.
 */
using Library.Inbox;
using UI.Common.CustomElements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Inbox
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InboxPage : BaseContentPage
    {
        public InboxPage()
        {
            // Builds the XAML-declared elements; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
