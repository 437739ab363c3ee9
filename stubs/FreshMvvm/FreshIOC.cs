// Stand-in for FreshMvvm's FreshIOC (package not served): the same container as FreshTinyIoCContainer.Current.
using FreshTinyIoC;

namespace FreshMvvm
{
    public static class FreshIOC
    {
        public static FreshTinyIoCContainer Container => FreshTinyIoCContainer.Current;
    }
}
