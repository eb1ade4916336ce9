/*
 * Validates a SiteInstruction with two FluentValidation rules set up in the constructor and run by
 * IsSatisfiedby. The security context must hold a UserId, and SiteId must be non-null and
 * non-empty. ItemId is the property the login rule is attached to, but no rule here checks its
 * value.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidSiteInstruction : ITagSpecificValidator<SiteInstruction>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public IsValidSiteInstruction(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;

            _siteToken = siteToken;

            RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop)
        .Must(IsLoginUser)
        .WithMessage("You are not LoggedIn user (IsValidSiteInstruction)");

            // With Cascade Stop, NotEmpty runs only after NotNull passes, and its message replaces
            // the default only for the empty case.
            RuleFor(model => model.SiteId).Cascade(CascadeMode.Stop)
                .NotNull()
               .NotEmpty()
               .WithMessage("SiteId require (IsValidSiteInstruction)");
        }

        /// <summary>
        /// Both arguments are unused; the result depends only on whether the context from
        /// GetSecurityContext has a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        public override ValidationResult IsSatisfiedby(SiteInstruction entity)
        {
            return base.Validate(entity);
        }
    }
}
