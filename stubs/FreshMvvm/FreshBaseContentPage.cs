// Stand-in for FreshMvvm's FreshBaseContentPage (package not served): a plain ContentPage base.
using Xamarin.Forms;

namespace FreshMvvm
{
    public class FreshBaseContentPage : ContentPage
    {
    }
}
