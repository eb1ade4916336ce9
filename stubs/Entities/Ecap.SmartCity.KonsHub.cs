// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.KonsHub: the hub's transport records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.KonsHub
{
    public class KonsHubCommissionTransport : EntityBase
    {
        public string IdName { get; set; }
    }
}
