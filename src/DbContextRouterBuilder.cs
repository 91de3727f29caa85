/*
 * Stores the given service collection and configuration as they are; registering the router, as
 * UseRefitDbContextRouter does in the example and tests, happens outside this class.
 */
using BelteLin.DbContext.Router.Abstractions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace BelteLin.DbContext.Router
{
    public class DbContextRouterBuilder : IDbContextRouterBuilder
    {
        public DbContextRouterBuilder(IServiceCollection services, IConfiguration configuration)
        {
            Services = services;
            Configuration = configuration;
        }

        public IServiceCollection Services { get; }

        public IConfiguration Configuration { get; }
    }
}
