/*
 * Validates a ServiceCheck entity with FluentValidation rules. The constructor registers all rules
 * once, and IsSatisfiedby runs them through the base Validate. The caller must have a user ID in
 * the current security context, and PersonId must pass required, string and GUID checks. The six
 * optional question descriptions are checked only when they hold text.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAServiceCheck : ITagSpecificValidator<ServiceCheck>
    {
        public IsAServiceCheck(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
			this.validationRepository = validationRepository;
			this.siteToken = siteToken;

            // The rules apply only when the runtime type is exactly ServiceCheck, so an instance
            // of a derived type gets no errors from this validator.
            When(model => model.GetType() == typeof(ServiceCheck), () =>
            {
                // This rule is separate from the PersonId chain below, and CascadeMode.Stop works
                // only within one chain. A caller who is not logged in and sends an empty PersonId
                // therefore gets both YOU_ARE_NOT_LOGGED_IN and ERR_MSG_REQUIRED.
                RuleFor(model => model.PersonId)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser)
                .WithMessage("YOU_ARE_NOT_LOGGED_IN");

                // With Stop, the first failing check ends the chain, so a null PersonId reports
                // only ERR_MSG_REQUIRED and never reaches the GUID check.
                RuleFor(p => p.PersonId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING");

                // The trailing When covers the whole chain, so a null or empty description is
                // skipped and adds no error.
                RuleFor(p => p.QuesOneDescription).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinThree).WithMessage("ERR_MSG_MIN_LENGTH_THREE")
                    .When(p => !string.IsNullOrEmpty(p.QuesOneDescription));

                RuleFor(p => p.QuesTwoDescription).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinThree).WithMessage("ERR_MSG_MIN_LENGTH_THREE")
                    .When(p => !string.IsNullOrEmpty(p.QuesTwoDescription));

                RuleFor(p => p.QuesThreeDescription).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinThree).WithMessage("ERR_MSG_MIN_LENGTH_THREE")
                    .When(p => !string.IsNullOrEmpty(p.QuesThreeDescription));

                RuleFor(p => p.QuesFourDescription).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinThree).WithMessage("ERR_MSG_MIN_LENGTH_THREE")
                    .When(p => !string.IsNullOrEmpty(p.QuesFourDescription));

                RuleFor(p => p.QuesFiveDescription).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinThree).WithMessage("ERR_MSG_MIN_LENGTH_THREE")
                    .When(p => !string.IsNullOrEmpty(p.QuesFiveDescription));

                RuleFor(p => p.QuesSixDescription).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinThree).WithMessage("ERR_MSG_MIN_LENGTH_THREE")
                    .When(p => !string.IsNullOrEmpty(p.QuesSixDescription));

            });
        }
        /// <summary>
        /// Both arguments are ignored. The result depends only on whether the current security
        /// context has a UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2) {
            return siteToken.GetSecurityContext().UserId != null;
        }
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        /// <summary>
        /// Calls the base Validate, which runs the rules registered in the constructor.
        /// </summary>
        public override ValidationResult IsSatisfiedby(ServiceCheck entity) => base.Validate(entity);
    }
}
