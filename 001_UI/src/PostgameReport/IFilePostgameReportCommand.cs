/*
 * An IAsyncCommand<bool> under its own name, declaring no extra members.
 */
using UI.Common.AsyncCommand;

namespace UI.PostgameReport {
	public interface IFilePostgameReportCommand : IAsyncCommand<bool> { }
}
