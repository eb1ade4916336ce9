/*
 * Validates a BankAccount by registering per-property FluentValidation rules in the constructor
 * and running them through IsSatisfiedby. Each rule reports a message key rather than display
 * text. Most optional fields are checked only when they hold a value, while Title is always
 * checked. AccountNo is checked, and Balance is checked when present, only for accounts whose
 * AccountType is "Manual". The rules are fixed at construction, so each instance applies the same
 * rule set to every entity it validates.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    /// <summary>
    /// Tag-specific validator for BankAccount; callers reach its rules through IsSatisfiedby.
    /// </summary>
    public class IsABankAccount : ITagSpecificValidator<BankAccount>
    {
        /// <summary>
        /// Repository injected alongside the security context and kept for the lifetime of the
        /// validator.
        /// </summary>
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Source of the current security context, read by IsLoginUser.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;

        /// <summary>
        /// Rules must be registered here, before any call to Validate, because FluentValidation
        /// builds its rule list from constructor calls.
        /// </summary>
        public IsABankAccount(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // Exact type comparison, so an instance of a class derived from BankAccount skips
            // every rule below and validates with no errors.
            this.When(model => model.GetType() == typeof(BankAccount), () =>
            {
                // Title has no trailing When, so a null or empty title still reaches the first
                // check; CascadeMode.Stop then reports only the first failing message, not all
                // three.
                RuleFor(p => p.Title)
                       .Cascade(CascadeMode.Stop)
                         .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                         .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                         .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                       // A trailing When applies to every Must in the chain, so a null or empty
                       // Name skips both length checks and yields no error.
                       RuleFor(p => p.Name)
                       .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                        .Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY")
                        .When(p=>!string.IsNullOrEmpty(p.Name));

                       RuleFor(p => p.IBANNo)
                       .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                        .When(p=>!string.IsNullOrEmpty(p.IBANNo));

                           RuleFor(p => p.BankCode)
                           .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                        .When(p=>!string.IsNullOrEmpty(p.BankCode));

                            RuleFor(p => p.AccountType)
                             .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValidAccountType).WithMessage("ERR_MSG_ACC_TYPE")
                         .When(p=>!string.IsNullOrEmpty(p.AccountType));

                        // Balance is checked only when it has a value and AccountType equals
                        // "Manual" exactly; the comparison is case-sensitive, so "manual" skips
                        // both range checks.
                        RuleFor(p => p.Balance)
                           .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValueMinMinusTenDigit).WithMessage("ERR_MSG_MIN_VALUE_MINUS_TEN_DIGIT")
                        .Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT")
                        .When(p=>p.Balance.HasValue && p.AccountType=="Manual");

                           RuleFor(p => p.Currency)
                           .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                        .Must(ValidatorHelpers.IsLengthMaxTen).WithMessage("ERR_MSG_MAX_LENGTH_TEN")
                        .When(p=>!string.IsNullOrEmpty(p.Currency));

                           RuleFor(p => p.PersonId)
                              .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID")
                        .When(p=>!string.IsNullOrEmpty(p.PersonId));

                           // For manual accounts, AccountNo goes through the required check first;
                           // any other AccountType, including null, skips the rule entirely.
                           RuleFor(p => p.AccountNo)
                              .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                        .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                        .When(p=>p.AccountType=="Manual");

                           RuleFor(p => p.Description)
                           .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                        .Must(ValidatorHelpers.IsLengthMaxTwentyFiveHundred).WithMessage("ERR_MSG_MAX_LENGTH_TWENTY_FIVE_HUNDRED")
                        .When(p=>!string.IsNullOrEmpty(p.Description));

                            // Example: Notes of "hello" is non-empty, so it runs IsLengthMinTen
                            // first; if that fails, Stop suppresses the maximum-length check and
                            // only ERR_MSG_MIN_LENGTH_TEN is reported. An empty string skips both
                            // checks.
                            RuleFor(p => p.Notes)
                            .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsLengthMinTen).WithMessage("ERR_MSG_MIN_LENGTH_TEN")
                        .Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY")
                        .When(p=>!string.IsNullOrEmpty(p.Notes));

                            // Guarded by a null check rather than IsNullOrEmpty, so an empty array
                            // is still passed to IsValidArray.
                            RuleFor(p => p.SixMonthNames)
                            .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                        .Must(ValidatorHelpers.IsValidStringArray).WithMessage("ERR_MSG_STRING_ARRAY")
                        .When(p=>p.SixMonthNames!=null);

                            RuleFor(p => p.SixMonthBalances)
                            .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                        .Must(ValidatorHelpers.IsValidDoubleArray).WithMessage("ERR_MSG_STRING_ARRAY")
                        .When(p=>p.SixMonthBalances!=null);

                            RuleFor(p => p.Status)
                            .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                        .When(p=>!string.IsNullOrEmpty(p.Status));


                        RuleFor(p => p.BIC)
                           .Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                        .When(p=>!string.IsNullOrEmpty(p.BIC));
            });
        }

        /// <summary>
        /// Returns true when the current security context carries a non-null UserId; both
        /// parameters are ignored, and the signature matches a two-argument Must predicate.
        /// </summary>
        private bool IsLoginUser(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase arg1, string arg2)
        {
            return this.siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs every rule registered in the constructor against the entity and returns the
        /// collected failures; an empty result means the entity passed.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(BankAccount entity)
        {
            return this.Validate(entity);
        }
    }
}
