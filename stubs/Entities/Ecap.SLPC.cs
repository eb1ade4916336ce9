// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.SLPC: report definitions
// and workflows, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.SLPC
{
    public class ReportInformation : EntityBase
    {
        public string ReportName { get; set; }
        public string ReportType { get; set; }
        public string Legend { get; set; }
        public string QueryInfo { get; set; }
    }

    public class SLPCWorkflow : EntityBase
    {
    }
}
