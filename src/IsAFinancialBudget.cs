/*
 * Checks a financial budget record with FluentValidation. The constructor registers the field
 * rules behind a condition that the runtime type is exactly FinancialBudget, and IsSatisfiedby
 * runs them.
 */
using FluentValidation;
using Microsoft.Extensions.Logging;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAFinancialBudget: ITagSpecificValidator<FinancialBudget>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAFinancialBudget(IValidationRepository validationRepository,
            ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // A subclass of FinancialBudget fails this equality test, so it is validated with no
            // rules and yields no errors.
            When(model => model.GetType() == typeof(FinancialBudget), InternalValidate);
        }


        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            // True whenever the current security context carries a user id. Both parameters are
            // ignored.
            return siteToken.GetSecurityContext().UserId != null;
        }

        
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(FinancialBudget entity)
        {
            return Validate(entity);
        }

        /// <summary>
        /// Cascade Stop ends each amount's chain at its first failure. A missing ExpectedIncome
        /// yields only ERR_MSG_REQUIRED. A value failing IsPositiveValue never reaches the
        /// eight-digit check. An empty or null PersonId skips the GUID check entirely.
        /// </summary>
        private void InternalValidate()
        {
            //ExpectedIncome
            RuleFor(p => p.ExpectedIncome).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");

            //ExpectedExpense
            RuleFor(p => p.ExpectedExpense).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT");

            //PersonId
            RuleFor(p => p.PersonId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID")
                .When(p => !string.IsNullOrEmpty(p.PersonId));
        }
    }
}
