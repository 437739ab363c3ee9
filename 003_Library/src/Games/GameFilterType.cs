/*
 * Game list filters numbered 1 to 7, so 0 matches no member.
 */
namespace Library.Games
{
	public enum GameFilterType
	{
	    Unaccepted = 1,
		All = 2,
		Paid = 3,
		Unpaid = 4,
		Future = 5,
	    PostGame = 6,
	    GamesOnly = 7
	}
}
