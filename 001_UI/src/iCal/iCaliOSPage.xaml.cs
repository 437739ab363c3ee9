/*
 * Code-behind for the iOS calendar page, building its XAML layout on construction.
 */
using Xamarin.Forms;
using UI.Common.CustomElements;

namespace UI.iCal
{
    public partial class iCaliOSPage : BaseContentPage
    {
        public iCaliOSPage()
        {
            InitializeComponent();
        }
    }
}
