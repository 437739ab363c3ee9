/*
 * Command that opens the calendar-feed help article on the device and then logs that action to
 * analytics. CanExecute always returns true, and the class never raises CanExecuteChanged.
 */
using System;
using Library;
using Library.Common;
using UI.Common.Wrappers;

namespace UI.iCal
{
    public sealed class OpeniCalHelpCommand : IOpeniCalHelpCommand
    {
        readonly IDeviceWrapper _device;
        readonly IAnalytics _analytics;

        public event EventHandler CanExecuteChanged;

        public OpeniCalHelpCommand(IDeviceWrapper device, IAnalytics analytics)
        {
            _device = device;
            _analytics = analytics;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _device.OpenUri("https://support.example/officials/s/article/Subscribing-to-a-Calendar-Feed");
            _analytics.LogUserAction(Constants.LoggerEventTypes.ICAL, "Help link opened");
        }
    }
}
