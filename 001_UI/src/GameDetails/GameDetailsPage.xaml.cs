using FreshMvvm;
using UI.Common.CustomElements;
using UI.GameDetails;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.GameDetails
{
    public partial class GameDetailsPage : UI.Common.CustomElements.BaseContentPage
    {
        public GameDetailsPage()
        {
            InitializeComponent();
        }
    }
}
