// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.SLSN: the sales network's records (insurances, meetings, surveys, tasks, tags...), with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.SLSN
{
    public class AdvisoryResource : EntityBase
    {
        public string Type { get; set; }
        public string ProductId { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
    }

    public class CustomerResource : EntityBase
    {
        public string Name { get; set; }
        public bool IsMeetingRecord { get; set; }
    }

    public class Insure : EntityBase
    {
        public string Title { get; set; }
        public string ContractNumber { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public double? MaturityBenefits { get; set; }
        public string PremiumFrequency { get; set; }
        public double? PremiumAmount { get; set; }
        public double? PaymentSum { get; set; }
        public string Provider { get; set; }
        public string Source { get; set; }
        public string ConnectedAsset { get; set; }
        public string PersonId { get; set; }
        public string Term { get; set; }
        public string Notes { get; set; }
        public double? PaidTillDate { get; set; }
        public DateTime? PaymentDate { get; set; }
        public string ProductPartnerDescription { get; set; }
        public string Vunr { get; set; }
        public string Status { get; set; }
        public double? GrossPremium { get; set; }
        public double? NetPremium { get; set; }
        public double? EmployerContributionAmount { get; set; }
        public double? TaxDiscountAmount { get; set; }
        public double? DeathSumInsured { get; set; }
        public DateTime? DeathSumInsuredEndOfInsurance { get; set; }
        public double? AccidentalDeathSumInsured { get; set; }
        public DateTime? AccidentalDeathSumInsuredEndOfInsurance { get; set; }
        public double? DeathDecliningSumInsured { get; set; }
        public DateTime? DeathDecliningSumInsuredEndOfInsurance { get; set; }
        public double? FirstDegreeOfDisabilitySumInsured { get; set; }
        public DateTime? FirstDegreeOfDisabilitySumInsuredEndOfInsurance { get; set; }
        public double? SecondDegreeOfDisabilitySumInsured { get; set; }
        public DateTime? SecondDegreeOfDisabilitySumInsuredEndOfInsurance { get; set; }
        public double? ThirdDegreeOfDisabilitySumInsured { get; set; }
        public DateTime? ThirdDegreeOfDisabilitySumInsuredEndOfInsurance { get; set; }
        public double? InjuryDailyCompensationAmount { get; set; }
        public DateTime? InjuryDailyCompensationEndOfInsurance { get; set; }
        public double? EmploymentIncapacityDailyCompensationAmount { get; set; }
        public DateTime? EmploymentIncapacityDailyCompensationEndOfInsurance { get; set; }
        public double? HospitalizationDailyCompensationAmount { get; set; }
        public DateTime? HospitalizationDailyCompensationEndOfInsurance { get; set; }
        public double? InjuryPermanentConsequencesWithProgressionSumInsured { get; set; }
        public DateTime? InjuryPermanentConsequencesWithProgressionSumInsuredEndOfInsurance { get; set; }
        public double? InjuryPermanentConsequencesWithoutProgressionSumInsured { get; set; }
        public DateTime? InjuryPermanentConsequencesWithoutProgressionSumInsuredEndOfInsurance { get; set; }
        public double? CriticalIllnessSumInsured { get; set; }
        public DateTime? CriticalIllnessSumInsuredEndOfInsurance { get; set; }
        public double? InvestmentHorizon { get; set; }
        public double? CurrentValue { get; set; }
        public DateTime? CurrentValueDate { get; set; }
        public double? ExpectedRevenue { get; set; }
        public double? ResponsibilityLimitForPropetyDamage { get; set; }
        public double? ResponsibilityLimitForBodilyInjury { get; set; }
        public double? HullPolicyInsuranceSum { get; set; }
        public double? ParticipationAmount { get; set; }
        public double? PropertyInsuranceAmount { get; set; }
        public double? HouseholdInsuranceAmount { get; set; }
        public double? PrivateLiabilityLimitAmount { get; set; }
        public double? RealPropertyHoldingLiabilityLimitAmount { get; set; }
    }

    public class KeyBenefit : EntityBase
    {
        public string Name { get; set; }
    }

    public class SnApplicationBasket : EntityBase
    {
        public string SnApplicationId { get; set; }
        public string CategoryId { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
    }

    public class SnBusinessOppurtunity : EntityBase
    {
        public string BusinessOpportunityName { get; set; }
        public string SelectedCustomerId { get; set; }
        public string SelectedCustomerName { get; set; }
        public string SelectedCustomerProfileImage { get; set; }
        public string CatagoryName { get; set; }
        public string SubCatagoryName { get; set; }
        public string PartnerName { get; set; }
        public string ProductName { get; set; }
        public int? Unit { get; set; }
        public string Currency { get; set; }
        public string Frequency { get; set; }
        public DateTime ExpiringDate { get; set; }
        public string SalesStage { get; set; }
        public string AsignedAdvisorId { get; set; }
        public string AsignedAdvisorName { get; set; }
        public string[] TeamOfAdvisors { get; set; }
        public string Description { get; set; }
        public string[] OpportunityTag { get; set; }
        public string[] FileIds { get; set; }
        public double? BruttoBody { get; set; }
    }

    public class SnMeeting : EntityBase
    {
        public string ActivitySubject { get; set; }
        public string MeetingCategory { get; set; }
        public string MeetingSubCategory { get; set; }
        public string RelatedToCategory { get; set; }
        public string RelatedToItem { get; set; }
        public DateTime Date { get; set; }
        public string[] FileIds { get; set; }
        public string Time { get; set; }
        public string Location { get; set; }
        public string ReservationId { get; set; }
    }

    public class SnMotivationalFactor : EntityBase
    {
        public string GoalName { get; set; }
        public double? ValueOfMoney { get; set; }
        public double? Priority { get; set; }
        public DateTime Deadline { get; set; }
    }

    public class SnSurvey : EntityBase
    {
        public string PersonId { get; set; }
        public string SurveyType { get; set; }
        public double PenSecRetireIncomeAmount { get; set; }
        public int PenSecRetireAge { get; set; }
        public int PenSecRetireDuration { get; set; }
        public double PenSecMonthlyIncome { get; set; }
        public double PenSecMonthlyPension { get; set; }
        public string FinSecChildStudyName { get; set; }
        public string FinSecChildStudyImplementationDate { get; set; }
        public double FinSecChildStudyAmountRequired { get; set; }
        public string FinSecChildStudyCurrentFinMethod { get; set; }
        public string FinSecChildInitailLifeName { get; set; }
        public string FinSecChildInitailLifeSupportForm { get; set; }
        public string FinSecChildInitailLifeImplementationDate { get; set; }
        public double FinSecChildInitailLifeAmountRequired { get; set; }
        public string FinSecChildInitailLifeCurrentFinMethod { get; set; }
        public string FinSecVehicleType { get; set; }
        public DateTime? FinSecVehicleRealizationDate { get; set; }
        public double FinSecVehiclePrice { get; set; }
        public string FinSecVehicleOwnership { get; set; }
        public double FinSecVehicleOwnResources { get; set; }
        public double FinSecVehicleForeignSources { get; set; }
        public int FinSecVehicleMaturityLen { get; set; }
        public double FinSecVehicleEMI { get; set; }
        public string[] FinSecDreamIntention { get; set; }
        public string[] FinSecDreamImplementationDate { get; set; }
        public double[] FinSecDreamAmountRequired { get; set; }
        public string[] FinSecDreamCurrentFinMethod { get; set; }
        public string HouseFinRentalHomeRent { get; set; }
        public double HouseFinRentalHomeMarketValue { get; set; }
        public string HouseFinBuyHomeDate { get; set; }
        public double HouseFinBuyHomeCost { get; set; }
        public double HouseFinBuyHomeOwnFund { get; set; }
        public int HouseFinHomeLoanDuration { get; set; }
        public double HouseFinHomeLoanTotalEMI { get; set; }
        public string HouseFinRenovateHomeDate { get; set; }
        public double HouseFinRenovateHomeCost { get; set; }
        public double HouseFinRenovateHomeOwnFund { get; set; }
        public string HouseFinBuyNewPropertyDate { get; set; }
        public double HouseFinBuyNewPropertyCost { get; set; }
        public double HouseFinBuyNewPropertyOwnFund { get; set; }
        public DateTime? HealthQuesOneTime { get; set; }
        public string HealthQuesOneDescription { get; set; }
        public DateTime? HealthQuesTwoTime { get; set; }
        public string HealthQuesTwoDescription { get; set; }
        public DateTime? HealthQuesThreeTime { get; set; }
        public string HealthQuesThreeDescription { get; set; }
        public string HealthQuesFourDescription { get; set; }
        public string HealthQuesFourDuration { get; set; }
        public DateTime? HealthQuesFiveTime { get; set; }
        public string HealthQuesFiveDescription { get; set; }
        public DateTime? HealthQuesSixTime { get; set; }
        public string HealthQuesSixDescription { get; set; }
        public DateTime? HealthQuesSevenTime { get; set; }
        public string HealthQuesSevenDescription { get; set; }
        public DateTime? HealthQuesEightTime { get; set; }
        public string HealthQuesEightDescription { get; set; }
        public DateTime? HealthQuesNineTime { get; set; }
        public string HealthQuesNineDescription { get; set; }
        public int HealthQuesTenDaily { get; set; }
        public int HealthQuesTenMonthly { get; set; }
        public string HealthQuesElevenHeight { get; set; }
        public string HealthQuesElevenWeight { get; set; }
        public string InvestQuesOneAns { get; set; }
        public string InvestQuesTwoAns { get; set; }
        public string InvestQuesThreeAns { get; set; }
        public string InvestQuesSixAns { get; set; }
        public string InvestQuesSevenAns { get; set; }
    }

    public class SnTask : EntityBase
    {
        public string Title { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Priority { get; set; }
        public string Status { get; set; }
        public string Organizer { get; set; }
        public string RelatedToCategory { get; set; }
        public string[] Team { get; set; }
        public string ResponsiblePerson { get; set; }
        public string ResponsiblePersonName { get; set; }
        public string[] TaskTags { get; set; }
    }

    public class SurveyAnswer : EntityBase
    {
        public string PersonId { get; set; }
        public string Type { get; set; }
        public string QuestionKey { get; set; }
        public string[] Answer { get; set; }
        public string AnswerType { get; set; }
        public string Weight { get; set; }
        public string GroupKey { get; set; }
    }

    public class Tag : EntityBase
    {
        public string Name { get; set; }
    }

    public class Audit : EntityBase
    {
    }

    public class SnProductWorkflowPath : EntityBase
    {
    }

    public class WorkflowPathDefined : EntityBase
    {
    }
}
