/*
 * Command that opens a fixed feedback web address through the device wrapper and then logs the
 * action to analytics; CanExecute always returns true.
 */
using System;
using Library;
using Library.Common;
using UI.Common.Wrappers;

namespace UI.Settings
{
    public sealed class OpenFeedbackCommand : IOpenFeedbackCommand
    {
        private readonly IDeviceWrapper _deviceWrapper;
        private readonly IAnalytics _analytics;

        public OpenFeedbackCommand(IDeviceWrapper deviceWrapper, IAnalytics analytics)
        {
            _deviceWrapper = deviceWrapper;
            _analytics = analytics;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // The link is opened before the analytics event is logged, so if OpenUri throws, no
            // event is recorded.
            _deviceWrapper.OpenUri("https://feedback.example/");
            _analytics.LogUserAction(Constants.LoggerEventTypes.FEEDBACK, "Feedback link opened");
        }

        public event EventHandler CanExecuteChanged;
    }
}
