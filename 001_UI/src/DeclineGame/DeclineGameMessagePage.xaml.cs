/*
 * Code-behind for the decline-message page, whose constructor only loads its compiled XAML layout.
 */
using UI.Common.AsyncCommand;
using UI.Common.CustomElements;
using UI.Common.ValueConverters;
using UI.Common.CustomElements.GameProperties;
using Xamarin.Forms.Xaml;

namespace UI.DeclineGame
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeclineGameMessagePage : BaseContentPage
    {
        public DeclineGameMessagePage()
        {
            InitializeComponent();
        }
    }
}
