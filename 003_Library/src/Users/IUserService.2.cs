using System.Threading.Tasks;
using Library.Common;

namespace Library.Users
{
    public interface IUserService : ICachedItem
    {
        /// <summary>
        /// Passing forceRefresh as true skips the cached user.
        /// </summary>
        Task<User> GetSelf(bool forceRefresh = false);
    }
}
