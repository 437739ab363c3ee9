/*
 * Backs the contact details page, which shows either another user's contact details or the current
 * user's own profile. Init stores the contact overview that was passed in. PrepareToAppear then
 * loads the details through one of two injected commands, chosen by whether that overview is set.
 * Each command receives this page model and writes ContactDetails back to it. Taps on a phone
 * number or an address are routed through local commands: each stores the tapped item on this
 * model before running the injected call or map command, so that command can read the item from
 * the model.
 */
using System.Windows.Input;
using Library.Contacts;
using UI.Common;
using UI.Common.Commands;
using UI.Common.Wrappers;
using UI.ProfilePicture;
using Xamarin.Forms;
using Library.Common;

namespace UI.ContactDetails
{
    public sealed class ContactDetailsPageModel : BasePageModel, IContactDetailsPageModel
    {
        /// <summary>
        /// Set only from Init; stays null when the page opens on the user's own profile.
        /// </summary>
        private UserOverview contactOverview;
        private Library.Contacts.ContactDetails contactDetails;
        /// <summary>
        /// Holds the address item that was tapped most recently, so the map command can read it
        /// from this model.
        /// </summary>
        private IAddressedEntity mapTarget;
        private Command mapTargetTappedCommand;
        private ICommand phoneNumberTappedCommand;
        /// <summary>
        /// Holds the number that was tapped most recently; CallContactCommand reads it, so it must
        /// be set before that command runs.
        /// </summary>
        private PhoneNumber tappedPhoneNumber;

        public INavigateToProfilePicturePageCommand NavToProfilePictureCommand { get; }
        public IGetProfileCommand GetProfileCommand { get; }
        public IOpenMapToAddressCommand OpenMapToAddressCommand { get; }
        public IEmailContactCommand EmailContactCommand { get; }
        public ICallContactCommand CallContactCommand { get; }
        public IGetContactDetailsCommand GetContactDetailsCommand { get; }

        public UserOverview ContactOverview
        {
            get { return this.contactOverview; }
            private set
            {
                // Each property setter returns early when the value is unchanged, so bindings are
                // not told about a change that didn't happen.
                if (this.contactOverview == value)
                {
                    return;
                }

                this.contactOverview = value;
                this.RaisePropertyChanged(nameof(ContactOverview));
            }
        }

        public Library.Contacts.ContactDetails ContactDetails
        {
            get { return this.contactDetails; }
            set
            {
                if (this.contactDetails == value)
                {
                    return;
                }

                this.contactDetails = value;
                this.RaisePropertyChanged(nameof(ContactDetails));
            }
        }

        public IAddressedEntity MapTarget
        {
            get { return this.mapTarget; }
            set
            {
                if (this.mapTarget == value)
                {
                    return;
                }

                this.mapTarget = value;
                this.RaisePropertyChanged(nameof(MapTarget));
            }
        }

        public Command MapTargetTappedCommand
        {
            get { return this.mapTargetTappedCommand; }
            set
            {
                if (this.mapTargetTappedCommand == value)
                {
                    return;
                }

                this.mapTargetTappedCommand = value;
                this.RaisePropertyChanged(nameof(MapTargetTappedCommand));
            }
        }

        public ICommand PhoneNumberTappedCommand
        {
            get { return this.phoneNumberTappedCommand; }
            private set
            {
                if (this.phoneNumberTappedCommand == value)
                {
                    return;
                }

                this.phoneNumberTappedCommand = value;
                this.RaisePropertyChanged(nameof(PhoneNumberTappedCommand));
            }
        }

        public PhoneNumber TappedPhoneNumber
        {
            get { return this.tappedPhoneNumber; }
            private set
            {
                if (this.tappedPhoneNumber == value)
                {
                    return;
                }

                this.tappedPhoneNumber = value;
                this.RaisePropertyChanged(nameof(TappedPhoneNumber));
            }
        }

        public ContactDetailsPageModel
        (
            IGetContactDetailsCommand getContactDetailsCommand,
            ICallContactCommand callContactCommand,
            IEmailContactCommand emailContactCommand,
            IOpenMapToAddressCommand openMapToAddressCommand,
            IGetProfileCommand getProfileCommand,
            INavigateToProfilePicturePageCommand navToProfilePictureCommand,
            IAnalytics analytics
        ) : base(analytics)
        {
            this.NavToProfilePictureCommand = navToProfilePictureCommand;
            this.GetProfileCommand = getProfileCommand;
            this.OpenMapToAddressCommand = openMapToAddressCommand;
            this.EmailContactCommand = emailContactCommand;
            this.CallContactCommand = callContactCommand;
            this.GetContactDetailsCommand = getContactDetailsCommand;

            // The number is stored before the call command runs because that command gets only
            // this page model and reads the number from TappedPhoneNumber.
            this.PhoneNumberTappedCommand = new Command(o =>
            {
                this.TappedPhoneNumber = (PhoneNumber) o;
                this.CallContactCommand.Execute(this);
            });
            // Follows the same order as the phone tap: the tapped item is stored first, then the
            // map command runs with this page model.
            this.MapTargetTappedCommand = new Command(o =>
            {
                this.MapTarget = (IAddressedEntity) o;
                this.OpenMapToAddressCommand.Execute(this);
            });
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // A null initData leaves ContactOverview null, which makes PrepareToAppear load the
            // user's own profile. Any other type that is not a UserOverview makes this cast throw.
            this.ContactOverview = (UserOverview) initData;
        }

        public override void PrepareToAppear()
        {
            // The analytics title is set before the base call runs: a fixed "Contact Details" when
            // a contact is being viewed, or the current page's title when the user's own profile
            // is shown.
            this.PreferredAnalyticsTitle = this.ContactOverview != null ? "Contact Details" : this.CurrentPage.Title;

            base.PrepareToAppear();

            // Picks the data source. With an overview, the chosen contact's details are fetched;
            // without one, the signed-in user's profile is fetched. Both commands fill in
            // ContactDetails on this model.
            if (this.ContactOverview != null)
            {
                this.GetContactDetailsCommand.Execute(this);
            }
            else
            {
                this.GetProfileCommand.Execute(this);
            }
        }
    }
}
