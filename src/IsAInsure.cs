/*
 * Validates an Insure record field by field with FluentValidation rules that are all registered
 * once, in the constructor, and runs them through IsSatisfiedby, which returns the collected
 * result. Every rule sits inside one exact-type guard, and every rule is optional: strings are
 * checked only when non-empty, dates only when set, and numbers only when set and not NaN. Each
 * property has a single rule chain with cascade stop, so its checks run in a fixed order and a
 * property yields at most one error per run.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;

namespace TagValidators
{
    /// <summary>
    /// Derives from the tag-specific base type, which supplies RuleFor, When and Validate and
    /// declares the IsSatisfiedby hook overridden at the end; every rule here targets Insure.
    /// </summary>
    public class IsAInsure : ITagSpecificValidator<Insure>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        /// <summary>
        /// Stores both injected services, then registers the whole rule set. The registration
        /// happens once per instance, so one instance can validate many entities without rebuilding
        /// its rules.
        /// </summary>
        public IsAInsure(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            #region Validation

            // The comparison is on the exact runtime type, so an object of a class derived from
            // Insure skips every rule below, and Validate returns a result with no errors for it.
            When(model => model.GetType() == typeof(Insure), () =>
            {
                // Title runs three checks in order: IsValid, then the minimum of one, then the
                // maximum of fifty. The trailing When applies to the whole chain, so a null or
                // empty title gets no error at all. With cascade stop, a title that IsValid
                // rejects reports only ERR_MSG_REQUIRED, and the length checks are not run. A
                // title that passes the first two checks but is rejected by IsLengthMaxFifty, such
                // as one of 60 characters, reports ERR_MSG_MAX_LENGTH_FIFTY.
                RuleFor(p => p.Title)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !string.IsNullOrEmpty(p.Title));
                        // Same length pattern as Title without the IsValid step, bounded at thirty
                        // and skipped when null or empty.
                        RuleFor(p => p.ContractNumber)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY")
                    .When(p => !string.IsNullOrEmpty(p.ContractNumber));
                        // Dates are nullable and checked only when set, with IsValidDateTime as
                        // the single check and ERR_MSG_INVALID_DATE as the only possible message.
                        // No rule compares StartDate with EndDate, so an end before the start is
                        // not reported here.
                        RuleFor(p => p.StartDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.StartDate.HasValue);
                        RuleFor(p => p.EndDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.EndDate.HasValue);
                        // Numeric pattern used by every amount below: the value must be set and
                        // not NaN, then IsPositiveValue runs before the digit-count cap. A NaN
                        // amount is skipped entirely and yields no error, while positive or
                        // negative infinity is not excluded by this guard and goes on to the
                        // helpers. For example, a value of -3 that IsPositiveValue rejects reports
                        // ERR_MSG_MINIMUM_VALUE_ZERO, and the six-digit check never runs.
                        RuleFor(p => p.MaturityBenefits)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxSixDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.MaturityBenefits.HasValue && !double.IsNaN(p.MaturityBenefits.Value));
                        // The frequency is free text bounded at fifty characters, not a numeric or
                        // enumerated value, so any non-empty string within the helper limits
                        // passes.
                        RuleFor(p => p.PremiumFrequency)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !string.IsNullOrEmpty(p.PremiumFrequency));
                        // PremiumAmount uses the ten-digit helper and its matching message instead
                        // of the six-digit one, so it allows larger values than MaturityBenefits.
                        RuleFor(p => p.PremiumAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT")
                    .When(p => p.PremiumAmount.HasValue && !double.IsNaN(p.PremiumAmount.Value));
                        // PaymentSum has exactly the same bounds and messages as PremiumAmount.
                        // The two values are not compared with each other.
                        RuleFor(p => p.PaymentSum)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT")
                    .When(p => p.PaymentSum.HasValue && !double.IsNaN(p.PaymentSum.Value));
                        // Provider, Source and Term share the same bounds of one to thirty
                        // characters.
                        RuleFor(p => p.Provider)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY")
                    .When(p => !string.IsNullOrEmpty(p.Provider));
                        // Source is checked only for length; no list of allowed sources is
                        // consulted.
                        RuleFor(p => p.Source)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY")
                    .When(p => !string.IsNullOrEmpty(p.Source));
                        // Links to other records are held as strings, and IsValidGuid checks only
                        // their format. No lookup confirms that the referenced asset exists. An
                        // empty string counts as no link and passes.
                        RuleFor(p => p.ConnectedAsset)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID")
                    .When(p => !string.IsNullOrEmpty(p.ConnectedAsset));
                        // PersonId gets the same format-only identifier check as ConnectedAsset,
                        // with the same ERR_MSG_INVALID_ID message.
                        RuleFor(p => p.PersonId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID")
                    .When(p => !string.IsNullOrEmpty(p.PersonId));
                        // Term is text rather than a number, so a value such as "10 years" is
                        // accepted as long as its length fits the bounds.
                        RuleFor(p => p.Term)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY")
                    .When(p => !string.IsNullOrEmpty(p.Term));
                        // Notes has the only ten-character minimum in this validator. A non-empty
                        // note that IsLengthMinTen rejects, such as "ok", fails with
                        // ERR_MSG_MIN_LENGTH_TEN, while an empty note passes. The upper bound is
                        // one thousand.
                        RuleFor(p => p.Notes)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinTen).WithMessage("ERR_MSG_MIN_LENGTH_TEN")
                    .Must(ValidatorHelpers.IsLengthMaxOneThousand).WithMessage("ERR_MSG_MAX_LENGTH_ONE_THOUSAND")
                    .When(p => !string.IsNullOrEmpty(p.Notes));
                        // Despite the date-like name, this property is a nullable double, as the
                        // NaN test shows. It therefore gets the numeric checks, with an
                        // eighteen-digit cap, instead of IsValidDateTime.
                        RuleFor(p => p.PaidTillDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEighteenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHTEEN_DIGIT")
                    .When(p => p.PaidTillDate.HasValue && !double.IsNaN(p.PaidTillDate.Value));
                        // PaymentDate is a real date, unlike PaidTillDate, and gets only the date
                        // check.
                        RuleFor(p => p.PaymentDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.PaymentDate.HasValue);
                        // ProductPartnerDescription, Vunr and Status use Title's fifty-character
                        // bound but skip its IsValid step.
                        RuleFor(p => p.ProductPartnerDescription)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !string.IsNullOrEmpty(p.ProductPartnerDescription));
                        // Vunr is treated as text; nothing beyond its length is checked.
                        RuleFor(p => p.Vunr)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !string.IsNullOrEmpty(p.Vunr));
                        // Status is free text, so any non-empty value within the length bounds
                        // passes; no set of allowed states is enforced here.
                        RuleFor(p => p.Status)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !string.IsNullOrEmpty(p.Status));
                        // From GrossPremium onward, most amounts use IsValueMaxEightDigit as their
                        // upper bound, after the same IsPositiveValue check.
                        RuleFor(p => p.GrossPremium)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.GrossPremium.HasValue && !double.IsNaN(p.GrossPremium.Value));
                        RuleFor(p => p.NetPremium)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.NetPremium.HasValue && !double.IsNaN(p.NetPremium.Value));
                        RuleFor(p => p.EmployerContributionAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.EmployerContributionAmount.HasValue && !double.IsNaN(p.EmployerContributionAmount.Value));
                        RuleFor(p => p.TaxDiscountAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.TaxDiscountAmount.HasValue && !double.IsNaN(p.TaxDiscountAmount.Value));
                        // Each cover below comes as a pair: an amount checked with the numeric
                        // pattern and an end-of-insurance date checked with IsValidDateTime. The
                        // two halves are independent rules, so a date may be set without its
                        // amount and the reverse. Both can fail in the same run, giving two
                        // errors.
                        RuleFor(p => p.DeathSumInsured)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.DeathSumInsured.HasValue && !double.IsNaN(p.DeathSumInsured.Value));
                        RuleFor(p => p.DeathSumInsuredEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.DeathSumInsuredEndOfInsurance.HasValue);
                        // Accidental death cover repeats the pair with the same bounds as
                        // DeathSumInsured.
                        RuleFor(p => p.AccidentalDeathSumInsured)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.AccidentalDeathSumInsured.HasValue && !double.IsNaN(p.AccidentalDeathSumInsured.Value));
                        RuleFor(p => p.AccidentalDeathSumInsuredEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.AccidentalDeathSumInsuredEndOfInsurance.HasValue);
                        // The declining death cover is validated the same way; no rule relates its
                        // amount to its end date or to the other death covers.
                        RuleFor(p => p.DeathDecliningSumInsured)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.DeathDecliningSumInsured.HasValue && !double.IsNaN(p.DeathDecliningSumInsured.Value));
                        RuleFor(p => p.DeathDecliningSumInsuredEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.DeathDecliningSumInsuredEndOfInsurance.HasValue);
                        // The three degrees of disability repeat the amount-and-date pair with
                        // identical bounds, and no rule depends on another degree's value.
                        RuleFor(p => p.FirstDegreeOfDisabilitySumInsured)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.FirstDegreeOfDisabilitySumInsured.HasValue && !double.IsNaN(p.FirstDegreeOfDisabilitySumInsured.Value));
                        RuleFor(p => p.FirstDegreeOfDisabilitySumInsuredEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.FirstDegreeOfDisabilitySumInsuredEndOfInsurance.HasValue);
                        RuleFor(p => p.SecondDegreeOfDisabilitySumInsured)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.SecondDegreeOfDisabilitySumInsured.HasValue && !double.IsNaN(p.SecondDegreeOfDisabilitySumInsured.Value));
                        RuleFor(p => p.SecondDegreeOfDisabilitySumInsuredEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.SecondDegreeOfDisabilitySumInsuredEndOfInsurance.HasValue);
                        RuleFor(p => p.ThirdDegreeOfDisabilitySumInsured)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.ThirdDegreeOfDisabilitySumInsured.HasValue && !double.IsNaN(p.ThirdDegreeOfDisabilitySumInsured.Value));
                        RuleFor(p => p.ThirdDegreeOfDisabilitySumInsuredEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.ThirdDegreeOfDisabilitySumInsuredEndOfInsurance.HasValue);
                        // The daily compensation covers for injury, employment incapacity and
                        // hospitalization follow the same pair pattern, and only their amounts are
                        // range-checked.
                        RuleFor(p => p.InjuryDailyCompensationAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.InjuryDailyCompensationAmount.HasValue && !double.IsNaN(p.InjuryDailyCompensationAmount.Value));
                        RuleFor(p => p.InjuryDailyCompensationEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.InjuryDailyCompensationEndOfInsurance.HasValue);
                        RuleFor(p => p.EmploymentIncapacityDailyCompensationAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.EmploymentIncapacityDailyCompensationAmount.HasValue && !double.IsNaN(p.EmploymentIncapacityDailyCompensationAmount.Value));
                        RuleFor(p => p.EmploymentIncapacityDailyCompensationEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.EmploymentIncapacityDailyCompensationEndOfInsurance.HasValue);
                        RuleFor(p => p.HospitalizationDailyCompensationAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.HospitalizationDailyCompensationAmount.HasValue && !double.IsNaN(p.HospitalizationDailyCompensationAmount.Value));
                        RuleFor(p => p.HospitalizationDailyCompensationEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.HospitalizationDailyCompensationEndOfInsurance.HasValue);
                        // The with-progression and without-progression variants are separate
                        // properties validated identically.
                        RuleFor(p => p.InjuryPermanentConsequencesWithProgressionSumInsured)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.InjuryPermanentConsequencesWithProgressionSumInsured.HasValue && !double.IsNaN(p.InjuryPermanentConsequencesWithProgressionSumInsured.Value));
                        RuleFor(p => p.InjuryPermanentConsequencesWithProgressionSumInsuredEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.InjuryPermanentConsequencesWithProgressionSumInsuredEndOfInsurance.HasValue);
                        RuleFor(p => p.InjuryPermanentConsequencesWithoutProgressionSumInsured)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.InjuryPermanentConsequencesWithoutProgressionSumInsured.HasValue && !double.IsNaN(p.InjuryPermanentConsequencesWithoutProgressionSumInsured.Value));
                        RuleFor(p => p.InjuryPermanentConsequencesWithoutProgressionSumInsuredEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.InjuryPermanentConsequencesWithoutProgressionSumInsuredEndOfInsurance.HasValue);
                        RuleFor(p => p.CriticalIllnessSumInsured)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.CriticalIllnessSumInsured.HasValue && !double.IsNaN(p.CriticalIllnessSumInsured.Value));
                        RuleFor(p => p.CriticalIllnessSumInsuredEndOfInsurance)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.CriticalIllnessSumInsuredEndOfInsurance.HasValue);
                        // InvestmentHorizon is a double checked with the same positive and
                        // eight-digit helpers as the money amounts; no whole-number rule is
                        // applied to it here.
                        RuleFor(p => p.InvestmentHorizon)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.InvestmentHorizon.HasValue && !double.IsNaN(p.InvestmentHorizon.Value));
                        RuleFor(p => p.CurrentValue)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.CurrentValue.HasValue && !double.IsNaN(p.CurrentValue.Value));
                        // CurrentValueDate is validated on its own, and nothing requires
                        // CurrentValue to be set alongside it.
                        RuleFor(p => p.CurrentValueDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.CurrentValueDate.HasValue);
                        RuleFor(p => p.ExpectedRevenue)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.ExpectedRevenue.HasValue && !double.IsNaN(p.ExpectedRevenue.Value));
                        // The liability limits, hull sum, participation amount and insurance
                        // amounts continue the numeric pattern. Each rule looks only at its own
                        // property, so leaving all of them unset produces no errors.
                        RuleFor(p => p.ResponsibilityLimitForPropetyDamage)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.ResponsibilityLimitForPropetyDamage.HasValue && !double.IsNaN(p.ResponsibilityLimitForPropetyDamage.Value));
                        RuleFor(p => p.ResponsibilityLimitForBodilyInjury)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.ResponsibilityLimitForBodilyInjury.HasValue && !double.IsNaN(p.ResponsibilityLimitForBodilyInjury.Value));
                        RuleFor(p => p.HullPolicyInsuranceSum)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.HullPolicyInsuranceSum.HasValue && !double.IsNaN(p.HullPolicyInsuranceSum.Value));
                        RuleFor(p => p.ParticipationAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.ParticipationAmount.HasValue && !double.IsNaN(p.ParticipationAmount.Value));
                        RuleFor(p => p.PropertyInsuranceAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.PropertyInsuranceAmount.HasValue && !double.IsNaN(p.PropertyInsuranceAmount.Value));
                        RuleFor(p => p.HouseholdInsuranceAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.HouseholdInsuranceAmount.HasValue && !double.IsNaN(p.HouseholdInsuranceAmount.Value));
                        RuleFor(p => p.PrivateLiabilityLimitAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.PrivateLiabilityLimitAmount.HasValue && !double.IsNaN(p.PrivateLiabilityLimitAmount.Value));
                        // New rules belong inside this lambda. A rule placed after it would also
                        // run for objects whose type is derived from Insure, which the exact-type
                        // guard otherwise excludes.
                        RuleFor(p => p.RealPropertyHoldingLiabilityLimitAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")
                    .When(p => p.RealPropertyHoldingLiabilityLimitAmount.HasValue && !double.IsNaN(p.RealPropertyHoldingLiabilityLimitAmount.Value));
            });

            #endregion
        }

        private bool IsLoginUser(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs every rule registered in the constructor against the entity through the base
        /// Validate and returns that result unchanged. IsValid is true only when no rule failed,
        /// and Errors holds at most one entry per property because of the cascade stop on each
        /// chain.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Dalsalix.Ecap.Entities.PrimaryEntities.SLSN.Insure entity)
        {
            return Validate(entity);
        }
    }
}
