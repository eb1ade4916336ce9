/*
 * Checks an SLPCTask's fields against rules registered once in the constructor, and IsSatisfiedby
 * runs them through the inherited Validate call, returning every failure found. Each property's
 * chain stops at its first failing check, so one property yields at most one error, given as a
 * message key such as ERR_MSG_REQUIRED rather than text. Different properties are checked
 * independently of each other.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.SLPC.Task;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators.TagBasedValidators.PRIVALIO.Task
{
    public class IsASLPCTask : ITagSpecificValidator<SLPCTask>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsASLPCTask(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // This compares the exact runtime type, so an instance of a class derived from
            // SLPCTask matches none of these rules and validates with no errors.
            When(model => model.GetType() == typeof(SLPCTask), () =>
            {
                // Title must pass the required check before the length checks run, so a missing
                // title reports only ERR_MSG_REQUIRED and not the length messages as well.
                RuleFor(p => p.Title).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                // StartDate and EndDate are checked separately, and nothing here compares one date
                // with the other.
                RuleFor(p => p.StartDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");

                RuleFor(p => p.EndDate).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");

                RuleFor(p => p.Priority).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMaxTen).WithMessage("ERR_MSG_MAX_LENGTH_TEN");

                RuleFor(p => p.Status).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                RuleFor(p => p.Organizer).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");

                // The category is optional: a null or empty value skips the length check entirely,
                // and only a non-empty value is measured.
                When(p => !string.IsNullOrEmpty(p.RelatedToCategory), () =>
                {
                    RuleFor(p => p.RelatedToCategory).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                });

                // The minimum length applies only to a supplied description; an empty string
                // passes, while a non-empty one goes through ERR_MSG_MIN_LENGTH_FOUR and then the
                // upper bound.
                When(p => !string.IsNullOrEmpty(p.Description), () =>
                {
                    RuleFor(p => p.Description).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                    .Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
                });

                // The Guid element check runs only after the collection passes IsValidArray, so a
                // failing collection reports ERR_MSG_ARRAY alone.
                RuleFor(p => p.Team).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                .Must(ValidatorHelpers.IsValidGuidArray).WithMessage("ERR_MSG_GUID_ARRAY");

                RuleFor(p => p.ResponsiblePerson).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");

                RuleFor(p => p.ResponsiblePersonName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                // This uses the same two-stage order as Team, with a string element check in place
                // of the Guid one.
                RuleFor(p => p.TaskTags).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                .Must(ValidatorHelpers.IsValidStringArrayOfLengthTen).WithMessage("ERR_MSG_STRING_ARRAY_LENGTH_TEN");
            });
        }

        /// <summary>
        /// Description: This method verifies the user is login or not
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        /// <returns>Return true if the user is login, otherwise return false.</returns>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Callers of the tag validator enter here, and nothing is added beyond running the
        /// constructor's rules on the given entity.
        /// </summary>
        public override ValidationResult IsSatisfiedby(SLPCTask entity)
        {
            return Validate(entity);
        }
    }
}
