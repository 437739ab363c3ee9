/*
 * Page model for the login page. It holds the login, troubleshoot and version commands and the
 * LoginModel that the form binds to. In Init it hides the navigation bar and prefills the username
 * from stored credentials. An authentication-failure message from any subscribed sender runs the
 * logout command and sets a session-expired notice.
 */
using Library;
using Library.Authentication;
using Library.Common;
using Library.Users;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using UI.Common;
using UI.Common.Wrappers;
using UI.Settings;
using Xamarin.Forms;

namespace UI.Login
{
    public sealed class LoginPageModel : BasePageModel, ILoginPageModel, INotifyPropertyChanged, INavigablePageModel
    {
        private readonly ILogoutCommand _logoutCommand;
        private readonly IFormsNavBarWrapper _navWrapper;
        private readonly ICredentialStore _credentialStore;
        
        public ILoginCommand LoginCommand { get; }
        public ITroubleshootCommand TroubleshootCommand { get; }
        public Command ShowVersionsCommand { get; }
        public LoginModel LoginModel { get; }
        private const string KICKED_HELPER_TEXT = "Your session has expired. Please sign in again.";

        private string _kickedHelperText;
        public string KickedHelperText
        {
            get
            {
                return _kickedHelperText;
            }
            set
            {
                // Uses an ordinal comparison, and an equal value raises no change.
                if (string.Equals(_kickedHelperText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _kickedHelperText = value;
                RaisePropertyChanged();
            }
        }

        public LoginPageModel(ILoginCommand loginCommand, ILogoutCommand logoutCommand, ITroubleshootCommand troubleshootCommand, IFormsNavBarWrapper navWrapper, Library.Common.IMessagingCenter messagingCenter, ICredentialStore credentialStore, IAnalytics analytics) : base(analytics)
        {
            _logoutCommand = logoutCommand;
            _navWrapper = navWrapper;
            _credentialStore = credentialStore;
            LoginCommand = loginCommand;
            TroubleshootCommand = troubleshootCommand;
            // Shows the OAuth and REST version constants in an alert with no title.
            ShowVersionsCommand = new Command(async () =>
            {
                await CoreMethods.DisplayAlert(string.Empty, Constants.Endpoints.OAUTH_VERSION + " " + Constants.Endpoints.REST_VERSION, "OK");
            });
            LoginModel = new LoginModel();
            // MessagingCenter matches on sender type, so the same failure key is subscribed once
            // for each sender type; the third subscription covers senders typed as object.
            messagingCenter.Subscribe<CyretixRestClient>(this, Constants.MessageKeys.AUTHENTICATION_FAILURE, Logout);
            messagingCenter.Subscribe<AuthenticationService>(this, Constants.MessageKeys.AUTHENTICATION_FAILURE, Logout);
            messagingCenter.Subscribe<object>(this, Constants.MessageKeys.AUTHENTICATION_FAILURE, Logout);
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            // Hides the bar on the page created for this model.
            _navWrapper.SetHasNavigationBar(CurrentPage, false);
            var credentials = _credentialStore.GetCredentials();
            // Only a stored username overwrites the field; otherwise the field is left as it is.
            if (credentials.Username != null)
            {
                LoginModel.Username = credentials.Username;
            }
        }

        /// <summary>
        /// Generic so that one method serves all three subscriptions; the sender argument is not
        /// used.
        /// </summary>
        private void Logout<TSender>(TSender obj) where TSender : class
        {
            _logoutCommand.Execute(this);
            KickedHelperText = KICKED_HELPER_TEXT;
        }
    }
}
