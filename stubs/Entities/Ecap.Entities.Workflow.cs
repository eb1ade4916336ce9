// Stand-in for the entity package Dalsalix.Ecap.Entities.Workflow: the workflow records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.Workflow
{
    public class SNAdvisorPromotion : EntityBase
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string[] Gender { get; set; }
        public string[] CityFilters { get; set; }
        public string[] PostalCode { get; set; }
        public string[] PartnerName { get; set; }
        public string Priority { get; set; }
        public DateTime? ContractExpiringMinEndDate { get; set; }
        public DateTime? ContractExpiringMaxEndDate { get; set; }
        public string[] ProductType { get; set; }
        public string SuperProductType { get; set; }
    }
}
