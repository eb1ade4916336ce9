/*
 * Validates an Investment entity with FluentValidation rules that the constructor registers once
 * and that IsSatisfiedby runs through the inherited Validate call. Every rule sits inside one When
 * block keyed on the exact runtime type, so the rules run only for objects whose type is exactly
 * Investment. Each property rule uses CascadeMode.Stop, so a property reports at most its first
 * failing check. Most rules are guarded so that null, NaN, empty or absent values are skipped
 * rather than rejected. Failures carry message keys such as ERR_MSG_REQUIRED instead of display
 * text.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;
using Dalsalix.Ecap.Entities.PrimaryEntities.CreditWorld;



namespace TagValidators
{
    /// <summary>
    /// Tag-specific validator for Investment; its whole rule set is fixed during construction, and
    /// each call to IsSatisfiedby evaluates that same set against a new entity.
    /// </summary>
    public class IsAInvestment : ITagSpecificValidator<Investment>
    {
        /// <summary>
        /// Stored from the constructor.
        /// </summary>
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Source of the current security context; IsLoginUser reads it on each call instead of
        /// caching the user.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;
        /// <summary>
        /// Both dependencies are assigned before any rule is declared.
        /// </summary>
        public IsAInvestment(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The condition compares GetType() with typeof(Investment) exactly, so an object of a
            // derived type fails it, none of the rules below run for that object, and its result
            // carries no errors.
            When(model => model.GetType() == typeof(Investment), () =>
            {
                // Nullable amount: ApplyConditionTo.AllValidators makes the HasValue and not-NaN
                // guard cover both Must checks, so null or NaN passes silently; otherwise the
                // lower-bound check runs first and, because of Stop, a failure there suppresses
                // the ten-digit check.
                RuleFor(p => p.InvestmentAmount).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMinMinusEightDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT").Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT").When(p => p.InvestmentAmount.HasValue && !double.IsNaN(p.InvestmentAmount.Value), ApplyConditionTo.AllValidators);
                RuleFor(p => p.InvestmentPaymentSum).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMinMinusEightDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT").Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT").When(p => p.InvestmentPaymentSum.HasValue && !double.IsNaN(p.InvestmentPaymentSum.Value), ApplyConditionTo.AllValidators);
                // Unlike the two rules above, the lower bound here is IsPositiveValue with the
                // zero-minimum key rather than the minus-eight-digit bound.
                RuleFor(p => p.InvestmentPayment).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT").When(p => p.InvestmentPayment.HasValue && !double.IsNaN(p.InvestmentPayment.Value), ApplyConditionTo.AllValidators);
                // Same guard and positivity check as the payment rule, but the upper bound is the
                // eight-digit check, not ten.
                RuleFor(p => p.InvestmentBookValue).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => p.InvestmentBookValue.HasValue && !double.IsNaN(p.InvestmentBookValue.Value), ApplyConditionTo.AllValidators);
                RuleFor(p => p.InvestmentCurrentValue).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT").When(p => p.InvestmentCurrentValue.HasValue && !double.IsNaN(p.InvestmentCurrentValue.Value), ApplyConditionTo.AllValidators);
                // Amount is tested only with double.IsNaN, not HasValue, so any non-NaN value,
                // including 0, goes through both bound checks.
                RuleFor(p => p.Amount).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMinMinusEightDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT").Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT").When(p => !double.IsNaN(p.Amount), ApplyConditionTo.AllValidators);
                RuleFor(p => p.PaymentSum).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMinMinusEightDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT").Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT").When(p => !double.IsNaN(p.PaymentSum), ApplyConditionTo.AllValidators);
                // Payment has no When guard, so all three checks can run on every Investment, NaN
                // included; IsValid comes first with the required key, and under Stop a value it
                // rejects yields only ERR_MSG_REQUIRED.
                RuleFor(p => p.Payment).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT");
                // Book value must pass the positivity check and then the eight-digit upper bound;
                // only NaN skips both.
                RuleFor(p => p.BookValue).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.BookValue), ApplyConditionTo.AllValidators);
                // Same unguarded three-step pattern as Payment: required, then positive, then at
                // most ten digits.
                RuleFor(p => p.CurrentValue).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT");
                // This rule and those through NetEarning share one pattern: skipped for NaN,
                // otherwise the zero-minimum check and then the eight-digit maximum, with the
                // maximum check reached only if the minimum passes.
                RuleFor(p => p.EstimatedAnnualDividend).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.EstimatedAnnualDividend), ApplyConditionTo.AllValidators);
                RuleFor(p => p.DividendEarnedTillNow).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.DividendEarnedTillNow), ApplyConditionTo.AllValidators);
                RuleFor(p => p.PerformanceFiveYear).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.PerformanceFiveYear), ApplyConditionTo.AllValidators);
                RuleFor(p => p.PerformanceThreeYear).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.PerformanceThreeYear), ApplyConditionTo.AllValidators);
                RuleFor(p => p.PerformanceOneYear).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.PerformanceOneYear), ApplyConditionTo.AllValidators);
                RuleFor(p => p.PerformanceSixMonth).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.PerformanceSixMonth), ApplyConditionTo.AllValidators);
                RuleFor(p => p.PerformanceThreeMonth).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.PerformanceThreeMonth), ApplyConditionTo.AllValidators);
                RuleFor(p => p.PerformanceOneMonth).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.PerformanceOneMonth), ApplyConditionTo.AllValidators);
                RuleFor(p => p.EntryCharge).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.EntryCharge), ApplyConditionTo.AllValidators);
                RuleFor(p => p.ExitCharge).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.ExitCharge), ApplyConditionTo.AllValidators);
                RuleFor(p => p.OngoingCharge).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.OngoingCharge), ApplyConditionTo.AllValidators);
                RuleFor(p => p.AnnualCharge).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.AnnualCharge), ApplyConditionTo.AllValidators);
                RuleFor(p => p.NetExpenseRatio).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.NetExpenseRatio), ApplyConditionTo.AllValidators);
                // Aga keeps the same positive and eight-digit pattern as its neighbours.
                RuleFor(p => p.Aga).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.Aga), ApplyConditionTo.AllValidators);
                RuleFor(p => p.AverageYield).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.AverageYield), ApplyConditionTo.AllValidators);
                RuleFor(p => p.NetEarning).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.NetEarning), ApplyConditionTo.AllValidators);
                // Status uses IsPositiveIntValue and the minimum-one key, unlike the zero-minimum
                // keys used for the amounts above.
                RuleFor(p => p.Status).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ONE").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.Status), ApplyConditionTo.AllValidators);
                // The guard skips null and empty titles for all three validators, so the required
                // check and the minimum-length check only ever see a non-empty Title.
                RuleFor(p => p.Title).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.Title), ApplyConditionTo.AllValidators);
                // PersonId is optional: null or empty passes, and any other string must satisfy
                // IsValidGuid or yield ERR_MSG_INVALID_ID.
                RuleFor(p => p.PersonId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID").When(p => !string.IsNullOrEmpty(p.PersonId), ApplyConditionTo.AllValidators);
                // Uses IsValidDateTime with the key ERR_MSG_VALID_DATE; MarketValueUpdatedDate
                // below uses IsValidDate with the same key, and InvestmentStartDate uses
                // ERR_MSG_INVALID_DATE, so client code matching on keys sees different keys for
                // date failures.
                RuleFor(p => p.DividendAddedDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE").When(p => p.DividendAddedDate.HasValue, ApplyConditionTo.AllValidators);
                // Checked only when a value is present; a null date passes.
                RuleFor(p => p.MarketValueUpdatedDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDate).WithMessage("ERR_MSG_VALID_DATE").When(p => p.MarketValueUpdatedDate.HasValue, ApplyConditionTo.AllValidators);
                // Non-empty notes must satisfy the ten-minimum and thousand-maximum length checks
                // in that order; for example, a five-character note yields only
                // ERR_MSG_MIN_LENGTH_TEN, because Stop halts the chain before the maximum check.
                RuleFor(p => p.Notes).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinTen).WithMessage("ERR_MSG_MIN_LENGTH_TEN").Must(ValidatorHelpers.IsLengthMaxOneThousand).WithMessage("ERR_MSG_MAX_LENGTH_ONE_THOUSAND").When(p => !string.IsNullOrEmpty(p.Notes), ApplyConditionTo.AllValidators);
                // Start date is validated with the date-time check only when it has a value.
                RuleFor(p => p.InvestmentStartDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE").When(p => p.InvestmentStartDate.HasValue, ApplyConditionTo.AllValidators);
                // Arrays are checked only when not null: first IsValidArray, and only if that
                // passes, IsValidStringArray, so at most one of ERR_MSG_ARRAY or
                // ERR_MSG_STRING_ARRAY is produced.
                RuleFor(p => p.ParticipatingFund).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY").Must(ValidatorHelpers.IsValidStringArray).WithMessage("ERR_MSG_STRING_ARRAY").When(p => (p.ParticipatingFund != null), ApplyConditionTo.AllValidators);
                // Same two-step array check as ParticipatingFund, applied to the industry list.
                RuleFor(p => p.InvestmentIndustry).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY").Must(ValidatorHelpers.IsValidStringArray).WithMessage("ERR_MSG_STRING_ARRAY").When(p => (p.InvestmentIndustry != null), ApplyConditionTo.AllValidators);
                // This and the following string rules up to ProductPartnerDescription are
                // optional: null or empty skips them, and otherwise the text must pass the
                // one-character minimum and then the fifty-character maximum.
                RuleFor(p => p.PortfolioType).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.PortfolioType), ApplyConditionTo.AllValidators);
                RuleFor(p => p.ProviderName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.ProviderName), ApplyConditionTo.AllValidators);
                RuleFor(p => p.ManagerName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.ManagerName), ApplyConditionTo.AllValidators);
                RuleFor(p => p.ManagerNumber).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.ManagerNumber), ApplyConditionTo.AllValidators);
                RuleFor(p => p.AccountName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.AccountName), ApplyConditionTo.AllValidators);
                RuleFor(p => p.AccountNumber).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.AccountNumber), ApplyConditionTo.AllValidators);
                // Identifier strings such as this one get only the same length limits as the name
                // fields; no format check is applied here.
                RuleFor(p => p.IsinNumber).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.IsinNumber), ApplyConditionTo.AllValidators);
                RuleFor(p => p.WknNumber).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.WknNumber), ApplyConditionTo.AllValidators);
                // Last rule in the block; a new rule added after it must also stay inside the When
                // lambda to keep the exact-type condition.
                RuleFor(p => p.ProductPartnerDescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.ProductPartnerDescription), ApplyConditionTo.AllValidators);
            });
        }

        /// <summary>
        /// Returns true when the current security context carries a non-null UserId; both
        /// parameters are ignored, and the context is fetched from siteToken on every call.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return (siteToken.GetSecurityContext().UserId != null);
        }

        /// <summary>
        /// Entry point for callers holding an Investment: it delegates to the inherited Validate,
        /// so the returned ValidationResult holds one error per property whose first failing check
        /// fired, each with the message key attached to that check.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Investment entity)
        {
            return Validate(entity);
        }
    }
}
