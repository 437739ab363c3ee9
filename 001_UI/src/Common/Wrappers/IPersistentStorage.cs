/*
 * A key-value storage contract: read by exact key or by key prefix, check whether a key exists,
 * remove, and save. GetData accepts only reference types.
 */
using System.Collections.Generic;

namespace UI.Common.Wrappers
{
    public interface IPersistentStorage
    {
        IEnumerable<T> GetPrefixedData<T>(string keyPrefix);
        bool DoesContainData(string key);
        T GetData<T>(string key) where T : class;
        void RemoveData(string key);
        void SaveData(string key, object data);
    }
}
