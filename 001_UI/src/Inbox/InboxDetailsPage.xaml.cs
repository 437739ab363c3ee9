/*
 * Code-behind for the inbox item details page; it only builds the XAML-defined layout.
 */
using UI.Common.CustomElements;
using UI.Common.ValueConverters;

using Xamarin.Forms;

namespace UI.Inbox
{
    public sealed partial class InboxDetailsPage : BaseContentPage
    {
        public InboxDetailsPage()
        {
            InitializeComponent();
        }
    }
}
