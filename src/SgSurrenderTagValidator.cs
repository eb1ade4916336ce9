/*
 * Checks the text fields of a surrender record against one shared length rule. The constructor
 * registers one FluentValidation rule per string property, covering both policy holders' identity
 * fields and the surrender, bank and address details. IsSatisfiedby runs all of these rules
 * through Validate and returns a result that lists each field whose value fails
 * ValidatorHelpers.IsTextLengthValid. The rules are built once when the instance is created and
 * are reused on every later call. Null or empty fields are skipped, so a record with no text
 * filled in passes.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.Workflow;

namespace TagValidators
{
	/// <summary>
	/// The base type supplies RuleFor and Validate, and this class only adds rules to it.
	/// </summary>
	public class SgSurrenderTagValidator : ITagSpecificValidator<SgSurrender>
	{

		public SgSurrenderTagValidator()
		{
			// Every rule shares this one message, so a failure says that some limit was exceeded
			// but not which one. The failing field is known from the property name on the result
			// entry.
			const string lengthErrorMessage = "Maximum character limit exceeded.";

			// Every rule below follows this pattern. The When guard skips null and empty strings,
			// so IsTextLengthValid only sees text of at least one character; for example, an empty
			// title gives no error. Must records a failure when the helper returns false.
			RuleFor(p => p.IdentifyContactNumber)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.IdentifyContactNumber))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.IdentifyFirstPolicyHolderTitle)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.IdentifyFirstPolicyHolderTitle))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.IdentifyfirstPolicyHolderCorporateName)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.IdentifyfirstPolicyHolderCorporateName))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.IdentifyfirstPolicyHolderFirstName)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.IdentifyfirstPolicyHolderFirstName))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.IdentifyfirstPolicyHolderTaxIdentification)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.IdentifyfirstPolicyHolderTaxIdentification))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.IdentifyfirstPolicyHolderUniqueNo)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.IdentifyfirstPolicyHolderUniqueNo))
				.WithMessage(lengthErrorMessage);

			// The second policy holder's five fields match the first holder's five one for one, so
			// keep both lists in step when a holder field is added.
			RuleFor(p => p.IdentifysecondPolicyHolderTitle)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.IdentifysecondPolicyHolderTitle))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.IdentifysecondPolicyHolderCorporateName)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.IdentifysecondPolicyHolderCorporateName))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.IdentifysecondPolicyHolderFirstName)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.IdentifysecondPolicyHolderFirstName))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.IdentifysecondPolicyHolderTaxIdentification)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.IdentifysecondPolicyHolderTaxIdentification))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.IdentifysecondPolicyHolderUniqueNo)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.IdentifysecondPolicyHolderUniqueNo))
				.WithMessage(lengthErrorMessage);

			// From here the rules cover the Surr-prefixed surrender details, and the payment, bank
			// and address fields all get the same length check.
			RuleFor(p => p.SurrSurrenderType)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrSurrenderType))
				.WithMessage(lengthErrorMessage);

			// The amount is held and checked as text, and no rule here parses it as a number or
			// checks its format.
			RuleFor(p => p.SurrPartialSurrenderAmount)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrPartialSurrenderAmount))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.SurrPartialSurrenderCurrency)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrPartialSurrenderCurrency))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.SurrBankAccountHolders)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrBankAccountHolders))
				.WithMessage(lengthErrorMessage);

			// Likewise the IBAN and the BIC code get no format rule here, only the shared length
			// check.
			RuleFor(p => p.SurrIBANAccountNumber)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrIBANAccountNumber))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.SurrSurrenderCurrency)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrSurrenderCurrency))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.SurrFinancialInstitutionName)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrFinancialInstitutionName))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.SurrFinancialInstitutionBICCode)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrFinancialInstitutionBICCode))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.SurrFinancialInstitutionStreetNameAndNumber)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrFinancialInstitutionStreetNameAndNumber))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.SurrPostcodeAndTownOrCity)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrPostcodeAndTownOrCity))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.SurrCountry)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrCountry))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.SurrRelation)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrRelation))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.SurrReasonForSurrender)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrReasonForSurrender))
				.WithMessage(lengthErrorMessage);

			RuleFor(p => p.SurrStreet)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrStreet))
				.WithMessage(lengthErrorMessage);

			// This is the last rule. A new string property on SgSurrender gets no length check
			// until a RuleFor block like these is added.
			RuleFor(p => p.SurrProof)
				.Must(ValidatorHelpers.IsTextLengthValid)
				.When(p => !string.IsNullOrEmpty(p.SurrProof))
				.WithMessage(lengthErrorMessage);
		}

		/// <summary>
		/// Runs every registered rule against the entity and returns the failures it collects, and
		/// an empty error list means every non-empty field passed. By FluentValidation's default, a
		/// failing rule does not stop the others, so one call can report several fields.
		/// </summary>
		public override FluentValidation.Results.ValidationResult IsSatisfiedby(SgSurrender entity)
		{
			return Validate(entity);
		}
	}
}
