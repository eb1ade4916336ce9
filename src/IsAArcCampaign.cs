/*
 * Validates an ArcCampaign: under an exact-type guard, the constructor registers a login check and
 * required-value checks on Name, Type, Status and WorkflowInstance, and IsSatisfiedby runs them
 * through Validate.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.Arc;
using Dalsalix.Ecap.Entities.PrimaryEntities.UltimateCampaign;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;

namespace TagValidators
{
    public class IsAArcCampaign : ITagSpecificValidator<ArcCampaign>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAArcCampaign(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(ArcCampaign), () =>
            {
               
                // Name is only a hook here: the predicate ignores it and passes whenever the
                // security context has a non-null UserId.
                RuleFor(model => model.Name).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");

                // Stop acts only within one rule's chain, and this is a separate RuleFor, so a
                // failed login check does not skip it: no user plus an invalid Name yields two
                // failures.
                RuleFor(p => p.Name).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid)
                        .WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.Type).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid)
                        .WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.Status).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid)
                        .WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.WorkflowInstance).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid)
                        .WithMessage("ERR_MSG_REQUIRED");
            });
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ArcCampaign entity)
        {
            return Validate(entity);
        }

        /// <summary>
        /// Both arguments are unused; the signature just fits Must's overload that takes the object
        /// and the property value.
        /// </summary>
        private bool IsLoginUser(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase arg1, string arg2)
        {
            var securityContext = siteToken.GetSecurityContext();

            return securityContext.UserId !=null ;
        }
    }
}
