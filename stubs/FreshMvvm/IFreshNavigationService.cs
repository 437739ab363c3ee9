// Stand-in for FreshMvvm's IFreshNavigationService (package not served): a navigation container that page
// models push to and pop from, registered in the container under its name.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FreshMvvm
{
    public interface IFreshNavigationService
    {
        string NavigationServiceName { get; }

        Task PushPage(Page page, bool modal, bool animate);

        Task PopPage(bool modal, bool animate);
    }
}
