// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.Arc.ArcDms: document artifacts, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.Arc.ArcDms
{
    public class DmsArtifact : EntityBase
    {
    }
}
