/*
 * Holds a tenant service base address and a service code.
 */
namespace BelteLin.DbContext.Router
{
    public class DbContextRouterOption
    {
        public string base_address { get; set; }

        public string service_code { get; set; }
    }
}
