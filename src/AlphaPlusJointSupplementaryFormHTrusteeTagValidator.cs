using Dalsalix.Ecap.Entities.Workflow;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using Microsoft.Extensions.Logging;

namespace TagValidators
{
    public class AlphaPlusJointSupplementaryFormHTrusteeTagValidator : ITagSpecificValidator<SupplementaryFormH>
    {
        /// <summary>
        /// This message is shared by every rule below, including the two birth-date checks. A
        /// failure therefore never says which kind of check failed; only the property name in the
        /// result tells the failures apart.
        /// </summary>
        private static string maxValidationMessage { get; } = "Maximum character limit exceeded.";
        public AlphaPlusJointSupplementaryFormHTrusteeTagValidator()
        {
            // Each line is the fluent chain RuleFor(...).Must(...).When(...).WithMessage(...)
            // written as explicit static calls. When applies only to the rule it wraps, so a null
            // or empty field is skipped for that field alone, and the other fields are still
            // checked.
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.FirstTrusteeName).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.FirstTrusteeName)), maxValidationMessage);
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.FirstTrusteeNRIC).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.FirstTrusteeNRIC)), maxValidationMessage);

            // The date rules check the string form of the birth date, so the When condition skips
            // them whenever that string is empty rather than when the underlying value is unset.
            // Any value whose string form is not empty goes to IsValidDate. A string form has no
            // property name of its own, so each date rule is named after its birth-date field.
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(DefaultValidatorOptions.OverridePropertyName(this.RuleFor(p => p.FirstTrusteeDOB.ToString()).Must(ValidatorHelpers.IsValidDate), "FirstTrusteeDOB"), p => !string.IsNullOrEmpty(p.FirstTrusteeDOB.ToString())), maxValidationMessage);
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.FirstTrusteeUniqueEntity).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.FirstTrusteeUniqueEntity)), maxValidationMessage);
            // The date of incorporation is checked for length only, not as a date, unlike the
            // birth date.
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.FirstTrusteeDateOfIncorporation).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.FirstTrusteeDateOfIncorporation)), maxValidationMessage);

            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.FirstTrusteeAddress).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.FirstTrusteeAddress)), maxValidationMessage);
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.FirstTrusteeTelephone).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.FirstTrusteeTelephone)), maxValidationMessage);

            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.FirstTrusteeCompanyName).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.FirstTrusteeCompanyName)), maxValidationMessage);
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.FirstTrusteeCompanyDesignation).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.FirstTrusteeCompanyDesignation)), maxValidationMessage);





            // The second trustee's rules mirror the first trustee's field for field. Keep the two
            // blocks in step when a field is added or changed.
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.SecondTrusteeName).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.SecondTrusteeName)), maxValidationMessage);
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.SecondTrusteeNRIC).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.SecondTrusteeNRIC)), maxValidationMessage);

            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(DefaultValidatorOptions.OverridePropertyName(this.RuleFor(p => p.SecondTrusteeDOB.ToString()).Must(ValidatorHelpers.IsValidDate), "SecondTrusteeDOB"), p => !string.IsNullOrEmpty(p.SecondTrusteeDOB.ToString())), maxValidationMessage);
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.SecondTrusteeUniqueEntity).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.SecondTrusteeUniqueEntity)), maxValidationMessage);
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.SecondTrusteeDateOfIncorporation).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.SecondTrusteeDateOfIncorporation)), maxValidationMessage);

            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.SecondTrusteeAddress).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.SecondTrusteeAddress)), maxValidationMessage);
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.SecondTrusteeTelephone).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.SecondTrusteeTelephone)), maxValidationMessage);

            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.SecondTrusteeCompanyName).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.SecondTrusteeCompanyName)), maxValidationMessage);
            DefaultValidatorOptions.WithMessage<SupplementaryFormH, string>(DefaultValidatorOptions.When(this.RuleFor(p => p.SecondTrusteeCompanyDesignation).Must(ValidatorHelpers.IsTextLengthValid), p => !string.IsNullOrEmpty(p.SecondTrusteeCompanyDesignation)), maxValidationMessage);

        }

        /// <summary>
        /// Runs every rule registered in the constructor against the entity and returns the full
        /// result. Failures are collected in the result rather than thrown.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SupplementaryFormH entity)
        {
            return Validate(entity);
        }
    }
}
