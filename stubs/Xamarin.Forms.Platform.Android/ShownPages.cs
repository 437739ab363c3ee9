// Stand-in for what Xamarin.Forms' Android page renderers do for the shared code: they mark each page
// they show and its lists as platform-enabled (so its alerts get sent and its lists scroll, reported
// through ListScrolled for a host to show) and send Appearing and Disappearing as the shown pages
// change. Shown are the top modal page, or else the main page, and down from it each
// navigation or tabbed page's current page and each flyout page's flyout and detail.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class ShownPages
    {
        private readonly Application _application;
        private readonly HashSet<Page> _watchedContainers = new HashSet<Page>();
        private List<Page> _shown = new List<Page>();
        private bool _isShowing;

        /// <summary>A shown page's list scrolled to an item: the list and the item.</summary>
        public static event Action<ListView, object> ListScrolled;

        public ShownPages(Application application)
        {
            _application = application;
            _application.PropertyChanged += OnPropertyChanged;
            _application.ModalPushed += (sender, e) => Update();
            _application.ModalPopped += (sender, e) => Update();
        }

        public Page TopPage
        {
            get { return _application.NavigationProxy.ModalStack.LastOrDefault() ?? _application.MainPage; }
        }

        public void Show()
        {
            _isShowing = true;
            Update();
        }

        private void Update()
        {
            if (!_isShowing)
            {
                return;
            }

            var shown = new List<Page>();
            AddShown(TopPage, shown);

            var hidden = _shown.Where(page => !shown.Contains(page)).Reverse().ToList();
            var appearing = shown.Where(page => !_shown.Contains(page)).ToList();
            _shown = shown;

            foreach (var page in hidden)
            {
                page.SendDisappearing();
            }

            foreach (var page in appearing)
            {
                page.IsPlatformEnabled = true;
                foreach (var list in page.Descendants().OfType<ListView>().Where(list => !list.IsPlatformEnabled))
                {
                    list.ScrollToRequested += (sender, e) => ListScrolled?.Invoke(list, ((ITemplatedItemsListScrollToRequestedEventArgs)e).Item);
                    list.IsPlatformEnabled = true;
                }

                if (page is IPageContainer<Page> || page is FlyoutPage)
                {
                    if (_watchedContainers.Add(page))
                    {
                        page.PropertyChanged += OnPropertyChanged;
                    }
                }
            }

            // A page's Appearing handler may switch pages (a nested Update); pages switched away
            // meanwhile are no longer shown and do not appear.
            foreach (var page in appearing.Where(page => _shown.Contains(page)))
            {
                page.SendAppearing();
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Application.MainPage):
                case nameof(NavigationPage.CurrentPage):
                case nameof(FlyoutPage.Flyout):
                case nameof(FlyoutPage.Detail):
                    Update();
                    break;
            }
        }

        private static void AddShown(Page page, List<Page> shown)
        {
            if (page == null)
            {
                return;
            }

            shown.Add(page);
            if (page is FlyoutPage flyoutPage)
            {
                AddShown(flyoutPage.Flyout, shown);
                AddShown(flyoutPage.Detail, shown);
            }
            else if (page is IPageContainer<Page> container)
            {
                AddShown(container.CurrentPage, shown);
            }
        }
    }
}
