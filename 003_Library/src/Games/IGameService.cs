/*
 * Game operations: listing games by search criteria, loading details, accepting or declining a
 * game, fetching the user's iCal link, filing the postgame report, and getting a game's contract
 * as a string.
 */
using System.Threading.Tasks;
using Library.Users;

namespace Library.Games
{ 
	public interface IGameService
	{
		Task<GamesList> GetGames(GameSearchCriteria gameSearchCriteria);
		Task<GameDetails> GetGameDetails(GameOverview gameOverview);
        Task<AcceptGameResponse> AcceptGame(GameDetails game);
        Task DeclineGame(DeclineGameRequest declineRequest);
        Task<string> GetiCalUrl(User user);
        Task FilePostgameReport(GameDetails game);
		Task<string> GetGameContract(GameDetails game);
    }
}
