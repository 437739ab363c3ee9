/*
 * Plain data carrier for one game's details as received in a response, with no change
 * notification. Distance, the fees, the start, end and paid dates are all strings here, unlike the
 * int, decimal and DateTime types of the matching GameDetails properties. Officials arrive as
 * Slots of OfficialDto, and the assigner arrives as a separate name and id.
 */
using System.Collections.Generic;
using Library.Common;

namespace Library.Games
{
    public sealed class GameDetailsDto : CyretixResponseDto
    {
        public string UniqueGameId { get; set; }

        public string GameId { get; set; }

        public string HomeTeamName { get; set; }

        public string AwayTeamName { get; set; }

        public string GameStart { get; set; }

        public string GameEnd { get; set; }

        public string GameStatus { get; set; }

        public InvitationStatus MyStatus { get; set; }

        /// <summary>
        /// Each slot is an OfficialDto; the sequence may be null if never set.
        /// </summary>
        public IEnumerable<OfficialDto> Slots {
            get;
            set;
        }

        public string AssignerName { get; set; }

        public string AssignerId { get; set; }

        public string AssigningGroupName { get; set; }

        public string Sport { get; set; }

        public string Level { get; set; }

        public string Gender { get; set; }

        public string SiteName { get; set; }

        public string SubsiteName { get; set; }

        public string Distance { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string PostalCode { get; set; }

        public IEnumerable<SiteContactDto> SiteContacts {
            get;
            set;
        }

        public string GameFee { get; set; }

        public string TravelFee { get; set; }

        public string Perdiem { get; set; }

        /// <summary>
        /// A string here, whereas GameOverviewDto carries PaidDate as a nullable DateTime.
        /// </summary>
        public string PaidDate {
            get;
            set;
        }

        public string POIName { get; set; }

        public string POIId { get; set; }

        public string POITitle { get; set; }

        public string UniqueSlotId { get; set; }

        public string PositionName { get; set; }

        public GameReportOverviewDto GameReport { get; set; }

        public bool IsHoldDate { get; set; }

        public string AssigningGroupId { get; set; }

        public bool HasContract { get; set; }
    }
}
