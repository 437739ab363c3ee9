/*
 * Exposes the static NavigationPage.SetHasNavigationBar, which shows or hides a page's bar,
 * through IFormsNavBarWrapper.
 */
using Xamarin.Forms;

namespace UI.Common.Wrappers
{
    public class FormsNavBarWrapper : IFormsNavBarWrapper
    {
        public void SetHasNavigationBar(BindableObject page, bool value)
        {
            NavigationPage.SetHasNavigationBar(page, value);
        }
    }
}
