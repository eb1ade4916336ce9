/*
 * Checks that a Person is complete and well formed using FluentValidation rules built in the
 * constructor and run through IsSatisfiedby. Every rule sits inside one When block, so the rules
 * apply only when the runtime type is exactly Person. The first rule checks the current security
 * context rather than the entity, so a request with no user id fails whatever the field values
 * are.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class IsAHousehold : ITagSpecificValidator<Person>
    {
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Read through GetSecurityContext on every validation rather than once in the constructor,
        /// so the check sees the user at the moment of validation.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;

        public IsAHousehold(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // This compares types exactly, so an instance of a class derived from Person matches
            // no rule and its result carries no errors.
            When(model => model.GetType() == typeof(Person),() => 
            {
                // ItemId only serves to attach the login check; IsLoginUser ignores both the
                // entity and the value it is given.
                RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");

                // With CascadeMode.Stop the first failing Must ends the chain, so a value that
                // fails IsLengthMinFive never reaches IsLengthMaxThirty and only one message is
                // reported for the field.
                RuleFor(p => p.CustomerId).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinFive).WithMessage("ERR_MSG_MIN_LENGTH_FIVE")
                .Must(ValidatorHelpers.IsLengthMaxThirty).WithMessage("ERR_MSG_MAX_LENGTH_THIRTY");

                RuleFor(p => p.MarketName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.PhoneNumber).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsValidTelephoneNumber).WithMessage("ERR_MSG_INVALID_PHONE_NUMBER")
                .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                RuleFor(p => p.Email).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.isValidEmail).WithMessage("ERR_MSG_INVALID_EMAIL")
                .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                RuleFor(p => p.Salutation).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.FirstName).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                RuleFor(p => p.LastName).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
                    
                RuleFor(p => p.Sex).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.DateOfBirth).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsValidDateOfBirth).WithMessage("ERR_MSG_INVALID_DATEOFBIRTH");

                RuleFor(p => p.Nationality).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
            });
        }

        /// <summary>
        /// Returns true only when the current security context has a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs every rule registered in the constructor and returns their combined result.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Person entity)
        {
            return Validate(entity);
        }
    }
}
