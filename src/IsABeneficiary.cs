/*
 * Checks an entity against one rule that applies only when its runtime type is exactly
 * Beneficiary. The constructor registers that rule once, and IsSatisfiedby runs it through
 * FluentValidation's Validate and returns the result.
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
    public class IsABeneficiary : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsABeneficiary(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The type must match exactly, so a subclass of Beneficiary or any other entity skips
            // the rule, and Validate reports no errors for it.
            When(model => model.GetType() == typeof(Beneficiary), () =>
            {
                // The cast cannot fail because the When guard only admits exact Beneficiary
                // instances; CascadeMode.Stop halts this chain at its first failing check.
                RuleFor(model => (Beneficiary)model)
                .Cascade(CascadeMode.Stop)
                .Must(IsEntityExist)
                .WithMessage("Entity not exist");
            });

        }

        #region private methods

        /// <summary>
        /// Returns true for every argument, so the "Entity not exist" failure is never added.
        /// </summary>
        private bool IsEntityExist(Beneficiary arg)
        {

            return true;
        }

        #endregion
        /// <summary>
        /// Uses the rules built in the constructor and passes the entity straight to Validate.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
