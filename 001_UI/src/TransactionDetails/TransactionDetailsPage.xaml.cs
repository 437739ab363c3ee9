/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time and loaded by its
 * constructor.
 */
using UI.Common.CustomElements;
using Xamarin.Forms.Xaml;

namespace UI.TransactionDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionDetailsPage : BaseContentPage
    {
        public TransactionDetailsPage()
        {
            InitializeComponent();
        }
    }
}
