/*
 * Checks the financial manager and custodian bank details in an entity's JSON data. Names and
 * addresses go through the text length rule, while phone and fax numbers and email addresses are
 * each checked for format and length. Each group of property names is held in an array and walked
 * in turn. Every failure goes into one FluentValidation result, so a single field can contribute
 * more than one.
 */
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class AppProcessAllocationActivityTagValidator : ITagSpecificValidator
    {
        /// <summary>
        /// Name and address fields; these get only the IsTextLengthValid check, a different helper
        /// from the IsLengthValid check used for phones and emails.
        /// </summary>
        private readonly string[] textFields = new string[]
        {
            "PAFinancialManagerName",
            "PAFinancialManagerStreetNameAndNumber",
            "PAFinancialManagerPostCodeAndTown",
            "PAFinancialManagerContactPersonName",
            "PAFinancialManagerContactPersonFirstName",
            "PACustodianBankName",
            "PACustodianBankStreetNameAndNumber",
            "PACustodianBankPostCodeAndTown",
            "PACustodianBankContactPersonName",
            "PACustodianBankContactPersonFirstName"
        };

        private readonly string[] numberFields = new string[]
        {
        };

        /// <summary>
        /// Telephone and fax numbers of both contact persons, all checked with the phone number
        /// rule.
        /// </summary>
        private readonly string[] phoneNumbers = new string[]
        {
            "PAFinancialManagerContactPersonTelephone",
            "PAFinancialManagerContactPersonFax",
            "PACustodianBankContactPersonTelephone",
            "PACustodianBankContactPersonFax"
        };

        /// <summary>
        /// Email fields of both contact persons.
        /// </summary>
        private readonly string[] emailAddresses = new string[]
        {
            "PAFinancialManagerContactPersonEmail",
            "PACustodianBankContactPersonEmail"
        };

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            List<ValidationFailure> errors = new();

            string percentOrAmount;

            // The && skips the length check for null or empty values, so every field here is
            // optional.
            foreach (string field in textFields)
            {
                var fieldValue = JsonHelpers.GetValue<string>(entity, field);
                if (!string.IsNullOrEmpty(fieldValue) && !ValidatorHelpers.IsTextLengthValid(fieldValue))
                {
                    errors.Add(new ValidationFailure(field, $"Maximum character exceeded."));
                }
            }

            percentOrAmount = JsonHelpers.GetValue<string>(entity, "PAOneOrMoreDedicatedFundPercentOrAmount");

            foreach (string field in numberFields)
            {
                var fieldValue = JsonHelpers.GetValue<string>(entity, field);
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    if (percentOrAmount == "AMOUNT" && !ValidatorHelpers.IsPositiveValue(fieldValue))
                    {
                        errors.Add(new ValidationFailure(field, $"Invalid Number."));
                    }

                    if (percentOrAmount == "PERCENT" && !ValidatorHelpers.IsPercentValue(fieldValue))
                    {
                        errors.Add(new ValidationFailure(field, $"Percentage should be 0 to 100."));
                    }

                    if (!ValidatorHelpers.IsNumberLengthValid(fieldValue))
                    {
                        errors.Add(new ValidationFailure(field, $"Maximum digit exceeded."));
                    }
                }
            }

            foreach (string field in phoneNumbers)
            {
                var fieldValue = JsonHelpers.GetValue<string>(entity, field);
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    // Format and length are checked separately, so a number that is both malformed
                    // and too long yields two failures: one with "Invalid Phone Number." and one
                    // with "Maximum digit exceeded.".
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
                    // These get the same two independent checks as the phone numbers, with the
                    // email rule in place of the phone rule.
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

            // Failures keep the order of the loops: text fields first, then phones, then emails.
            return new ValidationResult(errors);
        }
    }
}
