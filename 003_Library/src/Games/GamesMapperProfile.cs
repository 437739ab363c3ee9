/*
 * Defines AutoMapper rules that turn game data from service DTOs into business objects and turn
 * requests and reports back into DTOs. Most maps only rename fields whose names differ, and game
 * start and end strings become DateTime values through a lenient parser. The details map reuses
 * the same DTO to fill the nested assigner and payer objects, then runs two steps that compute the
 * total fee and clear placeholder addresses.
 */
namespace Library.Games
{
    using System;
    using AutoMapper;
    using Library.Contacts;

    public sealed class GamesMapperProfile : Profile
    {
        public GamesMapperProfile()
        {
            CreateMap<GamesListDto, GamesList>()
                .ForMember(d => d.Games, m => m.MapFrom(s => s.GamesList));

            CreateMap<GameOverviewDto, GameOverview>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s.UniqueGameId))
                .ForMember(d => d.Sport, m => m.MapFrom(s => s.SportName))
                .ForMember(d => d.Level, m => m.MapFrom(s => s.LevelName))
                .ForMember(d => d.InvitationStatus, m => m.MapFrom(s => s.MyStatus))
                .ForMember(d => d.StartTime, m => m.MapFrom(s => ParseDateTime(s.GameStart)))
                .ForMember(d => d.EndTime, m => m.MapFrom(s => ParseDateTime(s.GameEnd)))
                .ForMember(d => d.IsPaid, m => m.MapFrom(s => s.PaidDate.HasValue));

            // TotalFee is ignored here because it is filled afterwards from the other fee fields;
            // the two after-map steps run in the order listed.
            CreateMap<GameDetailsDto, GameDetails>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s.UniqueGameId))
                .ForMember(d => d.Tag, m => m.MapFrom(s => s.GameId))
                .ForMember(d => d.Officials, m => m.MapFrom(s => s.Slots))
                .ForMember(d => d.TotalFee, m => m.Ignore())
                .ForMember(d => d.Assigner, m => m.MapFrom(s => s))
                .ForMember(d => d.Payer, m => m.MapFrom(s => s))
                .ForMember(d => d.InvitationStatus, m => m.MapFrom(s => s.MyStatus))
                .ForMember(d => d.StartTime, m => m.MapFrom(s => ParseDateTime(s.GameStart)))
                .ForMember(d => d.EndTime, m => m.MapFrom(s => ParseDateTime(s.GameEnd)))
                .ForMember(d => d.PostgameReport, m => m.MapFrom(s => s.GameReport))
                .ForMember(d => d.GroupId, m => m.MapFrom(s => s.AssigningGroupId))
                .AfterMap((dto, bo) => AddFees(bo))
                .AfterMap((dto, bo) => EmptyAddressIfUnknown(bo));
            // Serves the Assigner member above, which maps from the whole details DTO, so only the
            // assigner id and name are taken from it.
            CreateMap<GameDetailsDto, UserOverview>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s.AssignerId))
                .ForMember(d => d.Name, m => m.MapFrom(s => s.AssignerName));
            // Serves the Payer member above, which also maps from the whole details DTO; the POI
            // fields become the payer's id, name and title.
            CreateMap<GameDetailsDto, Payer>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s.POIId))
                .ForMember(d => d.Name, m => m.MapFrom(s => s.POIName))
                .ForMember(d => d.Title, m => m.MapFrom(s => s.POITitle));
            CreateMap<DeclineGameRequest, DeclineGameRequestDto>()
                .ForMember(d => d.Reason, m => m.MapFrom(s => s.DeclineReason));

            CreateMap<AcceptGameResponseDto, AcceptGameResponse>();
            CreateMap<LinkedGameResponseDto, LinkedGameResponse>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s.UniqueGameId));

            // Flattens the nested postgame report into the request; members without an explicit
            // rule map by matching names.
            CreateMap<GameDetails, PostgameReportRequestDto>()
                .ForMember(d => d.UniqueGameId, m => m.MapFrom(s => s.Id))
                .ForMember(d => d.HomeScore, m => m.MapFrom(s => s.PostgameReport.HomeScore))
                .ForMember(d => d.AwayScore, m => m.MapFrom(s => s.PostgameReport.AwayScore))
                .ForMember(d => d.Comment, m => m.MapFrom(s => s.PostgameReport.Comment));

            CreateMap<GameReportOverviewDto, PostgameReport>()
                .ForMember(d => d.Permission, m => m.MapFrom(s => s.ActionStatus));

            // Same-type map, so AutoMapper can copy one GameOverview into another by matching
            // member names.
            CreateMap<GameOverview, GameOverview>();

            // A contract converts straight to a string rather than to an object.
            CreateMap<GameContractDto, string>().ConvertUsing(s => ExtractContract(s));
        }

        private static string ExtractContract(GameContractDto dto)
        {
            // Removes every contenteditable="true" attribute, so the contract markup is no longer
            // marked editable.
            return dto.Contract.Replace("contenteditable=\"true\"", "");
        }

        private static void EmptyAddressIfUnknown(GameDetails bo)
        {
            // "(unknown)" in the first address line is taken to mean the whole address is unknown,
            // so all five address parts are cleared together.
            if (bo.Address1 == "(unknown)")
            {
                bo.Address1 = null;
                bo.Address2 = null;
                bo.City = null;
                bo.State = null;
                bo.PostalCode = null;
            }
        }

        private static void AddFees(GameDetails bo)
        {
            // For example, a GameFee of 50, a PerDiem of 10 and a TravelFee of 5 give a TotalFee
            // of 65.
            bo.TotalFee = bo.GameFee + bo.PerDiem + bo.TravelFee;
        }

        private static DateTime ParseDateTime(string stringDate)
        {
            DateTime date;
            // The success flag is ignored, so an unparseable or null string leaves date at
            // DateTime.MinValue instead of throwing; parsing follows the current culture.
            DateTime.TryParse(stringDate, out date);
            return date;
        }
    }
}
