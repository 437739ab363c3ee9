/*
 * Opens the device's mail handler with a mailto: URI addressed to a contact's email and logs the
 * action. Unlike the other contact commands, it takes the ContactDetails object itself as its
 * parameter, not the page model.
 */
using System;
using Library;
using Library.Common;
using UI.Common.Wrappers;

namespace UI.ContactDetails
{
    public sealed class EmailContactCommand : IEmailContactCommand
    {
        private readonly IDeviceWrapper _deviceWrapper;
        private readonly IAnalytics _analytics;

        public EmailContactCommand(IDeviceWrapper deviceWrapper, IAnalytics analytics)
        {
            this._deviceWrapper = deviceWrapper;
            this._analytics = analytics;
        }

        public bool CanExecute(object parameter)
        {
            // The command can always run, so CanExecuteChanged is never raised.
            return true;
        }

        public void Execute(object parameter)
        {
            // The event is logged before the parameter is cast and the URI is opened, so it is
            // recorded even if either of those steps throws.
            this._analytics.LogUserAction(Constants.LoggerEventTypes.CONTACTS, "Email contact pressed");

            var contactDetails = (Library.Contacts.ContactDetails) parameter;
            this._deviceWrapper.OpenUri("mailto:" + contactDetails.Email);
        }

        public event EventHandler CanExecuteChanged;
    }
}
