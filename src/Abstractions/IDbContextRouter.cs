/*
 * Looks up a tenant's database routes, all of them or only those of one service code.
 */
using System.Collections.Generic;
using BelteLin.Core.sqlSugarCore;

namespace BelteLin.DbContext.Router.Abstractions
{
    public interface IDbContextRouter
    {
        List<DbContextRouteInformation> GetDbContextRoute(string tenant_id);

        List<DbContextRouteInformation> GetDbContextRoute(string tenant_id, string service_code);
    }
}
