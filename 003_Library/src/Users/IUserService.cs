/*
 * Contract for getting the current user, with an option to bypass any cached copy.
 */
using System.Threading.Tasks;
using Library.Common;

namespace Library.Users
{
	public interface IUserService : ICachedItem
	{
		Task<User> GetSelf(bool forceRefresh = false);
	}
}
