/*
 * Code-behind for an element defined in compiled XAML; its constructor only loads the content
 * declared in the markup.
 */
using UI.Common.Behaviors;
using UI.Common.ValueConverters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UI.Common.CustomElements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommandExceptionLabel
    {
        public CommandExceptionLabel()
        {
            InitializeComponent();
        }
    }
}
