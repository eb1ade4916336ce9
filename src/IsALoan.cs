/*
 * Validates a Loan with FluentValidation rules that the IsALoan constructor declares and
 * IsSatisfiedby runs through the inherited Validate. All field rules sit inside one When block, so
 * they fire only when the object's runtime type is exactly Loan. Each rule chain stops at its
 * first failing check. Most chains are also skipped when the value is null, empty or NaN. Failures
 * carry ERR_MSG_* codes as their messages rather than readable text.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
  /// <summary>
  /// Keeps no per-call state: the rules are fixed once the constructor finishes, and each
  /// IsSatisfiedby call only reads the entity it is given.
  /// </summary>
  public class IsALoan : ITagSpecificValidator<Loan>
  {
    private readonly IValidationRepository validationRepository;
    /// <summary>
    /// Supplies the security context whose UserId IsLoginUser tests.
    /// </summary>
    private readonly ISecurityContextProvider siteToken;

    /// <summary>
    /// The injected services are stored before any rule is registered. FluentValidation runs rules
    /// in the order they are declared, so errors in the result follow the order of the RuleFor
    /// lines below.
    /// </summary>
    public IsALoan(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
    {
      this.validationRepository = validationRepository;
      this.siteToken = siteToken;

      // The test is exact type equality, not assignability. An instance of a class derived from
      // Loan matches none of these rules, so it comes back valid with zero errors.
      When(model => model.GetType() == typeof(Loan),  () =>
      {
        // The trailing When covers both Must checks, which makes Title optional: null or ""
        // reports nothing. Because of CascadeMode.Stop, a non-empty value reports at most one
        // code, either the minimum-length or the maximum-length message.
        RuleFor(p => p.Title).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.Title));
        // This chain has no When, so Type is checked on every call, including when unset, and a
        // failure reports ERR_MSG_REQUIRED.
        RuleFor(p => p.Type).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
        RuleFor(p => p.ContractNumber).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY").When(p => !string.IsNullOrEmpty(p.ContractNumber));
        // HasValue is tested before .Value, so a null Amount skips the rule instead of throwing. A
        // NaN Amount is skipped too, so it passes silently. Any other value goes to
        // IsPositiveValue first and reaches the ten-digit check only if that passes.
        RuleFor(p => p.Amount).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT").When(p => p.Amount.HasValue && !double.IsNaN(p.Amount.Value));
        // Unlike Amount, the lower bound here is the ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT check
        // rather than the zero-minimum check.
        RuleFor(p => p.PayableAmount).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMinMinusEightDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT")  .Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT").When(p => p.PayableAmount.HasValue && !double.IsNaN(p.PayableAmount.Value));
        RuleFor(p => p.InterestRate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxTwentyFive).WithMessage("ERR_MSG_MAXIMUM_VALUE_TWENTY_FIVE").When(p => p.InterestRate.HasValue && !double.IsNaN(p.InterestRate.Value));
        // The condition tests only for NaN, with no HasValue, so both checks run for every Term
        // that is not NaN.
        RuleFor(p => p.Term).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.Term));
        // Each date is validated only when present, and on its own; StartDate and EndDate are not
        // compared with each other anywhere here.
        RuleFor(p => p.StartDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE").When(p => p.StartDate.HasValue);
        RuleFor(p => p.EndDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE").When(p => p.EndDate.HasValue);
        RuleFor(p => p.Source).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY").When(p => !string.IsNullOrEmpty(p.Source));
        RuleFor(p => p.Provider).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY").When(p => !string.IsNullOrEmpty(p.Provider));
        // PersonId is held as a string and checked with IsValidGuid. A null or empty id skips the
        // check.
        RuleFor(p => p.PersonId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID").When(p => !string.IsNullOrEmpty(p.PersonId));
        RuleFor(p => p.InterestAmount).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMinMinusEightDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT").Must(ValidatorHelpers.IsValueMaxEighteenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHTEEN_DIGIT").When(p => p.InterestAmount.HasValue && !double.IsNaN(p.InterestAmount.Value));
        // Like Type, this rule has no condition, so PaymentFrequency is evaluated on every call.
        RuleFor(p => p.PaymentFrequency).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
        RuleFor(p => p.InstallmentAmount).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMinMinusEightDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT").Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT").When(p => p.InstallmentAmount.HasValue && !double.IsNaN(p.InstallmentAmount.Value));
        RuleFor(p => p.Description).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxTwentyFiveHundred).WithMessage("ERR_MSG_MAX_LENGTH_TWENTY_FIVE_HUNDRED").When(p => !string.IsNullOrEmpty(p.Description));
        // Notes uses a ten-length minimum where the other strings use one. An empty Notes value
        // skips both checks, while a non-empty one must pass ERR_MSG_MIN_LENGTH_TEN first.
        RuleFor(p => p.Notes).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinTen).WithMessage("ERR_MSG_MIN_LENGTH_TEN").Must(ValidatorHelpers.IsLengthMaxOneThousand).WithMessage("ERR_MSG_MAX_LENGTH_ONE_THOUSAND").When(p => !string.IsNullOrEmpty(p.Notes));
        RuleFor(p => p.ConnectedAsset).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID").When(p => !string.IsNullOrEmpty(p.ConnectedAsset));
        RuleFor(p => p.PaidTillNow).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMinMinusEightDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT").Must(ValidatorHelpers.IsValueMaxEighteenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHTEEN_DIGIT").When(p => p.PaidTillNow.HasValue && !double.IsNaN(p.PaidTillNow.Value));
        RuleFor(p => p.AmountLeft).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMinMinusEightDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT").Must(ValidatorHelpers.IsValueMaxEighteenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHTEEN_DIGIT").When(p => p.AmountLeft.HasValue && !double.IsNaN(p.AmountLeft.Value));
        RuleFor(p => p.DownPayment).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => p.DownPayment.HasValue && !double.IsNaN(p.DownPayment.Value));
        RuleFor(p => p.ValueOfTradeIn).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => p.ValueOfTradeIn.HasValue && !double.IsNaN(p.ValueOfTradeIn.Value));
        RuleFor(p => p.Collateral).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY").When(p => !string.IsNullOrEmpty(p.Collateral));
        RuleFor(p => p.ResidualValue).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => p.ResidualValue.HasValue && !double.IsNaN(p.ResidualValue.Value));
        RuleFor(p => p.MoneyFactor).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMinMinusEightDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT").Must(ValidatorHelpers.IsValueMaxEighteenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHTEEN_DIGIT").When(p => p.MoneyFactor.HasValue && !double.IsNaN(p.MoneyFactor.Value));
        // Same shape as Term: only NaN is excluded, and the upper bound is the
        // ERR_MSG_MAXIMUM_VALUE_ONE_HUNDRED check.
        RuleFor(p => p.InterestOnlyPeriod).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxOneHundred).WithMessage("ERR_MSG_MAXIMUM_VALUE_ONE_HUNDRED").When(p => !double.IsNaN(p.InterestOnlyPeriod));
        RuleFor(p => p.AmountPayableAfterIOPeriod).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMinMinusEightDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT").Must(ValidatorHelpers.IsValueMaxEighteenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHTEEN_DIGIT").When(p => p.AmountPayableAfterIOPeriod.HasValue && !double.IsNaN(p.AmountPayableAfterIOPeriod.Value));
        RuleFor(p => p.ProductPartnerDescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.ProductPartnerDescription));
        RuleFor(p => p.RemainingAmount).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT").When(p => p.RemainingAmount.HasValue && !double.IsNaN(p.RemainingAmount.Value));
        // ExtraPayment has a single check, an upper bound only, so CascadeMode.Stop changes
        // nothing here and no lower limit is applied.
        RuleFor(p => p.ExtraPayment).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT").When(p => p.ExtraPayment.HasValue && !double.IsNaN(p.ExtraPayment.Value));
      });
    }

    private bool IsLoginUser(EntityBase arg1, string arg2)
    {
      return siteToken.GetSecurityContext().UserId != null;
    }

    /// <summary>
    /// This is the entry point callers use. The returned ValidationResult is valid when no rule
    /// failed. Otherwise it lists each failure's property name and ERR_MSG_* code, with at most one
    /// failure per property because every chain uses CascadeMode.Stop.
    /// </summary>
    public override ValidationResult IsSatisfiedby(Loan entity)
    {
      return Validate(entity);
    }
  }
}
