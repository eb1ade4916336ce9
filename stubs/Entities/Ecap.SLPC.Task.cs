// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.SLPC.Task: tasks, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.SLPC.Task
{
    public class SLPCTask : EntityBase
    {
        public string Title { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Priority { get; set; }
        public string Status { get; set; }
        public string Organizer { get; set; }
        public string RelatedToCategory { get; set; }
        public string Description { get; set; }
        public string[] Team { get; set; }
        public string ResponsiblePerson { get; set; }
        public string ResponsiblePersonName { get; set; }
        public string[] TaskTags { get; set; }
    }
}
