/*
 * Checks the policy details of a ProductOfNLIVehicle. The constructor registers rules that run
 * only for that exact runtime type, and IsSatisfiedby returns every failure at once. PolicyNumber,
 * Insurance and PaymentFrequency are always checked. Premium and the contract dates depend on
 * PolicyType, which picks between the new-application and change-policy rule groups.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.Workflow;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsANLIVehiclePolicyDetailsActivity : ITagSpecificValidator<ProductOfNLIVehicle>
    {
        public IsANLIVehiclePolicyDetailsActivity()
        {
            When(model => model.GetType() == typeof(ProductOfNLIVehicle), buildRule);
        }
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ProductOfNLIVehicle entity)
        {
            return this.Validate(entity);
        }

        private void buildRule()
        {
            // The Stop cascade reports only the first failure for the property: a value failing
            // IsValid yields just ERR_MSG_REQUIRED, and the length checks after it are skipped.
            RuleFor(p => p.PolicyNumber)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid)
                .WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinTwo)
                .WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                .Must(ValidatorHelpers.IsLengthMaxThirty)
                .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY");

            RuleFor(p => p.Insurance)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid)
                .WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinTwo)
                .WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                .Must(ValidatorHelpers.IsLengthMaxThirty)
                .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY");

            RuleFor(p => p.PaymentFrequency)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid)
                .WithMessage("ERR_MSG_REQUIRED");

            // The When applies to the whole rule, so Premium is required only when PolicyType
            // equals exactly "new application". The string comparison is case-sensitive, so any
            // other spelling skips the rule.
            RuleFor(p => p.Premium)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid)
                .WithMessage("ERR_MSG_REQUIRED")
                .When(p => p.PolicyType == "new application");

            // Both When conditions must hold. A null date is skipped, so these dates are optional
            // and only their validity is checked, and only for new applications.
            RuleFor(p => p.ContractStartDate)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidDateTime)
                .WithMessage("ERR_MSG_VALID_DATE")
                .When(p => p.ContractStartDate.HasValue)
                .When(p => p.PolicyType == "new application");

            RuleFor(p => p.ContractEndDate)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidDateTime)
                .WithMessage("ERR_MSG_VALID_DATE")
                .When(p => p.ContractEndDate.HasValue)
                .When(p => p.PolicyType == "new application");

            // The change-policy dates follow the same pattern. With any other PolicyType, neither
            // the six date rules nor the Premium rule runs.
            RuleFor(p => p.NewContractStartDate)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidDateTime)
                .WithMessage("ERR_MSG_VALID_DATE")
                .When(p => p.NewContractStartDate.HasValue)
                .When(p => p.PolicyType == "change policy");

            RuleFor(p => p.OriginalContractEndDate)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidDateTime)
                .WithMessage("ERR_MSG_VALID_DATE")
                .When(p => p.OriginalContractEndDate.HasValue)
                .When(p => p.PolicyType == "change policy");

            RuleFor(p => p.NewContractEndDate)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidDateTime)
                .WithMessage("ERR_MSG_VALID_DATE")
                .When(p => p.NewContractEndDate.HasValue)
                .When(p => p.PolicyType == "change policy");
        }
    }
}
