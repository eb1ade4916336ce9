// Stand-in for the entity package Dalsalix.Ecap.Entities.Workflow.Cru: workflow triggers, with only
// the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.Workflow.Cru
{
    public class Trigger : EntityBase
    {
    }
}
