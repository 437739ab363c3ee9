/*
 * A label whose content and style come from its XAML, loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.iCal
{
    public sealed partial class iCalIntroLabel : Label
    {
        public iCalIntroLabel()
        {
            InitializeComponent();
        }
    }
}
