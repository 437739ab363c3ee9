/*
 * Opens the device's messaging app addressed to the other officials on a game. It loads the
 * current user, starts one contact lookup for each other named official, waits for all of them,
 * drops blank numbers and joins the rest with commas into an "sms:" URI. iOS gets an extra path
 * and query before the numbers. When no number is found, nothing opens and nothing is logged. The
 * command always returns false.
 */
namespace UI.GameDetails
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Library;
    using Library.Common;
    using Library.Contacts;
    using Library.Games;
    using Library.Users;

    using UI.Common;
    using UI.Common.AsyncCommand;
    using UI.Common.Wrappers;

    public sealed class TextAllPartnersCommand : AsyncCommand<bool>, ITextAllPartnersCommand
    {
        public TextAllPartnersCommand(IContactService contactService, IUserService userService, IDeviceWrapper device, IAnalytics analytics) : base((o) => TextAllPartnersAsync(contactService, userService, device, analytics, o))
        {
        }

        private static async Task<bool> TextAllPartnersAsync(IContactService contactService, IUserService userService, IDeviceWrapper device, IAnalytics analytics, object o)
        {
            var pageModel = (IGameDetailsPageModel)o;

            User me = await userService.GetSelf(false);
            // Officials with a blank name, or with the current user's Id, get no lookup.
            IEnumerable<Official> partnersWithName = pageModel.GameDetails.Officials.Where(c => !string.IsNullOrWhiteSpace(c.Name) && c.Id != me.Id);
            var phoneNumberTasks = partnersWithName.Select(official => GetPhoneNumber(official, contactService)).ToList();
            // The lookups run at the same time, so reading t.Result on the next line happens only
            // after each task has finished and does not block. If any lookup throws, WhenAll
            // rethrows and no message opens.
            await Task.WhenAll(phoneNumberTasks);
            IEnumerable<string> phoneNumbers = phoneNumberTasks.Select(t => t.Result).Where(s => !string.IsNullOrWhiteSpace(s));
            string phoneNumberBody = string.Join(",", phoneNumbers);
            // For example, numbers "555-1" and "555-2" give the body "555-1,555-2", which on iOS
            // becomes "sms:/open?addresses=555-1,555-2".
            if (!string.IsNullOrWhiteSpace(phoneNumberBody))
            {
                string messageUri = "sms:";
                if (device.OS == "iOS")
                {
                    // iOS uses a slightly different scheme than Android for iMessage params.
                    messageUri += "/open?addresses=";
                }

                analytics.LogUserAction(Constants.LoggerEventTypes.CONTACTS, "Text all partners tapped");
                device.OpenUri(messageUri + phoneNumberBody);
            }

            return false;
        }

        /// <summary>
        /// Phone number type labels that count as mobile. The comparison ignores case.
        /// </summary>
        private static readonly IEnumerable<string> MobileTelephoneTags = new List<string>
                                                                              {
                                                                                  "Cell", "Cellular", "Mobile", "iPhone", "Android", "Wireless"
                                                                              };

        /// <summary>
        /// With exactly one number, it is returned whatever its type. With several, the first
        /// number whose type matches a mobile tag wins, or else the first one listed. With none,
        /// the empty string is returned, and the caller filters it out.
        /// </summary>
        private static async Task<string> GetPhoneNumber(UserOverview official, IContactService contactService)
        {
            var phoneNumbers = (await contactService.GetContactDetails(official)).PhoneNumbers.ToList();
            if (phoneNumbers.Any())
            {
                if (phoneNumbers.Count > 1)
                {
                    var mobile = phoneNumbers.FirstOrDefault(n => MobileTelephoneTags.Contains(n.Type, StringComparer.OrdinalIgnoreCase));
                    if (mobile != null)
                    {
                        return mobile.Number;
                    }
                }

                return phoneNumbers.First().Number;
            }

            return string.Empty;
        }
    }
}
