/*
 * Validates an SNAdvisorPromotion with FluentValidation rules that the constructor declares and
 * IsSatisfiedby runs. The constructor stores the two injected services, then registers all rules
 * inside one When block. That block applies only when the instance's runtime type is exactly
 * SNAdvisorPromotion. Name, Description, StartDate, EndDate and Priority are checked as required,
 * while the filter lists, contract expiry dates and SuperProductType are checked only when
 * present. Each property's chain stops at its first failure, so at most one message is reported
 * per property.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.Workflow;

namespace TagValidators
{
    public class IsASnAdvisorPromotion : ITagSpecificValidator<SNAdvisorPromotion>
    {
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Supplies the current security context, whose UserId IsLoginUser reads.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;
        public IsASnAdvisorPromotion(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Because this compares with GetType() rather than a type test, an instance of a type
            // derived from SNAdvisorPromotion matches none of the rules below.
            When(model => model.GetType() == typeof(SNAdvisorPromotion), () =>
            {
                // With CascadeMode.Stop, a Name that fails IsValid reports only ERR_MSG_REQUIRED,
                // and none of the later string or length checks run.
                RuleFor(p => p.Name)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                // Description has a minimum-length check but, unlike Name, no maximum-length
                // check.
                RuleFor(p => p.Description)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR");

                // StartDate and EndDate are each checked on their own, and no rule here compares
                // one with the other.
                RuleFor(p => p.StartDate)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");

                RuleFor(p => p.EndDate)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");

                // A null Gender skips this rule, so an absent filter raises no error. A present
                // one must pass the array check before its elements are checked as strings.
                When(p => p.Gender != null, () =>
                {
                    RuleFor(p => p.Gender)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                    .Must(ValidatorHelpers.IsValidStringArray).WithMessage("ERR_MSG_STRING_ARRAY");
                });

                When(p => p.CityFilters != null, () =>
                {
                    RuleFor(p => p.CityFilters)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                    .Must(ValidatorHelpers.IsValidStringArray).WithMessage("ERR_MSG_STRING_ARRAY");
                });

                When(p => p.PostalCode != null, () =>
                {
                    RuleFor(p => p.PostalCode)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                    .Must(ValidatorHelpers.IsValidStringArray).WithMessage("ERR_MSG_STRING_ARRAY");
                });

                When(p => p.PartnerName != null, () =>
                {
                    RuleFor(p => p.PartnerName)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                    .Must(ValidatorHelpers.IsValidStringArray).WithMessage("ERR_MSG_STRING_ARRAY");
                });

                // Priority is required and must pass the string check, and both failures report
                // ERR_MSG_REQUIRED.
                RuleFor(p => p.Priority)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_REQUIRED");

                // The HasValue guard means an unset nullable date raises no error, and only a
                // supplied date is checked for validity.
                When(p => p.ContractExpiringMinEndDate.HasValue, () =>
                {
                    RuleFor(p => p.ContractExpiringMinEndDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");
                });

                When(p => p.ContractExpiringMaxEndDate.HasValue, () =>
                {
                    RuleFor(p => p.ContractExpiringMaxEndDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");
                });

                When(p => p.ProductType != null, () =>
                {
                    RuleFor(p => p.ProductType)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                    .Must(ValidatorHelpers.IsValidStringArray).WithMessage("ERR_MSG_STRING_ARRAY");
                });

                // SuperProductType is checked as a single string rather than an array, and only
                // when it is not null.
                When(p => p.SuperProductType != null, () =>
                {
                    RuleFor(p => p.SuperProductType)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_REQUIRED");
                });
            });
        }

        /// <summary>
        /// The result depends only on whether the current security context carries a UserId, and
        /// both arguments are ignored.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs every rule registered in the constructor against entity and returns the collected
        /// failures, or an empty result when all rules pass.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SNAdvisorPromotion entity)
        {
           return Validate(entity);
        }
    }
}
