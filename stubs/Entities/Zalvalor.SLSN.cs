// Stand-in for the entity package Dalsalix.Zalvalor.Entities.PrimaryEntities.SLSN: the sales network's agreements, announcements, applications, signatures and advisor promotion statuses, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Zalvalor.Entities.PrimaryEntities.SLSN
{
    public class SNAdvisorPromotionStatus : EntityBase
    {
        public string Status { get; set; }
        public string AdvisorPersonId { get; set; }
        public string SNAdvisorPromotionId { get; set; }
    }

    public class SnAgreement : EntityBase
    {
        public string AgreementType { get; set; }
        public double? CurrentBalance { get; set; }
        public double? MonthlyPersonalExpense { get; set; }
        public double? MonthlyBusinessExpense { get; set; }
    }

    public class SnAnnouncement : EntityBase
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Message { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? PublishTime { get; set; }
        public DateTime? AbortTime { get; set; }
        public int State { get; set; }
    }

    public class SnApplication : EntityBase
    {
        public string Title { get; set; }
        public string Customer { get; set; }
        public string CustomerId { get; set; }
        public string AdvisorName { get; set; }
        public string Status { get; set; }
    }

    public class SnSignature : EntityBase
    {
        public string SnAppBasketId { get; set; }
        public string SnApplicationId { get; set; }
        public string FileId { get; set; }
        public string Status { get; set; }
    }
}
