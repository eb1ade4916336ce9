// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.CreditWorld: the
// investment records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.CreditWorld
{
    public class Investment : EntityBase
    {
        public double? InvestmentAmount { get; set; }
        public double? InvestmentPaymentSum { get; set; }
        public double? InvestmentPayment { get; set; }
        public double? InvestmentBookValue { get; set; }
        public double? InvestmentCurrentValue { get; set; }
        public double Amount { get; set; }
        public double PaymentSum { get; set; }
        public double Payment { get; set; }
        public double BookValue { get; set; }
        public double CurrentValue { get; set; }
        public double EstimatedAnnualDividend { get; set; }
        public double DividendEarnedTillNow { get; set; }
        public double PerformanceFiveYear { get; set; }
        public double PerformanceThreeYear { get; set; }
        public double PerformanceOneYear { get; set; }
        public double PerformanceSixMonth { get; set; }
        public double PerformanceThreeMonth { get; set; }
        public double PerformanceOneMonth { get; set; }
        public double EntryCharge { get; set; }
        public double ExitCharge { get; set; }
        public double OngoingCharge { get; set; }
        public double AnnualCharge { get; set; }
        public double NetExpenseRatio { get; set; }
        public double Aga { get; set; }
        public double AverageYield { get; set; }
        public double NetEarning { get; set; }
        public int Status { get; set; }
        public string Title { get; set; }
        public string PersonId { get; set; }
        public DateTime? DividendAddedDate { get; set; }
        public DateTime? MarketValueUpdatedDate { get; set; }
        public string Notes { get; set; }
        public DateTime? InvestmentStartDate { get; set; }
        public string[] ParticipatingFund { get; set; }
        public string[] InvestmentIndustry { get; set; }
        public string PortfolioType { get; set; }
        public string ProviderName { get; set; }
        public string ManagerName { get; set; }
        public string ManagerNumber { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string IsinNumber { get; set; }
        public string WknNumber { get; set; }
        public string ProductPartnerDescription { get; set; }
    }

    public class InvestmentBond : EntityBase
    {
    }
}
