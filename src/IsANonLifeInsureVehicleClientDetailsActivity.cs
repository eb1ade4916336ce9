/*
 * Validates the client and representative details of a ProductOfNLIVehicle by registering
 * FluentValidation rules once in the constructor and running them through IsSatisfiedby. Each
 * property's chain stops at its first failed check, so a property yields at most one error,
 * carried as a code string such as ERR_MSG_REQUIRED. The two dates, PersonalEmail and
 * FirstTimePassword are only checked when a value is present. Every other property's chain starts
 * with IsValid, reported as ERR_MSG_REQUIRED.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.Workflow;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    /// <summary>
    /// RuleFor, When and Validate are called unqualified, so they come from the base type; rules
    /// are built per instance in the constructor.
    /// </summary>
    public class IsANonLifeInsureVehicleClientDetailsActivity : ITagSpecificValidator<ProductOfNLIVehicle>
    {
        public IsANonLifeInsureVehicleClientDetailsActivity()
        {
            // The comparison is an exact type match, so an instance of a type derived from
            // ProductOfNLIVehicle skips every rule below and validates with no errors.
            When(model => model.GetType() == typeof(ProductOfNLIVehicle), () =>
            {
                // With CascadeMode.Stop, a one-character first name that passes IsValid fails
                // IsLengthMinTwo and reports only ERR_MSG_MIN_LENGTH_TWO, and IsLengthMaxThirty is
                // never evaluated; LastName and the representative names repeat this chain.
                RuleFor(p => p.FirstName)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinTwo)
                    .WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                    .Must(ValidatorHelpers.IsLengthMaxThirty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY");

                RuleFor(p => p.LastName)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinTwo)
                    .WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                    .Must(ValidatorHelpers.IsLengthMaxThirty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY");

                // The HasValue guard means a null date produces no error; only a supplied date is
                // run through IsValidDateTime, and RepresentativeDateOfBirth follows the same
                // pattern.
                RuleFor(p => p.DateOfBirth)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime)
                    .WithMessage("ERR_MSG_VALID_DATE")
                    .When(p => p.DateOfBirth.HasValue);

                // Citizenship gets a required check and a lower length bound only; no upper length
                // check is applied here.
                RuleFor(p => p.Citizenship)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinTwo)
                    .WithMessage("ERR_MSG_MIN_LENGTH_TWO");

                RuleFor(p => p.RepresentativeFirstName)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinTwo)
                    .WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                    .Must(ValidatorHelpers.IsLengthMaxThirty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY");

                RuleFor(p => p.RepresentativeLastName)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinTwo)
                    .WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                    .Must(ValidatorHelpers.IsLengthMaxThirty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY");

                RuleFor(p => p.RepresentativeDateOfBirth)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValidDateTime)
                    .WithMessage("ERR_MSG_VALID_DATE")
                    .When(p => p.RepresentativeDateOfBirth.HasValue);

                RuleFor(p => p.RepresentativeStreet)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinTwo)
                    .WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                    .Must(ValidatorHelpers.IsLengthMaxFifty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                RuleFor(p => p.RepresentativePostalCode)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinTwo)
                    .WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                    .Must(ValidatorHelpers.IsLengthMaxFifteen)
                    .WithMessage("ERR_MSG_MAX_LENGTH_FIFTEEN");

                RuleFor(p => p.RepresentativePlace)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinThree)
                    .WithMessage("ERR_MSG_MIN_LENGTH_THREE")
                    .Must(ValidatorHelpers.IsLengthMaxFifty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                // The format check runs before the length check, so an address that is both
                // malformed and too long reports ERR_MSG_EMAIL rather than the length message.
                RuleFor(p => p.RepresentativeEmail)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.isValidEmail)
                    .WithMessage("ERR_MSG_EMAIL")
                    .Must(ValidatorHelpers.IsLengthMaxFifty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                // As with the email, the phone format is checked before the twenty-character
                // limit, so only ERR_MSG_PHONE appears for an input failing both.
                RuleFor(p => p.RepresentativePhoneNumber)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid)
                    .WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsValidPhoneNumber)
                    .WithMessage("ERR_MSG_PHONE")
                    .Must(ValidatorHelpers.IsLengthMaxTwenty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_TWENTY");

                // A trailing When applies to both checks in the chain by default, so a null or
                // empty PersonalEmail skips the chain entirely; a non-empty one gets the same
                // format and length checks as the representative email, minus the required check.
                RuleFor(p => p.PersonalEmail)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.isValidEmail)
                    .WithMessage("ERR_MSG_EMAIL")
                    .Must(ValidatorHelpers.IsLengthMaxFifty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !string.IsNullOrEmpty(p.PersonalEmail));

                // The password is optional, but once supplied it must pass both length checks,
                // with the minimum checked first.
                RuleFor(p => p.FirstTimePassword)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinThree)
                    .WithMessage("ERR_MSG_MIN_LENGTH_THREE")
                    .Must(ValidatorHelpers.IsLengthMaxThirty)
                    .WithMessage("ERR_MSG_MAX_LENGTH_THIRTY")
                    .When(p => !string.IsNullOrEmpty(p.FirstTimePassword));
            });
        }
        
        /// <summary>
        /// Returns the full ValidationResult rather than a bool, so callers read its IsValid flag
        /// and Errors list, which holds at most one entry per property.
        /// </summary>
        public override ValidationResult IsSatisfiedby(ProductOfNLIVehicle entity)
        {
            return Validate(entity);
        }
    }
}
