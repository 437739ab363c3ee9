/*
 * Code-behind for a page whose layout lives in compiled XAML; construction only loads that markup.
 */
using UI.Common.CustomElements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.ContactDetails
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactDetailsPage : BaseContentPage
    {
        public ContactDetailsPage()
        {
            // Without this call, none of the XAML-declared elements are ever created.
            this.InitializeComponent();
        }
    }
}
