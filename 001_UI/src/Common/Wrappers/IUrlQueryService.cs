/*
 * Takes a batch of URL queries and answers them in one call.
 */
using System.Collections.Generic;

namespace UI.Common.Wrappers
{
    public interface IUrlQueryService
    {
        void AnswerQueries(IEnumerable<UrlQuery> queries);
    }
}
