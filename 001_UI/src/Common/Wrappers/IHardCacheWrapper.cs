/*
 * A key-based cache: a generic load that takes a fallback value, and saving any object.
 */
namespace UI.Common.Wrappers
{
    public interface IHardCacheWrapper
    {
        T LoadOrDefault<T>(string key, T defaultValue);
        void Save(string key, object data);
    }
}
