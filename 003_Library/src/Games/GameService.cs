/*
 * Turns game operations into REST calls through one shared client that the constructor injects.
 * Each method builds an endpoint path from a constant in Constants.Endpoints plus an identifier
 * taken from its argument. It then awaits the client and returns the client's result, if there is
 * one.
 */
using AutoMapper;
using Library.Common;
using Library.Users;

namespace Library.Games
{
    using System.Threading.Tasks;

    public sealed class GameService : IGameService
    {
        private readonly ICyretixRestClient _restClient;

        /// <summary>
        /// The client is stored without a null check, so a null client only fails at the first
        /// call.
        /// </summary>
        public GameService(ICyretixRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<GamesList> GetGames(GameSearchCriteria gameSearchCriteria)
        {
            // The filter enum is cast to its integer value for the path, so a filter whose
            // underlying value is 2 gives GAMES_SCHEDULE + "/2".
            return await _restClient.ExecuteGet<GamesListDto, GamesList>(Constants.Endpoints.GAMES_SCHEDULE + "/" + (int)gameSearchCriteria.GameFilterType);
        }

        public async Task<GameDetails> GetGameDetails(GameOverview gameOverview)
        {
            return await _restClient.ExecuteGet<GameDetailsDto, GameDetails>(Constants.Endpoints.GAME_DETAILS + "/" + gameOverview.Id);
        }

        public async Task<AcceptGameResponse> AcceptGame(GameDetails game)
        {
            // The path is keyed by UniqueSlotId rather than Id, and no request body is passed.
            return await _restClient.ExecutePost<AcceptGameResponseDto, AcceptGameResponse>(Constants.Endpoints.ACCEPT_GAME + "/" + game.UniqueSlotId);
        }

        public async Task DeclineGame(DeclineGameRequest declineRequest)
        {
            // The request itself is sent as the body, and the client's result is awaited but not
            // returned.
            await _restClient.ExecutePost<DeclineGameRequest, DeclineGameRequestDto>(Constants.Endpoints.DECLINE_GAME + "/" + declineRequest.Game.UniqueSlotId, declineRequest);
        }

        public async Task<string> GetiCalUrl(User user)
        {
            // Uses the non-Cyretix path because this endpoint's response does not follow the
            // CyretixResponseDto shape.
            return await _restClient.ExecuteGetWithNonCyretixResponse<string, string>(Constants.Endpoints.ICAL + "?userid=" + user.Id);
        }

        public async Task FilePostgameReport(GameDetails game)
        {
            await _restClient.ExecutePost<GameDetails, PostgameReportRequestDto>(Constants.Endpoints.FILE_POSTGAME_REPORT, game);
        }

        public async Task<string> GetGameContract(GameDetails game)
        {
            // The group id sits between two endpoint parts, and no separator is added here.
            return await _restClient.ExecuteGet<GameContractDto, string>(Constants.Endpoints.GET_GAME_CONTRACT_PART_ONE + game.GroupId + Constants.Endpoints.GET_GAME_CONTRACT_PART_TWO);
        }
    }
}
