/*
 * Checks a change-of-investment-strategy entity by registering one length rule for each of its
 * eleven text fields in the constructor, then running them all when IsSatisfiedby is called. Each
 * rule passes its field's value to ValidatorHelpers.IsTextLengthValid and is skipped when the
 * value is null or empty, so a missing field never fails. Every failure carries the same message,
 * so only the failure's property name shows which field was too long.
 */
using FluentValidation;
using FluentValidation.Results;
using Microsoft.Extensions.Logging;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.Workflow;

namespace TagValidators
{
    public class SgChangeOfInvestmentStrategyTagValidator : ITagSpecificValidator<SgChangeOfInvestmentStrategy>
    {
        /// <summary>
        /// Rules must be registered here, before any call to IsSatisfiedby, because validation only
        /// evaluates rules that already exist.
        /// </summary>
        public SgChangeOfInvestmentStrategyTagValidator()
        {
            // One shared text for all eleven rules, so changing it changes the message for every
            // length failure.
            var errorMessage = "Maximum character limit exceeded.";

            // Pattern repeated for every field: the When guard keeps null or empty values away
            // from IsTextLengthValid, so such values produce no failure.
            RuleFor(p => p.ContractNumber)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !string.IsNullOrEmpty(p.ContractNumber))
                .WithMessage(errorMessage);

            RuleFor(p => p.FirstPolicyholderSalutation)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !string.IsNullOrEmpty(p.FirstPolicyholderSalutation))
                .WithMessage(errorMessage);

            RuleFor(p => p.FirstPolicyholderNameOrCorporateName)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !string.IsNullOrEmpty(p.FirstPolicyholderNameOrCorporateName))
                .WithMessage(errorMessage);

            RuleFor(p => p.FirstPolicyholderFirstName)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !string.IsNullOrEmpty(p.FirstPolicyholderFirstName))
                .WithMessage(errorMessage);

            RuleFor(p => p.FirstPolicyholderUniqueIdentityNumber)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !string.IsNullOrEmpty(p.FirstPolicyholderUniqueIdentityNumber))
                .WithMessage(errorMessage);

            // An entity that leaves all four second-policyholder fields empty passes these rules.
            RuleFor(p => p.SecondPolicyholderSalutation)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !string.IsNullOrEmpty(p.SecondPolicyholderSalutation))
                .WithMessage(errorMessage);

            RuleFor(p => p.SecondPolicyholderNameOrCorporateName)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !string.IsNullOrEmpty(p.SecondPolicyholderNameOrCorporateName))
                .WithMessage(errorMessage);

            RuleFor(p => p.SecondPolicyholderFirstName)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !string.IsNullOrEmpty(p.SecondPolicyholderFirstName))
                .WithMessage(errorMessage);

            RuleFor(p => p.SecondPolicyholderUniqueIdentityNumber)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !string.IsNullOrEmpty(p.SecondPolicyholderUniqueIdentityNumber))
                .WithMessage(errorMessage);

            RuleFor(p => p.ProposedInvestmentStrategyOption)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !string.IsNullOrEmpty(p.ProposedInvestmentStrategyOption))
                .WithMessage(errorMessage);

            RuleFor(p => p.ProposedInvestmentStrategyOptionDetails)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !string.IsNullOrEmpty(p.ProposedInvestmentStrategyOptionDetails))
                .WithMessage(errorMessage);
        }

        /// <summary>
        /// Hands the entity to the base-class Validate, which runs every rule from the constructor
        /// and returns one ValidationResult that gathers each failure found.
        /// </summary>
        public override ValidationResult IsSatisfiedby(SgChangeOfInvestmentStrategy entity)
        {
            return Validate(entity);
        }
    }
}
