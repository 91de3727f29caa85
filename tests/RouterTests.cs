/*
 * Tests the Refit router with this class standing in for the Redis cache, through Get over the
 * cache dictionary, and for the tenant service, through SendAsync, which logs each request URI and
 * answers with body. Router points every HttpClient at this instance, so no call leaves the
 * process.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BelteLin.Caching.Abstractions;
using BelteLin.DbContext.Router.Abstractions;
using BelteLin.DbContext.Router.RefitApi;
using BelteLin.RPC.Model.Tenant;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;
using Xunit;

namespace BelteLin.DbContext.Router.Tests
{
    public class RouterTests : HttpMessageHandler, IRedisCachingProvider
    {
        private Dictionary<string, List<TenantDbconnInfo>> cache = new Dictionary<string, List<TenantDbconnInfo>>();
        private List<string> requests = new List<string>();
        private string body = "{\"DataContext\":[{\"DatabaseKey\":\"svc\"}]}";

        private RefitApiDbContextRouter Router(string section = "R")
        {
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["R:base_address"] = "http://t", ["R:service_code"] = "order" }).Build();
            var services = new ServiceCollection().AddSingleton<IRedisCachingProvider>(this);
            new DbContextRouterBuilder(services, configuration).UseRefitDbContextRouter(section);
            services.ConfigureAll<HttpClientFactoryOptions>(o => o.HttpMessageHandlerBuilderActions.Add(b => b.PrimaryHandler = this));
            return (RefitApiDbContextRouter)services.BuildServiceProvider().GetRequiredService<IDbContextRouter>();
        }

        public T Get<T>(string cacheKey)
        {
            // The indexer throws KeyNotFoundException for a missing key.
            return (T)(object)cache[cacheKey];
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            requests.Add(request.RequestUri.ToString());
            return Task.FromResult(new HttpResponseMessage { Content = new StringContent(body) });
        }

        [Fact]
        public void Wiring_needs_its_section()
        {
            // A section absent from configuration makes the wiring throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => Router("Missing"));
        }

        [Fact]
        public void Routes_come_from_lower_cased_cache_keys_else_the_service()
        {
            var router = Router();
            // The calls pass ABC and X but the keys are lower case, so the router lower-cases both
            // parts of the key.
            cache["tenant_db:abc"] = cache["tenant_db:abc:x"] = new List<TenantDbconnInfo> { new TenantDbconnInfo { DatabaseKey = "cached" } };
            Assert.Equal("cached", router.GetDbContextRoute("ABC")[0].DbKey);
            Assert.Equal("cached", router.GetDbContextRoute("ABC", "X")[0].DbKey);
            Assert.Empty(requests);

            // A missing key throws.
            cache["tenant_db:abc"] = new List<TenantDbconnInfo>();
            // An empty cached list counts as a miss, so the service is asked.
            Assert.Equal("svc", router.GetDbContextRoute("ABC")[0].DbKey);
            // Get throws for tenant_db:t1:billing, yet the service's record is expected, so a
            // failed cache read also falls through.
            Assert.Equal("svc", router.GetDbContextRoute("T1", "Billing")[0].DbKey);
            // The URIs keep the original case and carry service_code only when one is passed.
            Assert.Equal(new[] { "http://t/api/tenant/ABC/dbconn", "http://t/api/tenant/T1/dbconn?service_code=Billing" }, requests);
        }

        [Fact]
        public void Service_errors_and_empty_answers()
        {
            body = "{\"DataContext\":[]}";
            // An empty DataContext gives null, not an empty list.
            Assert.Null(Router().GetDbContextRoute("t1"));
            body = "Bad Gateway";
            // A body that is not JSON surfaces as a plain Exception with the router's fixed
            // message prefix.
            Assert.StartsWith("调用租户数据连接api失败:", Assert.Throws<Exception>(() => Router().GetDbContextRoute("t1", "order")).Message);
        }

        [Fact]
        public void Fill_maps_each_record_in_order()
        {
            var routes = Router().Fill(new List<TenantDbconnInfo> { new TenantDbconnInfo { DatabaseKey = "k", DatabaseName = "n", DatabaseConnStr = "c", DatabaseSlaveConnStr = "s", IsDefault = true }, new TenantDbconnInfo() });
            // Each field maps to its route property in order, and the blank record still yields a
            // route, for a count of 2.
            Assert.Equal("k n c s True 2", $"{routes[0].DbKey} {routes[0].DbName} {routes[0].ConnectionString} {routes[0].SlaveConnectionConfig} {routes[0].Default} {routes.Count}");
            // Null input gives an empty list.
            Assert.Empty(Router().Fill(null));
        }
    }
}
