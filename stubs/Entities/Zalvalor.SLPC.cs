// Stand-in for the entity package Dalsalix.Zalvalor.Entities.PrimaryEntities.SLPC: partner organizations, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Zalvalor.Entities.PrimaryEntities.SLPC
{
    public class SLPCOrganization : EntityBase
    {
        public string Name { get; set; }
    }
}
