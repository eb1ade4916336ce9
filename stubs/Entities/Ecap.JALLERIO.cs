// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.JALLERIO: therapists'
// offered methods and reported issues, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.JALLERIO
{
    public class OfferedMethod : EntityBase
    {
    }

    public class Issue : EntityBase
    {
    }
}
