/*
 * Invitation states numbered from 1, up to Turnback at 8.
 */
namespace Library.Games
{
	public enum InvitationStatus
    {
        Pending = 1,
        Notified = 2,
		Accepted = 3,
		Confirmed = 4,
        Normal = 4,
        Published = 5,
        Before = 6,
        After = 7,
        Turnback = 8
    }
}
