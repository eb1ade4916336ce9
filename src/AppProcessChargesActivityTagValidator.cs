/*
 * Validates the charges and asset allocation section of an entity's JSON data. Free text fields
 * are checked for length and percentage fields for range and number length. At least one asset
 * category must have both a minimum and a maximum percentage filled. The category count lives in
 * an instance field that is reset at the start of each call, and all failures go into one
 * FluentValidation result.
 */
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;


namespace TagValidators
{
    public class AppProcessChargesActivityTagValidator : ITagSpecificValidator
    {
        private readonly string[] textFields = new string[]
        {
            "PCAllInFee",
            "PCSpecificInstruction",
            "PCother",
            "PCFirstISINNumber",
            "PCFirstISINName"
        };

        /// <summary>
        /// Fields checked with the percent rule; the min and max names here are the same names the
        /// category loop builds, so those values are range-checked as well as counted.
        /// </summary>
        private readonly string[] pecentFields = new string[]
        {
            "PCFinancialManagementChargePercentage",
            "PCCustodyChargePercentage",
            "PCBondMinPercentage",
            "PCBondMaxPercentage",
            "PCEquitiesMinPercentage",
            "PCEquitiesMaxPercentage",

            "PCBondsFundMinPercentage",
            "PCBondsFundMaxPercentage",
            "PCEquityFundMinPercentage",
            "PCEquityFundMaxPercentage",
            "PCMoneyMarketFundMinPercentage",
            "PCMoneyMarketFundMaxPercentage",
            "PCHedgeFundMinPercentage",
            "PCHedgeFundMaxPercentage",
            "PCCommodityFundMinPercentage",
            "PCCommodityFundMaxPercentage",
            "PCPrivateEquityFundMinPercentage",
            "PCPrivateEquityFundMaxPercentage",
            "PCRealStateFundMinPercentage",
            "PCRealStateFundMaxPercentage",
            "PCCashMinPercentage",
            "PCCashMaxPercentage",
            "PCFirstISINPercentage"
        };

        /// <summary>
        /// Base names of the asset categories; appending "MinPercentage" or "MaxPercentage" gives
        /// the field names, e.g. "PCBond" becomes "PCBondMinPercentage".
        /// </summary>
        private readonly string[] assetCategories = new string[]
        {
            "PCBond",
            "PCEquities",
            "PCBondsFund",
            "PCEquityFund",
            "PCMoneyMarketFund",
            "PCHedgeFund",
            "PCCommodityFund",
            "PCPrivateEquityFund",
            "PCRealStateFund",
            "PCCash"
        };

        private int counter = 0;

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            List<ValidationFailure> errors = new();

            // The reset is needed because the field outlives the call; without it, a count from an
            // earlier entity would let a later one with no filled category pass.
            counter = 0;

            foreach (string field in textFields)
            {
                var fieldValue = JsonHelpers.GetValue<string>(entity, field);
                if(!string.IsNullOrEmpty(fieldValue) && !ValidatorHelpers.IsTextLengthValid(fieldValue))
                {
                    errors.Add(new ValidationFailure(field, $"Maximum character exceeded."));
                }
            }

            foreach(string field in pecentFields)
            {
                var fieldValue = JsonHelpers.GetValue<string>(entity, field);
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    if (!ValidatorHelpers.IsPercentValue(fieldValue))
                    {
                        errors.Add(new ValidationFailure(field, $"Percent should be 0 to 100."));
                    }
                    if (!ValidatorHelpers.IsNumberLengthValid(fieldValue))
                    {
                        errors.Add(new ValidationFailure(field, $"Maximum digit exceeded."));
                    }
                }
            }

            foreach(string asset in  assetCategories)
            {
                var minFieldValue = JsonHelpers.GetValue<string>(entity, asset + "MinPercentage");
                var maxFieldValue = JsonHelpers.GetValue<string>(entity, asset + "MaxPercentage");
                // A category counts only when both bounds are non-empty; a minimum without a
                // maximum adds nothing. Values are counted whether or not they passed the percent
                // checks above.
                if (!string.IsNullOrEmpty(minFieldValue) && !string.IsNullOrEmpty(maxFieldValue))
                {
                    counter = counter + 1;
                }
            }
            // Only zero versus non-zero matters, so one filled pair out of the ten categories is
            // enough.
            if(counter == 0)
            {
                errors.Add(new ValidationFailure("Pecent Fields", "Please fill at least one asset catagory."));
            }


            return new ValidationResult(errors);
        }
    }
}
