/*
 * Checks the policyholder authorisation details in an entity's JSON data for two parties, the
 * second held in fields ending in "2nd". Text fields are checked against the text length rule, and
 * telephones and email addresses for both format and length. Null or empty values are skipped, and
 * all failures go into one FluentValidation result.
 */
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class AppProcessAuthorisationActivityTagValidator : ITagSpecificValidator
    {
        /// <summary>
        /// Postcode, country and intermediary number are treated as free text here, so only their
        /// length is checked.
        /// </summary>
        private readonly string[] textFields = new string[]
        {
            "PHAthirdPartyName",
            "PHAsurname",
            "PHAfirstName",
            "PHAstreetName",
            "PHApostcode",
            "PHACountry",
            "PHAintermediaryNo",
            "PHAthirdPartyName2nd",
            "PHAsurname2nd",
            "PHAfirstName2nd",
            "PHAstreetName2nd",
            "PHApostcode2nd",
            "PHACountry2nd",
            "PHAintermediaryNo2nd"
        };

        private readonly string[] phoneNumbers = new string[]
        {
            "PHAtelephone",
            "PHAtelephone2nd"
        };

        private readonly string[] emailAddresses = new string[]
        {
            "PHAeMail",
            "PHAeMail2nd"
        };

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            List<ValidationFailure> errors = new();

            // Each field name also serves as the failure's property name, so failures point at the
            // exact field, e.g. "PHAsurname2nd".
            foreach(string field in textFields)
            {
                var fieldValue = JsonHelpers.GetValue<string>(entity, field);
                if (!string.IsNullOrEmpty(fieldValue) && !ValidatorHelpers.IsTextLengthValid(fieldValue))
                {
                    errors.Add(new ValidationFailure(field, $"Maximum character exceeded."));
                }
            }

            foreach (string field in phoneNumbers)
            {
                var fieldValue = JsonHelpers.GetValue<string>(entity, field);
                // A missing phone passes; a present one is checked for format and length
                // independently, so it can yield two failures.
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    if (!ValidatorHelpers.IsValidPhoneNumber(fieldValue))
                    {
                        errors.Add(new ValidationFailure(field, $"Invalid Phone Number."));
                    }
                    if (!ValidatorHelpers.IsLengthValid(fieldValue))
                    {
                        errors.Add(new ValidationFailure(field, $"Maximum digit exceeded."));
                    }
                }
            }

            foreach (string field in emailAddresses)
            {
                var fieldValue = JsonHelpers.GetValue<string>(entity, field);
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    // Email values get the same pair of independent checks, using the email rule.
                    if (!ValidatorHelpers.IsValidEmail(fieldValue))
                    {
                        errors.Add(new ValidationFailure(field, $"Invalid email address."));
                    }
                    if (!ValidatorHelpers.IsLengthValid(fieldValue))
                    {
                        errors.Add(new ValidationFailure(field, $"Maximum character exceeded."));
                    }
                }
            }

            // With no failures, the result passes.
            return new ValidationResult(errors);
        }
    }
}
