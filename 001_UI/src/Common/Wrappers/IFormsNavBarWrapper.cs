/*
 * Puts setting a Xamarin.Forms bindable object's navigation-bar visibility behind an interface.
 */
using Xamarin.Forms;

namespace UI.Common.Wrappers
{
    public interface IFormsNavBarWrapper
    {
        void SetHasNavigationBar(BindableObject page, bool value);
    }
}
