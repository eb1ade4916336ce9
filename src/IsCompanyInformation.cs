/*
 * Validates an entity only when its runtime type is exactly CompanyInformation, using a single
 * rule registered in the constructor. IsSatisfiedby delegates to FluentValidation's Validate, so
 * any other entity type comes back with a result that contains no failures.
 */
using FluentValidation.Results;
using FluentValidation;
using Microsoft.Extensions.Logging;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SB;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace TagValidators
{
    public class IsCompanyInformation : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsCompanyInformation(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Comparing types with equality, not inheritance, means subclasses of
            // CompanyInformation fall outside the rule just like unrelated entities.
            When(model => model.GetType() == typeof(CompanyInformation), () =>
            {
                // The guard above ensures only CompanyInformation reaches this cast. Stop makes
                // the chain end at its first failing check, though Must is currently the only one.
                RuleFor(model => (CompanyInformation)model)
                .Cascade(CascadeMode.Stop)
                .Must(IsEntityExist)
                .WithMessage("Entity not exist");
            });

        }

        #region private methods

        /// <summary>
        /// Returns true in all cases, so the attached message never reaches a result.
        /// </summary>
        private bool IsEntityExist(CompanyInformation arg)
        {

            return true;
        }

        #endregion
        /// <summary>
        /// Applies the constructor's rule set to the entity by calling Validate and returns that
        /// outcome directly.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
