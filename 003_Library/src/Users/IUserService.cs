using System.Threading.Tasks;

namespace Library.Users
{
	/// <summary>
	/// Supplies the signed-in user; implementations may serve a cached copy unless forceRefresh is
	/// true.
	/// </summary>
	public interface IUserService
	{
		Task<User> GetSelf(bool forceRefresh = false);
	}
}
