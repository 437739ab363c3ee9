// Stand-in for FreshMvvm's FreshNavigationContainer (package not served): a NavigationPage that is a
// navigation service, registered by name on creation.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FreshMvvm
{
    public class FreshNavigationContainer : NavigationPage, IFreshNavigationService
    {
        public FreshNavigationContainer(Page page, string navigationServiceName) : base(page)
        {
            NavigationServiceName = navigationServiceName;
            var pageModel = page.GetModel();
            // A page whose BindingContext is not a FreshBasePageModel is accepted here, while
            // FreshMvvm's container throws for it.
            if (pageModel != null)
            {
                pageModel.CurrentNavigationServiceName = navigationServiceName;
            }
            FreshIOC.Container.Register<IFreshNavigationService>(this, navigationServiceName);
        }

        public string NavigationServiceName { get; }

        public Task PushPage(Page page, bool modal, bool animate)
        {
            return modal ? Navigation.PushModalAsync(page, animate) : PushAsync(page, animate);
        }

        public Task PopPage(bool modal, bool animate)
        {
            return modal ? Navigation.PopModalAsync(animate) : PopAsync(animate);
        }
    }
}
