/*
 * Base page that applies the application's basePageStyle resource when each instance is
 * constructed.
 */
using FreshMvvm;
using Xamarin.Forms;

namespace UI.Common.CustomElements
{
    public class BaseContentPage: FreshBaseContentPage
    {
        public BaseContentPage()
        {
            Style = (Style)Application.Current.Resources["basePageStyle"];
        }
    }
}
