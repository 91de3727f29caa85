// Stand-in for the RPC library's tenant connection service, over the Refit client.
using System.Collections.Generic;
using System.Threading.Tasks;
using BelteLin.RPC.Abstractions;
using BelteLin.RPC.Model;
using BelteLin.RPC.Model.Tenant;

namespace BelteLin.RPC.RefitApi.Implementation
{
    public class TenantDbConnServiceApi : ITenantDbConnServiceApi
    {
        private ITenantDbConnRefitApi _refitApi;

        public TenantDbConnServiceApi(ITenantDbConnRefitApi refitApi)
        {
            _refitApi = refitApi;
        }

        public Task<ResponseModel<List<TenantDbconnInfo>>> GetTenantDbconnCollection(string tenant_id, string service_code = null)
        {
            return _refitApi.GetTenantDbconnCollection(tenant_id, service_code);
        }
    }
}
