// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.CustomerCloud: PDF generation queries, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.CustomerCloud
{
    public class PdfGenerationQuery : EntityBase
    {
    }
}
