/*
 * Validates an SnTask by registering FluentValidation rules in the constructor and running them
 * through IsSatisfiedby, which returns the collected failures as a ValidationResult. Every rule
 * sits inside a When block that applies only when the object's runtime type is exactly SnTask.
 * Each failure carries a message key such as ERR_MSG_REQUIRED rather than display text. The two
 * injected dependencies are kept in fields, and the security context is read only by IsLoginUser.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System;

namespace TagValidators
{
    public class IsASnTask : ITagSpecificValidator<SnTask>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsASnTask(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The GetType() comparison is exact, so an instance of a type derived from SnTask
            // skips every rule below and validates with no failures.
            When(model => model.GetType() == typeof(SnTask), () =>
            {
                // With CascadeMode.Stop the chain halts at its first failing check, so a Title
                // that fails IsValid yields only ERR_MSG_REQUIRED and the two length checks are
                // not evaluated.
                RuleFor(p => p.Title).Cascade(FluentValidation.CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                    .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                                    .Must(ValidatorHelpers.IsLengthMaxHundred).WithMessage("ERR_MSG_MAX_LENGTH_ONE_HUNDRED");

                // Start and end dates are checked independently of each other; nothing here
                // compares EndDate against StartDate.
                RuleFor(p => p.StartDate).Cascade(FluentValidation.CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");
                RuleFor(p => p.EndDate).Cascade(FluentValidation.CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");

                RuleFor(p => p.Priority).Cascade(FluentValidation.CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                    .Must(ValidatorHelpers.IsLengthMaxTen).WithMessage("ERR_MSG_MAX_LENGTH_TEN");

                RuleFor(p => p.Status).Cascade(FluentValidation.CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                RuleFor(p => p.Organizer).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");

                // RelatedToCategory is optional: a null or empty value skips its length rule
                // entirely, and only a non-empty value must pass IsLengthMaxFifty.
                When(p => !String.IsNullOrEmpty(p.RelatedToCategory), () =>
                {
                    RuleFor(p => p.RelatedToCategory).Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                });

                // The GUID-element check runs only after the value passes the array check, so a
                // failing Team reports one of the two messages, never both.
                RuleFor(p => p.Team).Cascade(FluentValidation.CascadeMode.Stop).Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                                    .Must(ValidatorHelpers.IsValidGuidArray).WithMessage("ERR_MSG_GUID_ARRAY");
                RuleFor(p => p.ResponsiblePerson).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");
                RuleFor(p => p.ResponsiblePersonName).Cascade(FluentValidation.CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                RuleFor(p => p.TaskTags).Cascade(FluentValidation.CascadeMode.Stop).Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                                        .Must(ValidatorHelpers.IsValidStringArrayOfLengthTen).WithMessage("ERR_MSG_STRING_ARRAY_LENGTH_TEN");
            });
        }

        /// <summary>
        /// Returns true when the current security context carries a non-null UserId; neither
        /// parameter affects the result.
        /// </summary>
        private bool IsLoginUser(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs every applicable rule against the entity and returns the failures from all
        /// properties together; an empty error list means the task passed.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SnTask entity)
        {
            return base.Validate(entity);
        }
    }
}
