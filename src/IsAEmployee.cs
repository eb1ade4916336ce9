/*
 * Holds one FluentValidation rule for entities whose runtime type is exactly Employee, registered
 * when the validator is constructed. IsSatisfiedby feeds the entity to Validate, which skips the
 * rule for every other type.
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
    public class IsAEmployee : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAEmployee(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The exact type comparison means an Employee subclass does not trigger the rule; for
            // such entities the returned result has no failures.
            When(model => model.GetType() == typeof(Employee), () =>
            {
                // Casting inside RuleFor relies on the When guard having admitted only Employee.
                // With Stop, any checks appended after Must would not run once Must fails.
                RuleFor(model => (Employee)model)
                .Cascade(CascadeMode.Stop)
                .Must(IsEntityyExist)
                .WithMessage("Entity not exist");
            });

        }

        #region private methods

        /// <summary>
        /// Always returns true, so the message below Must cannot appear in a result.
        /// </summary>
        private bool IsEntityyExist(Employee arg)
        {

            return true;
        }

        #endregion
        /// <summary>
        /// The same rule set serves every call, since rules are registered only once, in the
        /// constructor.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
