// Stand-in for Xamarin.Forms' Android FormsApplicationActivity: the activity that hosts a Xamarin.Forms
// application. Its start runs the app's OnStart the first time and OnResume after a stop, its stop
// runs the app's OnSleep, its first resume shows the app's pages, and the back button goes to the
// shown page, then closes a modal page, then the activity.
using System;
using System.Linq;
using Android.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        private Application _application;
        private ShownPages _shownPages;
        private bool _isApplicationStarted;

        public override void OnBackPressed()
        {
            var page = _shownPages?.TopPage;
            if (page != null && page.SendBackButtonPressed())
            {
                return;
            }

            if (page != null && _application.NavigationProxy.ModalStack.Contains(page))
            {
                _application.NavigationProxy.PopModalAsync();
                return;
            }

            base.OnBackPressed();
        }

        protected void LoadApplication(Application application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            Application.Current = application;
            _shownPages = new ShownPages(application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_application == null)
            {
                return;
            }

            if (_isApplicationStarted)
            {
                _application.SendResume();
            }
            else
            {
                _isApplicationStarted = true;
                _application.SendStart();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            _shownPages?.Show();
        }

        protected override void OnStop()
        {
            base.OnStop();
            _application?.SendSleep();
        }
    }
}
