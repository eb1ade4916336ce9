/*
 * Checks the identification text fields of an SgSurrender (the contact number and, for a first and
 * a second policy holder, the title, corporate name, first name, tax identification and unique
 * number) with a shared length check. The constructor registers every rule once through the base
 * type's RuleFor, and IsSatisfiedby runs them all in one pass through the base validation. Any
 * field that fails reports the same message.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.Workflow;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation.Results;
using System.Linq.Expressions;
using System;

namespace TagValidators
{
    public class SgSurrenderIdentificationTagValidator : ITagSpecificValidator<SgSurrender>
    {
        public SgSurrenderIdentificationTagValidator()
        {
            // Every rule below shares this one message, so a failure result tells which field
            // overflowed only through its property name, not through its text.
            var maximumTextCharacterExceededMessage = "Maximum character exceeded.";

            // The When guard skips null and empty values, so an absent field always passes and
            // ValidatorHelpers.IsTextLengthValid only ever receives non-empty text from these
            // rules.
            RuleFor(p => p.IdentifyContactNumber)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !String.IsNullOrEmpty(p.IdentifyContactNumber))
                .WithMessage(maximumTextCharacterExceededMessage);
            
            // The five rules for the first policy holder have the same shape as the five for the
            // second policy holder below; a field added to one holder needs a matching rule for
            // the other.
            RuleFor(p => p.IdentifyFirstPolicyHolderTitle)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !String.IsNullOrEmpty(p.IdentifyFirstPolicyHolderTitle))
                .WithMessage(maximumTextCharacterExceededMessage);
            
            RuleFor(p => p.IdentifyfirstPolicyHolderCorporateName)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !String.IsNullOrEmpty(p.IdentifyfirstPolicyHolderCorporateName))
                .WithMessage(maximumTextCharacterExceededMessage);
            
            RuleFor(p => p.IdentifyfirstPolicyHolderFirstName)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !String.IsNullOrEmpty(p.IdentifyfirstPolicyHolderFirstName))
                .WithMessage(maximumTextCharacterExceededMessage);
            
            RuleFor(p => p.IdentifyfirstPolicyHolderTaxIdentification)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !String.IsNullOrEmpty(p.IdentifyfirstPolicyHolderTaxIdentification))
                .WithMessage(maximumTextCharacterExceededMessage);
            
            RuleFor(p => p.IdentifyfirstPolicyHolderUniqueNo)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !String.IsNullOrEmpty(p.IdentifyfirstPolicyHolderUniqueNo))
                .WithMessage(maximumTextCharacterExceededMessage);
            
            // These property names keep the entity's lowercase spelling, so the lambdas and When
            // guards must be changed together if the entity's properties are renamed.
            RuleFor(p => p.IdentifysecondPolicyHolderTitle)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !String.IsNullOrEmpty(p.IdentifysecondPolicyHolderTitle))
                .WithMessage(maximumTextCharacterExceededMessage);
            
            RuleFor(p => p.IdentifysecondPolicyHolderCorporateName)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !String.IsNullOrEmpty(p.IdentifysecondPolicyHolderCorporateName))
                .WithMessage(maximumTextCharacterExceededMessage);
            
            RuleFor(p => p.IdentifysecondPolicyHolderFirstName)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !String.IsNullOrEmpty(p.IdentifysecondPolicyHolderFirstName))
                .WithMessage(maximumTextCharacterExceededMessage);
            
            RuleFor(p => p.IdentifysecondPolicyHolderTaxIdentification)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !String.IsNullOrEmpty(p.IdentifysecondPolicyHolderTaxIdentification))
                .WithMessage(maximumTextCharacterExceededMessage);
            
            RuleFor(p => p.IdentifysecondPolicyHolderUniqueNo)
                .Must(ValidatorHelpers.IsTextLengthValid)
                .When(p => !String.IsNullOrEmpty(p.IdentifysecondPolicyHolderUniqueNo))
                .WithMessage(maximumTextCharacterExceededMessage);
        }
        
        /// <summary>
        /// Delegates to base.Validate, which applies all eleven rules registered in the constructor
        /// and returns every failure found, not just the first.
        /// </summary>
        public override ValidationResult IsSatisfiedby(SgSurrender entity)
        {
            return base.Validate(entity);
        }
    }
}
