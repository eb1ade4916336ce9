// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService:
// the platform's own records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService
{
    public class Person : EntityBase
    {
    }

    public class BusinessFile : BlocksRootEntityBase
    {
    }
}
