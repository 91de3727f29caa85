// Stand-in for the remote tenant service, answering from tenants.json.
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;

namespace BelteLin.TenantService
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var tenants = JsonNode.Parse(File.ReadAllText("tenants.json"));
            var app = WebApplication.Create(args);
            app.MapGet("/api/tenant/{tenant_id}/dbconn", (string tenant_id, string service_code) =>
            {
                var services = tenants[tenant_id]?.AsObject() ?? new JsonObject();
                return new { DataContext = services.Where(it => service_code == null || it.Key == service_code).SelectMany(it => it.Value.AsArray()) };
            });
            app.Run();
        }
    }
}
