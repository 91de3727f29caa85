// Stand-in for the caching library's Redis provider, on a real Redis server.
using System.Text.Json;
using BelteLin.Caching.Abstractions;
using StackExchange.Redis;

namespace BelteLin.Caching
{
    public class RedisCachingProvider : IRedisCachingProvider
    {
        private IDatabase _database;

        public RedisCachingProvider(string configuration)
        {
            _database = ConnectionMultiplexer.Connect(configuration).GetDatabase();
        }

        public T Get<T>(string cacheKey)
        {
            var value = _database.StringGet(cacheKey);
            return value.IsNull ? default : JsonSerializer.Deserialize<T>(value.ToString());
        }
    }
}
