/*
 * Pushes the inbox details page model with the inbox page model's TargetItem as its data. The
 * parameter must be an IInboxPageModel whose TargetItem is already set. The command returns true
 * once the push completes.
 */
namespace UI.Inbox
{
    using System.Threading.Tasks;

    using UI.Common;
    using UI.Common.AsyncCommand;

    public sealed class NavigateToInboxDetailsCommand : AsyncCommand<bool>, INavigateToInboxDetailsCommand
    {
        public NavigateToInboxDetailsCommand() : base(NavigateAsync)
        {
        }

        private static async Task<bool> NavigateAsync(object o)
        {
            var pageModel = (IInboxPageModel)o;
            await pageModel.CoreMethods.PushPageModel<InboxDetailsPageModel>(pageModel.TargetItem);
            return true;
        }
    }
}
