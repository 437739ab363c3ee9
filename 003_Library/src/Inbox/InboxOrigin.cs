/*
 * Source of an inbox item. Email is 0, so it is the default.
 */
namespace Library.Inbox
{
	public enum InboxOrigin
	{
		Email=0,
		Announcement=1
	}
}
