/*
 * Checks an SnPlanning entity with FluentValidation rules that are declared once in the
 * constructor and run each time IsSatisfiedby is called. All rules sit under one exact-type
 * condition. Each property rule chains its checks with a stop-on-first-failure cascade and reports
 * message keys such as ERR_MSG_REQUIRED rather than display text. Month and AgreementWith are
 * checked whenever the block runs. The other fields are skipped when they are empty, NaN or have
 * no value. The injected security context provider backs a helper that reports whether the current
 * context carries a user id.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using System.Linq.Expressions;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;

namespace TagValidators
{
    /// <summary>
    /// RuleFor, When and Validate are inherited from the base type, and IsSatisfiedby overrides a
    /// member it declares.
    /// </summary>
    public class IsAAdvisorPlanning: ITagSpecificValidator<SnPlanning>
    {
        /// <summary>
        /// Stored by the constructor; no rule in this class reads it.
        /// </summary>
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Source of the current security context, which IsLoginUser queries on every call.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;
        /// <summary>
        /// Both dependencies must be assigned before the rules are declared, because rule lambdas
        /// and helpers capture this instance.
        /// </summary>
        public IsAAdvisorPlanning(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Compares the exact runtime type, so an object of a class derived from SnPlanning
            // fails the test and none of the rules inside run for it.
            When((model => model.GetType() == typeof(SnPlanning)), () =>
            {
                // Month has no trailing When, so it is always checked and a value rejected by
                // IsValid reports ERR_MSG_REQUIRED.
                RuleFor(p => p.Month).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
                // The trailing When covers the whole chain, so a null or empty Year passes
                // untouched. For a non-empty Year, a failed IsString check reports ERR_MSG_STRING
                // and the four-character check never runs.
                RuleFor(p => p.Year).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsLengthEquelFour).WithMessage("ERR_MSG_LENGTH_EQUAL_FOUR").When(p => !string.IsNullOrEmpty(p.Year));
                // AgreementWith is checked unconditionally. Because the cascade stops, a value
                // that IsValid rejects reports only ERR_MSG_REQUIRED and never reaches the GUID
                // check.
                RuleFor(p => p.AgreementWith).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");

                //Numerical field
                RuleFor(p => p.MeetingNo).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.MeetingNo));
                // This uses the same pattern as MeetingNo above: type, then sign, then at most
                // eight digits, and the rule is skipped when the value is NaN. For example, if
                // IsValidInt accepts a value and IsPositiveIntValue rejects it, the rule reports
                // ERR_MSG_POSITIVE_NUMBER and the eight-digit check is not evaluated.
                RuleFor(p => p.PFA).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.PFA));
                RuleFor(p => p.ContractNo).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.ContractNo));
                RuleFor(p => p.Unit).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.Unit));
                RuleFor(p => p.MeetingNoResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.MeetingNoResult));
                RuleFor(p => p.PFAResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.PFAResult));
                RuleFor(p => p.ContractNoResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.ContractNoResult));
                RuleFor(p => p.UnitResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.UnitResult));
                // The Result counterparts follow the same three-step chain as the planned fields,
                // and each is guarded only by its own NaN test. A NaN in one field therefore skips
                // only that field's rule.
                RuleFor(p => p.IntroductoryMeetingsResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.IntroductoryMeetingsResult));
                RuleFor(p => p.FinancialAnalysisResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.FinancialAnalysisResult));
                RuleFor(p => p.PresentationOfSolutionsResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.PresentationOfSolutionsResult));
                RuleFor(p => p.ContractsSignedResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.ContractsSignedResult));
                RuleFor(p => p.RecommendationsResult).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => !double.IsNaN(p.RecommendationsResult));
                // These properties are nullable, so a missing value skips the rule instead of
                // reporting an error. When a value is present, it goes through the same int, sign
                // and eight-digit checks.
                RuleFor(p => p.IntroductoryMeetings).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => (p.IntroductoryMeetings.HasValue));
                RuleFor(p => p.FinancialAnalysis).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => (p.FinancialAnalysis.HasValue));
                RuleFor(p => p.PresentationOfSolutions).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => (p.PresentationOfSolutions.HasValue));
                RuleFor(p => p.ContractsSigned).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => (p.ContractsSigned.HasValue));
                RuleFor(p => p.Recommendations).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT").Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => (p.Recommendations.HasValue));
                // From here the chain uses the long variants of the type and sign checks, with
                // their own ERR_MSG_LONG key. It keeps the same eight-digit limit and is skipped
                // when the value is null.
                RuleFor(p => p.ServiceMeeting).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => (p.ServiceMeeting.HasValue));
                RuleFor(p => p.AccompanyingRecruitment).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => (p.AccompanyingRecruitment.HasValue));
                RuleFor(p => p.CallPartyRecruiting).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => (p.CallPartyRecruiting.HasValue));
                RuleFor(p => p.Recruitment).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => (p.Recruitment.HasValue));
                RuleFor(p => p.SelectionSession).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => (p.SelectionSession.HasValue));
                RuleFor(p => p.SignatureSoS).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidLong).WithMessage("ERR_MSG_LONG").Must(ValidatorHelpers.IsPositiveLongValue).WithMessage("ERR_MSG_POSITIVE_NUMBER").Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT").When(p => (p.SignatureSoS.HasValue));

            });
        }

        /// <summary>
        /// Both parameters are ignored, so the answer depends only on the security context at the
        /// moment of the call.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {

            // A fresh context is requested on each call. The method returns true whenever that
            // context's UserId is not null.
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs every rule declared in the constructor against the entity. It returns the collected
        /// failures, and the result is valid when no check failed.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SnPlanning entity)
        {
            // The returned result carries one failure per property at most, since every chain
            // stops at its first failing check.
            return Validate(entity);
        }
    }
}
