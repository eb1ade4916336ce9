/*
 * Checks the AdditionalTINAndTaxResidenceCountry value read from the entity through JsonHelpers
 * against the helper's text length rule and returns a FluentValidation result holding any failure.
 */
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class AdditionalPremiumIdentityOfThePolicyholderActivityTagValidator : ITagSpecificValidator
    {
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            List<ValidationFailure> errors = new();

            string additionalTINAndTaxResidenceCountry = JsonHelpers.GetValue<string>(entity, "AdditionalTINAndTaxResidenceCountry");
            // A null or empty value is skipped, so an absent field passes and the result has no
            // failures.
            if (!string.IsNullOrEmpty(additionalTINAndTaxResidenceCountry))
            {
                if (!ValidatorHelpers.IsTextLengthValid(additionalTINAndTaxResidenceCountry))
                {
                    errors.Add(new ValidationFailure("AdditionalTINAndTaxResidenceCountry", "Maximum digit exceeded."));
                }
            }

            return new ValidationResult(errors);
        }
    }
}
