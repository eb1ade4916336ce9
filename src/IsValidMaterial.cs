/*
 * Validates a Material before it is accepted. The constructor registers separate rules with the
 * base validator, and IsSatisfiedby runs them all against one entity and returns the combined
 * result. One rule sits on MaterialName but checks the caller's security context instead of the
 * name. The name and unit must be present, the name is capped at 50 characters, and a description,
 * when given, is capped at 256.
 */
using System.Linq.Expressions;
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;


namespace TagValidators
{
    public class IsValidMaterial : ITagSpecificValidator<Material>
    {
        private readonly IValidationRepository _validationRepository;
        /// <summary>
        /// Supplies the security context that the logged-in rule reads on every validation.
        /// </summary>
        private readonly ISecurityContextProvider _siteToken;

        public IsValidMaterial(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;

            // The property value is ignored; the rule passes only when the current security
            // context carries a user id.
            RuleFor(model => model.MaterialName)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsValidMaterial)");

            RuleFor(model => model.MaterialName)
                .Cascade(CascadeMode.Stop)
                .NotNull().NotEmpty().WithMessage("MaterialName require (IsValidMaterial)");
            
            RuleFor(model => model.MaterialUnit)
                .Cascade(CascadeMode.Stop)
                .NotNull().NotEmpty().WithMessage("MaterialUnit require (IsValidMaterial)");

            // Null fails here as well as in the rule above, so a missing name reports two
            // failures; a 50-character name passes and a 51-character one fails.
            RuleFor(model => model.MaterialName)
                .Must((name) => name != null && name.Length <= 50)
                .WithMessage("Material name length should not be greater than 50");

            RuleFor(model => model.MaterialDescription)
                .Cascade(CascadeMode.Stop)
                .Must(IsValidMaterialDescription)
                .WithMessage("Material description lenght should not be more than 256");
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = _siteToken.GetSecurityContext();

            if (securityContext.UserId != null)
            {
                return true;
            }

            return false;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Material entity)
        {
            return Validate(entity);
        }
        
        private bool IsValidMaterialDescription(EntityBase entity, string materialDescription)
        {
            // Null or empty passes, so the description is optional; 256 characters pass and 257
            // fail.
            if(!string.IsNullOrEmpty(materialDescription) && materialDescription.Length > 256)
            {
                return false;
            }

            return true;
        }
    }
}
