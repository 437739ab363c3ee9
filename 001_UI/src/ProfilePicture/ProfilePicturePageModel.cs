/*
 * Shows one contact's profile picture. Init takes the ContactDetails passed in by navigation,
 * exposes its ProfileImageUrl for binding and titles the page with the contact's name.
 */
using System;
using Library.Common;
using UI.Common;
using UI.Common.Commands;
using UI.ContactDetails;
using Xamarin.Forms;

namespace UI.ProfilePicture
{
    public sealed class ProfilePicturePageModel : BasePageModel
    {
        private String _imageUrl;

        public String ImageUrl
        {
            get { return _imageUrl; }
            private set
            {
                // The ordinal comparison treats two null values as equal, so repeated assignments
                // do not raise PropertyChanged.
                if (String.Equals(_imageUrl, value, StringComparison.Ordinal))
                {
                    return;
                }
                _imageUrl = value;
                RaisePropertyChanged();
            }
        }

        public ProfilePicturePageModel(IAnalytics analytics)
            : base(analytics)
        { }

        public override void Init(object initData)
        {
            base.Init(initData);

            var contactDetails = (Library.Contacts.ContactDetails) initData;
            ImageUrl = contactDetails.ProfileImageUrl;
            // This writes to CurrentPage, so it depends on the page being attached when Init runs.
            CurrentPage.Title = contactDetails.Name;
        }

        public override void PrepareToAppear()
        {
            // The analytics title is assigned before the base call, so it is in place for whatever
            // the base method does with it.
            PreferredAnalyticsTitle = "Profile Picture";

            base.PrepareToAppear();
        }
    }
}
