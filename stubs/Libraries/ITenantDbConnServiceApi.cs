// Stand-in for the RPC library's tenant connection service interface.
using System.Collections.Generic;
using System.Threading.Tasks;
using BelteLin.RPC.Model;
using BelteLin.RPC.Model.Tenant;

namespace BelteLin.RPC.Abstractions
{
    public interface ITenantDbConnServiceApi
    {
        Task<ResponseModel<List<TenantDbconnInfo>>> GetTenantDbconnCollection(string tenant_id, string service_code = null);
    }
}
