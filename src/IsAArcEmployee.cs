/*
 * Validates an ArcLead with rules built in the constructor: a logged-in-user check, required and
 * length checks on the name fields, custom checks on the email and phone lists, and a DateOfBirth
 * check. IsSatisfiedby runs them all through Validate, and the login check reads the security
 * context on each run.
 */
using System;
using Dalsalix.Ecap.Entities.PrimaryEntities.Arc;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;
using FluentValidation;

using TagValidators;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class IsAArcEmployee : ITagSpecificValidator<ArcLead> 
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;
        

        public IsAArcEmployee(IValidationRepository validationRepository, ISecurityContextProvider siteToken) 
        { 
            this.validationRepository = validationRepository;
            this.siteToken= siteToken;
            
            // These rules apply only when the runtime type is exactly ArcLead, so a subclass
            // instance gets no failures from this block.
            When(model => model.GetType() == typeof(ArcLead), () =>
            {
                // The login failure is reported under FirstName. It is a separate rule, so the
                // FirstName checks below still run when it fails.
                RuleFor(model => model.FirstName).Cascade(CascadeMode.Stop) .Must(IsLoginUser).WithMessage("You are not LoggedIn user");
RuleFor(p => p.Salutation).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
RuleFor(p => p.Sex).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
// Stop cascade reports only the first failing check in this chain, so an empty name gives
// ERR_MSG_REQUIRED and no length messages.
RuleFor(p => p.FirstName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
RuleFor(p => p.LastName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");
// The field is optional: null or empty passes, and a one-letter value gets ERR_MSG_MIN_LENGTH_TWO.
RuleFor(p => p.MiddleName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO").Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY").When(p => !string.IsNullOrEmpty(p.MiddleName));
RuleFor(p => p.DisplayName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR").Must(ValidatorHelpers.IsLengthMaxHundred).WithMessage("ERR_MSG_MAX_LENGTH_ONE_HUNDRED");
// A null list and an empty list each give one failure. Otherwise each entry adds one failure for a
// blank Email and one for a blank Type, so an entry with both blank adds two.
RuleFor(p => p.Emails).Cascade(CascadeMode.Stop).Custom((emails, context) =>
{
if (emails == null)
{
context.AddFailure("ERR_MSG_REQUIRED");
}
else if (emails != null && emails.Count > 0)
{
foreach (var p in emails)
{
if (string.IsNullOrEmpty(p.Email))
{
context.AddFailure("ERR_MSG_REQUIRED");
}
if (string.IsNullOrEmpty(p.Type))
{
context.AddFailure("ERR_MSG_REQUIRED");
}
}
}
else
{
context.AddFailure("ERR_MSG_REQUIRED");
}
});
// Phone numbers follow the same rules as Emails, checking Phone and Type.
RuleFor(p => p.PhoneNumbers).Cascade(CascadeMode.Stop).Custom((phones, context) =>
{
if (phones == null)
{
context.AddFailure("ERR_MSG_REQUIRED");
}
else if (phones != null && phones.Count > 0)
{
foreach (var p in phones)
{
if (string.IsNullOrEmpty(p.Phone))
{
context.AddFailure("ERR_MSG_REQUIRED");
}

if (string.IsNullOrEmpty(p.Type))
{
context.AddFailure("ERR_MSG_REQUIRED");
}
}
}
else
{
context.AddFailure("ERR_MSG_REQUIRED");
}
});
RuleFor(p => p.DateOfBirth).Cascade(CascadeMode.Stop).Custom((dob, context) =>
{
// Null and DateTime.MinValue pass; only a set date that IsValidDate rejects fails.
if (dob.HasValue && dob != null && (dob != DateTime.MinValue && !ValidatorHelpers.IsValidDate(dob)))
{
context.AddFailure("INVALID_DATE_FORMAT");
}
});;
            });
        }

        /// <summary>
        /// Both arguments are ignored; the check passes when the current security context has a
        /// non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ArcLead entity)
        {
            return Validate(entity);
        }
    }
}
