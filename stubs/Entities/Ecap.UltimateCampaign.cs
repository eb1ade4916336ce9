// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.UltimateCampaign: campaigns, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.UltimateCampaign
{
    public class ArcCampaign : EntityBase
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Status { get; set; }
        public string WorkflowInstance { get; set; }
    }
}
