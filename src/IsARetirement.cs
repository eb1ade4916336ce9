/*
 * Validates a Retirement record with FluentValidation rules that are declared once in the
 * constructor and run when IsSatisfiedby calls Validate. All rules sit inside one When block that
 * fires only if the object's runtime type is exactly Retirement, so an instance of a subclass gets
 * no checks at all. Each property rule stops at its first failing check, and most rules are
 * skipped when the value is null, empty or NaN, so optional fields pass when they are absent.
 * Failures carry message keys rather than display text. The security context provider is read only
 * by the login check helper.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System;
using System.Linq.Expressions;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;

namespace TagValidators
{
    public class IsARetirement : ITagSpecificValidator<Retirement>
    {
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Read on each call of IsLoginUser to fetch the current security context.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;

        public IsARetirement(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;   
            // Comparing with GetType() instead of a type test means derived types fail this
            // condition. The rules are registered now, but the condition is checked again on every
            // Validate call.
            When(model => model.GetType() == typeof(Retirement), () =>
            {
                // ApplyConditionTo.CurrentValidator ties the non-empty condition to the
                // maximum-length check alone. The required and minimum-length checks therefore
                // still run on a null or empty Title, and Stop cascade reports only the first of
                // them that fails. For example, a 60-character Title passes the first two checks
                // and then fails with ERR_MSG_MAX_LENGTH_FIFTY.
                RuleFor(p => p.Title)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")               
                    .When(p => !string.IsNullOrEmpty(p.Title), ApplyConditionTo.CurrentValidator);

                // Here the When applies to every check in the chain, so an absent contract number
                // skips the whole rule.
                RuleFor(p => p.ContractNumber)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY")               
                    .When(p => !string.IsNullOrEmpty(p.ContractNumber));

                // Nullable amounts are checked only when they are present and not NaN. With Stop
                // cascade, a value that fails the positivity check reports only
                // ERR_MSG_MINIMUM_VALUE_ZERO and never reaches the digit limit.
                RuleFor(p => p.EstimatedAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT")
                    .When(p => p.EstimatedAmount.HasValue && !double.IsNaN(p.EstimatedAmount.Value)); 

                // Same pattern as the estimated amount, but it uses the eighteen-digit limit
                // helper.
                RuleFor(p => p.AnnualPayment)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEighteenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHTEEN_DIGIT")               
                    .When(p => p.AnnualPayment.HasValue && !double.IsNaN(p.AnnualPayment.Value));    

                // Same guard and order, but the ceiling comes from the twenty-five maximum helper.
                RuleFor(p => p.AnnualPaymentIncrementRate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxTwentyFive).WithMessage("ERR_MSG_MAXIMUM_VALUE_TWENTY_FIVE")               
                    .When(p => p.AnnualPaymentIncrementRate.HasValue && !double.IsNaN(p.AnnualPaymentIncrementRate.Value));    
                
                RuleFor(p => p.MonthlyPension)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEighteenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHTEEN_DIGIT")               
                    .When(p => p.MonthlyPension.HasValue && !double.IsNaN(p.MonthlyPension.Value));
                
                RuleFor(p => p.PensionAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT")               
                    .When(p => p.PensionAmount.HasValue && !double.IsNaN(p.PensionAmount.Value)); 
                
                // No lower bound is checked here, and the rate is ignored for any other Type
                // value, including null. For example, Type "PENSION_WITH_INTEREST" with a rate of
                // 30 goes to the twenty-five maximum check, while the same rate with any other
                // Type passes.
                RuleFor(p => p.InterestRate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValueMaxTwentyFive).WithMessage("ERR_MSG_MAXIMUM_VALUE_TWENTY_FIVE")               
                    .When(p => p.InterestRate.HasValue && (p.Type == "PENSION_WITH_INTEREST" || p.Type == "ONE_TYPE_INVESTMENT_WITH_INTEREST"));    

                // The allowed fund types come from DataValidationHelper and not from this class.
                // An empty fund type is not checked.
                RuleFor(p => p.FundType)
                    .Cascade(CascadeMode.Stop)
                    .Must(DataValidationHelper.IsValidRetirementFundType).WithMessage("INVALID_RETIREMENT_FUND_TYPE")      
                    .When(p => !string.IsNullOrEmpty(p.FundType));    

                // Term has no null guard, so it is validated on every call unless it is NaN. A
                // zero Term still reaches the positivity check.
                RuleFor(p => p.Term)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxEightDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT")               
                    .When(p => !double.IsNaN(p.Term));

                // Dates are checked only for validity and not for order; StartDate and EndDate are
                // never compared with each other.
                RuleFor(p => p.StartDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")               
                    .When(p => p.StartDate.HasValue);    

                RuleFor(p => p.EndDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")               
                    .When(p => p.EndDate.HasValue);    

                // RetirementAge uses the same NaN-only guard as Term, with its ceiling taken from
                // the sixty-five maximum helper.
                RuleFor(p => p.RetirementAge)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxSixtyFive).WithMessage("ERR_MSG_MAXIMUM_VALUE_SIXTY_FIVE")               
                    .When(p => !double.IsNaN(p.RetirementAge));

                RuleFor(p => p.ContractNumber)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY")               
                    .When(p => !string.IsNullOrEmpty(p.ContractNumber));

                RuleFor(p => p.Provider)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY")               
                    .When(p => !string.IsNullOrEmpty(p.Provider));

                RuleFor(p => p.Source)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY")               
                    .When(p => !string.IsNullOrEmpty(p.Source));

                // PersonId is optional. When it is set, it must pass the GUID helper, or the rule
                // reports ERR_MSG_INVALID_ID.
                RuleFor(p => p.PersonId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID")
                    .When(p => !string.IsNullOrEmpty(p.PersonId));

                RuleFor(p => p.Description)
                    .Cascade(CascadeMode.Stop)   
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxTwentyFiveHundred).WithMessage("ERR_MSG_MAX_LENGTH_TWENTY_FIVE_HUNDRED")               
                    .When(p => !string.IsNullOrEmpty(p.Description));
                    
                // Notes have a higher minimum than the other text fields. A non-empty note that
                // the minimum-ten helper rejects fails with ERR_MSG_MIN_LENGTH_TEN before its
                // length ceiling is checked.
                RuleFor(p => p.Notes)
                    .Cascade(CascadeMode.Stop)   
                    .Must(ValidatorHelpers.IsLengthMinTen).WithMessage("ERR_MSG_MIN_LENGTH_TEN")
                    .Must(ValidatorHelpers.IsLengthMaxOneThousand).WithMessage("ERR_MSG_MAX_LENGTH_ONE_THOUSAND")               
                    .When(p => !string.IsNullOrEmpty(p.Notes));

                RuleFor(p => p.ProductPartnerDescription)
                    .Cascade(CascadeMode.Stop)   
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")               
                    .When(p => !string.IsNullOrEmpty(p.ProductPartnerDescription));
                }); 
        }

        /// <summary>
        /// Returns true when the current security context carries a user id. Neither parameter is
        /// read, and the context is fetched again on each call.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Validate runs the rules built in the constructor and gathers every property's failures
        /// into one ValidationResult instead of stopping at the first invalid property.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Retirement entity)
        {
            return Validate(entity);
        }       
    }
}
