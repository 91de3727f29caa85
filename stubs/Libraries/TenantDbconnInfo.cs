// Stand-in for the RPC library's tenant connection record.
namespace BelteLin.RPC.Model.Tenant
{
    public class TenantDbconnInfo
    {
        public string DatabaseKey { get; set; }

        public string DatabaseName { get; set; }

        public string DatabaseConnStr { get; set; }

        public string DatabaseSlaveConnStr { get; set; }

        public bool IsDefault { get; set; }
    }
}
