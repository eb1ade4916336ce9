/*
 * Checks the text fields of a SupplementaryFormI against one length rule and reports failures
 * through a FluentValidation result. The constructor registers one rule per field: four blocks of
 * nominee fields, then the total share, additional copy and first witness name. Each rule skips
 * blank values and otherwise calls ValidatorHelpers.IsTextLengthValid, where the limit is defined.
 * IsSatisfiedby is the entry point. It runs every registered rule against one form and returns the
 * combined result.
 */
using FluentValidation;

using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.Workflow;

namespace TagValidators
{
    /// <summary>
    /// RuleFor and Validate come from the base type, and IsSatisfiedby overrides one of its
    /// members. This class only adds the field rules and the one-line entry point.
    /// </summary>
    public class SupplementaryFormINomineeTagValidator : ITagSpecificValidator<SupplementaryFormI>
    {
        /// <summary>
        /// Every rule shares this text, so editing it changes all failure messages at once. Callers
        /// tell failures apart by the property name FluentValidation attaches to each one. Field
        /// initializers run before the constructor body, so the value is set when each rule
        /// captures it.
        /// </summary>
        private readonly string errorMessage = "Maximum character exceeded.";
        /// <summary>
        /// Rules are registered once per validator instance and run in the order declared. By
        /// default FluentValidation keeps evaluating later rules after one fails, so one form can
        /// yield a failure for every over-long field.
        /// </summary>
        public SupplementaryFormINomineeTagValidator()
        {
            // Every rule below follows this pattern. The When guard lets null and empty strings
            // pass without calling IsTextLengthValid, so blank fields never fail. Example: suppose
            // NomineeFirstNomineeIs is empty and NomineeFirstNomineeIndividualName exceeds the
            // helper's limit. That form gives exactly one failure, for the name property, with the
            // shared message.
            RuleFor(p => p.NomineeFirstNomineeIs).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFirstNomineeIs)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFirstNomineeIndividualName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFirstNomineeIndividualName)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFirstNomineeIndividualNRIC).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFirstNomineeIndividualNRIC)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFirstNomineeIndividualAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFirstNomineeIndividualAddress)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFirstNomineeIndividualShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFirstNomineeIndividualShare)).WithMessage(errorMessage);

            // The not-individual fields are checked alongside the individual ones. No rule reads
            // the NomineeIs value, so both sets are length-checked whatever it holds.
            RuleFor(p => p.NomineeFirstNomineeNotIndividualName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFirstNomineeNotIndividualName)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFirstNomineeNotIndividualUniqueEntity).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFirstNomineeNotIndividualUniqueEntity)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFirstNomineeNotIndividualAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFirstNomineeNotIndividualAddress)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFirstNomineeNotIndividualShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFirstNomineeNotIndividualShare)).WithMessage(errorMessage);

            // The second nominee block repeats the nine properties of the first, and the third and
            // fourth blocks do the same. A property added to one block needs its own RuleFor line
            // in each block.
            RuleFor(p => p.NomineeSecondNomineeIs).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeSecondNomineeIs)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeSecondNomineeIndividualName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeSecondNomineeIndividualName)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeSecondNomineeIndividualNRIC).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeSecondNomineeIndividualNRIC)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeSecondNomineeIndividualAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeSecondNomineeIndividualAddress)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeSecondNomineeIndividualShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeSecondNomineeIndividualShare)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeSecondNomineeNotIndividualName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeSecondNomineeNotIndividualName)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeSecondNomineeNotIndividualUniqueEntity).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeSecondNomineeNotIndividualUniqueEntity)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeSecondNomineeNotIndividualAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeSecondNomineeNotIndividualAddress)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeSecondNomineeNotIndividualShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeSecondNomineeNotIndividualShare)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeThirdNomineeIs).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeThirdNomineeIs)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeThirdNomineeIndividualName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeThirdNomineeIndividualName)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeThirdNomineeIndividualNRIC).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeThirdNomineeIndividualNRIC)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeThirdNomineeIndividualAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeThirdNomineeIndividualAddress)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeThirdNomineeIndividualShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeThirdNomineeIndividualShare)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeThirdNomineeNotIndividualName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeThirdNomineeNotIndividualName)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeThirdNomineeNotIndividualUniqueEntity).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeThirdNomineeNotIndividualUniqueEntity)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeThirdNomineeNotIndividualAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeThirdNomineeNotIndividualAddress)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeThirdNomineeNotIndividualShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeThirdNomineeNotIndividualShare)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFourthNomineeIs).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFourthNomineeIs)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFourthNomineeIndividualName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFourthNomineeIndividualName)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFourthNomineeIndividualNRIC).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFourthNomineeIndividualNRIC)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFourthNomineeIndividualAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFourthNomineeIndividualAddress)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFourthNomineeIndividualShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFourthNomineeIndividualShare)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFourthNomineeNotIndividualName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFourthNomineeNotIndividualName)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFourthNomineeNotIndividualUniqueEntity).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFourthNomineeNotIndividualUniqueEntity)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFourthNomineeNotIndividualAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFourthNomineeNotIndividualAddress)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeFourthNomineeNotIndividualShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFourthNomineeNotIndividualShare)).WithMessage(errorMessage);

            // NomineeTotalShare is treated as free text. Only its length is checked, not whether
            // it is numeric or agrees with the share fields above.
            RuleFor(p => p.NomineeTotalShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeTotalShare)).WithMessage(errorMessage);

            RuleFor(p => p.NomineeAdditionalCopy).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeAdditionalCopy)).WithMessage(errorMessage);

            // This is the last rule. A form property without a RuleFor line here is not checked at
            // all.
            RuleFor(p => p.NomineeFirstWitnessName).Must(ValidatorHelpers.IsTextLengthValid).When(p => !string.IsNullOrEmpty(p.NomineeFirstWitnessName)).WithMessage(errorMessage);

        }

        /// <summary>
        /// Applies every constructor rule to the given form and returns the collected result. Its
        /// IsValid is true only when no rule failed, and Errors holds one entry per failing
        /// property.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SupplementaryFormI entity)
        {
            // The rules read only the form passed in and the readonly message, so one instance can
            // be reused across forms. Each call builds a fresh result.
            return this.Validate(entity);
        }

    }
}
