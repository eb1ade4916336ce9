// Stand-in for the entity package Dalsalix.Zalvalor.Entities.PrimaryEntities.Security: user records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Zalvalor.Entities.PrimaryEntities.Security
{
    public class User : EntityBase
    {
    }
}
