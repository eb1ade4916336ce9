/*
 * Validates a Person submitted as an event contact through rules declared in the constructor,
 * which run when IsSatisfiedby calls base.Validate. A caller must be logged in. The model needs a
 * CompanyId that passes the guid check, a first and last name, an email and a boolean
 * IsPrimaryContact, each tested by the ValidatorHelpers predicates.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.PlatformDataService;

namespace TagValidators.TagBasedValidators.PRIVALIO
{
    public class ContactPersonOfEvent : ITagSpecificValidator<Person>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public ContactPersonOfEvent(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;
            // IsLoginUser ignores the ItemId it is attached to and the model, so this rule passes
            // whenever the current security context carries a user id and fails for an anonymous
            // caller whatever the data.
            RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user (ContactPersonOfEvent)");
            RuleFor(model => model.CompanyId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("CompanyId must be a valid guid id (ContactPersonOfEvent)");
            // CascadeMode.Stop ends each chain at its first failing Must, so a missing FirstName
            // reports only the required-field message and not the length messages that would also
            // fail.
            RuleFor(model => model.FirstName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("FirstName is a required field (ContactPersonOfEvent)").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("Minimum lenght of FirstName is one (ContactPersonOfEvent)").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("Maximum length of FirstName is 250 (ContactPersonOfEvent)");
            RuleFor(model => model.LastName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("LastName is a required field (ContactPersonOfEvent)").Must(ValidatorHelpers.IsLengthMinOne).WithMessage("Minimum lenght of LastName is one (ContactPersonOfEvent)").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("Maximum length of LastName is 250 (ContactPersonOfEvent)");

            // Order matters here: the email format check runs before the 250-character limit, so
            // an overlong address that is also malformed reports only the format error.
            RuleFor(model => model.Email).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("Email is a required field (ContactPersonOfEvent)").Must(ValidatorHelpers.IsValidEmail).WithMessage("Email is not valid (ContactPersonOfEvent)").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("Maximum length of Email is 250 (ContactPersonOfEvent)");
            RuleFor(model => model.IsPrimaryContact).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidBoolean).WithMessage("IsPrimaryContact is not valid (IsAContactPerson)");
        }
        private bool IsLoginUser(EntityBase arg1, string arg2) => _siteToken.GetSecurityContext().UserId != null ? true : false;
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Person entity) => base.Validate(entity);
    }
}
