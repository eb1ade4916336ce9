/*
 * Checks an AdditionalContribution entity field by field and flags any filled-in text property
 * whose length ValidatorHelpers.IsTextLengthValid rejects. The constructor registers 51 rules of
 * one shape. Each rule pairs one property with that length check, a guard that skips null or empty
 * values, and one shared message. IsSatisfiedby passes the entity to the base Validate call, which
 * applies the registered rules and returns a ValidationResult. Because every failure carries the
 * same text, the property name in each failure is what tells callers which field was too long.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.Workflow;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators;

/// <summary>
/// Rules are added once, in the constructor, and nothing in this class changes them afterward, so
/// every IsSatisfiedby call checks the same set of properties in the same way.
/// </summary>
public class AdditionalContributionTagValidator : ITagSpecificValidator<AdditionalContribution>
{
    /// <summary>
    /// A Validator class to validate entity
    /// </summary>
    public AdditionalContributionTagValidator()
    {
        // One message string is reused by every rule, so changing it here changes the text of all
        // length failures. A field-specific message would need its own WithMessage text on that
        // rule.
        var msg = "Maximum character limit exceeded.";
// Each rule reads the property value, passes it to IsTextLengthValid, and records a failure with
// msg when that returns false. The When guard covers the Must before it, so a null or empty value
// is never checked and the helper never receives one from these rules. For example,
// AccountAccoumtHolderBank set to "" produces no failure, while any non-empty value is judged
// wholly by the helper's own limit.
RuleFor(p => p.AccountAccoumtHolderBank)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.AccountAccoumtHolderBank))
            .WithMessage(msg);

// Empty values are skipped here and in every rule below, so none of these rules makes a field
// required. An entity with all of these properties null passes with no errors.
RuleFor(p => p.AccountAccoumtHolderName)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.AccountAccoumtHolderName))
            .WithMessage(msg);

RuleFor(p => p.AccountAccoumtHolderNumber)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.AccountAccoumtHolderNumber))
            .WithMessage(msg);

RuleFor(p => p.AccountSgPolicyHolderConfirms)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.AccountSgPolicyHolderConfirms))
            .WithMessage(msg);

// ContributiionAmount is checked only for length, the same as every other string here. Nothing
// checks whether it parses as a number, so a value of any content passes if the helper accepts its
// length.
RuleFor(p => p.ContributiionAmount)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ContributiionAmount))
            .WithMessage(msg);

RuleFor(p => p.ContributiionGetCurrency)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ContributiionGetCurrency))
            .WithMessage(msg);

RuleFor(p => p.ContributiionTransferOfCash)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ContributiionTransferOfCash))
            .WithMessage(msg);

RuleFor(p => p.ContributiionTransferOfAsset)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ContributiionTransferOfAsset))
            .WithMessage(msg);

RuleFor(p => p.ContributiionPolicyHolderConfirms)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ContributiionPolicyHolderConfirms))
            .WithMessage(msg);

// The numbered variants such as ContributiionPolicyHolderConfirms2 are separate properties with
// their own rules. A failure is reported under that property's own name, even though it shares the
// same check with its unnumbered partner.
RuleFor(p => p.ContributiionPolicyHolderConfirms2)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ContributiionPolicyHolderConfirms2))
            .WithMessage(msg);

RuleFor(p => p.ContributiionTextareaAdditionalContribution)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ContributiionTextareaAdditionalContribution))
            .WithMessage(msg);

RuleFor(p => p.DeclarationPolicyHolderDeclarationSignatureConfirms)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DeclarationPolicyHolderDeclarationSignatureConfirms))
            .WithMessage(msg);

// The lambdas name entity properties directly, spellings included. Renaming a property on
// AdditionalContribution therefore breaks compilation here until both references in that rule are
// updated. Changing only one of them would make the guard test a different field than the one the
// check measures.
RuleFor(p => p.DeclarationAccoumtHolderBank)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DeclarationAccoumtHolderBank))
            .WithMessage(msg);

RuleFor(p => p.DeclarationAccoumtHolderName)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DeclarationAccoumtHolderName))
            .WithMessage(msg);

RuleFor(p => p.DeclarationAccoumtHolderNumber)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DeclarationAccoumtHolderNumber))
            .WithMessage(msg);

RuleFor(p => p.DeclarationSgPolicyHolderConfirms)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DeclarationSgPolicyHolderConfirms))
            .WithMessage(msg);

// The Two properties repeat the Declaration bank, name, number and confirmation set above as
// distinct fields. Adding a further set means adding four more rules in this same shape.
RuleFor(p => p.DeclarationAccoumtHolderBankTwo)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DeclarationAccoumtHolderBankTwo))
            .WithMessage(msg);

RuleFor(p => p.DeclarationAccoumtHolderNameTwo)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DeclarationAccoumtHolderNameTwo))
            .WithMessage(msg);

RuleFor(p => p.DeclarationAccoumtHolderNumberTwo)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DeclarationAccoumtHolderNumberTwo))
            .WithMessage(msg);

RuleFor(p => p.DeclarationSgPolicyHolderConfirmsTwo)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DeclarationSgPolicyHolderConfirmsTwo))
            .WithMessage(msg);

RuleFor(p => p.DuePolicyHolderDueDiligencePoliticallyExposed)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DuePolicyHolderDueDiligencePoliticallyExposed))
            .WithMessage(msg);

// Textarea fields such as DueTextareaDueDiligenceComments get the same check as short fields. The
// helper receives only the string, not which property it came from, so it cannot apply a different
// limit per field; a longer limit would need a different Must here.
RuleFor(p => p.DueTextareaDueDiligenceComments)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DueTextareaDueDiligenceComments))
            .WithMessage(msg);

RuleFor(p => p.DuePolicyHolderDueDiligencePoliticallyExposed2)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DuePolicyHolderDueDiligencePoliticallyExposed2))
            .WithMessage(msg);

RuleFor(p => p.DueTextareaDueDiligenceCommentsIfAny)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.DueTextareaDueDiligenceCommentsIfAny))
            .WithMessage(msg);

RuleFor(p => p.IdentificationPolicyNumber)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationPolicyNumber))
            .WithMessage(msg);

// Every rule is independent of the others, so one entity can yield several failures at once, one
// for each oversized field. A long IdentificationFirstInsuredPersonGender does not stop the Full
// name or Country rules from being checked.
RuleFor(p => p.IdentificationFirstInsuredPersonGender)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationFirstInsuredPersonGender))
            .WithMessage(msg);

RuleFor(p => p.IdentificationFirstPolicyHolderFullName)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationFirstPolicyHolderFullName))
            .WithMessage(msg);

RuleFor(p => p.IdentificationFirstPolicyHolderFirstName)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationFirstPolicyHolderFirstName))
            .WithMessage(msg);

RuleFor(p => p.IdentificationFirstPolicyHolderUniqueIdentityNumber)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationFirstPolicyHolderUniqueIdentityNumber))
            .WithMessage(msg);

RuleFor(p => p.IdentificationFirstGetCountry)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationFirstGetCountry))
            .WithMessage(msg);

RuleFor(p => p.IdentificationFirstPolicyHolderPostcodeTown)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationFirstPolicyHolderPostcodeTown))
            .WithMessage(msg);

RuleFor(p => p.IdentificationSecondInsuredPersonGender)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationSecondInsuredPersonGender))
            .WithMessage(msg);

RuleFor(p => p.IdentificationSecondPolicyHolderFullName)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationSecondPolicyHolderFullName))
            .WithMessage(msg);

RuleFor(p => p.IdentificationSecondPolicyHolderFirstName)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationSecondPolicyHolderFirstName))
            .WithMessage(msg);

RuleFor(p => p.IdentificationSecondPolicyHolderUniqueIdentityNumber)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationSecondPolicyHolderUniqueIdentityNumber))
            .WithMessage(msg);

RuleFor(p => p.IdentificationSecondGetCountry)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationSecondGetCountry))
            .WithMessage(msg);

RuleFor(p => p.IdentificationSecondPolicyHolderPostcodeTown)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.IdentificationSecondPolicyHolderPostcodeTown))
            .WithMessage(msg);

// The First and Second intermediary groups mirror each other field for field. Keep them in step
// when adding a field to either, or one intermediary's value will go unchecked.
RuleFor(p => p.ReportFirstIntermediaryEntity)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportFirstIntermediaryEntity))
            .WithMessage(msg);

RuleFor(p => p.ReportFirstIntermediaryRegisterNumber)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportFirstIntermediaryRegisterNumber))
            .WithMessage(msg);

RuleFor(p => p.ReportFirstIntermediaryNumber)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportFirstIntermediaryNumber))
            .WithMessage(msg);

RuleFor(p => p.ReportFirstIntermediaryAgentName)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportFirstIntermediaryAgentName))
            .WithMessage(msg);

RuleFor(p => p.ReportFirstIntermediaryAgentCode)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportFirstIntermediaryAgentCode))
            .WithMessage(msg);

RuleFor(p => p.ReportSecondIntermediaryEntity)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportSecondIntermediaryEntity))
            .WithMessage(msg);

RuleFor(p => p.ReportSecondIntermediaryRegisterNumber)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportSecondIntermediaryRegisterNumber))
            .WithMessage(msg);

RuleFor(p => p.ReportSecondIntermediaryNumber)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportSecondIntermediaryNumber))
            .WithMessage(msg);

RuleFor(p => p.ReportSecondIntermediaryAgentName)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportSecondIntermediaryAgentName))
            .WithMessage(msg);

RuleFor(p => p.ReportSecondIntermediaryAgentCode)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportSecondIntermediaryAgentCode))
            .WithMessage(msg);

// Names here mix casing, as in ReportbasedOnYourKnowledge and ReportDidOptain. They must be
// written exactly as the entity declares them, so use them as they stand.
RuleFor(p => p.ReportbasedOnYourKnowledge)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportbasedOnYourKnowledge))
            .WithMessage(msg);

RuleFor(p => p.ReportDidOptain)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportDidOptain))
            .WithMessage(msg);

RuleFor(p => p.ReportprovideDetails)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportprovideDetails))
            .WithMessage(msg);

// This is the last registered rule. IsSatisfiedby adds no checks of its own, so any extra
// condition only takes effect if it is registered as a rule in this constructor.
RuleFor(p => p.ReportadditionalInformation)
            .Must(x => ValidatorHelpers.IsTextLengthValid(x))
            .When(p => !string.IsNullOrEmpty(p.ReportadditionalInformation))
            .WithMessage(msg);
    }

    /// <inheritdoc/>
    public override ValidationResult IsSatisfiedby(AdditionalContribution entity) => base.Validate(entity);
}
