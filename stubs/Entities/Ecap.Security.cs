// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.Security: the platform's
// user records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.Security
{
    public class User : EntityBase
    {
    }
}
