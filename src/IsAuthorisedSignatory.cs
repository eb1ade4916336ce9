/*
 * Attaches a single rule to entities whose runtime type is exactly ContactPerson, the same
 * condition IsContactPerson uses. The constructor builds the rule, and IsSatisfiedby evaluates it
 * with Validate and returns FluentValidation's result.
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
    public class IsAuthorisedSignatory : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAuthorisedSignatory(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Uses GetType equality rather than an is-check, so derived ContactPerson types and
            // unrelated entities bypass the rule and validate without errors.
            When(model => model.GetType() == typeof(ContactPerson), () =>
            {
                // The cast holds because the guard only lets ContactPerson through. Stop ends the
                // chain at the first failure, and Must is the chain's only check.
                RuleFor(model => (ContactPerson)model)
                .Cascade(CascadeMode.Stop)
                .Must(IsEntityExist)
                .WithMessage("Entity not exist");
            });

        }

        #region private methods

        /// <summary>
        /// Returns true whatever it is given, so this rule never reports "Entity not exist".
        /// </summary>
        private bool IsEntityExist(ContactPerson arg)
        {

            return true;
        }

        #endregion
        /// <summary>
        /// Hands the entity to Validate, which applies the constructor's rules and returns their
        /// outcome.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
