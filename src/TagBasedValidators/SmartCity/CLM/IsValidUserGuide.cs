/*
 * Requires a ClmUserGuide to come from a logged-in user and to contain slides. Two independent
 * rules are registered on the typed validator. IsSatisfiedby passes the guide to the base
 * Validate, which runs both rules and collects every failure.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.Clm;

namespace TagValidators.TagBasedValidators.SmartCity.CLM
{
    public class IsValidUserGuide : ITagSpecificValidator<ClmUserGuide>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public IsValidUserGuide(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;

            // Attached to CreatedBy, but IsLoginUser ignores both arguments. It passes whenever
            // the security context holds a non-null UserId, whatever CreatedBy contains.
            RuleFor(model => model.CreatedBy)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser)
                .WithMessage("You are not LoggedIn user (IsValidUserGuide)");

            // Slides must be non-null and non-empty; with CascadeMode.Stop, NotEmpty does not run
            // after NotNull fails.
            RuleFor(model => model.Slides)
                .Cascade(CascadeMode.Stop)
                .NotNull()
                .NotEmpty()
                .WithMessage("Slides require (IsValidUserGuide)");
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = _siteToken.GetSecurityContext();

            if (securityContext.UserId != null) return true;
            else return false;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ClmUserGuide entity)
        {
            return base.Validate(entity);
        }
    }
}
