/*
 * Implemented by services whose cached data can be dropped through ClearCache.
 */
namespace Library.Common
{
	public interface ICachedItem
	{
		void ClearCache();
	}
}
