// Stand-in for FreshMvvm's PageModelCoreMethods (package not served): the core methods of one page model,
// acting on its page and on the navigation container named by its CurrentNavigationServiceName.
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FreshMvvm
{
    public sealed class PageModelCoreMethods : IPageModelCoreMethods
    {
        private readonly Page _currentPage;
        private readonly FreshBasePageModel _currentPageModel;

        public PageModelCoreMethods(Page currentPage, FreshBasePageModel pageModel)
        {
            _currentPage = currentPage;
            _currentPageModel = pageModel;
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return _currentPage.DisplayAlert(title, message, cancel);
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return _currentPage.DisplayAlert(title, message, accept, cancel);
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            return _currentPage.DisplayActionSheet(title, cancel, destruction, buttons);
        }

        public Task PushPageModel<T>(object data = null, bool modal = false, bool animate = true) where T : FreshBasePageModel
        {
            var page = FreshPageModelResolver.ResolvePageModel<T>(data);
            var pageModel = page.GetModel();
            pageModel.PreviousPageModel = _currentPageModel;
            pageModel.CurrentNavigationServiceName = _currentPageModel.CurrentNavigationServiceName;
            return NavigationService().PushPage(page, modal, animate);
        }

        public async Task PopPageModel(object data, bool modal = false, bool animate = true)
        {
            // Handed back before the pop, so the previous page model has the data when its page appears again.
            _currentPageModel.PreviousPageModel?.ReverseInit(data);
            await NavigationService().PopPage(modal, animate);
        }

        public Task PopPageModel(bool animate, bool doNotDispose)
        {
            return NavigationService().PopPage(false, animate);
        }

        public void RemoveFromNavigation<TPageModel>() where TPageModel : FreshBasePageModel
        {
            var navigation = _currentPage.Navigation;
            foreach (var page in navigation.NavigationStack.Where(p => p.BindingContext is TPageModel).ToList())
            {
                navigation.RemovePage(page);
            }
        }

        public void SwitchOutRootNavigation(string navigationServiceName)
        {
            Application.Current.MainPage = (Page)FreshIOC.Container.Resolve<IFreshNavigationService>(navigationServiceName);
        }

        private IFreshNavigationService NavigationService()
        {
            return FreshIOC.Container.Resolve<IFreshNavigationService>(_currentPageModel.CurrentNavigationServiceName);
        }
    }
}
