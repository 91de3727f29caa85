// Stand-in for the caching library's Redis provider interface.
namespace BelteLin.Caching.Abstractions
{
    public interface IRedisCachingProvider
    {
        T Get<T>(string cacheKey);
    }
}
