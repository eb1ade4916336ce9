/*
 * Validates an IntermediaryDeclaration field by field with FluentValidation rules that the
 * constructor registers once per validator instance. The rules cover the intermediary and two
 * custodian banks, checking text lengths, identifier lengths, email format and telephone format.
 * IsSatisfiedby runs every registered rule through base.Validate and returns all failures together
 * in one ValidationResult. Each failed rule adds an error carrying the fixed message attached to
 * it.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.Workflow;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IntermediaryDeclarationTagValidator : ITagSpecificValidator<IntermediaryDeclaration>
    {
        public IntermediaryDeclarationTagValidator()
        {
            // Each free-text field is length-checked only when it holds text, because the When
            // condition covers the Must before it; a null or empty value adds no error, so these
            // fields are effectively optional.
            RuleFor(p => p.IntermediaryCorporateName).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.IntermediaryCorporateName));
            RuleFor(p => p.IntermediarySurName).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.IntermediarySurName));
            RuleFor(p => p.IntermediaryFirstName).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.IntermediaryFirstName));
            RuleFor(p => p.IntermediaryStreetNameAndNumber).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.IntermediaryStreetNameAndNumber));
            RuleFor(p => p.IntermediaryPostCode).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.IntermediaryPostCode));
            RuleFor(p => p.IntermediaryOriginOfAcquaintance).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.IntermediaryOriginOfAcquaintance));
            RuleFor(p => p.IntermediaryFollowingInfo).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.IntermediaryFollowingInfo));
            // The same optional length rule repeats for the first and second custodian bank
            // fields; a new field of this kind needs its own line, since nothing here loops over
            // the properties.
            RuleFor(p => p.FirstIntermediaryCustodianBankCorporateName).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.FirstIntermediaryCustodianBankCorporateName));
            RuleFor(p => p.FirstIntermediaryCustodianBankSurName).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.FirstIntermediaryCustodianBankSurName));
            RuleFor(p => p.FirstIntermediaryCustodianBankFirstName).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.FirstIntermediaryCustodianBankFirstName));
            RuleFor(p => p.FirstIntermediaryCustodianBankStreetNameAndNumber).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.FirstIntermediaryCustodianBankStreetNameAndNumber));
            RuleFor(p => p.FirstIntermediaryCustodianBankPostCode).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.FirstIntermediaryCustodianBankPostCode));
            RuleFor(p => p.FirstIntermediaryCustodianBankOriginOfAcquaintance).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.FirstIntermediaryCustodianBankOriginOfAcquaintance));
            RuleFor(p => p.FirstIntermediaryCustodianBankFollowingInfo).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.FirstIntermediaryCustodianBankFollowingInfo));
            RuleFor(p => p.SecondIntermediaryCustodianBankCorporateName).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.SecondIntermediaryCustodianBankCorporateName));
            RuleFor(p => p.SecondIntermediaryCustodianBankSurName).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.SecondIntermediaryCustodianBankSurName));
            RuleFor(p => p.SecondIntermediaryCustodianBankFirstName).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.SecondIntermediaryCustodianBankFirstName));
            RuleFor(p => p.SecondIntermediaryCustodianBankStreetNameAndNumber).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.SecondIntermediaryCustodianBankStreetNameAndNumber));
            RuleFor(p => p.SecondIntermediaryCustodianBankPostCode).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.SecondIntermediaryCustodianBankPostCode));
            RuleFor(p => p.SecondIntermediaryCustodianBankOriginOfAcquaintance).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.SecondIntermediaryCustodianBankOriginOfAcquaintance));
            RuleFor(p => p.SecondIntermediaryCustodianBankFollowingInfo).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.").When(p => !string.IsNullOrEmpty(p.SecondIntermediaryCustodianBankFollowingInfo));


            // These rules have no When, so IsLengthValid is called on every value, including null
            // or empty ones, and how those pass depends on that helper alone.
            RuleFor(p => p.IntermediaryNumber).Must(ValidatorHelpers.IsLengthValid).WithMessage("Maximum character exceeded.");
            RuleFor(p => p.FirstIntermediaryCustodianBankManagerNumber).Must(ValidatorHelpers.IsLengthValid).WithMessage("Maximum character exceeded.");
            RuleFor(p => p.SecondIntermediaryCustodianBankManagerNumber).Must(ValidatorHelpers.IsLengthValid).WithMessage("Maximum character exceeded.");

            // Cascade(CascadeMode.Stop) ends this rule at its first failing check, so an invalid
            // address reports only "Invalid email address.". The When sits after the format check,
            // so FluentValidation applies it only to that check. The length check after it still
            // runs on null or empty input. For example, "" skips the format check and goes
            // straight to IsTextLengthValid.
            RuleFor(p => p.IntermediaryEmail).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidEmail).WithMessage("Invalid email address.").When(p => p.IntermediaryEmail != null && p.IntermediaryEmail != string.Empty).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.");
            RuleFor(p => p.FirstIntermediaryCustodianBankEmail).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidEmail).WithMessage("Invalid email address.").When(p => p.FirstIntermediaryCustodianBankEmail != null && p.FirstIntermediaryCustodianBankEmail != string.Empty).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.");
            RuleFor(p => p.SecondIntermediaryCustodianBankEmail).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidEmail).WithMessage("Invalid email address.").When(p => p.SecondIntermediaryCustodianBankEmail != null && p.SecondIntermediaryCustodianBankEmail != string.Empty).Must(ValidatorHelpers.IsTextLengthValid).WithMessage("Maximum character exceeded.");

            // Telephone rules follow the email pattern: format first, then length through
            // IsLengthValid with a digit-specific message. A malformed number stops before the
            // length check, and an empty one skips only the format check.
            RuleFor(p => p.IntermediaryTelephone).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidTelephoneNumber).WithMessage("Invalid Phone Number.").When(p => p.IntermediaryTelephone != null && p.IntermediaryTelephone != string.Empty).Must(ValidatorHelpers.IsLengthValid).WithMessage("Maximum digit exceeded.");
            RuleFor(p => p.FirstIntermediaryCustodianBankTelephone).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidTelephoneNumber).WithMessage("Invalid Phone Number.").When(p => p.FirstIntermediaryCustodianBankTelephone != null && p.FirstIntermediaryCustodianBankTelephone != string.Empty).Must(ValidatorHelpers.IsLengthValid).WithMessage("Maximum digit exceeded.");
            RuleFor(p => p.SecondIntermediaryCustodianBankTelephone).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidTelephoneNumber).WithMessage("Invalid Phone Number.").When(p => p.SecondIntermediaryCustodianBankTelephone != null && p.SecondIntermediaryCustodianBankTelephone != string.Empty).Must(ValidatorHelpers.IsLengthValid).WithMessage("Maximum digit exceeded.");
        }

        private bool IsLoginUser(string arg)
        {
            return false;
        }

        /// <summary>
        /// Returns the result of base.Validate, which evaluates the rules built in the constructor.
        /// Failures are reported in the result rather than thrown, so callers must inspect IsValid
        /// or Errors.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(IntermediaryDeclaration entity)
        {
            return base.Validate(entity);
        }
    }
}
