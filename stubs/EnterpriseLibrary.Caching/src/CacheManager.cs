// Stand-in for the Enterprise Library caching block, which no package registry serves:
// only the members the console's RSCaching calls, handing on to System.Runtime.Caching.
using System.Runtime.Caching;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public class CacheManager
    {
        private readonly MemoryCache cache;

        internal CacheManager(string name)
        {
            cache = new MemoryCache(name);
        }

        public object GetData(string key)
        {
            return cache.Get(key);
        }

        public void Add(string key, object value)
        {
            cache.Set(key, value, ObjectCache.InfiniteAbsoluteExpiration);
        }

        public void Remove(string key)
        {
            cache.Remove(key);
        }
    }

    public static class CacheFactory
    {
        public static CacheManager GetCacheManager(string name)
        {
            return new CacheManager(name);
        }
    }
}
