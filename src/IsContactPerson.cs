/*
 * Registers a single rule for entities whose runtime type is exactly ContactPerson, matching the
 * condition in IsAuthorisedSignatory. IsSatisfiedby runs the rule through FluentValidation's
 * Validate and returns the result; every other entity type bypasses the rule and produces no
 * errors.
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
    public class IsContactPerson : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsContactPerson(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Because this is type equality, a subclass of ContactPerson is treated like an
            // unrelated entity and skips the rule.
            When(model => model.GetType() == typeof(ContactPerson), () =>
            {
                // The cast succeeds because only exact ContactPerson instances pass the guard.
                // Stop halts at the first failure, and Must is the chain's only check.
                RuleFor(model => (ContactPerson)model)
                .Cascade(CascadeMode.Stop)
                .Must(IsEntityExist)
                .WithMessage("Entity not exist");
            });

        }

        #region private methods

        /// <summary>
        /// Returns true unconditionally, so the "Entity not exist" failure never occurs.
        /// </summary>
        private bool IsEntityExist(ContactPerson arg)
        {

            return true;
        }

        #endregion
        /// <summary>
        /// Passes the entity to Validate, which applies the rule registered in the constructor.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
