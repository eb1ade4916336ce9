// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.Rentador: construction guarantee applications, companies and guarantee options, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.Rentador
{
    public class ConstructionApplication : EntityBase
    {
        public string CompanyId { get; set; }
        public string ApplicationId { get; set; }
        public string ApplicationName { get; set; }
        public string CompanyCountry { get; set; }
        public string CompanyStreet { get; set; }
        public string CompanyLocation { get; set; }
        public string BeneficiaryName { get; set; }
        public double GuaranteeAmount { get; set; }
        public string GuaranteeType { get; set; }
        public string SubGuaranteeType { get; set; }
        public string GuaranteeTypeDe { get; set; }
        public string GuaranteeTypeEn { get; set; }
        public string GuaranteeTypeFr { get; set; }
        public string GuaranteeTypeIt { get; set; }
        public string SubGuaranteeTypeEn { get; set; }
        public string SubGuaranteeTypeDe { get; set; }
        public string SubGuaranteeTypeFr { get; set; }
        public string SubGuaranteeTypeIt { get; set; }
        public string CertificateLanguage { get; set; }
        public DateTime BeginningOfTheGuarantee { get; set; }
        public DateTime ExpirationOfTheGuarantee { get; set; }
        public double ApplicationDepositAmount { get; set; }
        public string ConstructionObject { get; set; }
        public string ProjectStreet { get; set; }
        public string ProjectPostalCode { get; set; }
        public string ProjectLocation { get; set; }
        public string ProjectCountry { get; set; }
    }

    public class ConstructionCompany : EntityBase
    {
        public bool IsTemporaryBlocked { get; set; }
    }

    public class GuranteeOption : EntityBase
    {
        public double AdvanceGuranteeTax { get; set; }
        public double AdvanceSurCharge { get; set; }
        public double PerformanceTax { get; set; }
        public double PerformanceSurCharge { get; set; }
        public double MaintenanceTax { get; set; }
        public double MaintenanceSurCharge { get; set; }
        public double SpecialRequestTax { get; set; }
        public double SpecialRequestSurCharge { get; set; }
    }
}
