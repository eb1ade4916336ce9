// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.StorageService: the stored files, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.StorageService
{
    public class File : EntityBase
    {
    }
}
