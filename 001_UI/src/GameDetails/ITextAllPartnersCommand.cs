/*
 * Marker interface over IAsyncCommand<bool>; callers depend on this distinct type.
 */
using UI.Common.AsyncCommand;

namespace UI.GameDetails
{
    public interface ITextAllPartnersCommand : IAsyncCommand<bool>
    { }
}
