/*
 * Validates the beneficiary clause in an entity's JSON data. The BCSpecificBeneficiary and
 * BCProfessionalOrigin flags are read first. When the first is set, up to four beneficiaries are
 * checked, each through the same base property names plus a suffix, for text length, a percentage
 * and a birth or incorporation date. The loan fields are checked afterwards whatever the flags
 * say, and every failure goes into one FluentValidation result.
 */
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class AppProcessBeneficiaryClauseActivityTagValidator : ITagSpecificValidator
    {
        /// <summary>
        /// Suffixes appended to base names to address each beneficiary: the first uses the bare
        /// name, e.g. "BCRelation", and the third uses "BCRelation3rd".
        /// </summary>
        private readonly string[] suffix = new string[]
        {
            "", "2nd", "3rd", "4th"
        };

        private readonly string[] textFieldsForBeneficiary = new string[]
        {
            "BCFirstBeneficiaryRank",
            "BCRelation",
            "BCFirstBeneficiaryRelationToPolicyholder",
            "BCFirstBeneficiarySubsidiaryBeneficiary",
        };
        /// <summary>
        /// These fields get the same length check as the list above, and an empty value is skipped
        /// here as well.
        /// </summary>
        private readonly string[] textRequiredFieldsForBeneficiary = new string[]
        {
            "BCFirstBeneficiaryNameOrCorporateName",
            "BCFirstBeneficiaryFirstName",
            "BCFirstBeneficiaryStreetNameAndNumber",
            "BCFirstBeneficiaryPostcodeAndTownOrCity",
            "BCCountry",
            "BCFirstBeneficiaryBirthPlace",
        };

        private readonly string[] otherTextFields = new string[]
        {
            "BCLoadNameAndAddress",
            "BCPurposeOfTheLoan",
        };

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            List<ValidationFailure> errors = new();

            bool beneficiaryWithSpecificIdentity = JsonHelpers.GetValue<bool>(entity, "BCSpecificBeneficiary");
            bool professionalBusinessCapacity = JsonHelpers.GetValue<bool>(entity, "BCProfessionalOrigin");

            // Both flags set is reported as an error, but the beneficiary checks below still run.
            if (beneficiaryWithSpecificIdentity && professionalBusinessCapacity)
            {
                // The failure's property name joins both flags, so the message applies to the
                // pair.
                errors.Add(new ValidationFailure("BCSpecificBeneficiary & BCProfessionalOrigin", "Select only one."));
            }

            // Beneficiary details are validated only when BCSpecificBeneficiary is set. With only
            // BCProfessionalOrigin set they are not checked.
            if (beneficiaryWithSpecificIdentity)
            {
                // Whenever this branch runs, the first beneficiary is checked. Beneficiary i, for
                // i from 1 to 3, is checked only when BCAddAnotherBeneficiary plus the previous
                // suffix reads exactly "YES"; for example, i = 2 reads
                // "BCAddAnotherBeneficiary2nd" and checks the fields ending in "3rd".
                for (int i = 0; i < 4; i++)  //max limit = 4
                {
                    string shouldAdd = "YES";
                    if (i != 0)
                    {
                        // Each beneficiary depends only on its own flag, not on earlier ones, so
                        // if "BCAddAnotherBeneficiary2nd" is "YES", the third beneficiary is
                        // checked even when the second is not.
                        shouldAdd = JsonHelpers.GetValue<string>(entity, "BCAddAnotherBeneficiary" + suffix[i - 1]);
                    }

                    if (shouldAdd == "YES")
                    {
                        foreach (string field in textFieldsForBeneficiary)
                        {
                            var fieldValue = JsonHelpers.GetValue<string>(entity, field + suffix[i]);
                            if (!string.IsNullOrEmpty(fieldValue) && !ValidatorHelpers.IsTextLengthValid(fieldValue))
                            {
                                errors.Add(new ValidationFailure(field + suffix[i], $"Maximum character exceeded."));
                            }
                        }

                        foreach (string field in textRequiredFieldsForBeneficiary)
                        {
                            var fieldValue = JsonHelpers.GetValue<string>(entity, field + suffix[i]);
                            if (!string.IsNullOrEmpty(fieldValue) && !ValidatorHelpers.IsTextLengthValid(fieldValue))
                            {
                                errors.Add(new ValidationFailure(field + suffix[i], $"Maximum character exceeded."));
                            }
                        }

                        // The percentage is read per beneficiary and tested for range and length
                        // separately, so one value can produce two failures.
                        string percentage = JsonHelpers.GetValue<string>(entity, "BCFirstBeneficiaryPercentage" + suffix[i]);
                        if (!string.IsNullOrEmpty(percentage))
                        {
                            if (!ValidatorHelpers.IsPercentValue(percentage))
                            {
                                errors.Add(new ValidationFailure("BCFirstBeneficiaryPercentage" + suffix[i], $"Percent should be 0 to 100."));
                            }
                            if (!ValidatorHelpers.IsNumberLengthValid(percentage))
                            {
                                errors.Add(new ValidationFailure("BCFirstBeneficiaryPercentage" + suffix[i], $"Maximum digit exceeded."));
                            }
                        }

                        // Only a non-empty date is tested, so a missing date passes.
                        string birthIncorporationDate = JsonHelpers.GetValue<string>(entity, "BCFirstBeneficiaryBirthOrIncorporationDate" + suffix[i]);
                        if (!string.IsNullOrEmpty(birthIncorporationDate) && !ValidatorHelpers.IsValidDate(birthIncorporationDate))
                        {
                            errors.Add(new ValidationFailure("BCFirstBeneficiaryBirthOrIncorporationDate" + suffix[i], $"Invalid Date."));
                        }
                    }
                }
            }

            // The loan fields are checked regardless of both flags and outside the loop, so they
            // use bare names with no suffix.
            foreach (string field in otherTextFields)
            {
                var fieldValue = JsonHelpers.GetValue<string>(entity, field);
                if (!string.IsNullOrEmpty(fieldValue) && !ValidatorHelpers.IsTextLengthValid(fieldValue))
                {
                    errors.Add(new ValidationFailure(field, $"Maximum character exceeded."));
                }
            }

            return new ValidationResult(errors);
        }
    }
}
