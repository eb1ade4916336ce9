/*
 * Checks the text fields of an SgSurrender record against length limits. The constructor registers
 * one rule per field on the base validator, and IsSatisfiedby runs all of them against an entity
 * and returns the collected failures as a ValidationResult. The rules must be registered in the
 * constructor so they exist before any call to IsSatisfiedby.
 */
using Dalsalix.Ecap.Entities.Workflow;
using FluentValidation.Results;
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
namespace TagValidators
{
public class SgSurrenderSurrenderTagValidator : ITagSpecificValidator<SgSurrender>
{
public SgSurrenderSurrenderTagValidator()
{
// One message is shared by every rule, so a failure shows which property failed but not which
// limit applied.
string message="Maximum character exceeded.";
// Each When guard skips the check for null or empty values, so a missing field never fails and
// only non-empty text reaches ValidatorHelpers.IsTextLengthValid.
RuleFor(p=> p.SurrSurrenderType).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrSurrenderType)).WithMessage(message);
RuleFor(p=> p.SurrPartialSurrenderAmount).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrPartialSurrenderAmount)).WithMessage(message);
RuleFor(p=> p.SurrPartialSurrenderCurrency).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrPartialSurrenderCurrency)).WithMessage(message);
RuleFor(p=> p.SurrBankAccountHolders).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrBankAccountHolders)).WithMessage(message);
RuleFor(p=> p.SurrIBANAccountNumber).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrIBANAccountNumber)).WithMessage(message);
RuleFor(p=> p.SurrSurrenderCurrency).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrSurrenderCurrency)).WithMessage(message);
RuleFor(p=> p.SurrFinancialInstitutionName).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrFinancialInstitutionName)).WithMessage(message);
RuleFor(p=> p.SurrFinancialInstitutionBICCode).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrFinancialInstitutionBICCode)).WithMessage(message);
RuleFor(p=> p.SurrFinancialInstitutionStreetNameAndNumber).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrFinancialInstitutionStreetNameAndNumber)).WithMessage(message);
RuleFor(p=> p.SurrPostcodeAndTownOrCity).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrPostcodeAndTownOrCity)).WithMessage(message);
RuleFor(p=> p.SurrCountry).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrCountry)).WithMessage(message);
RuleFor(p=> p.SurrRelation).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrRelation)).WithMessage(message);
RuleFor(p=> p.SurrStreet).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrStreet)).WithMessage(message);
RuleFor(p=> p.SurrProof).Must(ValidatorHelpers.IsTextLengthValid).When(p=> !string.IsNullOrEmpty(p.SurrProof)).WithMessage(message);
// The reason field uses a fixed 5000-character MaximumLength instead of the shared helper: 5000
// characters pass, while 5001 fail with the same message.
RuleFor(p=> p.SurrReasonForSurrender).MaximumLength(5000).When(p=> !string.IsNullOrEmpty(p.SurrReasonForSurrender)).WithMessage(message);
// generatorProperty-TagValidatorSetup-Needs-Do-Not-Delete
}
/// <summary>
/// Delegates to the base Validate, whose result holds the failures of every rule that did not pass.
/// </summary>
public override ValidationResult IsSatisfiedby(SgSurrender entity)
{
return base.Validate(entity);
}
}
}
