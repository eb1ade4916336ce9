// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.BRATEDOR: network partners
// and customers, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.BRATEDOR
{
    public class NetworkPartner : EntityBase
    {
    }

    public class Customer : EntityBase
    {
    }
}
