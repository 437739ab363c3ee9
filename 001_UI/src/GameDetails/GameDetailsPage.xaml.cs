using UI.Common.CustomElements;

namespace UI.GameDetails
{
    public partial class GameDetailsPage : BaseContentPage
    {
        public GameDetailsPage()
        {
            InitializeComponent();
        }
    }
}
