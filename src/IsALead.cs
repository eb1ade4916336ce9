/*
 * Validates an ArcLead with FluentValidation rules built once in the constructor and run by
 * IsSatisfiedby through Validate. Each rule chain stops at its first failing check. Separate
 * chains on the same property run on their own, so FirstName can collect both a login failure and
 * a required or length failure. The login check reads the current user from the injected security
 * context provider when validation runs, not when the validator is built. Messages are error keys
 * such as ERR_MSG_REQUIRED rather than display text.
 */
using System;
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.Arc;

namespace TagValidators
{
    public class IsALead : ITagSpecificValidator<ArcLead>
    {
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Source of the current security context. IsLoginUser queries it on every validation run,
        /// so the result follows whoever is signed in at that moment.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;

        public IsALead(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The rules apply only when the runtime type is exactly ArcLead, because GetType is
            // compared for equality. An instance of a class derived from ArcLead passes with no
            // failures.
            When(model => model.GetType() == typeof(ArcLead),
                () =>
                {
                    // Passes when the security context has a user id. A null UserId fails with
                    // this message, which is reported against FirstName even though the name's
                    // value plays no part.
                    RuleFor(model => model.FirstName).Cascade(CascadeMode.Stop)
                        .Must(IsLoginUser).WithMessage("You are not LoggedIn user");

                    RuleFor(p => p.Salutation).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                    RuleFor(p => p.Sex).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                    // With Cascade Stop, a value that fails IsValid reports only ERR_MSG_REQUIRED
                    // and skips both length checks. A one-letter name reports the minimum-length
                    // key, and the maximum check is skipped.
                    RuleFor(p => p.FirstName).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                        .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                    RuleFor(p => p.LastName).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                        .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                    // The trailing When covers the whole chain, so a null or empty middle name
                    // skips both length checks and the field stays optional. IsValid is not
                    // applied to this field.
                    RuleFor(p => p.MiddleName).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                        .When(p => !string.IsNullOrEmpty(p.MiddleName));

                    // Same pattern as the name fields, but with bounds of four and one hundred. A
                    // three-letter display name reports ERR_MSG_MIN_LENGTH_FOUR.
                    RuleFor(p => p.DisplayName).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                        .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                        .Must(ValidatorHelpers.IsLengthMaxHundred).WithMessage("ERR_MSG_MAX_LENGTH_ONE_HUNDRED");

                    // A null list adds one failure, from the null check; an empty list adds one, from
                    // the else branch. Each entry missing its address or type adds its own
                    // failure, so one entry can add two.
                    RuleFor(p => p.Emails).Cascade(CascadeMode.Stop)
                        .Custom((emails, context) =>
                        {
                            if (emails == null)
                                context.AddFailure("ERR_MSG_REQUIRED");

                            else if (emails != null && emails.Count > 0)
                            {
                                foreach (var email in emails)
                                {
                                    if (string.IsNullOrEmpty(email.Email))
                                        context.AddFailure("ERR_MSG_REQUIRED");

                                    if (string.IsNullOrEmpty(email.Type))
                                        context.AddFailure("ERR_MSG_REQUIRED");

                                }
                            }
                            else
                            {
                                context.AddFailure("ERR_MSG_REQUIRED");
                            }
                        });

                    // Same shape as the e-mail rule. A null list gives one failure, an empty list
                    // one, and each blank number or type adds one more.
                    RuleFor(p => p.PhoneNumbers).Cascade(CascadeMode.Stop)
                        .Custom((phones, context) =>
                        {
                            if (phones == null)
                                context.AddFailure("ERR_MSG_REQUIRED");

                            else if (phones != null && phones.Count > 0)
                            {
                                foreach (var phone in phones)
                                {
                                    if (string.IsNullOrEmpty(phone.Phone))
                                        context.AddFailure("ERR_MSG_REQUIRED");

                                    if (string.IsNullOrEmpty(phone.Type))
                                        context.AddFailure("ERR_MSG_REQUIRED");
                                }
                            }
                            else
                            {
                                context.AddFailure("ERR_MSG_REQUIRED");
                            }
                        });

                    RuleFor(p => p.DateOfBirth).Cascade(CascadeMode.Stop)
                        .Custom((dob, context) =>
                        {
                            // A failure is added only when IsValidDate returns false for a set
                            // date. Null and DateTime.MinValue are treated as "no date" and never
                            // fail.
                            if (dob != null
                                && dob != DateTime.MinValue
                                && ValidatorHelpers.IsValidDate(dob) == false)
                                context.AddFailure("INVALID_DATE_FORMAT");
                        });
                });
        }

        /// <summary>
        /// Predicate for the Must overload that receives the whole model and the property value.
        /// Both arguments are ignored, and the result depends only on whether the current context
        /// carries a UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Entry point for the tag validator. Runs every rule registered in the constructor and
        /// returns the collected failures instead of throwing.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ArcLead entity)
        {
            return Validate(entity);
        }
    }
}
