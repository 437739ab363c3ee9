// Stand-in for FreshMvvm's FreshMasterDetailNavigationContainer (package not served): a MasterDetailPage
// whose sections are NavigationPages; pushes and pops act on the NavigationPage shown as Detail.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FreshMvvm
{
    public class FreshMasterDetailNavigationContainer : MasterDetailPage, IFreshNavigationService
    {
        public FreshMasterDetailNavigationContainer(string navigationServiceName)
        {
            NavigationServiceName = navigationServiceName;
        }

        public string NavigationServiceName { get; }

        /// <summary>Builds the menu and registers this container by its name.</summary>
        public void Init(string menuTitle, string menuIcon = null)
        {
            CreateMenuPage(menuTitle, menuIcon);
            FreshIOC.Container.Register<IFreshNavigationService>(this, NavigationServiceName);
        }

        /// <summary>Adds a section; the first one added is shown.</summary>
        public virtual void AddPage<T>(string title, object data = null) where T : FreshBasePageModel
        {
            var page = FreshPageModelResolver.ResolvePageModel<T>(data);
            page.GetModel().CurrentNavigationServiceName = NavigationServiceName;
            var containerPage = CreateContainerPage(page);
            containerPage.Title = title;
            if (Detail == null)
            {
                Detail = containerPage;
            }
        }

        protected virtual void CreateMenuPage(string menuPageTitle, string menuIcon = null)
        {
            Master = new ContentPage { Title = menuPageTitle ?? "Menu" };
        }

        protected virtual Page CreateContainerPage(Page page)
        {
            return new NavigationPage(page);
        }

        public Task PushPage(Page page, bool modal, bool animate)
        {
            return modal ? Navigation.PushModalAsync(page, animate) : ((NavigationPage)Detail).PushAsync(page, animate);
        }

        public Task PopPage(bool modal, bool animate)
        {
            return modal ? Navigation.PopModalAsync(animate) : ((NavigationPage)Detail).PopAsync(animate);
        }
    }
}
