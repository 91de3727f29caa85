/*
 * Carries the service collection and configuration that the router's registration step works on.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace BelteLin.DbContext.Router.Abstractions
{
    public interface IDbContextRouterBuilder
    {
        IServiceCollection Services { get; }

        IConfiguration Configuration { get; }
    }
}
