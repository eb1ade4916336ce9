/*
 * Validates only the Title of an SLPCTask, using the same three checks in the same order as the
 * full task validator's Title rule: required first, then the minimum and maximum length, stopping
 * at the first failure.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.SLPC.Task;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators.TagBasedValidators.PRIVALIO.Task
{
    public class IsASLPCTaskTitle : ITagSpecificValidator<SLPCTask>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsASLPCTaskTitle(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // A derived instance fails this exact-type test, so Validate returns a result with no
            // errors for it.
            When(model => model.GetType() == typeof(SLPCTask), () =>
            {
                RuleFor(p => p.Title).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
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
        /// Returns the collected failures, at most one per call because only Title is checked and
        /// its chain stops at the first failure.
        /// </summary>
        public override ValidationResult IsSatisfiedby(SLPCTask entity)
        {
            return Validate(entity);
        }
    }
}
