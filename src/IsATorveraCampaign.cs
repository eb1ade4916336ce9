/*
 * Validates a TorveraCampaign with FluentValidation rules set up in the constructor. One rule,
 * reported against Name, checks that the security context has a user id. Required checks then run
 * on Name, Type, Status and WorkflowInstance through ValidatorHelpers.IsValid. IsSatisfiedby runs
 * every rule and returns the collected result.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.Torvera;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsATorveraCampaign : ITagSpecificValidator<TorveraCampaign>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsATorveraCampaign(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken= siteToken;

            // Rules apply only when the runtime type is exactly TorveraCampaign; for a derived type
            // no rule runs and the result is valid.
            base.When(model => model.GetType() == typeof(TorveraCampaign), () =>
            {
                // Must passes the entity and the Name value, but IsLoginUser ignores both. This
                // failure therefore depends only on whether the security context has a user id,
                // not on what Name holds.
                RuleFor(model => model.Name).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
                RuleFor(p => p.Name).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
                RuleFor(p => p.Type).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
                RuleFor(p => p.Status).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
                RuleFor(p => p.WorkflowInstance).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
            });
        }

        /// <summary>
        /// Returns the FluentValidation result, with one failure per broken rule, instead of
        /// throwing.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(TorveraCampaign entity)
        {
            return this.Validate(entity);
        }

        /// <summary>
        /// The check fails only when the current security context's UserId is null.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return this.siteToken.GetSecurityContext().UserId !=null ;
        }
    }
}
