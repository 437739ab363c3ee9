/*
 * Opens a maps app at the address held by the page model passed as the parameter. The address is
 * built and escaped once. On Android it goes into a geo: URI. On iOS, GetiOSMapUrl checks which
 * known map apps can open, then picks one from a saved preference or a prompt, or falls back to
 * Apple Maps, and may save the user's choice. If no URL is chosen, the command returns without
 * opening or logging; otherwise the action is logged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FreshMvvm;
using Library;
using Library.Common;
using UI.Common.AsyncCommand;
using UI.Common.Wrappers;

namespace UI.Common.Commands
{
    public sealed class OpenMapToAddressCommand : AsyncCommand<bool>, IOpenMapToAddressCommand
    {
        public OpenMapToAddressCommand(IDeviceWrapper device, IAnalytics analytics, IUrlQueryService urlQueryService, IPersistentStorage persistentStorage)
            : base(o => OpenMapToAddressAsync(o, device, analytics, urlQueryService, persistentStorage))
        {}

        private static async Task<bool> OpenMapToAddressAsync(object parameter, IDeviceWrapper device, IAnalytics analytics, IUrlQueryService urlQueryService, IPersistentStorage persistentStorage)
        {
            var pageModel = (IMapSourcePageModel) parameter;

            // Joins Address1, Address2 (only when it has text, with its trailing space), City,
            // State and PostalCode into one line. EscapeDataString percent-escapes spaces and
            // commas so the line can be appended to a URL query.
            var escapedAddress = Uri.EscapeDataString(pageModel.MapTarget.Address1 + " " + (string.IsNullOrWhiteSpace(pageModel.MapTarget.Address2) ? "" : pageModel.MapTarget.Address2 + " ") + pageModel.MapTarget.City + ", " + pageModel.MapTarget.State + " " + pageModel.MapTarget.PostalCode);
            // On any OS other than these two, nothing opens, but the action is still logged below.
            switch (device.OS)
            {
                case "iOS":
                    var mapUrl = await GetiOSMapUrl(pageModel.CoreMethods, urlQueryService, persistentStorage, analytics, escapedAddress);
                    // Null means the user cancelled or the chosen name matched no query; true is
                    // returned without opening a map or logging.
                    if (mapUrl == null)
                        return true;

                    device.OpenUri(mapUrl);
                    break;

                case "Android":
                    // With geo:0,0 and q=, the maps app searches for the address instead of using
                    // fixed coordinates.
                    device.OpenUri(string.Format("geo:0,0?q={0}", escapedAddress));
                    break;
            }

            analytics.LogUserAction(Constants.LoggerEventTypes.MAP, "Open map to address");

            return true;
        }

        private static async Task<string> GetiOSMapUrl(IPageModelCoreMethods coreMethods, IUrlQueryService urlQueryService, IPersistentStorage persistentStorage, IAnalytics analytics, string encodedAddress)
        {
            // Each Name is used as the action sheet label, the saved preference value and the
            // match key below, so they must agree with the values stored under PREFERRED_MAPS_APP.
            var queries = new[] {
                new UrlQuery { Name = Constants.UserPreferencesValues.MAP_PREFERENCE_GOOGLE, Url = "comgooglemaps://?q=" },
                new UrlQuery { Name = Constants.UserPreferencesValues.MAP_PREFERENCE_WAZE, Url = "waze://?q=" },
                new UrlQuery { Name = Constants.UserPreferencesValues.MAP_PREFERENCE_APPLE, Url = "maps://?q=" },
                new UrlQuery { Name = Constants.UserPreferencesValues.MAP_PREFERENCE_CITYMAPPER, Url = "citymapper://directions?endaddress=" }
            }.ToList();

            // AnswerQueries is expected to set CanOpen on each query; everything below relies only
            // on that flag.
            urlQueryService.AnswerQueries(queries);

            string mapChosen = null;
            // With one openable app or none, no prompt is shown and Apple Maps is used directly.
            if (queries.Count(q => q.CanOpen) > 1)
            {
                if (persistentStorage.DoesContainData(Constants.UserPreferencesKeys.PREFERRED_MAPS_APP))
                {
                    var mapPreference = persistentStorage.GetData<string>(Constants.UserPreferencesKeys.PREFERRED_MAPS_APP);
                    // A saved preference is used only if that app can still open; otherwise the
                    // user is asked again.
                    if (queries.Where(q => q.CanOpen).Select(q => q.Name).Contains(mapPreference))
                    {
                        mapChosen = mapPreference;
                    }
                }

                if (mapChosen == null)
                {
                    mapChosen = await coreMethods.DisplayActionSheet("Select app to open for directions:", "Cancel", null, queries.Where(q => q.CanOpen).Select(q => q.Name).ToArray());
                    // The cancel button's text is compared without regard to case.
                    if (string.Equals(mapChosen, "cancel", StringComparison.OrdinalIgnoreCase))
                        return null;

                    // Choosing "Just Once" leaves storage untouched, so the prompt appears again
                    // on the next use.
                    var persist = await coreMethods.DisplayAlert("Always use " + mapChosen + "?", "Do you want to always open " + mapChosen + " for directions from now on or just once? You can undo this decision in app settings.", "Always", "Just Once");
                    if (persist)
                    {
                        persistentStorage.SaveData(Constants.UserPreferencesKeys.PREFERRED_MAPS_APP, mapChosen);
                    }
                }
            }
            else
            {
                mapChosen = Constants.UserPreferencesValues.MAP_PREFERENCE_APPLE;
            }

            // A chosen name that matches no query returns null, so nothing opens.
            var query = queries.FirstOrDefault(q => q.Name == mapChosen);
            if (query == null)
                return null;

            analytics.LogUserAction(Constants.LoggerEventTypes.MAP, $"User prefers {mapChosen}");

            return query.Url + encodedAddress;
        }
    }
}
