/*
 * Validates an Investment by requiring a non-negative Amount; IsSatisfiedby runs this single rule
 * through Validate.
 */
using FluentValidation;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.LorraNo;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAnInvestmentTagValidator : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAnInvestmentTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Matches the exact runtime type, so an object of a subclass of Investment is not
            // checked and validates without errors.
            When(model => model.GetType() == typeof(Investment), () =>
            {
                // For example, an Amount of 0 passes here, while -0.01 fails with
                // BONDS.VALIDATORS.AMOUNT.
                RuleFor(model => ((Investment)model).Amount).Cascade(CascadeMode.Stop)
                    .Must(IsPositiveValue).WithMessage("BONDS.VALIDATORS.AMOUNT");
            });

        }

        /// <summary>
        /// Zero and every value above it pass; any negative amount fails.
        /// </summary>
        private bool IsPositiveValue(double arg)
        {
            return arg >= 0;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase entity)
        {
            // Returns the FluentValidation result, which holds no errors for a valid Amount or for
            // an entity that is not an Investment.
            return Validate(entity);
        }
    }
}
