/*
 * Validates ConstructionApplication entities on two points: the mandatory application fields must
 * be present unless the application is tagged "CompanyExcel", and the owning ConstructionCompany
 * must exist and not be temporarily blocked. The constructor registers these two rules under a
 * type guard, and IsSatisfiedby runs them through FluentValidation's Validate. Entities of any
 * other runtime type produce no errors. The class also holds a deposit recalculation, driven by
 * guarantee options loaded per company and a month count from GetDuration, and a project-address
 * presence check; neither is attached to a rule in the constructor.
 */
using FluentValidation;
using Newtonsoft.Json.Linq;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.Rentador;
using System;
using System.Linq;

namespace TagValidators
{
    public class GCApplication : ITagSpecificValidator
    {
        #region Members

        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// These exact strings are compared with GuaranteeType and SubGuaranteeType using
        /// case-sensitive ordinal equality. Any other spelling falls through to the special-request
        /// rates or to a zero surcharge.
        /// </summary>
        private const string ADVANCEPAYMENT = "Advance Payment";
        private const string PERFORMANCE = "Performance";
        private const string MAINTENANCE = "Maintenance";
        private const string FIRSTDEMAND = "First Demand";

        #endregion

        #region Constructors

        public GCApplication(IValidationRepository validationRepository,
            ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;
            // The guard compares exact runtime types, so subclasses of ConstructionApplication
            // skip both rules. This same guard is what makes the casts inside the rule methods
            // succeed.
            When(
                model => model.GetType() == typeof(ConstructionApplication),
                () =>
                {
                    // CascadeMode.Stop applies only within one rule chain. The company-lock rule
                    // below still runs when this one fails, so both messages can appear together.
                    RuleFor(model => (ConstructionApplication)model).Cascade(CascadeMode.Stop)
                        .Must(ApplicationFieldValidation)
                        .WithMessage("Application mandatory field error");

                    RuleFor(model => (ConstructionApplication)model).Cascade(CascadeMode.Stop)
                        .Must(CheckCompanyLocking)
                        .WithMessage("The Company is Locked for creating Application");
                });
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the company by the application's CompanyId through the repository. The rule fails
        /// when no company comes back or when the company's IsTemporaryBlocked flag is set.
        /// </summary>
        private bool CheckCompanyLocking(EntityBase arg)
        {
            var companyId = (arg as ConstructionApplication).CompanyId;
            var constructionCompany = (ConstructionCompany)validationRepository.GetFullItemById(companyId,
                "ConstructionCompany", typeof(ConstructionCompany));

            if (constructionCompany == null || constructionCompany.IsTemporaryBlocked)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Recomputes the expected deposit from the company's GuranteeOption rates and compares it
        /// with the ApplicationDepositAmount the application carries. The option record is looked
        /// up by matching its CompanyId property to the application's company.
        /// </summary>
        private bool DepositCalculationValidation(EntityBase arg)
        {
            var constructionApplication = arg as ConstructionApplication;
            var companyId = constructionApplication.CompanyId;

            var guaranteeOption =
                (GuranteeOption)validationRepository.GetFullItemByPropertyName(companyId, "GuranteeOption",
                    typeof(GuranteeOption),
                    "CompanyId");

            var guaranteeAmount = constructionApplication.GuaranteeAmount;
            var guaranteeType = constructionApplication.GuaranteeType;
            var subGuaranteeType = constructionApplication.SubGuaranteeType;

            double guaranteeTax, surCharge;
            // The guarantee type picks a tax/surcharge pair. Advance Payment, Performance and
            // Maintenance have their own rates, and every other value, null included, uses the
            // special-request rates.
            if (guaranteeType == ADVANCEPAYMENT)
            {
                guaranteeTax = guaranteeOption.AdvanceGuranteeTax;
                surCharge = guaranteeOption.AdvanceSurCharge;
            }
            else if (guaranteeType == PERFORMANCE)
            {
                guaranteeTax = guaranteeOption.PerformanceTax;
                surCharge = guaranteeOption.PerformanceSurCharge;
            }
            else if (guaranteeType == MAINTENANCE)
            {
                guaranteeTax = guaranteeOption.MaintenanceTax;
                surCharge = guaranteeOption.MaintenanceSurCharge;
            }
            else
            {
                guaranteeTax = guaranteeOption.SpecialRequestTax;
                surCharge = guaranteeOption.SpecialRequestSurCharge;
            }
            // The surcharge is kept only for First Demand sub-guarantees; for any other sub-type
            // it is zeroed, so guaranteeSurCharge below becomes 0.
            if (subGuaranteeType != FIRSTDEMAND)
            {
                surCharge = 0;
            }

            var duration = GetDuration(constructionApplication);
            // The tax is treated as an annual percentage spread over months, hence the 12 × 100
            // divisor. For example, amount 100000, tax 1.2 and a 12-month duration give 100000 ×
            // 1.2 × 12 / 1200 = 1200.
            var guaranteeTermFess = (guaranteeAmount * guaranteeTax * duration) / 1200;
            var guaranteeSurCharge = (guaranteeTermFess * surCharge) / 100;

            // This portion is 5 % of fees plus surcharge, with a floor of 2.5. Continuing the
            // example with a 10 % surcharge: the surcharge is 120, the portion is 1320 × 5 / 100 =
            // 66, which exceeds 2.5 and is kept.
            var bodMutationsPortionWithSurCharge = (guaranteeTermFess + guaranteeSurCharge) * 5 / 100;
            double bodMutationsPortion;
            if (bodMutationsPortionWithSurCharge > 2.5)
            {
                bodMutationsPortion = bodMutationsPortionWithSurCharge;
            }
            else
            {
                bodMutationsPortion = 2.5;
            }


            var depositAmountWithSurCharge = guaranteeTermFess + guaranteeSurCharge + bodMutationsPortion;
            double depositAmount;
            // The deposit has a floor of 52.5. In the example, 1200 + 120 + 66 = 1386 exceeds it,
            // so 1386 is used; small guarantees whose sum stays at or below 52.5 are charged 52.5.
            if (depositAmountWithSurCharge > 52.5)
            {
                depositAmount = depositAmountWithSurCharge;
            }
            else
            {
                depositAmount = 52.5;
            }
            // The rounding is to one decimal place, and the rounded value is compared for exact
            // double equality with the stored amount.
            var applicationDepositAmount = Math.Round(depositAmount, 1);

            // A mismatch fails the check only when the application lacks the "CompanyExcel" tag;
            // tagged applications pass whatever amount they carry.
            if (applicationDepositAmount != constructionApplication.ApplicationDepositAmount &&
                (constructionApplication.Tags == null ||
                !constructionApplication.Tags.Contains("CompanyExcel")))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Counts whole calendar months between the start and expiry dates, plus one when the
        /// expiry day of month is not earlier than the start day. Example: start on day 15 of month
        /// 1, expiry on day 20 of month 3 of the next year gives 12 + 2 + 1 = 15. With an expiry
        /// day of 10 the result is 14.
        /// </summary>
        private double GetDuration(ConstructionApplication constructionApplication)
        {
            double duration = 0;
            duration = duration + (((constructionApplication.ExpirationOfTheGuarantee.Date).Year) -
                                   (constructionApplication.BeginningOfTheGuarantee.Date.Year)) * 12;

            duration = duration + (((constructionApplication.ExpirationOfTheGuarantee.Date).Month) -
                                   (constructionApplication.BeginningOfTheGuarantee.Date.Month));

            duration = duration + ((((constructionApplication.ExpirationOfTheGuarantee.Date).Day) -
                                    (constructionApplication.BeginningOfTheGuarantee.Date.Day)) < 0 ? 0 : 1);
            return duration;
        }

        private bool ProjectFieldValidation(EntityBase arg)
        {
            var constructionApplication = arg as ConstructionApplication;

            if (!ProjectMustFieldExist(constructionApplication))
            {
                return false;
            }

            return true;
        }


        private bool ProjectMustFieldExist(ConstructionApplication constructionApplication)
        {
            // Only null counts as missing here. Empty strings pass, unlike in
            // ApplicationMustFieldsExist.
            if (constructionApplication.ConstructionObject == null
                || constructionApplication.ProjectStreet == null
                || constructionApplication.ProjectPostalCode == null
                || constructionApplication.ProjectLocation == null
                || constructionApplication.ProjectCountry == null)
            {
                return false;
            }

            return true;
        }


        private bool ApplicationFieldValidation(EntityBase arg)
        {
            var constructionApplication = arg as ConstructionApplication;

            // Missing fields are tolerated when Tags contains "CompanyExcel". A null Tags is
            // treated as untagged, and checking it first avoids calling Contains on null.
            if (!ApplicationMustFieldsExist(constructionApplication) &&
                (constructionApplication.Tags == null ||
                !constructionApplication.Tags.Contains("CompanyExcel")))
            {
                return false;
            }

            return true;
        }

        private bool ApplicationMustFieldsExist(ConstructionApplication constructionApplication)
        {
            // A zero GuaranteeAmount counts as missing, just like an empty text field. The checks
            // short-circuit at the first gap, but the outcome is the same false either way.
            if (NullOrEmptyCheck(constructionApplication.ApplicationId) ||
                 NullOrEmptyCheck(constructionApplication.ApplicationName) ||
                 NullOrEmptyCheck(constructionApplication.CompanyCountry) ||
                 NullOrEmptyCheck(constructionApplication.BeneficiaryName) ||
                 constructionApplication.GuaranteeAmount == 0 ||
                 NullOrEmptyCheck(constructionApplication.CompanyStreet) ||
                 NullOrEmptyCheck(constructionApplication.CompanyLocation) ||
                 NullOrEmptyCheck(constructionApplication.GuaranteeTypeDe) ||
                 NullOrEmptyCheck(constructionApplication.GuaranteeTypeEn) ||
                 NullOrEmptyCheck(constructionApplication.GuaranteeTypeFr) ||
                 NullOrEmptyCheck(constructionApplication.GuaranteeTypeIt) ||
                 NullOrEmptyCheck(constructionApplication.SubGuaranteeTypeEn) ||
                 NullOrEmptyCheck(constructionApplication.SubGuaranteeTypeDe) ||
                 NullOrEmptyCheck(constructionApplication.SubGuaranteeTypeFr) ||
                 NullOrEmptyCheck(constructionApplication.SubGuaranteeTypeIt) ||
                 NullOrEmptyCheck(constructionApplication.CertificateLanguage))
            {
                return false;
            }

            return true;
        }

        private bool NullOrEmptyCheck(string value)
        {
            // Whitespace-only text is not treated as empty, so "   " satisfies a mandatory field.
            if (value == null || value == "")
            {
                return true;
            }

            return false;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            // Runs both guarded rules. A non-ConstructionApplication entity therefore returns a
            // result with no errors.
            return Validate(entity);
        }

        #endregion
    }
}
