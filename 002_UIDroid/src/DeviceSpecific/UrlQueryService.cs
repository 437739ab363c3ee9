using System.Collections.Generic;
using UI.Common.Wrappers;
using UI.Droid.DeviceSpecific;

[assembly: Xamarin.Forms.Dependency(typeof(UrlQueryService))]
namespace UI.Droid.DeviceSpecific
{
    /// <summary>
    /// Only the iOS map choice asks which app URLs can be opened; on Android an address goes to a
    /// geo: URI that the system hands to a map app, so no app URL is answered as openable.
    /// </summary>
    public sealed class UrlQueryService : IUrlQueryService
    {
        public void AnswerQueries(IEnumerable<UrlQuery> queries)
        {
            foreach (var query in queries)
            {
                query.CanOpen = false;
            }
        }
    }
}
