// Stand-in for the entity package ObvaRen.Entities.PrimaryEntities.Delta: distance records and feature permission settings, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace ObvaRen.Entities.PrimaryEntities.Delta
{
    public class AppFeatureRolePermissionSetting : EntityBase
    {
        public string FeatureKey { get; set; }
        public string RoleKey { get; set; }
    }

    public class DistanceRecord : EntityBase
    {
        public Location LocationFrom { get; set; }
        public Location LocationTo { get; set; }
    }

    public class Location
    {
        public double? Lat { get; set; }
        public double? Lng { get; set; }
        public string Address { get; set; }
    }
}
