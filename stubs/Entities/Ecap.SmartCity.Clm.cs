// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.Clm: the platform's user guides, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.Clm
{
    public class ClmUserGuide : EntityBase
    {
        public object[] Slides { get; set; }
    }
}
