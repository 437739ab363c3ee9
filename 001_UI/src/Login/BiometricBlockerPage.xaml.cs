/*
 * Code-behind for the biometric blocker page. The XAML is compiled, and InitializeComponent loads
 * it.
 */
using UI.Common.CustomElements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class BiometricBlockerPage : BaseContentPage
    {
        public BiometricBlockerPage()
        {
            InitializeComponent();
        }
    }
}
