/*
 * Declares the validation rules for a planning record and runs them on demand. The constructor
 * records every rule once, all nested under a single condition that the object's runtime type is
 * exactly SnPlanning. IsSatisfiedby later runs that rule set through Validate and returns the
 * result. Required text and identifier fields are always checked; optional strings are checked
 * only when non-empty, double counters only when not NaN, and nullable counters only when they
 * hold a value. Each property has one rule chain that stops at its first failing check, so a
 * property adds at most one error, identified by a message key such as ERR_MSG_REQUIRED.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.Infrastructure;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    /// <summary>
    /// RuleFor, When and Validate come from the base type, which serves here as the rule builder;
    /// IsSatisfiedby is declared there and overridden below.
    /// </summary>
    public class IsABranchManagerPlanning : ITagSpecificValidator<SnPlanning>
    {
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Source of the current security context, read by IsLoginUser each time that method runs,
        /// so the answer reflects the caller at that moment rather than at construction.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;

        /// <summary>
        /// Both dependencies are stored before any rule is registered. The rules are only recorded
        /// here, and no entity is inspected until Validate runs.
        /// </summary>
        public IsABranchManagerPlanning(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The test uses GetType equality rather than an is-check, so an instance of a class
            // derived from SnPlanning meets none of these rules and validates with no errors.
            When(model => model.GetType() == typeof(SnPlanning), () =>
            {
                // Month is always checked. Because the chain stops on failure, a value failing
                // IsValid yields ERR_MSG_REQUIRED and nothing else for Month.
                RuleFor(p => p.Month).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                // Year is optional: null or empty skips the whole block, so a missing year raises
                // neither a type nor a length error.
                When(p => !string.IsNullOrEmpty(p.Year), () =>
                {
                    // For a non-empty Year, IsString runs first and the length check runs only if
                    // it passes. A value such as "20" that passes IsString reports
                    // ERR_MSG_LENGTH_EQUAL_FOUR, while a value failing IsString reports only
                    // ERR_MSG_STRING.
                    RuleFor(p => p.Year).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthEquelFour).WithMessage("ERR_MSG_LENGTH_EQUAL_FOUR");
                });

                When(p => !string.IsNullOrEmpty(p.AdvisorName), () =>
                {
                    // Minimum length is checked before maximum, and the chain stops at the first
                    // failure, so one value never reports both ERR_MSG_MIN_LENGTH_FOUR and
                    // ERR_MSG_MAX_LENGTH_FIFTY.
                    RuleFor(p => p.AdvisorName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                            .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                });

                When(p => !string.IsNullOrEmpty(p.AdvisorId), () =>
                {
                    // AdvisorId is only format-checked when present; an empty id is accepted
                    // because the surrounding condition skips it.
                    RuleFor(p => p.AdvisorId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");
                });

                // Unlike AdvisorName, BranchName is mandatory. An empty name stops at IsValid with
                // ERR_MSG_REQUIRED, so the length keys appear only for names that passed that
                // first check.
                RuleFor(p => p.BranchName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                                .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                // BranchId must pass IsValid before its format is checked, so a missing id yields
                // ERR_MSG_REQUIRED rather than ERR_MSG_INVALID_ID.
                RuleFor(p => p.BranchId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");

                // NaN marks an absent counter: a MeetingNo of NaN skips every check and adds no
                // error. Any other double, including positive or negative infinity, goes on to
                // IsValidInt.
                When(p => !double.IsNaN(p.MeetingNo), () =>
                {
                    // The three checks run in a fixed order: integer, then positive, then at most
                    // eight digits. They stop at the first failure, so a value failing IsValidInt
                    // reports only ERR_MSG_INT and is never tested for sign or size.
                    RuleFor(p => p.MeetingNo).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                // The same NaN-guarded pattern repeats for each planned and result counter down to
                // RecommendationsResult. A new double counter needs its own When block; without
                // one, NaN values would reach the checks.
                When(p => !double.IsNaN(p.PFA), () =>
                {
                    RuleFor(p => p.PFA).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => !double.IsNaN(p.ContractNo), () =>
                {
                    RuleFor(p => p.ContractNo).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => !double.IsNaN(p.Unit), () =>
                {
                    RuleFor(p => p.Unit).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => !double.IsNaN(p.MeetingNoResult), () =>
                {
                    RuleFor(p => p.MeetingNoResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => !double.IsNaN(p.PFAResult), () =>
                {
                    RuleFor(p => p.PFAResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => !double.IsNaN(p.ContractNoResult), () =>
                {
                    RuleFor(p => p.ContractNoResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => !double.IsNaN(p.UnitResult), () =>
                {
                    RuleFor(p => p.UnitResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => !double.IsNaN(p.IntroductoryMeetingsResult), () =>
                {
                    RuleFor(p => p.IntroductoryMeetingsResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => !double.IsNaN(p.FinancialAnalysisResult), () =>
                {
                    RuleFor(p => p.FinancialAnalysisResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => !double.IsNaN(p.PresentationOfSolutionsResult), () =>
                {
                    RuleFor(p => p.PresentationOfSolutionsResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => !double.IsNaN(p.ContractsSignedResult), () =>
                {
                    RuleFor(p => p.ContractsSignedResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => !double.IsNaN(p.RecommendationsResult), () =>
                {
                    RuleFor(p => p.RecommendationsResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                // From here the counters are nullable, and HasValue replaces the NaN test as the
                // presence check. A null IntroductoryMeetings skips the rule entirely instead of
                // failing IsValidInt.
                When(p => p.IntroductoryMeetings.HasValue, () =>
                {
                    RuleFor(p => p.IntroductoryMeetings).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => p.FinancialAnalysis.HasValue, () =>
                {
                    RuleFor(p => p.FinancialAnalysis).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => p.PresentationOfSolutions.HasValue, () =>
                {
                    RuleFor(p => p.PresentationOfSolutions).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => p.ContractsSigned.HasValue, () =>
                {
                    RuleFor(p => p.ContractsSigned).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => p.Recommendations.HasValue, () =>
                {
                    RuleFor(p => p.Recommendations).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                // ServiceMeeting and the counters after it use IsValidLong and IsPositiveLongValue
                // and report ERR_MSG_LONG instead of ERR_MSG_INT. They keep the same eight-digit
                // ceiling check as the integer counters.
                When(p => p.ServiceMeeting.HasValue, () =>
                {
                    RuleFor(p => p.ServiceMeeting).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => p.AccompanyingRecruitment.HasValue, () =>
                {
                    RuleFor(p => p.AccompanyingRecruitment).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => p.CallPartyRecruiting.HasValue, () =>
                {
                    RuleFor(p => p.CallPartyRecruiting).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => p.Recruitment.HasValue, () =>
                {
                    RuleFor(p => p.Recruitment).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                When(p => p.SelectionSession.HasValue, () =>
                {
                    RuleFor(p => p.SelectionSession).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });

                // SignatureSoS is the last rule inside the runtime type condition. A rule added
                // after this block closes would apply whether or not the exact-type check holds.
                When(p => p.SignatureSoS.HasValue, () =>
                {
                    RuleFor(p => p.SignatureSoS).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");
                });
            });
        }

        /// <summary>
        /// Entry point used by callers holding a SnPlanning. It adds no checks of its own, so every
        /// rule outcome comes from what the constructor registered.
        /// </summary>
        public override ValidationResult IsSatisfiedby(SnPlanning entity)
        {
            // Validate evaluates the registered rules against entity. The returned
            // ValidationResult carries the message keys of whichever checks failed, at most one
            // per property because of the per-chain stop.
            return Validate(entity);
        }

        /// <summary>
        /// Ignores both arguments. The result depends only on whether the current security context
        /// carries a UserId, so it answers for the caller rather than for the entity passed in.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            // A null UserId gives false. The context is fetched again on every call rather than
            // cached, so a change of caller between calls is seen.
            return siteToken.GetSecurityContext().UserId != null;
        }
    }
}
