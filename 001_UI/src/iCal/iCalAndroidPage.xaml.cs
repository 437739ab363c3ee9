/*
 * Code-behind for the Android calendar page; it builds the XAML layout when constructed.
 */
using Xamarin.Forms;
using UI.Common.CustomElements;

namespace UI.iCal
{
    public partial class iCalAndroidPage : BaseContentPage
    {
        public iCalAndroidPage()
        {
            InitializeComponent();
        }
    }
}
