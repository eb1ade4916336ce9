/*
 * Validates a UserPreferenceSetting with rules registered in the constructor and applied when
 * IsSatisfiedby hands the entity to the inherited Validate. None of these rules has a skip
 * condition: UserId must pass the GUID check, EntityName and FeatureName must be present and
 * within the length limit, and Order must pass both array checks.
 */
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class IsAUserPreferenceSetting: ITagSpecificValidator<UserPreferenceSetting>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAUserPreferenceSetting(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // Because the runtime type is compared exactly, a subclass instance bypasses all four
            // rules.
            When(model => model.GetType() == typeof(UserPreferenceSetting), () =>
            {

                RuleFor(p => p.UserId).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsValidGuid).
                WithMessage("ERR_MSG_INVALID_ID");

                // IsValid runs first, so a missing name reports ERR_MSG_REQUIRED and, because of
                // Stop, never reaches the length check. FeatureName below follows the same order.
                RuleFor(p => p.EntityName).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsValid).
                WithMessage("ERR_MSG_REQUIRED").
                Must(ValidatorHelpers.IsLengthMaxFifty).
                WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                RuleFor(p => p.FeatureName).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsValid).
                WithMessage("ERR_MSG_REQUIRED").
                Must(ValidatorHelpers.IsLengthMaxFifty).
                WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                // The string-array check runs only after the array check passes, so a value that
                // fails the array check yields ERR_MSG_ARRAY alone.
                RuleFor(p => p.Order).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsValidArray).
                WithMessage("ERR_MSG_ARRAY").
                Must(ValidatorHelpers.IsValidStringArray).
                WithMessage("ERR_MSG_STRING_ARRAY");

            });

        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(UserPreferenceSetting entity)
        {
            return Validate(entity);
        }
    }
}
