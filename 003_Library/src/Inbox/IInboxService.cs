/*
 * Lists inbox item overviews, with forceRefresh defaulting to false, and loads the details for one
 * overview.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Library.Common;

namespace Library.Inbox
{
    public interface IInboxService : ICachedItem
	{
	    Task<IEnumerable<InboxItemOverview>> GetInboxItemOverviews(bool forceRefresh = false);
        Task<InboxItemDetails> GetInboxItemDetails(InboxItemOverview itemOverview);
    }
}
