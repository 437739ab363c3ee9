// Stand-in for FreshMvvm's FreshPageExtensions (package not served): the page model behind a page.
using Xamarin.Forms;

namespace FreshMvvm
{
    public static class FreshPageExtensions
    {
        public static FreshBasePageModel GetModel(this Page page)
        {
            return page.BindingContext as FreshBasePageModel;
        }
    }
}
