/*
 * Registers a Redis cache built from the "Redis" setting in appsettings.json, wires the
 * Refit-based router, then resolves IDbContextRouter and prints the routes of the tenant, and
 * optional service code, named on the command line.
 */
using System;
using BelteLin.Caching;
using BelteLin.Caching.Abstractions;
using BelteLin.DbContext.Router.Abstractions;
using BelteLin.DbContext.Router.RefitApi;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace BelteLin.DbContext.Router.Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var configuration = new ConfigurationBuilder().AddJsonFile("appsettings.json").Build();
            var services = new ServiceCollection();
            services.AddSingleton<IRedisCachingProvider>(new RedisCachingProvider(configuration["Redis"]));
            new DbContextRouterBuilder(services, configuration).UseRefitDbContextRouter();
            var router = services.BuildServiceProvider().GetRequiredService<IDbContextRouter>();
            // Two or more arguments add a service-code filter, one lists all of the tenant's
            // routes, and none throws on args[0].
            var routes = args.Length > 1 ? router.GetDbContextRoute(args[0], args[1]) : router.GetDbContextRoute(args[0]);
            routes?.ForEach(it => Console.WriteLine($"{it.DbKey} {it.DbName} {it.ConnectionString} {it.SlaveConnectionConfig} {it.Default}"));
        }
    }
}
