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
}
