/*
 * Validates a ContactInfo entity with FluentValidation rules that the constructor registers once.
 * Each property has its own chain of checks, and CascadeMode.Stop ends a chain at its first
 * failure, so each property reports at most one message key. Person, street, city, phone, email
 * and fax fields, along with their type codes, are required. Zip code and country are checked only
 * when they are filled in. PersonId is also looked up through the validation repository.
 * IsSatisfiedby is the public entry point and runs every registered rule against one entity.
 */
using FluentValidation;
using Microsoft.Extensions.Logging;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation.Results;
using Dalsalix.AppSuite.DataDefination.Core.PrimaryEntities;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace TagValidators
{
    public class IsAContactInfo : ITagSpecificValidator<ContactInfo>
    {
        /// <summary>
        /// Used only by IsPersonExist, so validating a contact reads from the data store once its
        /// PersonId passes the format checks.
        /// </summary>
        private readonly IValidationRepository validationRepository;
        private readonly ILogger<IsAContactInfo> ecapLogger;
        private readonly ISecurityContextProvider siteToken;

        public IsAContactInfo(IValidationRepository validationRepository, ILogger<IsAContactInfo> ecapLogger, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.ecapLogger = ecapLogger;
            this.siteToken = siteToken;

            // GetType is compared for exact equality, not assignability, so an instance of a type
            // derived from ContactInfo skips every rule below and validates with no errors.
            When((model) => model.GetType() == typeof(ContactInfo), () =>
            {

                // The order matters: the repository lookup is last, so a null, non-string or
                // malformed id fails first with REQUIRED, STRING or GUID_STRING and never reaches
                // the data store.
                RuleFor(p => p.PersonId).Cascade(CascadeMode.Stop)
                                        .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                        .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                                        .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING")
                                        .Must(IsPersonExist).WithMessage("ERR_MSG_INVALID_PERSONID");

                RuleFor(p => p.Street).Cascade(CascadeMode.Stop)
                                      .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                      .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                                      .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");

                RuleFor(p => p.City).Cascade(CascadeMode.Stop)
                                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");

                // The trailing When applies to the whole chain, so a null or empty zip code yields
                // no error at all, "A" fails with ERR_MSG_MIN_LENGTH_TWO, and "AB" passes the
                // length check.
                RuleFor(p => p.ZipCode).Cascade(CascadeMode.Stop)
                                       .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                                       .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                                       .When(p => !string.IsNullOrEmpty(p.ZipCode));

                // Optional in the same way as ZipCode: null or empty skips every check, and any
                // non-empty value runs the string and minimum-length checks.
                RuleFor(p => p.Country).Cascade(CascadeMode.Stop)
                                       .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                                       .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                                       .When(p => !string.IsNullOrEmpty(p.Country));

                // The phone format check runs only after the presence check passes, so a missing
                // phone reports ERR_MSG_REQUIRED rather than a format error.
                RuleFor(p => p.Phone).Cascade(CascadeMode.Stop)
                                     .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                     .Must(ValidatorHelpers.IsValidPhoneNumber).WithMessage("ERR_MSG_STRING");

                // The type code must be present, a string, and accepted by DataValidationHelper's
                // phone-type check.
                RuleFor(p => p.PhoneType).Cascade(CascadeMode.Stop)
                                         .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                         .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                                         .Must(DataValidationHelper.IsValidContactInfoPhoneType).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.Email).Cascade(CascadeMode.Stop)
                                     .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                     .Must(ValidatorHelpers.IsValidEmail).WithMessage("ERR_MSG_EMAIL");

                RuleFor(p => p.EmailType).Cascade(CascadeMode.Stop)
                                         .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                         .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                                         .Must(DataValidationHelper.IsValidContactInfoEmailType).WithMessage("ERR_MSG_REQUIRED");

                // Fax is required, and its format check runs last, after the presence, string and
                // length checks.
                RuleFor(p => p.Fax).Cascade(CascadeMode.Stop)
                                   .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                   .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                                   .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                                   .Must(ValidatorHelpers.isValidFax).WithMessage("ERR_MSG_INVALID_FAX");

                RuleFor(p => p.FaxType).Cascade(CascadeMode.Stop)
                                       .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                       .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                                       .Must(DataValidationHelper.IsValidContactInfoFaxType).WithMessage("ERR_MSG_REQUIRED");
            });

        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Returns the FluentValidation result directly; its errors carry the message keys above
        /// rather than display text, and IsValid is false when any chain fails.
        /// </summary>
        public override ValidationResult IsSatisfiedby(ContactInfo entity)
        {
            return Validate(entity);
        }

        /// <summary>
        /// Returns true when the repository finds an item with this id, looked up using the Person
        /// type's name and its Type; a lookup that returns null counts as a missing person.
        /// </summary>
        private bool IsPersonExist(string personId)
        {
            return validationRepository.GetFullItemById(personId, nameof(Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person), typeof(Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person)) is not null;
        }


    }


}
