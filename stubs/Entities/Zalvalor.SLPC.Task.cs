// Stand-in for the entity package Dalsalix.Zalvalor.Entities.PrimaryEntities.SLPC.Task: task board columns, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Zalvalor.Entities.PrimaryEntities.SLPC.Task
{
    public class SLPCTaskColumn : EntityBase
    {
        public string Title { get; set; }
    }
}
