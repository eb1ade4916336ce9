/*
 * Validates an ArcCampaign whose runtime type is exactly ArcCampaign. The constructor's rules
 * require a logged-in user and valid Name, Type, Status and WorkflowInstance values, and
 * IsSatisfiedby returns the result of Validate.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.UltimateCampaign;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;
using FluentValidation;
using TagValidators;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class IsAArcTempCampaign : ITagSpecificValidator<ArcCampaign>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAArcTempCampaign(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(ArcCampaign), () => {
                // The login failure is reported under Name. The Name required check below is a
                // separate rule, so it still runs when this one fails.
                RuleFor(model => model.Name).Cascade(CascadeMode.Stop) .Must(IsLoginUser).WithMessage("You are not LoggedIn user");
RuleFor(p => p.Name).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
RuleFor(p => p.Type).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
RuleFor(p => p.Status).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
RuleFor(p => p.WorkflowInstance).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");;
            });
        }            

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ArcCampaign entity)
        {
            return Validate(entity);
        }

        /// <summary>
        /// Both arguments are ignored; the check passes when the current security context has a
        /// non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }
    }
}
