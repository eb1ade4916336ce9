/*
 * Validates only the Title of an SnTask, using the same three-step chain as the full task
 * validator: required, then minimum length, then maximum length, stopping at the first failure.
 * The rule applies only when the runtime type is exactly SnTask, and IsSatisfiedby returns the
 * FluentValidation result of running it.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsASnTaskTitle : ITagSpecificValidator<SnTask>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsASnTaskTitle(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // Because the type match is exact, subclasses of SnTask get no Title checks and pass.
            When(model => model.GetType() == typeof(SnTask), () =>
            {
                RuleFor(p => p.Title).Cascade(FluentValidation.CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                    .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                                    .Must(ValidatorHelpers.IsLengthMaxHundred).WithMessage("ERR_MSG_MAX_LENGTH_ONE_HUNDRED");
            });
        }

        private bool IsLoginUser(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase arg1, string arg2)
        {
            // True when the security context reports a non-null UserId; neither argument affects
            // the result.
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SnTask entity)
        {
            // Because of CascadeMode.Stop, the returned result holds at most one Title error.
            return base.Validate(entity);
        }
    }
}
