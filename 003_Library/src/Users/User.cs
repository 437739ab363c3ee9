/*
 * Minimal user model holding an id and a username.
 */
namespace Library.Users
{
	public sealed class User
	{
		public string Id { get; set; }
		public string Username { get; set; }
	}
}
