/*
 * Validates a ProjectManager: the caller must be logged in and ManagerName must be non-empty. It
 * uses the same pattern as the other tag validators here, with rules declared in the constructor
 * and a security-context login check.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;

namespace TagValidators
{
    public class IsValidProjectManager : ITagSpecificValidator<ProjectManager>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        public IsValidProjectManager(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;

            // The Stop cascade halts only this single-check chain, so the required-name rule still
            // runs when the login check fails.
            RuleFor(model => model.ManagerName)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser)
                .WithMessage("You are not LoggedIn user (IsValidProjectManager)");

            RuleFor(model => model.ManagerName)
                .NotEmpty()
                .NotNull()
                .WithMessage("ManagerName require (IsValidProjectManager)");

         
        }


        /// <summary>
        /// Ignores its arguments and passes only when the current security context has a non-null
        /// UserId.
        /// </summary>
        private bool IsLoginUser(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Returns every failure from the constructor's rules through the inherited Validate.
        /// </summary>
        public override ValidationResult IsSatisfiedby(ProjectManager entity)
        {
            return Validate(entity);
        }

    }
}
