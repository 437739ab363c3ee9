// Stand-in for FreshMvvm's IPageModelCoreMethods (package not served): navigation and dialogs of a page model.
using System.Threading.Tasks;

namespace FreshMvvm
{
    public interface IPageModelCoreMethods
    {
        Task DisplayAlert(string title, string message, string cancel);

        Task<bool> DisplayAlert(string title, string message, string accept, string cancel);

        Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons);

        /// <summary>Pushes T's page on the current navigation container; data goes to T's Init.</summary>
        Task PushPageModel<T>(object data = null, bool modal = false, bool animate = true) where T : FreshBasePageModel;

        /// <summary>Pops this page; data goes to the previous page model's ReverseInit.</summary>
        Task PopPageModel(object data, bool modal = false, bool animate = true);

        /// <summary>
        /// Pops this page without handing data back. Two parameters only, so that three positional bools
        /// still reach the data overload. Page models hold nothing to dispose, so doNotDispose changes nothing.
        /// </summary>
        Task PopPageModel(bool animate, bool doNotDispose);

        /// <summary>Takes every page whose page model is a TPageModel out of the current navigation stack.</summary>
        void RemoveFromNavigation<TPageModel>() where TPageModel : FreshBasePageModel;

        /// <summary>Makes the navigation container registered under that name the application's main page.</summary>
        void SwitchOutRootNavigation(string navigationServiceName);
    }
}
