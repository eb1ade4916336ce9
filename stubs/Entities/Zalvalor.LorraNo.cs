// Stand-in for the entity package Dalsalix.Zalvalor.Entities.PrimaryEntities.LorraNo: the
// investment and bond records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Zalvalor.Entities.PrimaryEntities.LorraNo
{
    public class Investment : EntityBase
    {
        public double Amount { get; set; }
    }

    public class InvestmentBond : EntityBase
    {
        public string CompanyName { get; set; }
        public string Adress { get; set; }
        public string Business { get; set; }
        public string Sales { get; set; }
        public string Summary { get; set; }
        public string RegistrationNumber { get; set; }
        public string NoOfEmployees { get; set; }
        public string Profit { get; set; }
        public string Various { get; set; }
        public string BondName { get; set; }
        public DateTime EndOfSubscriptionDate { get; set; }
        public DateTime IndicativeStartDate { get; set; }
        public DateTime IndicativeEndDate { get; set; }
        public int Rating { get; set; }
        public double FinancingVolume { get; set; }
        public string FinancingPurpose { get; set; }
    }
}
