/*
 * Page model for the iOS calendar page. It exposes two injected commands, one that opens the
 * user's feed URL on the device and one that opens the help article.
 */
using Library.Common;
using UI.Common;

namespace UI.iCal
{
    public sealed class iCaliOSPageModel : BasePageModel
    {
        public IOpeniCalHelpCommand OpeniCalHelpCommand { get; }
        public IGetiCalUrlCommand GetiCalUrlCommand { get; }

        public iCaliOSPageModel(IGetiCalUrlCommand getiCalUrlCommand, IOpeniCalHelpCommand openiCalHelpCommand, IAnalytics analytics) : base(analytics)
        {
            OpeniCalHelpCommand = openiCalHelpCommand;
            GetiCalUrlCommand = getiCalUrlCommand;
        }
    }
}
