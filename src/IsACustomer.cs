/*
 * Validates a Person against a fixed set of FluentValidation rules and returns every failure as a
 * message key such as ERR_MSG_MAX_LENGTH_FIFTY. The constructor registers all rules once, inside a
 * single When block that requires the runtime type to be exactly Person. The only rule that runs
 * regardless of field content is a login check that asks the injected security context for a user
 * id. Every other field is optional: it is checked only when non-empty. Callers run the whole set
 * through IsSatisfiedby, which hands the entity to the inherited Validate.
 */
using FluentValidation;
using Microsoft.Extensions.Logging;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators;

/// <summary>
/// Derives its RuleFor, When and Validate members from ITagSpecificValidator&lt;Person&gt;, which
/// is why the constructor can declare rules without a separate validator instance.
/// </summary>
public class IsACustomer : ITagSpecificValidator<Person>
{
    private readonly IValidationRepository validationRepository;
    private readonly ILogger<IsACustomer> ecapLogger;
    /// <summary>
    /// Read on every validation by IsLoginUser, so the login result reflects whichever security
    /// context is current at validation time, not at construction time.
    /// </summary>
    private readonly ISecurityContextProvider siteToken;

    public IsACustomer(IValidationRepository validationRepository, ILogger<IsACustomer> ecapLogger, ISecurityContextProvider siteToken)
    {
        this.validationRepository = validationRepository;
        this.ecapLogger = ecapLogger;
        this.siteToken = siteToken;

        // The exact type comparison means an instance of a class derived from Person skips every
        // rule below and comes back with no errors. A plain Person passes the check and gets all
        // rules.
        When(model => model.GetType() == typeof(Person), () =>
        {
            // This rule has no non-empty condition, so it runs for every Person, even one with an
            // empty FirstName. Its failure is reported under FirstName although it does not look
            // at the name at all.
            RuleFor(model => model.FirstName).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");
            // Cascade(CascadeMode.Stop) ends a property's chain at the first failing Must, so each
            // property reports at most one message per rule. The trailing When applies to every
            // check in the chain, so null or empty values produce no error here or in the rules
            // that follow.
            RuleFor(p => p.CustomerId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.CustomerId));
            RuleFor(p => p.Salutation).Cascade(CascadeMode.Stop).Must(DataValidationHelper.IsValidSalutation).WithMessage("ERR_MSG_INVALID_SALUTATION").When(p => !string.IsNullOrEmpty(p.Salutation));
            RuleFor(p => p.Sex).Cascade(CascadeMode.Stop).Must(DataValidationHelper.IsValidGender).WithMessage("ERR_MSG_INVALID_GENDER").When(p => !string.IsNullOrEmpty(p.Sex));
            // FirstName already carries the login rule above. Both rules run independently, so a
            // logged-out user with a one-character first name can get two FirstName errors.
            RuleFor(p => p.FirstName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.FirstName));
            RuleFor(p => p.LastName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.LastName));
            RuleFor(p => p.MiddleName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.MiddleName));
            RuleFor(p => p.Street).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.Street));
            RuleFor(p => p.City).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.City));
            RuleFor(p => p.State).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.State));
            // PostalCode uses a tighter upper bound than the other address fields, and the order
            // matters. A too-short value stops at the minimum check and never reaches the maximum
            // one.
            RuleFor(p => p.PostalCode).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO").Must(ValidatorHelpers.IsLengthMaxTen).WithMessage("ERR_MSG_MAX_LENGTH_TEN").When(p => !string.IsNullOrEmpty(p.PostalCode));
            // The two-parameter Must form receives the whole Person and the property value. Here
            // the second parameter, though named context, is that value, and the length is read
            // from the Person instead; with Stop, a number that fails the format check never
            // reaches the 17-character limit.
            RuleFor(p => p.PhoneNumber).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidTelephoneNumber).WithMessage("ERR_MSG_INVALID_PHONE_NUMBER").Must((p, context) => DataValidationHelper.IsLengthUpToMax(p.PhoneNumber, 17)).WithMessage("ERR_MSG_MAX_LENGTH_SEVENTEEN").When(p => !string.IsNullOrEmpty(p.PhoneNumber));
            RuleFor(p => p.Email).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.isValidEmail).WithMessage("ERR_MSG_INVALID_EMAIL").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.Email));
            RuleFor(p => p.DisplayName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxHundred).WithMessage("ERR_MSG_MAX_LENGTH_ONE_HUNDRED").When(p => !string.IsNullOrEmpty(p.DisplayName));
            RuleFor(p => p.AddressLine1).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY").When(p => !string.IsNullOrEmpty(p.AddressLine1));
            RuleFor(p => p.AddressLine2).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY").When(p => !string.IsNullOrEmpty(p.AddressLine2));
            RuleFor(p => p.Designation).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY").When(p => !string.IsNullOrEmpty(p.Designation));
            RuleFor(p => p.ProposedUserId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_PROPOSED_USERID").When(p => !string.IsNullOrEmpty(p.ProposedUserId));
            RuleFor(p => p.AdvisorAssignStatus).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidAdvisorAssignStatus).WithMessage("ERR_MSG_ADVISOR_ASSIGNED_STATUS").When(p => !string.IsNullOrEmpty(p.AdvisorAssignStatus));
            RuleFor(p => p.ManagerNr).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.ManagerNr));
            // The condition tests the string form of CompanyId rather than the property itself, so
            // whether the rule runs depends on what ToString returns for its type.
            RuleFor(p => p.CompanyId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_COMPANYID").When(p => !string.IsNullOrEmpty(p.CompanyId.ToString()));
            RuleFor(p => p.CompanyNr).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.CompanyNr));
            RuleFor(p => p.CustomerNr).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.CustomerNr));
            RuleFor(p => p.ColorCode).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxTen).WithMessage("ERR_MSG_MAX_LENGTH_TEN").When(p => !string.IsNullOrEmpty(p.ColorCode));
            // The contact email and phone number fields hold plain-text values and use separate
            // plain-text checks instead of the single-value Email and PhoneNumber checks above.
            RuleFor(p => p.ContactEmailsPlainText).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.isValidEmailPlainText).WithMessage("ERR_MSG_INVALID_EMAIL").When(p => !string.IsNullOrEmpty(p.ContactEmailsPlainText));
            RuleFor(p => p.ContactPhoneNumbersPlainText).Cascade(CascadeMode.Stop).Must(DataValidationHelper.IsValidPhoneNumPlainText).WithMessage("ERR_MSG_INVALID_PHONE_NUMBER").When(p => !string.IsNullOrEmpty(p.ContactPhoneNumbersPlainText));
            RuleFor(p => p.FATCADescription).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.FATCADescription));
            RuleFor(p => p.PEPDetails).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.PEPDetails));
            RuleFor(p => p.Currency).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxTen).WithMessage("ERR_MSG_MAX_LENGTH_TEN").When(p => !string.IsNullOrEmpty(p.Currency));
            // TypeOfUser and the following LivingSituation, CustomerStatus, TypeOfCustomer and
            // Correspondence rules each use a DataValidationHelper value check. All of them share
            // the generic ERR_MSG_STRING key, so the message alone does not show which allowed set
            // was violated.
            RuleFor(p => p.TypeOfUser).Cascade(CascadeMode.Stop).Must(DataValidationHelper.IsValidCustomerTypeOfUser).WithMessage("ERR_MSG_STRING").When(p => !string.IsNullOrEmpty(p.TypeOfUser));
            RuleFor(p => p.NationalID).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.NationalID));
            RuleFor(p => p.BirthPlace).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.BirthPlace));
            RuleFor(p => p.LivingSituation).Cascade(CascadeMode.Stop).Must(DataValidationHelper.IsValidCustomerLivingSituation).WithMessage("ERR_MSG_STRING").When(p => !string.IsNullOrEmpty(p.LivingSituation));
            RuleFor(p => p.CustomerStatus).Cascade(CascadeMode.Stop).Must(DataValidationHelper.IsValidAdditionalInfoCustomerStatus).WithMessage("ERR_MSG_STRING").When(p => !string.IsNullOrEmpty(p.CustomerStatus));
            RuleFor(p => p.TypeOfCustomer).Cascade(CascadeMode.Stop).Must(DataValidationHelper.IsValidAdditionalInfoTypeOfCustomer).WithMessage("ERR_MSG_STRING").When(p => !string.IsNullOrEmpty(p.TypeOfCustomer));
            RuleFor(p => p.Correspondence).Cascade(CascadeMode.Stop).Must(DataValidationHelper.IsValidAdditionalInfoCorrespondence).WithMessage("ERR_MSG_STRING").When(p => !string.IsNullOrEmpty(p.Correspondence));
            RuleFor(p => p.RecommendingPerson).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.RecommendingPerson));
            // ClientInfo is the last rule in the When block. A new rule added after this block
            // closes would run without the exact-type guard.
            RuleFor(p => p.ClientInfo).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY").When(p => !string.IsNullOrEmpty(p.ClientInfo));
        });

    }


    /// <summary>
    /// Matches the two-argument Must signature of the root entity and the FirstName value, but
    /// ignores both. The result depends only on whether the security context currently holds a user
    /// id, so it fails when UserId is null.
    /// </summary>
    private bool IsLoginUser(EntityBase arg1, string arg2)
    {
        return siteToken.GetSecurityContext().UserId != null;
    }
    /// <summary>
    /// Runs every registered rule in one pass and returns the accumulated ValidationResult. Callers
    /// inspect its errors rather than catching exceptions, because Validate collects failures
    /// instead of throwing on them.
    /// </summary>
    public override FluentValidation.Results.ValidationResult IsSatisfiedby(Person entity)
    {
        return this.Validate(entity);
    }

}
