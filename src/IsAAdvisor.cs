/*
 * Validates a Person entity against FluentValidation rules on its optional text fields. The
 * constructor stores its dependencies and registers the rule set through When, so the rules apply
 * to an object whose runtime type is exactly Person. IsSatisfiedby runs the registered rules
 * through the base Validate. Each field rule is skipped when the value is null or empty, and stops
 * at its first failing check.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;


namespace TagValidators;

public class IsAAdvisor : ITagSpecificValidator<Person>
{
    private readonly IValidationRepository validationRepository;
    private readonly ISecurityContextProvider siteToken;

    public IsAAdvisor
       (IValidationRepository validationRepository,
          ISecurityContextProvider siteToken)
     
  {
        this.validationRepository = validationRepository;
        this.siteToken = siteToken;
        // The exact type comparison means an object of a type derived from Person passes with none
        // of these rules applied.
        When(model => model.GetType() == typeof(Person), EntityValidator);
    }

    private bool IsLoginUser(EntityBase arg1, string arg2)
    {
        return siteToken.GetSecurityContext().UserId != null;
    }

    /// <summary>
    /// Returns the base validation result unchanged, so callers receive the error keys set by
    /// WithMessage rather than text.
    /// </summary>
    public override FluentValidation.Results.ValidationResult IsSatisfiedby(Person entity)
    {
        return base.Validate(entity);
    }

    private void EntityValidator()
    {
        // Salutation format is delegated to DataValidationHelper, unlike the other fields, which
        // use ValidatorHelpers.
        RuleFor(p => p.Salutation)
            .Cascade(CascadeMode.Stop)
            .Must(DataValidationHelper.IsValidSalutation).WithMessage("ERR_MSG_INVALID_SALUTATION").When(p => !string.IsNullOrEmpty(p.Salutation));

        // The trailing When applies to both Must checks, so a null or empty name produces no
        // error, and presence is not enforced here. With Cascade Stop, a failed first check skips
        // the second, so each field reports at most one error key.
        RuleFor(p => p.FirstName)
            .Cascade(CascadeMode.Stop)
            .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO")
            .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
            .When(p => !string.IsNullOrEmpty(p.FirstName)); 

        RuleFor(p => p.LastName)
            .Cascade(CascadeMode.Stop)
            .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO")
            .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
            .When(p => !string.IsNullOrEmpty(p.LastName));

        // ProposedUserId is held as a string, so its GUID format is checked here rather than by
        // the type.
        RuleFor(p => p.ProposedUserId)
            .Cascade(CascadeMode.Stop)
            .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_PROPOSED_USERID").When(p => !string.IsNullOrEmpty(p.ProposedUserId));

        RuleFor(p => p.ManagerNr)
            .Cascade(CascadeMode.Stop)
            .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
            .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
            .When(p => !string.IsNullOrEmpty(p.ManagerNr));

        RuleFor(p => p.DisplayName)
           .Cascade(CascadeMode.Stop)
           .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
           .Must(ValidatorHelpers.IsLengthMaxHundred).WithMessage("ERR_MSG_MAX_LENGTH_ONE_HUNDRED")
           .When(p => !string.IsNullOrEmpty(p.DisplayName));

        RuleFor(p => p.CustomerId)
            .Cascade(CascadeMode.Stop)
            .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
            .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
            .When(p => !string.IsNullOrEmpty(p.CustomerId)); ;

        // Format is checked before length, so a malformed address reports only ERR_MSG_EMAIL, even
        // if it is also too long.
        RuleFor(p => p.Email)
           .Cascade(CascadeMode.Stop)
           .Must(ValidatorHelpers.isValidEmail).WithMessage("ERR_MSG_EMAIL")
           .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
           .When(p => !string.IsNullOrEmpty(p.Email));

        RuleFor(p => p.PhoneNumber)
            .Cascade(CascadeMode.Stop)
            .Must(ValidatorHelpers.IsValidTelephoneNumber).WithMessage("ERR_MSG_INVALID_PHONE_NUMBER")
            .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
            .When(p => !string.IsNullOrEmpty(p.PhoneNumber));
    }
}
