// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX: the financial-planning records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX
{
    public class AdvisorDenormalized : EntityBase
    {
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string ProposedUserId { get; set; }
        public string MarketName { get; set; }
        public string PersonId { get; set; }
    }

    public class AdvisorLicense : EntityBase
    {
        public string LicenseId { get; set; }
        public string LicenseName { get; set; }
        public DateTime? IssueDate { get; set; }
    }

    public class SnPlanning : EntityBase
    {
        public string Month { get; set; }
        public string Year { get; set; }
        public string AgreementWith { get; set; }
        public string AdvisorName { get; set; }
        public string AdvisorId { get; set; }
        public string BranchName { get; set; }
        public string BranchId { get; set; }
        public int MeetingNo { get; set; }
        public int PFA { get; set; }
        public int ContractNo { get; set; }
        public int Unit { get; set; }
        public int MeetingNoResult { get; set; }
        public int PFAResult { get; set; }
        public int ContractNoResult { get; set; }
        public int UnitResult { get; set; }
        public int IntroductoryMeetingsResult { get; set; }
        public int FinancialAnalysisResult { get; set; }
        public int PresentationOfSolutionsResult { get; set; }
        public int ContractsSignedResult { get; set; }
        public int RecommendationsResult { get; set; }
        public int? IntroductoryMeetings { get; set; }
        public int? FinancialAnalysis { get; set; }
        public int? PresentationOfSolutions { get; set; }
        public int? ContractsSigned { get; set; }
        public int? Recommendations { get; set; }
        public long? ServiceMeeting { get; set; }
        public long? AccompanyingRecruitment { get; set; }
        public long? CallPartyRecruiting { get; set; }
        public long? Recruitment { get; set; }
        public long? SelectionSession { get; set; }
        public long? SignatureSoS { get; set; }
    }

    public class BankAccount : EntityBase
    {
        public string Title { get; set; }
        public string Name { get; set; }
        public string IBANNo { get; set; }
        public string BankCode { get; set; }
        public string AccountType { get; set; }
        public double? Balance { get; set; }
        public string Currency { get; set; }
        public string PersonId { get; set; }
        public string AccountNo { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public string[] SixMonthNames { get; set; }
        public double[] SixMonthBalances { get; set; }
        public string Status { get; set; }
        public string BIC { get; set; }
    }

    public class CampaignSegmentation : EntityBase
    {
        public string AdvisorPersonId { get; set; }
        public string AdvisorPromotionId { get; set; }
        public string WorkflowInstanceId { get; set; }
        public string CustomerPersonId { get; set; }
        public string AdvisorName { get; set; }
        public string CustomerName { get; set; }
        public string AdvisorEmail { get; set; }
        public string CustomerEmail { get; set; }
        public string CustomerPhoneNumber { get; set; }
    }

    public class CoverageScope : EntityBase
    {
        public string Name { get; set; }
    }

    public class CustomerResource : EntityBase
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string PersonId { get; set; }
        public string Size { get; set; }
        public string Link { get; set; }
        public string FileId { get; set; }
        public string Category { get; set; }
        public string Source { get; set; }
        public string UniqueId { get; set; }
    }

    public class Education : EntityBase
    {
        public string LevelCompleted { get; set; }
        public string Institution { get; set; }
        public string StartYear { get; set; }
        public string EndYear { get; set; }
        public string PersonId { get; set; }
    }

    public class Employment : EntityBase
    {
        public string Designation { get; set; }
        public string Industry { get; set; }
        public string CompanyName { get; set; }
        public string Type { get; set; }
        public DateTime? EmployedSince { get; set; }
        public DateTime? EmployedTill { get; set; }
        public bool IsStillWorking { get; set; }
        public string PersonId { get; set; }
        public string EmployerStreet { get; set; }
        public string EmployerPostcode { get; set; }
        public string EmployerAddress { get; set; }
    }

    public class EntityBasedChat : EntityBase
    {
        public string TopicName { get; set; }
        public string TopicEntityName { get; set; }
        public string TopicId { get; set; }
        public string[] Recipients { get; set; }
    }

    public class FamilyMember : EntityBase
    {
        public string Email { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string Name { get; set; }
        public string Relation { get; set; }
        public string Gender { get; set; }
        public string ImageId { get; set; }
        public string PhoneNumber { get; set; }
        public string Dialcode { get; set; }
        public string[] FileIds { get; set; }
    }

    public class FinancialBudget : EntityBase
    {
        public double? ExpectedIncome { get; set; }
        public double? ExpectedExpense { get; set; }
        public string PersonId { get; set; }
    }

    public class FixedAsset : EntityBase
    {
        public string Name { get; set; }
        public string PersonId { get; set; }
        public string Type { get; set; }
        public string Ownership { get; set; }
        public double AssetValue { get; set; }
        public DateTime? AssetValueDate { get; set; }
        public double CurrentValue { get; set; } = double.NaN;
        public double DueAmount { get; set; } = double.NaN;
        public string Description { get; set; }
        public string Notes { get; set; }
        public string[] FileId { get; set; }
    }
    public class GdprUser : EntityBase
    {
        public string UserId { get; set; }
        public string UserPnr { get; set; }
    }

    public class Goals : EntityBase
    {
        public string Title { get; set; }
        public string PersonId { get; set; }
        public int Age { get; set; }
        public int Year { get; set; }
        public string Description { get; set; }
        public double? GoalValue { get; set; }
        public string GoalsCategory { get; set; }
        public string ModifierName { get; set; }
    }

    public class Loan : EntityBase
    {
        public string Title { get; set; }
        public string Type { get; set; }
        public string ContractNumber { get; set; }
        public double? Amount { get; set; }
        public double? PayableAmount { get; set; }
        public double? InterestRate { get; set; }
        public int Term { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Source { get; set; }
        public string Provider { get; set; }
        public string PersonId { get; set; }
        public double? InterestAmount { get; set; }
        public string PaymentFrequency { get; set; }
        public double? InstallmentAmount { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public string ConnectedAsset { get; set; }
        public double? PaidTillNow { get; set; }
        public double? AmountLeft { get; set; }
        public double? DownPayment { get; set; }
        public double? ValueOfTradeIn { get; set; }
        public string Collateral { get; set; }
        public double? ResidualValue { get; set; }
        public double? MoneyFactor { get; set; }
        public int InterestOnlyPeriod { get; set; }
        public double? AmountPayableAfterIOPeriod { get; set; }
        public string ProductPartnerDescription { get; set; }
        public double? RemainingAmount { get; set; }
        public double? ExtraPayment { get; set; }
    }

    public class OtherContract : EntityBase
    {
        public string Title { get; set; }
        public string ContractNumber { get; set; }
        public string CategoryName { get; set; }
        public double? TotalPayment { get; set; }
        public double? InstallmentAmount { get; set; }
        public string PaymentFrequency { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? SignedDate { get; set; }
        public string PartnerName { get; set; }
        public string PartnerItemId { get; set; }
        public string Source { get; set; }
        public string Note { get; set; }
        public string PersonId { get; set; }
    }

    public class Partner : EntityBase
    {
        public string Name { get; set; }
        public string MarketName { get; set; }
        public string Description { get; set; }
        public string PartnerUrl { get; set; }
        public string Logo { get; set; }
        public string Icon { get; set; }
        public int TotalProducts { get; set; }
        public string HelplineEmail { get; set; }
        public string HelplinePhone { get; set; }
        public string KeyAccountManagerDesignation { get; set; }
        public string KeyAccountManagerEmail { get; set; }
        public string KeyAccountManagerName { get; set; }
        public string KeyAccountManagerNumber { get; set; }
    }

    public class ProductSharedData : EntityBase
    {
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public string PartnerId { get; set; }
        public string PartnerName { get; set; }
        public string MarketName { get; set; }
        public string MarketTag { get; set; }
        public string ProductCategory { get; set; }
        public string ProductSubCategory { get; set; }
    }

    public class Resource : EntityBase
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string ProductId { get; set; }
        public string Link { get; set; }
        public string FileId { get; set; }
        public string Size { get; set; }
        public string Category { get; set; }
    }

    public class Retirement : EntityBase
    {
        public string Title { get; set; }
        public string ContractNumber { get; set; }
        public double? EstimatedAmount { get; set; }
        public double? AnnualPayment { get; set; }
        public double? AnnualPaymentIncrementRate { get; set; }
        public double? MonthlyPension { get; set; }
        public double? PensionAmount { get; set; }
        public double? InterestRate { get; set; }
        public string Type { get; set; }
        public string FundType { get; set; }
        public int Term { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int RetirementAge { get; set; }
        public string Provider { get; set; }
        public string Source { get; set; }
        public string PersonId { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public string ProductPartnerDescription { get; set; }
    }

    public class ServiceCheck : EntityBase
    {
        public string PersonId { get; set; }
        public string QuesOneDescription { get; set; }
        public string QuesTwoDescription { get; set; }
        public string QuesThreeDescription { get; set; }
        public string QuesFourDescription { get; set; }
        public string QuesFiveDescription { get; set; }
        public string QuesSixDescription { get; set; }
    }

    public class SnMeeting : EntityBase
    {
        public string Status { get; set; }
        public string Type { get; set; }
        public string CustomerName { get; set; }
        public string AdvisorId { get; set; }
        public string Email { get; set; }
        public string MeetingHeld { get; set; }
        public string MeetingNote { get; set; }
        public string AdvisorName { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }
        public string[] FileIds { get; set; }
        public string[] Contracts { get; set; }
        public string Time { get; set; }
    }

    public class TradeLicence : EntityBase
    {
        public string CompanyIDNumber { get; set; }
        public string VATIDNumber { get; set; }
        public string CompanyVATIDNumber { get; set; }
        public string ScopeOfBusiness { get; set; }
        public string IssuedBy { get; set; }
        public DateTime? IssuedOn { get; set; }
        public string ReferenceNum { get; set; }
    }

    public class UserPreferenceSetting : EntityBase
    {
        public string UserId { get; set; }
        public string EntityName { get; set; }
        public string FeatureName { get; set; }
        public string[] Order { get; set; }
    }

    public class WorkflowDocument : EntityBase
    {
        public string DocumentName { get; set; }
        public string DocumentSource { get; set; }
        public string DocumentType { get; set; }
        public string MarketName { get; set; }
        public string FormType { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public string DocumentUrl { get; set; }
        public string StorageFileId { get; set; }
        public string DocumentId { get; set; }
        public string ProcessingId { get; set; }
        public string Type { get; set; }
        public bool IsSignatureRequirement { get; set; }
        public bool IsApprovalRequirement { get; set; }
        public bool IsPrimaryPolicyholder { get; set; }
        public bool IsSecondPolicyholder { get; set; }
        public DateTime? DocumentExpirationDateTime { get; set; }
    }

    public class SnProductLicense : EntityBase
    {
        public string LicenseName { get; set; }
        public string LicenseKey { get; set; }
    }

    public class SnProductWorkflowDocument : EntityBase
    {
        public string Title { get; set; }
        public string ProductId { get; set; }
        public string FileId { get; set; }
        public string WorkflowPathId { get; set; }
        public string SnApplicationId { get; set; }
    }

    public class SnProductWorkflowPath : EntityBase
    {
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public string WorkflowId { get; set; }
        public string SnApplicationId { get; set; }
    }

    public class PersonIdentification : EntityBase
    {
        public string Type { get; set; }
        public string PersonId { get; set; }
        public string IdentificationNo { get; set; }
        public DateTime? IssuedDate { get; set; }
        public string IssuedPlace { get; set; }
        public DateTime? ValidityDate { get; set; }
        public string[] FileId { get; set; }
    }

    public class ProductCard : EntityBase
    {
        public string ProductCardId { get; set; }
        public string Name { get; set; }
        public int? ProductCardTypeId { get; set; }
    }
}
