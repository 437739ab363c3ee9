/*
 * Game states numbered from 1, so 0 matches no member.
 */
namespace Library.Games
{
	public enum GameStatus
	{
		Normal = 1,
		Canceled = 2,
		Rainout = 3,
		Forfeit = 4,
		Suspended = 5,
		Postponed = 6
	}
}
