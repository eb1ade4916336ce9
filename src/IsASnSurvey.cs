/*
 * Defines the FluentValidation rule set for an SnSurvey entity and runs it through IsSatisfiedby,
 * which calls Validate and returns the collected failures. Every rule is registered once, in the
 * constructor, inside a condition that the instance's runtime type is exactly SnSurvey. PersonId
 * and SurveyType are checked on every such instance. Every other field is checked only when it
 * carries a value. Absence is detected per field type: NaN for doubles, null or empty for strings,
 * HasValue or a null test for dates, and null for arrays. Each property's chain uses
 * CascadeMode.Stop, so it reports at most one message key, but properties are judged independently
 * of one another.
 */
using FluentValidation;
using FluentValidation.Results;
using FluentValidation.Validators;
using Newtonsoft.Json;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    /// <summary>
    /// Validator for SnSurvey entities. Its rules are fixed once the constructor returns. Each
    /// IsSatisfiedby call only re-evaluates the conditions and checks against the entity it is
    /// given, so one instance can validate many entities in turn.
    /// </summary>
    public class IsASnSurvey : ITagSpecificValidator<SnSurvey>
    {
        /// <summary>
        /// Stored from the constructor argument as-is, with no null check.
        /// </summary>
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Source of the current security context. IsLoginUser asks it for a new context on each
        /// call rather than keeping one from construction.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;
        /// <summary>
        /// Takes both dependencies without null checks, then registers every rule. A field check is
        /// added by placing another RuleFor inside the outer When below. A rule registered after
        /// that block would run for any runtime type, not only SnSurvey.
        /// </summary>
        public IsASnSurvey(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The outer guard compares the exact runtime type, so an instance whose runtime type
            // derives from SnSurvey skips every rule below, and Validate then returns a result
            // with no errors. FluentValidation evaluates this condition on each Validate call, and
            // the nested When conditions below are only reached when it holds.
            this.When(model => model.GetType() == typeof(SnSurvey),
                () =>
                {
                    // PersonId is checked whenever the outer guard passes. With CascadeMode.Stop
                    // the three checks run in order and stop at the first failure. A PersonId that
                    // fails IsValid yields only ERR_MSG_REQUIRED, and IsString and IsValidGuid are
                    // not evaluated for it.
                    RuleFor(p => p.PersonId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING");
                    // SurveyType is also checked on every guarded call. It passes through IsValid
                    // and IsString, then the min-two and max-twenty length checks, and only the
                    // first key that fails is reported. A failure here does not stop the PersonId
                    // rule or any optional-field rule, because the cascade mode applies within one
                    // property's chain only.
                    RuleFor(p => p.SurveyType).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO").Must(ValidatorHelpers.IsLengthMaxTwenty).WithMessage("ERR_MSG_MAX_LENGTH_TWENTY");
                    // From here on every field is optional. Doubles use NaN as the not-supplied
                    // marker: a NaN value skips the whole chain and raises no error. Zero is a
                    // supplied value and goes through IsPositiveValue. The When applies to every
                    // validator in its RuleFor, so the condition is checked once per field per
                    // call.
                    When(p => !double.IsNaN(p.PenSecRetireIncomeAmount), () =>
                    {
                        // Runs IsPositiveValue (reported as ERR_MSG_MINIMUM_VALUE_ZERO) first,
                        // then IsValueMaxEightDigit. The same pair, in the same order, is applied
                        // to many double fields below, so changing either helper changes all of
                        // them at once.
                        RuleFor(p => p.PenSecRetireIncomeAmount).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !double.IsNaN(p.PenSecRetireAge), () =>
                    {
                        // The age is a double, so IsValidInt runs first. Because Stop halts at the
                        // first failure, a value that IsValidInt rejects never reaches the
                        // positive or max-150 checks and produces only ERR_MSG_INT.
                        RuleFor(p => p.PenSecRetireAge).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueIntMaxOneFifty).WithMessage("ERR_MSG_MAX_ONE_FIFTY");
                    });
                    When(p => !double.IsNaN(p.PenSecRetireDuration), () =>
                    {
                        // Duration uses IsValueIntMinTwenty where age uses IsPositiveIntValue. Its
                        // lower bound is whatever that helper enforces, and its upper bound comes
                        // from the shared max-150 check.
                        RuleFor(p => p.PenSecRetireDuration).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsValueIntMinTwenty).WithMessage("ERR_MSG_MIN_TWENTY").Must(ValidatorHelpers.IsValueIntMaxOneFifty).WithMessage("ERR_MSG_MAX_ONE_FIFTY");
                    });
                    When(p => !double.IsNaN(p.PenSecMonthlyIncome), () =>
                    {
                        // Monthly income is gated and bounded exactly like the retirement income
                        // amount above. NaN skips it, and a supplied value goes through the
                        // positive and eight-digit checks.
                        RuleFor(p => p.PenSecMonthlyIncome).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !double.IsNaN(p.PenSecMonthlyPension), () =>
                    {
                        RuleFor(p => p.PenSecMonthlyPension).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    // String fields are skipped when null or empty, so an empty string counts as
                    // not answered. Such a value never produces ERR_MSG_STRING or a length error.
                    // Only non-empty text is checked, here against the min-four and max-fifty
                    // helpers.
                    When(p => !string.IsNullOrEmpty(p.FinSecChildStudyName), () =>
                    {
                        RuleFor(p => p.FinSecChildStudyName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                    });
                    When(p => !string.IsNullOrEmpty(p.FinSecChildStudyImplementationDate), () =>
                    {
                        // This date is a string, checked only for type and by IsLengthEquelFour,
                        // reported as ERR_MSG_LENGTH_EQUAL_FOUR. The code here does not parse it
                        // as a date.
                        RuleFor(p => p.FinSecChildStudyImplementationDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthEquelFour).WithMessage("ERR_MSG_LENGTH_EQUAL_FOUR");
                    });
                    When(p => !double.IsNaN(p.FinSecChildStudyAmountRequired), () =>
                    {
                        // The required-amount double follows the shared NaN gate and the positive
                        // then eight-digit chain.
                        RuleFor(p => p.FinSecChildStudyAmountRequired).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !string.IsNullOrEmpty(p.FinSecChildStudyCurrentFinMethod), () =>
                    {
                        RuleFor(p => p.FinSecChildStudyCurrentFinMethod).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                    });
                    When(p => !string.IsNullOrEmpty(p.FinSecChildInitailLifeName), () =>
                    {
                        RuleFor(p => p.FinSecChildInitailLifeName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                    });
                    When(p => !string.IsNullOrEmpty(p.FinSecChildInitailLifeSupportForm), () =>
                    {
                        RuleFor(p => p.FinSecChildInitailLifeSupportForm).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                    });
                    When(p => !string.IsNullOrEmpty(p.FinSecChildInitailLifeImplementationDate), () =>
                    {
                        RuleFor(p => p.FinSecChildInitailLifeImplementationDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthEquelFour).WithMessage("ERR_MSG_LENGTH_EQUAL_FOUR");
                    });
                    When(p => !double.IsNaN(p.FinSecChildInitailLifeAmountRequired), () =>
                    {
                        RuleFor(p => p.FinSecChildInitailLifeAmountRequired).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !string.IsNullOrEmpty(p.FinSecChildInitailLifeCurrentFinMethod), () =>
                    {
                        RuleFor(p => p.FinSecChildInitailLifeCurrentFinMethod).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                    });
                    When(p => !string.IsNullOrEmpty(p.FinSecVehicleType), () =>
                   {
                       // Vehicle type uses the min-length-one helper, looser than the min-four
                       // used for the child-study and initial-life text fields.
                       RuleFor(p => p.FinSecVehicleType).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                   });
                    // A value whose HasValue is false skips the chain. A set value goes only
                    // through IsValidDateTime, reported as ERR_MSG_VALID_DATE.
                    When(p => p.FinSecVehicleRealizationDate.HasValue, () =>
                    {
                        RuleFor(p => p.FinSecVehicleRealizationDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE");
                    });
                    When(p => !double.IsNaN(p.FinSecVehiclePrice), () =>
                    {
                        RuleFor(p => p.FinSecVehiclePrice).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !string.IsNullOrEmpty(p.FinSecVehicleOwnership), () =>
                    {
                        RuleFor(p => p.FinSecVehicleOwnership).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                    });
                    // Own and foreign sources are validated separately, each against its own
                    // bounds. No rule here compares them with each other or with
                    // FinSecVehiclePrice.
                    When(p => !double.IsNaN(p.FinSecVehicleOwnResources), () =>
                    {
                        RuleFor(p => p.FinSecVehicleOwnResources).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !double.IsNaN(p.FinSecVehicleForeignSources), () =>
                    {
                        RuleFor(p => p.FinSecVehicleForeignSources).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !double.IsNaN(p.FinSecVehicleMaturityLen), () =>
                    {
                        // Maturity length is an integer-valued double capped by
                        // IsValueIntMaxOneThousand rather than by the eight-digit cap used for
                        // amounts.
                        RuleFor(p => p.FinSecVehicleMaturityLen).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueIntMaxOneThousand).WithMessage("ERR_MSG_MAX_ONE_THOUSAND");
                    });
                    When(p => !double.IsNaN(p.FinSecVehicleEMI), () =>
                    {
                        RuleFor(p => p.FinSecVehicleEMI).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    // Array fields are skipped only when null. An empty array still enters the
                    // chain and meets IsValidArray first, and with Stop that result decides
                    // whether the element checks run at all.
                    When(p => p.FinSecDreamIntention != null, () =>
                    {
                        // Each array helper returns one verdict for the whole property. One
                        // offending element therefore yields a single error for
                        // FinSecDreamIntention, not one error per element.
                        RuleFor(p => p.FinSecDreamIntention).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY").Must(ValidatorHelpers.IsValidStringArray_MinLenFour).WithMessage("ERR_MSG_STRING_ARRAY_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsValidStringArray_MaxLenFifty).WithMessage("ERR_MSG_STRING_ARRAY_MAX_LENGTH_FIFTY");
                    });
                    When(p => p.FinSecDreamImplementationDate != null, () =>
                    {
                        // Dream dates follow the scalar date strings above but apply per element,
                        // through IsValidStringArray_LenFour.
                        RuleFor(p => p.FinSecDreamImplementationDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY").Must(ValidatorHelpers.IsValidStringArray_LenFour).WithMessage("ERR_MSG_STRING_ARRAY_LENGTH_FOUR");
                    });
                    When(p => p.FinSecDreamAmountRequired != null, () =>
                    {
                        // The amounts array reuses the positive and eight-digit bounds of the
                        // scalar amount checks, applied through the double-array helpers and
                        // reported under their own DOUBLE_ARRAY message keys.
                        RuleFor(p => p.FinSecDreamAmountRequired).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY").Must(ValidatorHelpers.IsValidDoubleArray_IsPositive).WithMessage("ERR_MSG_DOUBLE_ARRAY_MIN_POSITIVE").Must(ValidatorHelpers.IsValidDoubleArray_MaxValEightDigit).WithMessage("ERR_MSG_DOUBLE_ARRAY_MAX_VALUE_EIGHT_DIGIT");
                    });
                    When(p => p.FinSecDreamCurrentFinMethod != null, () =>
                    {
                        // Unlike FinSecDreamIntention's max-fifty element check, this array's
                        // elements are checked by the max-250 string-array helper.
                        RuleFor(p => p.FinSecDreamCurrentFinMethod).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY").Must(ValidatorHelpers.IsValidStringArray_MinLenFour).WithMessage("ERR_MSG_STRING_ARRAY_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsValidStringArray_MaxLenTwoFifty).WithMessage("ERR_MSG_STRING_ARRAY_MAX_LENGTH_TWO_FIFTY");
                    });
                    // HouseFinRentalHomeRent is a string, not a double like the other housing
                    // amounts. It is therefore gated by IsNullOrEmpty and checked for length (one
                    // to fifty) rather than by value.
                    When(p => !string.IsNullOrEmpty(p.HouseFinRentalHomeRent), () =>
                    {
                        RuleFor(p => p.HouseFinRentalHomeRent).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                    });
                    When(p => !double.IsNaN(p.HouseFinRentalHomeMarketValue), () =>
                    {
                        RuleFor(p => p.HouseFinRentalHomeMarketValue).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !string.IsNullOrEmpty(p.HouseFinBuyHomeDate), () =>
                    {
                        // These house date strings get only the exact-length-four check, with no
                        // IsString step before it, unlike the child-study and initial-life date
                        // strings.
                        RuleFor(p => p.HouseFinBuyHomeDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthEquelFour).WithMessage("ERR_MSG_LENGTH_EQUAL_FOUR");
                    });
                    When(p => !double.IsNaN(p.HouseFinBuyHomeCost), () =>
                    {
                        RuleFor(p => p.HouseFinBuyHomeCost).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    // Own funds are bounded on their own. No rule compares them with
                    // HouseFinBuyHomeCost.
                    When(p => !double.IsNaN(p.HouseFinBuyHomeOwnFund), () =>
                    {
                        RuleFor(p => p.HouseFinBuyHomeOwnFund).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !double.IsNaN(p.HouseFinHomeLoanDuration), () =>
                    {
                        // Loan duration must pass the integer and positive checks, but its upper
                        // bound reuses IsValueMaxEightDigit and the
                        // ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT key instead of one of the integer
                        // caps.
                        RuleFor(p => p.HouseFinHomeLoanDuration).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !double.IsNaN(p.HouseFinHomeLoanTotalEMI), () =>
                    {
                        RuleFor(p => p.HouseFinHomeLoanTotalEMI).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !string.IsNullOrEmpty(p.HouseFinRenovateHomeDate), () =>
                    {
                        RuleFor(p => p.HouseFinRenovateHomeDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthEquelFour).WithMessage("ERR_MSG_LENGTH_EQUAL_FOUR");
                    });
                    When(p => !double.IsNaN(p.HouseFinRenovateHomeCost), () =>
                    {
                        RuleFor(p => p.HouseFinRenovateHomeCost).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !double.IsNaN(p.HouseFinRenovateHomeOwnFund), () =>
                    {
                        RuleFor(p => p.HouseFinRenovateHomeOwnFund).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !string.IsNullOrEmpty(p.HouseFinBuyNewPropertyDate), () =>
                    {
                        RuleFor(p => p.HouseFinBuyNewPropertyDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthEquelFour).WithMessage("ERR_MSG_LENGTH_EQUAL_FOUR");
                    });
                    When(p => !double.IsNaN(p.HouseFinBuyNewPropertyCost), () =>
                    {
                        RuleFor(p => p.HouseFinBuyNewPropertyCost).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    When(p => !double.IsNaN(p.HouseFinBuyNewPropertyOwnFund), () =>
                    {
                        RuleFor(p => p.HouseFinBuyNewPropertyOwnFund).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                    });
                    // Health question times are gated by a null test rather than HasValue. The
                    // chain runs only for a present value and checks it with IsValidDateTime
                    // alone.
                    When(p => p.HealthQuesOneTime != null, () =>
                    {
                        RuleFor(p => p.HealthQuesOneTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE");
                    });
                    When(p => !string.IsNullOrEmpty(p.HealthQuesOneDescription), () =>
                    {
                        RuleFor(p => p.HealthQuesOneDescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    When(p => p.HealthQuesTwoTime != null, () =>
                    {
                        RuleFor(p => p.HealthQuesTwoTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE");
                    });
                    When(p => !string.IsNullOrEmpty(p.HealthQuesTwoDescription), () =>
                    {
                        RuleFor(p => p.HealthQuesTwoDescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    When(p => p.HealthQuesThreeTime != null, () =>
                    {
                        RuleFor(p => p.HealthQuesThreeTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE");
                    });
                    When(p => !string.IsNullOrEmpty(p.HealthQuesThreeDescription), () =>
                    {
                        RuleFor(p => p.HealthQuesThreeDescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    // Question four's rules cover a description and a duration string, with no
                    // date-time check.
                    When(p => !string.IsNullOrEmpty(p.HealthQuesFourDescription), () =>
                    {
                        RuleFor(p => p.HealthQuesFourDescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    When(p => !string.IsNullOrEmpty(p.HealthQuesFourDuration), () =>
                    {
                        // The duration is free text of one to twenty characters, not a number, so
                        // values such as unit-bearing text pass as long as the length helpers
                        // accept them.
                        RuleFor(p => p.HealthQuesFourDuration).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxTwenty).WithMessage("ERR_MSG_MAX_LENGTH_TWENTY");
                    });
                    When(p => p.HealthQuesFiveTime != null, () =>
                    {
                        RuleFor(p => p.HealthQuesFiveTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE");
                    });
                    When(p => !string.IsNullOrEmpty(p.HealthQuesFiveDescription), () =>
                    {
                        RuleFor(p => p.HealthQuesFiveDescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    When(p => p.HealthQuesSixTime != null, () =>
                    {
                        RuleFor(p => p.HealthQuesSixTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE");
                    });
                    When(p => !string.IsNullOrEmpty(p.HealthQuesSixDescription), () =>
                    {
                        RuleFor(p => p.HealthQuesSixDescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    When(p => p.HealthQuesSevenTime != null, () =>
                    {
                        RuleFor(p => p.HealthQuesSevenTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE");
                    });
                    When(p => !string.IsNullOrEmpty(p.HealthQuesSevenDescription), () =>
                    {
                        RuleFor(p => p.HealthQuesSevenDescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    When(p => p.HealthQuesEightTime != null, () =>
                    {
                        RuleFor(p => p.HealthQuesEightTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE");
                    });
                    When(p => !string.IsNullOrEmpty(p.HealthQuesEightDescription), () =>
                    {
                        RuleFor(p => p.HealthQuesEightDescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    When(p => p.HealthQuesNineTime != null, () =>
                    {
                        RuleFor(p => p.HealthQuesNineTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE");
                    });
                    When(p => !string.IsNullOrEmpty(p.HealthQuesNineDescription), () =>
                    {
                        RuleFor(p => p.HealthQuesNineDescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    // Daily and monthly counts are integer-valued doubles. Daily is capped by
                    // IsValueMaxOneHundred, the helper without Int in its name, and monthly by
                    // IsValueIntMaxOneThousand.
                    When(p => !double.IsNaN(p.HealthQuesTenDaily), () =>
                    {
                        RuleFor(p => p.HealthQuesTenDaily).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxOneHundred).WithMessage("ERR_MSG_MAXIMUM_VALUE_ONE_HUNDRED");
                    });
                    When(p => !double.IsNaN(p.HealthQuesTenMonthly), () =>
                    {
                        RuleFor(p => p.HealthQuesTenMonthly).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueIntMaxOneThousand).WithMessage("ERR_MSG_MAX_ONE_THOUSAND");
                    });
                    // Height and weight are kept as strings, so only their length (one to fifteen
                    // characters) is validated, not a numeric range.
                    When(p => !string.IsNullOrEmpty(p.HealthQuesElevenHeight), () =>
                    {
                        RuleFor(p => p.HealthQuesElevenHeight).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifteen).WithMessage("ERR_MSG_MAX_LENGTH_FIFTEEN");
                    });
                    When(p => !string.IsNullOrEmpty(p.HealthQuesElevenWeight), () =>
                    {
                        RuleFor(p => p.HealthQuesElevenWeight).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifteen).WithMessage("ERR_MSG_MAX_LENGTH_FIFTEEN");
                    });
                    // Each investment answer shares the same chain: a string of four to 250
                    // characters, checked only when non-empty.
                    When(p => !string.IsNullOrEmpty(p.InvestQuesOneAns), () =>
                    {
                        RuleFor(p => p.InvestQuesOneAns).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    When(p => !string.IsNullOrEmpty(p.InvestQuesTwoAns), () =>
                    {
                        RuleFor(p => p.InvestQuesTwoAns).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    When(p => !string.IsNullOrEmpty(p.InvestQuesThreeAns), () =>
                    {
                        RuleFor(p => p.InvestQuesThreeAns).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    When(p => !string.IsNullOrEmpty(p.InvestQuesSixAns), () =>
                    {
                        RuleFor(p => p.InvestQuesSixAns).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                    When(p => !string.IsNullOrEmpty(p.InvestQuesSevenAns), () =>
                    {
                        // This is the last rule inside the outer guard. New optional fields belong
                        // above the closing of the outer When so that the exact-type check still
                        // applies to them.
                        RuleFor(p => p.InvestQuesSevenAns).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                    });
                });
        }

        /// <summary>
        /// Returns true when the current security context has a non-null UserId. Both parameters
        /// are ignored, and the context is fetched from siteToken on every call. A null context
        /// would raise a NullReferenceException at the UserId read.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var security = siteToken.GetSecurityContext();
            return security.UserId != null;
        }

        /// <summary>
        /// Runs every rule registered in the constructor against entity and returns the
        /// FluentValidation result. Its IsValid is true only when no rule failed. Each failure
        /// carries the key given in WithMessage. For example, a PersonId that passes IsValid and
        /// IsString but fails IsValidGuid yields ERR_MSG_GUID_STRING.
        /// </summary>
        public override ValidationResult IsSatisfiedby(SnSurvey entity)
        {
            return Validate(entity);
        }
    }
}
