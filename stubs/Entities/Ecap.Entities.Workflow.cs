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

    public class AdditionalContribution : EntityBase
    {
        public string AccountAccoumtHolderBank { get; set; }
        public string AccountAccoumtHolderName { get; set; }
        public string AccountAccoumtHolderNumber { get; set; }
        public string AccountSgPolicyHolderConfirms { get; set; }
        public string ContributiionAmount { get; set; }
        public string ContributiionGetCurrency { get; set; }
        public string ContributiionTransferOfCash { get; set; }
        public string ContributiionTransferOfAsset { get; set; }
        public string ContributiionPolicyHolderConfirms { get; set; }
        public string ContributiionPolicyHolderConfirms2 { get; set; }
        public string ContributiionTextareaAdditionalContribution { get; set; }
        public string DeclarationPolicyHolderDeclarationSignatureConfirms { get; set; }
        public string DeclarationAccoumtHolderBank { get; set; }
        public string DeclarationAccoumtHolderName { get; set; }
        public string DeclarationAccoumtHolderNumber { get; set; }
        public string DeclarationSgPolicyHolderConfirms { get; set; }
        public string DeclarationAccoumtHolderBankTwo { get; set; }
        public string DeclarationAccoumtHolderNameTwo { get; set; }
        public string DeclarationAccoumtHolderNumberTwo { get; set; }
        public string DeclarationSgPolicyHolderConfirmsTwo { get; set; }
        public string DuePolicyHolderDueDiligencePoliticallyExposed { get; set; }
        public string DueTextareaDueDiligenceComments { get; set; }
        public string DuePolicyHolderDueDiligencePoliticallyExposed2 { get; set; }
        public string DueTextareaDueDiligenceCommentsIfAny { get; set; }
        public string IdentificationPolicyNumber { get; set; }
        public string IdentificationFirstInsuredPersonGender { get; set; }
        public string IdentificationFirstPolicyHolderFullName { get; set; }
        public string IdentificationFirstPolicyHolderFirstName { get; set; }
        public string IdentificationFirstPolicyHolderUniqueIdentityNumber { get; set; }
        public string IdentificationFirstGetCountry { get; set; }
        public string IdentificationFirstPolicyHolderPostcodeTown { get; set; }
        public string IdentificationSecondInsuredPersonGender { get; set; }
        public string IdentificationSecondPolicyHolderFullName { get; set; }
        public string IdentificationSecondPolicyHolderFirstName { get; set; }
        public string IdentificationSecondPolicyHolderUniqueIdentityNumber { get; set; }
        public string IdentificationSecondGetCountry { get; set; }
        public string IdentificationSecondPolicyHolderPostcodeTown { get; set; }
        public string ReportFirstIntermediaryEntity { get; set; }
        public string ReportFirstIntermediaryRegisterNumber { get; set; }
        public string ReportFirstIntermediaryNumber { get; set; }
        public string ReportFirstIntermediaryAgentName { get; set; }
        public string ReportFirstIntermediaryAgentCode { get; set; }
        public string ReportSecondIntermediaryEntity { get; set; }
        public string ReportSecondIntermediaryRegisterNumber { get; set; }
        public string ReportSecondIntermediaryNumber { get; set; }
        public string ReportSecondIntermediaryAgentName { get; set; }
        public string ReportSecondIntermediaryAgentCode { get; set; }
        public string ReportbasedOnYourKnowledge { get; set; }
        public string ReportDidOptain { get; set; }
        public string ReportprovideDetails { get; set; }
        public string ReportadditionalInformation { get; set; }
    }

    public class IntermediaryDeclaration : EntityBase
    {
        public string IntermediaryCorporateName { get; set; }
        public string IntermediarySurName { get; set; }
        public string IntermediaryFirstName { get; set; }
        public string IntermediaryStreetNameAndNumber { get; set; }
        public string IntermediaryPostCode { get; set; }
        public string IntermediaryOriginOfAcquaintance { get; set; }
        public string IntermediaryFollowingInfo { get; set; }
        public string FirstIntermediaryCustodianBankCorporateName { get; set; }
        public string FirstIntermediaryCustodianBankSurName { get; set; }
        public string FirstIntermediaryCustodianBankFirstName { get; set; }
        public string FirstIntermediaryCustodianBankStreetNameAndNumber { get; set; }
        public string FirstIntermediaryCustodianBankPostCode { get; set; }
        public string FirstIntermediaryCustodianBankOriginOfAcquaintance { get; set; }
        public string FirstIntermediaryCustodianBankFollowingInfo { get; set; }
        public string SecondIntermediaryCustodianBankCorporateName { get; set; }
        public string SecondIntermediaryCustodianBankSurName { get; set; }
        public string SecondIntermediaryCustodianBankFirstName { get; set; }
        public string SecondIntermediaryCustodianBankStreetNameAndNumber { get; set; }
        public string SecondIntermediaryCustodianBankPostCode { get; set; }
        public string SecondIntermediaryCustodianBankOriginOfAcquaintance { get; set; }
        public string SecondIntermediaryCustodianBankFollowingInfo { get; set; }
        public string IntermediaryNumber { get; set; }
        public string FirstIntermediaryCustodianBankManagerNumber { get; set; }
        public string SecondIntermediaryCustodianBankManagerNumber { get; set; }
        public string IntermediaryEmail { get; set; }
        public string FirstIntermediaryCustodianBankEmail { get; set; }
        public string SecondIntermediaryCustodianBankEmail { get; set; }
        public string IntermediaryTelephone { get; set; }
        public string FirstIntermediaryCustodianBankTelephone { get; set; }
        public string SecondIntermediaryCustodianBankTelephone { get; set; }
    }

    public class ProductOfNLIVehicle : EntityBase
    {
        public string PolicyNumber { get; set; }
        public string Insurance { get; set; }
        public string PaymentFrequency { get; set; }
        public string PolicyType { get; set; }
        public double? Premium { get; set; }
        public DateTime? ContractStartDate { get; set; }
        public DateTime? ContractEndDate { get; set; }
        public DateTime? NewContractStartDate { get; set; }
        public DateTime? OriginalContractEndDate { get; set; }
        public DateTime? NewContractEndDate { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string Citizenship { get; set; }
        public string RepresentativeFirstName { get; set; }
        public string RepresentativeLastName { get; set; }
        public DateTime? RepresentativeDateOfBirth { get; set; }
        public string RepresentativeStreet { get; set; }
        public string RepresentativePostalCode { get; set; }
        public string RepresentativePlace { get; set; }
        public string RepresentativeEmail { get; set; }
        public string RepresentativePhoneNumber { get; set; }
        public string PersonalEmail { get; set; }
        public string FirstTimePassword { get; set; }
    }

    public class SgChangeOfInvestmentStrategy : EntityBase
    {
        public string ContractNumber { get; set; }
        public string FirstPolicyholderSalutation { get; set; }
        public string FirstPolicyholderNameOrCorporateName { get; set; }
        public string FirstPolicyholderFirstName { get; set; }
        public string FirstPolicyholderUniqueIdentityNumber { get; set; }
        public string SecondPolicyholderSalutation { get; set; }
        public string SecondPolicyholderNameOrCorporateName { get; set; }
        public string SecondPolicyholderFirstName { get; set; }
        public string SecondPolicyholderUniqueIdentityNumber { get; set; }
        public string ProposedInvestmentStrategyOption { get; set; }
        public string ProposedInvestmentStrategyOptionDetails { get; set; }
    }

    public class SgSurrender : EntityBase
    {
        public string IdentifyContactNumber { get; set; }
        public string IdentifyFirstPolicyHolderTitle { get; set; }
        public string IdentifyfirstPolicyHolderCorporateName { get; set; }
        public string IdentifyfirstPolicyHolderFirstName { get; set; }
        public string IdentifyfirstPolicyHolderTaxIdentification { get; set; }
        public string IdentifyfirstPolicyHolderUniqueNo { get; set; }
        public string IdentifysecondPolicyHolderTitle { get; set; }
        public string IdentifysecondPolicyHolderCorporateName { get; set; }
        public string IdentifysecondPolicyHolderFirstName { get; set; }
        public string IdentifysecondPolicyHolderTaxIdentification { get; set; }
        public string IdentifysecondPolicyHolderUniqueNo { get; set; }
        public string SurrSurrenderType { get; set; }
        public string SurrPartialSurrenderAmount { get; set; }
        public string SurrPartialSurrenderCurrency { get; set; }
        public string SurrBankAccountHolders { get; set; }
        public string SurrIBANAccountNumber { get; set; }
        public string SurrSurrenderCurrency { get; set; }
        public string SurrFinancialInstitutionName { get; set; }
        public string SurrFinancialInstitutionBICCode { get; set; }
        public string SurrFinancialInstitutionStreetNameAndNumber { get; set; }
        public string SurrPostcodeAndTownOrCity { get; set; }
        public string SurrCountry { get; set; }
        public string SurrRelation { get; set; }
        public string SurrReasonForSurrender { get; set; }
        public string SurrStreet { get; set; }
        public string SurrProof { get; set; }
    }

    public class SupplementaryFormH : EntityBase
    {
        public string FirstNomineeName { get; set; }
        public string FirstNomineeNRIC { get; set; }
        public string FirstNomineeAddress { get; set; }
        public string FirstNomineeRelation { get; set; }
        public string FirstNomineeShare { get; set; }
        public string SecondNomineeName { get; set; }
        public string SecondNomineeNRIC { get; set; }
        public string SecondNomineeAddress { get; set; }
        public string SecondNomineeRelation { get; set; }
        public string SecondNomineeShare { get; set; }
        public string ThirdNomineeName { get; set; }
        public string ThirdNomineeNRIC { get; set; }
        public string ThirdNomineeAddress { get; set; }
        public string ThirdNomineeRelation { get; set; }
        public string ThirdNomineeShare { get; set; }
        public string FourthNomineeName { get; set; }
        public string FourthNomineeNRIC { get; set; }
        public string FourthNomineeAddress { get; set; }
        public string FourthNomineeRelation { get; set; }
        public string FourthNomineeShare { get; set; }
        public string TotalShare { get; set; }
        public string AdditionalCopyValue { get; set; }
        public string FirstTrusteeName { get; set; }
        public string FirstTrusteeNRIC { get; set; }
        public DateTime? FirstTrusteeDOB { get; set; }
        public string FirstTrusteeUniqueEntity { get; set; }
        public string FirstTrusteeDateOfIncorporation { get; set; }
        public string FirstTrusteeAddress { get; set; }
        public string FirstTrusteeTelephone { get; set; }
        public string FirstTrusteeCompanyName { get; set; }
        public string FirstTrusteeCompanyDesignation { get; set; }
        public string SecondTrusteeName { get; set; }
        public string SecondTrusteeNRIC { get; set; }
        public DateTime? SecondTrusteeDOB { get; set; }
        public string SecondTrusteeUniqueEntity { get; set; }
        public string SecondTrusteeDateOfIncorporation { get; set; }
        public string SecondTrusteeAddress { get; set; }
        public string SecondTrusteeTelephone { get; set; }
        public string SecondTrusteeCompanyName { get; set; }
        public string SecondTrusteeCompanyDesignation { get; set; }
    }

    public class SupplementaryFormI : EntityBase
    {
        public string NomineeFirstNomineeIs { get; set; }
        public string NomineeFirstNomineeIndividualName { get; set; }
        public string NomineeFirstNomineeIndividualNRIC { get; set; }
        public string NomineeFirstNomineeIndividualAddress { get; set; }
        public string NomineeFirstNomineeIndividualShare { get; set; }
        public string NomineeFirstNomineeNotIndividualName { get; set; }
        public string NomineeFirstNomineeNotIndividualUniqueEntity { get; set; }
        public string NomineeFirstNomineeNotIndividualAddress { get; set; }
        public string NomineeFirstNomineeNotIndividualShare { get; set; }
        public string NomineeSecondNomineeIs { get; set; }
        public string NomineeSecondNomineeIndividualName { get; set; }
        public string NomineeSecondNomineeIndividualNRIC { get; set; }
        public string NomineeSecondNomineeIndividualAddress { get; set; }
        public string NomineeSecondNomineeIndividualShare { get; set; }
        public string NomineeSecondNomineeNotIndividualName { get; set; }
        public string NomineeSecondNomineeNotIndividualUniqueEntity { get; set; }
        public string NomineeSecondNomineeNotIndividualAddress { get; set; }
        public string NomineeSecondNomineeNotIndividualShare { get; set; }
        public string NomineeThirdNomineeIs { get; set; }
        public string NomineeThirdNomineeIndividualName { get; set; }
        public string NomineeThirdNomineeIndividualNRIC { get; set; }
        public string NomineeThirdNomineeIndividualAddress { get; set; }
        public string NomineeThirdNomineeIndividualShare { get; set; }
        public string NomineeThirdNomineeNotIndividualName { get; set; }
        public string NomineeThirdNomineeNotIndividualUniqueEntity { get; set; }
        public string NomineeThirdNomineeNotIndividualAddress { get; set; }
        public string NomineeThirdNomineeNotIndividualShare { get; set; }
        public string NomineeFourthNomineeIs { get; set; }
        public string NomineeFourthNomineeIndividualName { get; set; }
        public string NomineeFourthNomineeIndividualNRIC { get; set; }
        public string NomineeFourthNomineeIndividualAddress { get; set; }
        public string NomineeFourthNomineeIndividualShare { get; set; }
        public string NomineeFourthNomineeNotIndividualName { get; set; }
        public string NomineeFourthNomineeNotIndividualUniqueEntity { get; set; }
        public string NomineeFourthNomineeNotIndividualAddress { get; set; }
        public string NomineeFourthNomineeNotIndividualShare { get; set; }
        public string NomineeTotalShare { get; set; }
        public string NomineeAdditionalCopy { get; set; }
        public string NomineeFirstWitnessName { get; set; }
    }
}
