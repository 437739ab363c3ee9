/*
 * Opens the postgame report page for the game details of the calling page model. That page model
 * arrives as the command argument and is cast to IGameDetailsPageModel, so any other argument
 * throws.
 */
using System.Threading.Tasks;
using UI.Common.AsyncCommand;
using UI.GameDetails;

namespace UI.PostgameReport {
	public sealed class NavigateToPostgameReportCommand : AsyncCommand<bool>, INavigateToPostgameReportCommand {
		public NavigateToPostgameReportCommand()
				: base(NavigateToPostgameReportAsync) { }

		static async Task<bool> NavigateToPostgameReportAsync(object arg) {
			var pageModel = (IGameDetailsPageModel) arg;
			await pageModel.CoreMethods.PushPageModel<PostgameReportPageModel>(pageModel.GameDetails, false, true);
			return true;
		}
	}
}
