/*
 * Reads DbContextRouterOption from a configuration section and fails before registering anything
 * when that section is missing. It then registers a Refit HTTP client whose base address is
 * option.base_address, and the singleton tenant connection service and router that consume that
 * client. It returns the builder so calls can be chained.
 */
using System;
using BelteLin.DbContext.Router;
using BelteLin.DbContext.Router.Abstractions;
using BelteLin.RPC.Abstractions;
using BelteLin.RPC.RefitApi;
using BelteLin.RPC.RefitApi.Implementation;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Refit;

namespace BelteLin.DbContext.Router.RefitApi
{
    public static class ServiceCollectionExtensions
    {
        public static IDbContextRouterBuilder UseRefitDbContextRouter(this IDbContextRouterBuilder builder, string sectionPath = "DbContextRouter")
        {
            // The option is read now because base_address is needed immediately. Get returns null
            // when the section is absent, so the throw happens before any service is registered.
            var option = builder.Configuration.GetSection(sectionPath).Get<DbContextRouterOption>();
            if(option== null)
            {
                throw new ArgumentNullException(nameof(option));
            }

            // The same section is also bound for IOptions, which is how the router receives
            // service_code when it is resolved.
            builder.Services.Configure<DbContextRouterOption>(builder.Configuration.GetSection(sectionPath));

            builder.Services.AddRefitClient<ITenantDbConnRefitApi>()
                .ConfigureHttpClient(c => c.BaseAddress = new Uri(option.base_address));

            builder.Services.AddSingleton<ITenantDbConnServiceApi, TenantDbConnServiceApi>();
            builder.Services.AddSingleton<IDbContextRouter,RefitApiDbContextRouter>();

            return builder;
        }
    }
}
