// Stand-in for the RPC library's Refit client of the tenant service.
using System.Collections.Generic;
using System.Threading.Tasks;
using BelteLin.RPC.Model;
using BelteLin.RPC.Model.Tenant;
using Refit;

namespace BelteLin.RPC.RefitApi
{
    public interface ITenantDbConnRefitApi
    {
        [Get("/api/tenant/{tenant_id}/dbconn")]
        Task<ResponseModel<List<TenantDbconnInfo>>> GetTenantDbconnCollection(string tenant_id, string service_code = null);
    }
}
