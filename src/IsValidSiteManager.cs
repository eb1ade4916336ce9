/*
 * Validates a SiteManager. The constructor attaches two rules to ManagerName, and IsSatisfiedby
 * evaluates them through base Validate. One rule passes only when the security context has a
 * UserId, the other only when ManagerName is neither null nor empty.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidSiteManager : ITagSpecificValidator<SiteManager>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public IsValidSiteManager(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;

            _siteToken = siteToken;

            // Although bound to ManagerName, this rule ignores the name and tests login state
            // only.
            RuleFor(model => model.ManagerName).Cascade(CascadeMode.Stop)
        .Must(IsLoginUser)
        .WithMessage("You are not LoggedIn user (IsValidSiteManager)");

            // NotEmpty rejects an empty or whitespace-only string. A null name fails at NotNull
            // first and gets the default message.
            RuleFor(model => model.ManagerName).Cascade(CascadeMode.Stop)
                .NotNull()
               .NotEmpty()
               .WithMessage("SiteManager name require (IsValidSiteManager)");
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        public override ValidationResult IsSatisfiedby(SiteManager entity)
        {
            return base.Validate(entity);
        }
    }
}
