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
            // Each line is one chain RuleFor(...).Must(...).When(...).WithMessage(...). When
            // applies only to the rule of its own line, so a null or empty field is skipped for
            // that field alone, and the other fields are still checked.
            this.RuleFor(p => p.FirstTrusteeName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.FirstTrusteeName)).WithMessage(maxValidationMessage);
            this.RuleFor(p => p.FirstTrusteeNRIC).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.FirstTrusteeNRIC)).WithMessage(maxValidationMessage);

            // The date rules check the string form of the birth date, so the When condition skips
            // them whenever that string is empty rather than when the underlying value is unset.
            // Any value whose string form is not empty goes to IsValidDate. A string form has no
            // property name of its own, so each date rule is named after its birth-date field.
            this.RuleFor(p => p.FirstTrusteeDOB.ToString()).Must(ValidatorHelpers.IsValidDate).OverridePropertyName("FirstTrusteeDOB").When(p => !string.IsNullOrEmpty(p.FirstTrusteeDOB.ToString())).WithMessage(maxValidationMessage);
            this.RuleFor(p => p.FirstTrusteeUniqueEntity).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.FirstTrusteeUniqueEntity)).WithMessage(maxValidationMessage);
            // The date of incorporation is checked for length only, not as a date, unlike the
            // birth date.
            this.RuleFor(p => p.FirstTrusteeDateOfIncorporation).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.FirstTrusteeDateOfIncorporation)).WithMessage(maxValidationMessage);

            this.RuleFor(p => p.FirstTrusteeAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.FirstTrusteeAddress)).WithMessage(maxValidationMessage);
            this.RuleFor(p => p.FirstTrusteeTelephone).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.FirstTrusteeTelephone)).WithMessage(maxValidationMessage);

            this.RuleFor(p => p.FirstTrusteeCompanyName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.FirstTrusteeCompanyName)).WithMessage(maxValidationMessage);
            this.RuleFor(p => p.FirstTrusteeCompanyDesignation).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.FirstTrusteeCompanyDesignation)).WithMessage(maxValidationMessage);





            // The second trustee's rules mirror the first trustee's field for field. Keep the two
            // blocks in step when a field is added or changed.
            this.RuleFor(p => p.SecondTrusteeName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.SecondTrusteeName)).WithMessage(maxValidationMessage);
            this.RuleFor(p => p.SecondTrusteeNRIC).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.SecondTrusteeNRIC)).WithMessage(maxValidationMessage);

            this.RuleFor(p => p.SecondTrusteeDOB.ToString()).Must(ValidatorHelpers.IsValidDate).OverridePropertyName("SecondTrusteeDOB").When(p => !string.IsNullOrEmpty(p.SecondTrusteeDOB.ToString())).WithMessage(maxValidationMessage);
            this.RuleFor(p => p.SecondTrusteeUniqueEntity).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.SecondTrusteeUniqueEntity)).WithMessage(maxValidationMessage);
            this.RuleFor(p => p.SecondTrusteeDateOfIncorporation).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.SecondTrusteeDateOfIncorporation)).WithMessage(maxValidationMessage);

            this.RuleFor(p => p.SecondTrusteeAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.SecondTrusteeAddress)).WithMessage(maxValidationMessage);
            this.RuleFor(p => p.SecondTrusteeTelephone).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.SecondTrusteeTelephone)).WithMessage(maxValidationMessage);

            this.RuleFor(p => p.SecondTrusteeCompanyName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.SecondTrusteeCompanyName)).WithMessage(maxValidationMessage);
            this.RuleFor(p => p.SecondTrusteeCompanyDesignation).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.SecondTrusteeCompanyDesignation)).WithMessage(maxValidationMessage);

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
