/*
 * Turns one inbox service call into an async command. The parameter must be an
 * IInboxDetailsPageModel, whose ItemOverview goes to the service and whose ItemDetails receives
 * the answer.
 */
namespace UI.Inbox
{
    using System.Threading.Tasks;

    using Library.Inbox;

    using UI.Common.AsyncCommand;

    /// <summary>
    /// Loads the details of the page model's ItemOverview into its ItemDetails.
    /// </summary>
    public sealed class GetInboxItemDetailsCommand : AsyncCommand<bool>, IGetInboxItemDetailsCommand
    {
        public GetInboxItemDetailsCommand(IInboxService inboxService) : base(o => GetDetailsAsync(inboxService, o))
        {
        }

        private static async Task<bool> GetDetailsAsync(IInboxService inboxService, object o)
        {
            // Any other parameter makes this cast throw; a completed call always yields true.
            var pageModel = (IInboxDetailsPageModel)o;
            pageModel.ItemDetails = await inboxService.GetInboxItemDetails(pageModel.ItemOverview);
            return true;
        }
    }
}
