/*
 * Page model behind the biometric blocker page. TriggerBiometricRead runs the injected read
 * command with this page model as its parameter. The cancel command skips the read and broadcasts
 * an authentication-failure message instead.
 */
using System;
using Library;
using Library.Common;
using UI.Common;
using Xamarin.Forms;

namespace UI.Login
{
    public class BiometricBlockerPageModel : BasePageModel
    {
        private Command _cancelBiometricCommand;

        public Command CancelBiometricCommand
        {
            get { return _cancelBiometricCommand; }
            set
            {
                if (_cancelBiometricCommand == value)
                {
                    return;
                }
                _cancelBiometricCommand = value;
                RaisePropertyChanged();
            }
        }

        private readonly IReadBiometricCommand _readBiometric;

        public BiometricBlockerPageModel(IReadBiometricCommand readBiometric, Library.Common.IMessagingCenter messagingCenter, IAnalytics analytics)
            : base(analytics)
        {
            _readBiometric = readBiometric;

            CancelBiometricCommand = new Command(() => {
                // A new plain object is the sender; only the message key carries meaning to
                // subscribers.
                messagingCenter.Send(new Object(), Constants.MessageKeys.AUTHENTICATION_FAILURE);
            });
        }

        public void TriggerBiometricRead()
        {
            _readBiometric.Execute(this);
        }
    }
}
