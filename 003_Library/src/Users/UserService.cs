/*
 * Fetches the current user from the self endpoint and reuses it for up to fifteen minutes.
 * ClearCache only drops the timestamp, so the old user is still held until the next GetSelf
 * refetches.
 */
using System;
using System.Threading.Tasks;
using Library.Common;

namespace Library.Users
{
	public sealed class UserService: IUserService, ICachedItem
	{
		private readonly ICyretixRestClient _cyretixRestClient;
		private User _user;
		private DateTime? _cacheTimestamp;
		private const int CACHE_INTERVAL_MINUTES = 15;

		public UserService(ICyretixRestClient cyretixRestClient)
		{
			_cyretixRestClient = cyretixRestClient;
		}
		public async Task<User> GetSelf(bool forceRefresh = false)
		{
			// Cached at minute 0, a call at minute 15 still returns the cached user because the
			// test is strictly later; a call at minute 16 refetches.
			if(forceRefresh || !_cacheTimestamp.HasValue || _cacheTimestamp.Value.AddMinutes(CACHE_INTERVAL_MINUTES) < SystemTime.Now())
			{
				_user = await _cyretixRestClient.ExecuteGetWithNonCyretixResponse<UserDto,User>(Constants.Endpoints.GET_SELF);
				_cacheTimestamp = SystemTime.Now();
			}
			return _user;
		}
		public void ClearCache()
		{
			_cacheTimestamp = null;
		}
	}
}
