/*
 * Code-behind for an AbsoluteLayout whose children are declared in compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace UI.Schedule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class BlockCell : Xamarin.Forms.AbsoluteLayout
    {
        public BlockCell()
        {
            // Creates and attaches the children declared in the XAML markup.
            InitializeComponent();
        }
    }
}
