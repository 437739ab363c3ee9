// Stand-in for FreshMvvm's FreshBasePageModel (package not served): the base of every page model.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace FreshMvvm
{
    public abstract class FreshBasePageModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Page CurrentPage { get; set; }

        public FreshBasePageModel PreviousPageModel { get; set; }

        public IPageModelCoreMethods CoreMethods { get; set; }

        /// <summary>Name of the navigation container (IFreshNavigationService) this page model's page lives in.</summary>
        public string CurrentNavigationServiceName { get; set; }

        /// <summary>Called with the data handed to the push, before the page is shown.</summary>
        public virtual void Init(object initData)
        {
        }

        /// <summary>Called with the data handed to the pop of the page pushed from this one.</summary>
        public virtual void ReverseInit(object returnedData)
        {
        }

        protected virtual void ViewIsAppearing(object sender, EventArgs e)
        {
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        internal void WireEvents(Page page)
        {
            page.Appearing += ViewIsAppearing;
        }
    }
}
