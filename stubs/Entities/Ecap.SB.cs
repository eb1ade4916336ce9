// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.SB: the legal documents
// uploaded for a company registration, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.SB
{
    public class UploadLegalDocument : EntityBase
    {
    }
}
