// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.PrineRia: jams, with only
// the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.PrineRia
{
    public class Jam : EntityBase
    {
    }
}
