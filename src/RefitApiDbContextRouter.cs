/*
 * Turns a tenant's database connection records into route entries, reading a Redis cache first and
 * falling back to a remote tenant connection service. Both GetDbContextRoute overloads build a
 * lowercase key and pass it to GetDbContextRouteFromCache. When that gives nothing, they call the
 * service and block on it. Fill maps records from either source into DbContextRouteInformation.
 */
using System;
using System.Collections.Generic;
using BelteLin.Caching.Abstractions;
using BelteLin.Core.sqlSugarCore;
using BelteLin.DbContext.Router.Abstractions;
using BelteLin.RPC.Abstractions;
using BelteLin.RPC.Model.Tenant;
using Microsoft.Extensions.Options;

namespace BelteLin.DbContext.Router
{
    public class RefitApiDbContextRouter : IDbContextRouter
    {
        private ITenantDbConnServiceApi _tenantDbConnServiceApi;

        private IRedisCachingProvider _redisCache;

        private DbContextRouterOption _DbContextRouterOption;
        public string service_code => _DbContextRouterOption.service_code;

        public RefitApiDbContextRouter(ITenantDbConnServiceApi tenantDbConnServiceApi, IRedisCachingProvider redisCache, IOptions<DbContextRouterOption> DbContextRouterOption)
        {
            _tenantDbConnServiceApi = tenantDbConnServiceApi;
            _redisCache = redisCache;
            // IOptions.Value is read once and kept for the lifetime of this singleton.
            _DbContextRouterOption = DbContextRouterOption.Value;
        }

        public List<DbContextRouteInformation> GetDbContextRoute(string tenant_id)
        {
            // Lowercasing lets ids that differ only in case share one entry, so tenant "T1" gives
            // the key "tenant_db:t1".
            var cacheKey = $"tenant_db:{tenant_id}".ToLower();
            var result = GetDbContextRouteFromCache(cacheKey, Fill);
            // A cache result here is either null or non-empty, so this branch runs on a cache miss
            // or a swallowed cache error. There is no catch, so a failed call propagates to the
            // caller.
            if (result == null || result.Count == 0)
            {
                var response = _tenantDbConnServiceApi.GetTenantDbconnCollection(tenant_id).Result;
                // If the service also returns no records, result stays null and null is returned.
                if (response.DataContext != null && response.DataContext.Count > 0)
                {
                    result = Fill(response.DataContext);
                }
            }
            return result;
        }

        public List<DbContextRouteInformation> GetDbContextRoute(string tenant_id, string service_code)
        {
            // The service code is added to the key, so tenant "T1" and service "Orders" give
            // "tenant_db:t1:orders". This is cached apart from the tenant-wide list.
            var cacheKey = $"tenant_db:{tenant_id}:{service_code}".ToLower();
            var result = GetDbContextRouteFromCache(cacheKey, Fill);
            if (result == null || result.Count == 0)
            {
                try
                {
                    var response = _tenantDbConnServiceApi.GetTenantDbconnCollection(tenant_id, service_code).Result;
                    if (response.DataContext != null && response.DataContext.Count > 0)
                    {
                        result = Fill(response.DataContext);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including the AggregateException that .Result throws, is
                    // rethrown as an Exception. Its message adds a fixed prefix to the inner
                    // message and keeps the original as InnerException.
                    throw new Exception("调用租户数据连接api失败:"+ ex.Message, ex);
                }

            }
            return result;
        }

        /// <summary>
        /// Returns null on a miss, on an empty cached list, or on any cache exception, so a Redis
        /// failure falls through to the service lookup. Only a non-empty hit is passed to the fill
        /// delegate.
        /// </summary>
        private List<DbContextRouteInformation> GetDbContextRouteFromCache(string cacheKey, Func<List<TenantDbconnInfo>, List<DbContextRouteInformation>> fill)
        {
            List<DbContextRouteInformation> dbContextRoute = null;
            try
            {
                var tenant_dbconn = _redisCache.Get<List<TenantDbconnInfo>>(cacheKey);
                if (tenant_dbconn != null && tenant_dbconn.Count > 0)
                {
                    dbContextRoute = fill(tenant_dbconn);
                }
            }
            catch (Exception)
            {
            }
            return dbContextRoute;
        }

        public List<DbContextRouteInformation> Fill(List<TenantDbconnInfo> input)
        {
            List<DbContextRouteInformation> result = new List<DbContextRouteInformation>();
            // Null input gives an empty list rather than null.
            if (input == null)
            {
                return result;
            }

            // Produces one route entry per record, in input order, with each field copied across
            // unchanged.
            input.ForEach(it =>
            {
                result.Add(new DbContextRouteInformation
                {
                    DbKey = it.DatabaseKey,
                    DbName = it.DatabaseName,
                    Default = it.IsDefault,
                    ConnectionString = it.DatabaseConnStr,
                    SlaveConnectionConfig = it.DatabaseSlaveConnStr
                });
            });

            return result;
        }
    }
}
