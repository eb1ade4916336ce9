/*
 * Checks the text fields of a supplementary nominee form against a length rule, so that over-long
 * entries are reported before the form goes further. The constructor registers 22 rules with
 * FluentValidation: five fields for each of four nominees, plus TotalShare and
 * AdditionalCopyValue. Each rule runs ValidatorHelpers.IsTextLengthValid on one property, and only
 * when that property has text. IsSatisfiedby is the entry point the tag-validation framework
 * calls, and it runs every registered rule against one entity. Rules must be registered in the
 * constructor, before any IsSatisfiedby call, or validation finds nothing to check.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.Workflow;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    /// <summary>
    /// Rules are built once per instance, so one instance can validate many entities.
    /// </summary>
    public class AlphaPlusJointSupplementaryFormHNomineeTagValidator : ITagSpecificValidator<Dalsalix.Ecap.Entities.Workflow.SupplementaryFormH>
    {
        public AlphaPlusJointSupplementaryFormHNomineeTagValidator()
        {
            // All 22 rules share this text, so the message alone does not say which field failed.
            // The failing property name on each ValidationFailure identifies it.
            string message = "Maximum character limit exceeded.";

            // ApplyConditionTo.AllValidators applies the When condition to the Must before it. A
            // null or "" name therefore skips the length check and never produces an error. For
            // example, an entity with FirstNomineeName = null yields no failure from this rule,
            // whatever IsTextLengthValid would say about null.
            base.RuleFor(p => p.FirstNomineeName).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.FirstNomineeName); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.FirstNomineeNRIC).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.FirstNomineeNRIC); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.FirstNomineeAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.FirstNomineeAddress); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.FirstNomineeRelation).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.FirstNomineeRelation); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.FirstNomineeShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.FirstNomineeShare); }, ApplyConditionTo.AllValidators).WithMessage(message);
            // The second, third and fourth nominee blocks repeat the first block's pattern
            // exactly. A new nominee field needs its own line in each block.
            base.RuleFor(p => p.SecondNomineeName).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.SecondNomineeName); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.SecondNomineeNRIC).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.SecondNomineeNRIC); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.SecondNomineeAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.SecondNomineeAddress); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.SecondNomineeRelation).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.SecondNomineeRelation); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.SecondNomineeShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.SecondNomineeShare); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.ThirdNomineeName).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.ThirdNomineeName); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.ThirdNomineeNRIC).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.ThirdNomineeNRIC); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.ThirdNomineeAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.ThirdNomineeAddress); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.ThirdNomineeRelation).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.ThirdNomineeRelation); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.ThirdNomineeShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.ThirdNomineeShare); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.FourthNomineeName).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.FourthNomineeName); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.FourthNomineeNRIC).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.FourthNomineeNRIC); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.FourthNomineeAddress).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.FourthNomineeAddress); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.FourthNomineeRelation).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.FourthNomineeRelation); }, ApplyConditionTo.AllValidators).WithMessage(message);
            base.RuleFor(p => p.FourthNomineeShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.FourthNomineeShare); }, ApplyConditionTo.AllValidators).WithMessage(message);
            // TotalShare is checked only for text length, like the individual shares. No rule here
            // compares it with the sum of the nominee shares.
            base.RuleFor(p => p.TotalShare).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.TotalShare); }, ApplyConditionTo.AllValidators).WithMessage(message);
            // AdditionalCopyValue goes through the same empty-skipping length check as the nominee
            // fields.
            base.RuleFor(p => p.AdditionalCopyValue).Must(ValidatorHelpers.IsTextLengthValid).When(p => { return !string.IsNullOrEmpty(p.AdditionalCopyValue); }, ApplyConditionTo.AllValidators).WithMessage(message);
        }

        /// <summary>
        /// Returns the combined result of all rules. IsValid is false if at least one non-empty
        /// field fails IsTextLengthValid, and Errors holds one entry per failing field, in the
        /// order the rules were registered.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SupplementaryFormH entity)
        {
            return base.Validate(entity);
        }
    }
}
