/*
 * Validates an Education record. The constructor registers FluentValidation rules that apply only
 * when the model's runtime type is exactly Education, and IsSatisfiedby runs them through Validate
 * and returns the collected errors. LevelCompleted and Institution must be present and within
 * length limits, while StartYear, EndYear and PersonId are checked only when they hold text.
 */
using FluentValidation;
using Microsoft.Extensions.Logging;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;

namespace TagValidators
{
    public class IsAEducation : ITagSpecificValidator<Education>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAEducation(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            When(model => model.GetType() == typeof(Education), () =>
            {
                // Cascade Stop makes each chain end at its first failure, so a missing value
                // reports only ERR_MSG_REQUIRED and not the length errors as well.
                RuleFor(p => p.LevelCompleted)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                RuleFor(p => p.Institution)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY");
                // A null or empty year skips this check entirely, so both years are optional. A
                // non-empty value such as "99" is passed to IsLengthEquelFour.
                RuleFor(p => p.StartYear)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthEquelFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                    .When(p => !string.IsNullOrEmpty(p.StartYear));
                RuleFor(p => p.EndYear)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthEquelFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                    .When(p => !string.IsNullOrEmpty(p.EndYear));
                // An empty PersonId passes, despite the ERR_MSG_REQUIRED message. Only a non-empty
                // value that fails IsValidGuid produces that error.
                RuleFor(p => p.PersonId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_REQUIRED")
                    .When(p => !string.IsNullOrEmpty(p.PersonId));

            });
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {

            // Reads only the current security context and returns true when it carries a user id.
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Education entity)
        {
            return Validate(entity);
        }
    }
}
