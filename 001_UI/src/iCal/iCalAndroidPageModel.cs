/*
 * Page model for the Android calendar page. It exposes only the injected help command; unlike the
 * iOS page model, it offers no feed URL command.
 */
using Library.Common;
using UI.Common;

namespace UI.iCal
{
    public sealed class iCalAndroidPageModel : BasePageModel
    {
        public IOpeniCalHelpCommand OpenHelpCommand { get; }

        public iCalAndroidPageModel(IOpeniCalHelpCommand openHelpCommand, IAnalytics analytics) : base(analytics)
        {
            OpenHelpCommand = openHelpCommand;
        }
    }
}
