/*
 * Code-behind for the contract page; its XAML is compiled at build time and loaded by
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UI.Common.CustomElements;

namespace UI.GameContract
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameContractPage : BaseContentPage
    {
        public GameContractPage()
        {
            InitializeComponent();
        }
    }
}
