/*
 * Checks an OtherContract with FluentValidation rules that the constructor registers, and
 * IsSatisfiedby runs them through Validate, returning the collected failures. All rules sit inside
 * one condition that needs the runtime type to be exactly OtherContract. Most rules skip a null or
 * empty value and check only present values. PaymentFrequency, PartnerName and PartnerItemId have
 * no such guard. Every rule uses CascadeMode.Stop, so a property reports at most its first failing
 * check.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
namespace TagValidators
{
    public class IsAOtherContract : ITagSpecificValidator<OtherContract>
    {
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Read only by IsLoginUser to see whether the current security context carries a user id.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;
        public IsAOtherContract(IValidationRepository validationRepository,
                                ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The test is exact type equality, not "is", so an instance of a type derived from
            // OtherContract skips every rule below and validates with no failures.
            When(model => model.GetType() == typeof(OtherContract), () =>
            {
                #region DefaultValidation

                // The guard lets a null or empty title pass with no error, so only the length of a
                // present title is checked.
                RuleFor(p => p.Title)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne)
                    .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !string.IsNullOrEmpty(p.Title));

                RuleFor(p => p.ContractNumber)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne)
                    .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY")
                    .When(p => !string.IsNullOrEmpty(p.ContractNumber));

                // CategoryName is checked by IsValid only when present, so despite the
                // ERR_MSG_REQUIRED key a missing category raises nothing.
                RuleFor(p => p.CategoryName)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .When(p => !string.IsNullOrEmpty(p.CategoryName));

                // TotalPayment is nullable; null passes, and a present value that fails
                // IsPositiveValue stops there without reaching the ten-digit check.
                RuleFor(p => p.TotalPayment)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue)
                    .WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxTenDigit)
                    .WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT")
                    .When(p => p.TotalPayment.HasValue);

                RuleFor(p => p.InstallmentAmount)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsPositiveValue)
                    .WithMessage("ERR_MSG_MINIMUM_VALUE_ZERO")
                    .Must(ValidatorHelpers.IsValueMaxTenDigit)
                    .WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT")
                    .When(p => p.InstallmentAmount.HasValue);

                // No When guard here, so IsValid runs on every entity, including one whose
                // PaymentFrequency is unset.
                RuleFor(p => p.PaymentFrequency)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED");


                RuleFor(p => p.StartDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime)
                    .WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.StartDate.HasValue);

                RuleFor(p => p.EndDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime)
                    .WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.EndDate.HasValue);

                RuleFor(p => p.SignedDate)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime)
                    .WithMessage("ERR_MSG_INVALID_DATE")
                    .When(p => p.SignedDate.HasValue);

                // Unguarded, so a null or empty PartnerName is handed to IsLengthMinOne and can
                // fail with the min-length message.
                RuleFor(p => p.PartnerName)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne)
                    .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxTwoFifty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");

                RuleFor(p => p.PartnerItemId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne)
                    .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxTwoFifty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");

                RuleFor(p => p.Source)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinOne)
                    .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY")
                    .When(p => !string.IsNullOrEmpty(p.Source));

                // An empty note is accepted, but any non-empty note is held to the min-ten check
                // before the thousand check.
                RuleFor(p => p.Note)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinTen)
                    .WithMessage("ERR_MSG_MIN_LENGTH_TEN")
                    .Must(ValidatorHelpers.IsLengthMaxOneThousand)
                    .WithMessage("ERR_MSG_MAX_LENGTH_ONE_THOUSAND")
                    .When(p => !string.IsNullOrEmpty(p.Note));


                // PersonId is a string, so the id format is checked through IsValidGuid, and only
                // when a value is present.
                RuleFor(p => p.PersonId)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidGuid)
                    .WithMessage("ERR_MSG_INVALID_ID")
                    .When(p => !string.IsNullOrEmpty(p.PersonId));


                #endregion
            });
        }
        /// <summary>
        /// The two-argument shape fits a Must predicate taking the root entity and a property
        /// value; both arguments are ignored, and the result is true when the security context's
        /// UserId is not null.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs all rules registered in the constructor against the entity and returns the
        /// FluentValidation result holding every failure message key.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(OtherContract entity)
        {
            return Validate(entity);
        }
    }
}
