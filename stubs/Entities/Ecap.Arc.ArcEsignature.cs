// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.Arc.ArcEsignature: e-signature templates, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.Arc.ArcEsignature
{
    public class EsignatureTemplate : EntityBase
    {
    }
}
