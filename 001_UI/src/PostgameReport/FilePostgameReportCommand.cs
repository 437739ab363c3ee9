/*
 * Files the postgame report for the page model passed as the command argument. It then makes the
 * report read-only and pops the page with a report-filed event.
 */
using System.Threading.Tasks;
using Library.Games;
using UI.Common.AsyncCommand;
using UI.Schedule;

namespace UI.PostgameReport {
	public sealed class FilePostgameReportCommand : AsyncCommand<bool>, IFilePostgameReportCommand {
		public FilePostgameReportCommand(IGameService gameService)
				: base(o => FileReportAsync(gameService, o)) { }

		static async Task<bool> FileReportAsync(IGameService gameService, object arg) {
			var pageModel = (IPostgameReportPageModel) arg;
			await gameService.FilePostgameReport(pageModel.GameDetails);
			// This runs only after filing completes, so if the service call throws, the permission
			// is left unchanged and the page is not popped.
			pageModel.GameDetails.PostgameReport.Permission = PostgameReportPermission.ReadOnly;

			// Notify Schedule to reload.
			await pageModel.CoreMethods.PopPageModel(ScheduleChangeEventType.ReportFiled, false, true);

			return true;
		}
	}
}
