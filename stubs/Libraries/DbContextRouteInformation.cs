// Stand-in for the data library's route type.
namespace BelteLin.Core.sqlSugarCore
{
    public class DbContextRouteInformation
    {
        public string DbKey { get; set; }

        public string DbName { get; set; }

        public string ConnectionString { get; set; }

        public string SlaveConnectionConfig { get; set; }

        public bool Default { get; set; }
    }
}
