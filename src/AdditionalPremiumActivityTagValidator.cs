/*
 * Checks the PremiumAmount value read from the entity through JsonHelpers and returns a
 * FluentValidation result listing every failure; when the value is null or empty, no check runs
 * and the result has no failures.
 */
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class AdditionalPremiumActivityTagValidator : ITagSpecificValidator
    {
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            List<ValidationFailure> errors = new();

            string premiumAmount = JsonHelpers.GetValue<string>(entity, "PremiumAmount");
            if (!string.IsNullOrEmpty(premiumAmount))
            {
                if (!ValidatorHelpers.IsNumberLengthValid(premiumAmount))
                {
                    errors.Add(new ValidationFailure("Premium Amount", "Maximum digit exceeded."));
                }
                // Runs even when the length check failed, so one amount can yield two failures
                // under the same name.
                if (!ValidatorHelpers.IsPositiveValue(premiumAmount))
                {
                    errors.Add(new ValidationFailure("Premium Amount", "Premium amount should be positive."));
                }
            }

            return new ValidationResult(errors);
        }
    }
}
