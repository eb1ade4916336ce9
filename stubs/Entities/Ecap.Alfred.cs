// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.Alfred: discussions and
// their comments, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.Alfred
{
    public class Discussion : EntityBase
    {
        public List<string> Subscribers { get; set; }
    }

    public class Comment : EntityBase
    {
        public string Email { get; set; }
    }
}
