/*
 * Validates the values given for three fund groups in an entity's JSON data: the dedicated funds,
 * the external and internal fund, and the EvbeRoEuroSecure value. Each group is checked only when
 * its status flag reads true, and its PercentOrAmount setting then picks the rule. Percent values
 * must pass the percent and number length checks, and amount values the positive and number length
 * checks. The groups are checked independently, and every failure found goes into one
 * FluentValidation result.
 */
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class AllocationAndDistributionActivityTagValidator : ITagSpecificValidator
    {
        /// <summary>
        /// Property names of the four dedicated fund values; each name is both read from the entity
        /// and used as the failure's property name and in its message.
        /// </summary>
        private readonly string[] dedicatedFunds = new string[]
        {
            "FirstDedicatedFundValue",
            "SecondDedicatedFundValue",
            "ThirdDedicatedFundValue",
            "FourthDedicatedFundValue"
        };

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            List<ValidationFailure> errors = new();

            // Dedicated Fund Validation
            if (JsonHelpers.GetValue<bool>(entity, "OneOrMoreDedicatedFundStatus"))
            {
                // The setting is compared to "PERCENT" and "AMOUNT" exactly and case-sensitively;
                // any other value, such as null or "percent", selects neither branch and the funds
                // go unchecked.
                var percentOrAmount = JsonHelpers.GetValue<string>(entity, "OneOrMoreDedicatedFundPercentOrAmount");
                if (percentOrAmount == "PERCENT")
                {
                    foreach (var item in dedicatedFunds)
                    {
                        var fieldValue = JsonHelpers.GetValue<string>(entity, item);
                        if (!string.IsNullOrEmpty(fieldValue))
                        {
                            // The || stops at the first failing check, so each fund adds at most
                            // one failure; for example, "150" failing the percent check is not
                            // also tested for length. Empty funds are skipped, so none of the four
                            // is required.
                            if (!ValidatorHelpers.IsPercentValue(fieldValue) || !ValidatorHelpers.IsNumberLengthValid(fieldValue))
                            {
                                errors.Add(new ValidationFailure(item, $"{item} is invalid"));
                            }
                        }
                    }
                }
                // This is a separate if rather than an else, but the setting cannot equal both
                // strings, so at most one of the two loops runs.
                if (percentOrAmount == "AMOUNT")
                {
                    foreach (var item in dedicatedFunds)
                    {
                        var fieldValue = JsonHelpers.GetValue<string>(entity, item);
                        if (!string.IsNullOrEmpty(fieldValue))
                        {
                            if (!ValidatorHelpers.IsPositiveValue(fieldValue) || !ValidatorHelpers.IsNumberLengthValid(fieldValue))
                            {
                                errors.Add(new ValidationFailure(item, $"{item} is invalid"));
                            }
                        }
                    }
                }
            }

            // ExternalAndInternalFund Validation
            if (JsonHelpers.GetValue<bool>(entity, "ExternalAndInternalFundStatus"))
            {
                var percentOrAmount = JsonHelpers.GetValue<string>(entity, "ExternalAndInternalFundPercentOrAmount");
                if (percentOrAmount == "PERCENT")
                {
                    // The same ExternalAndInternalFundValue field is read in both branches; only
                    // the rule applied differs.
                    var externalFundValue = JsonHelpers.GetValue<string>(entity, "ExternalAndInternalFundValue");
                    if (!string.IsNullOrEmpty(externalFundValue))
                    {
                        if (!ValidatorHelpers.IsPercentValue(externalFundValue) || !ValidatorHelpers.IsNumberLengthValid(externalFundValue))
                        {
                            errors.Add(new ValidationFailure("ExternalAndInternalFundValue", $"ExternalAndInternalFundValue is invalid"));
                        }
                    }
                }

                if (percentOrAmount == "AMOUNT")
                {
                    var externalFundValue = JsonHelpers.GetValue<string>(entity, "ExternalAndInternalFundValue");
                    if (!string.IsNullOrEmpty(externalFundValue))
                    {
                        if (!ValidatorHelpers.IsPositiveValue(externalFundValue) || !ValidatorHelpers.IsNumberLengthValid(externalFundValue))
                        {
                            errors.Add(new ValidationFailure("ExternalAndInternalFundValue", $"ExternalAndInternalFundValue is invalid"));
                        }
                    }
                }
            }

            // EvbeRoEuroSecure validation 
            if (JsonHelpers.GetValue<bool>(entity, "EvbeRoEuroSecureStatus"))
            {
                // Follows the same pattern as the two groups above, for the single
                // EvbeRoEuroSecureValue field.
                var percentOrAmount = JsonHelpers.GetValue<string>(entity, "EvbeRoEuroSecurePercentOrAmount");
                if (percentOrAmount == "PERCENT")
                {
                    var euroSecureValue = JsonHelpers.GetValue<string>(entity, "EvbeRoEuroSecureValue");
                    if (!string.IsNullOrEmpty(euroSecureValue))
                    {
                        if (!ValidatorHelpers.IsPercentValue(euroSecureValue) || !ValidatorHelpers.IsNumberLengthValid(euroSecureValue))
                        {
                            errors.Add(new ValidationFailure("EvbeRoEuroSecureValue", $"EvbeRoEuroSecureValue is invalid"));
                        }
                    }
                }

                if (percentOrAmount == "AMOUNT")
                {
                    var euroSecureValue = JsonHelpers.GetValue<string>(entity, "EvbeRoEuroSecureValue");
                    if (!string.IsNullOrEmpty(euroSecureValue))
                    {
                        if (!ValidatorHelpers.IsPositiveValue(euroSecureValue) || !ValidatorHelpers.IsNumberLengthValid(euroSecureValue))
                        {
                            errors.Add(new ValidationFailure("EvbeRoEuroSecureValue", $"EvbeRoEuroSecureValue is invalid"));
                        }
                    }
                }
            }

            // An empty list gives a result with no failures, which is what happens when no flag
            // reads true or no present value fails.
            return new ValidationResult(errors);
        }
    }
}
