/*
 * Code-behind for a compiled-XAML element; the constructor only loads the content declared in the
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.CustomElements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class SelectedFilterDisplay
    {
        public SelectedFilterDisplay()
        {
            InitializeComponent();
        }
    }
}
