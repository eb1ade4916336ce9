/*
 * Validates a TorveraLead: the constructor registers FluentValidation rules for login state,
 * names, contact lists and date of birth, and IsSatisfiedby runs them all and returns the
 * collected failures. Each chain stops at its first failing check, but separate chains on the same
 * property each run. The login rule asks the security context provider for the current user at
 * each validation, not at construction. Most messages are keys such as ERR_MSG_REQUIRED rather
 * than display text.
 */
using System;
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.BaseEntity;
using Dalsalix.Ecap.Entities.PrimaryEntities.Torvera;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsATorveraLead : ITagSpecificValidator<TorveraLead>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        /// <summary>
        /// Rules are registered once here; the lambdas capture this instance, so both injected
        /// services must be set before any validation runs.
        /// </summary>
        public IsATorveraLead(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // Rules apply only when the runtime type is exactly TorveraLead, so an instance of a
            // derived type passes with no rules run.
            When(model => model.GetType() == typeof(TorveraLead), () =>
            {
                // This chain is separate from the FirstName chain below, so a missing login and an
                // empty first name give two failures.
                RuleFor(model => model.FirstName).Cascade(CascadeMode.Stop)
                    .Must(IsLoginUser).WithMessage("You are not LoggedIn user");

                RuleFor(p => p.Salutation).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.Sex).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.FirstName).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                RuleFor(p => p.LastName).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                // The When covers the whole chain, so a null or empty middle name skips both
                // checks, while a one-letter middle name fails the minimum-length check.
                RuleFor(p => p.MiddleName).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsLengthMinTwo).WithMessage("ERR_MSG_MIN_LENGTH_TWO")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                    .When(p => !string.IsNullOrEmpty(p.MiddleName));

                RuleFor(p => p.DisplayName).Cascade(CascadeMode.Stop)
                                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                                .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                                .Must(ValidatorHelpers.IsLengthMaxHundred).WithMessage("ERR_MSG_MAX_LENGTH_ONE_HUNDRED");

                // Null and empty lists each give one failure. In a non-empty list each item can
                // add up to two failures: two items, one lacking both Email and Type, give two
                // failures. Because all checks sit in one Custom, Stop does not cut them short.
                RuleFor(p => p.Emails).Cascade(CascadeMode.Stop)
                    .Custom((emails, context) =>
                    {
                        if (emails == null)
                        {
                            context.AddFailure("ERR_MSG_REQUIRED");
                        }
                        else if (emails != null && emails.Count > 0)
                        {
                            foreach (var p in emails)
                            {
                                if (String.IsNullOrEmpty(p.Email))
                                {
                                    context.AddFailure("ERR_MSG_REQUIRED");
                                }

                                if (String.IsNullOrEmpty(p.Type))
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

                // Same scheme as Emails, checking Phone and Type on each entry.
                RuleFor(p => p.PhoneNumbers).Cascade(CascadeMode.Stop)
                    .Custom((phones, context) =>
                    {
                        if (phones == null)
                        {
                            context.AddFailure("ERR_MSG_REQUIRED");
                        }
                        else if (phones != null && phones.Count > 0)
                        {
                            foreach (var p in phones)
                            {
                                if (String.IsNullOrEmpty(p.Phone))
                                {
                                    context.AddFailure("ERR_MSG_REQUIRED");
                                }

                                if (String.IsNullOrEmpty(p.Type))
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
                RuleFor(p => p.DateOfBirth).Cascade(CascadeMode.Stop)
                .Custom((dob, context) =>
                {
                    // A null value or DateTime.MinValue skips the check entirely, so date of birth
                    // is optional.
                    if (dob.HasValue && dob != default(DateTime))
                    {
                        if (!ValidatorHelpers.IsValidDate(dob))
                        {
                            context.AddFailure("INVALID_DATE_FORMAT");
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Both arguments are ignored; the result depends only on whether the current security
        /// context has a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = siteToken.GetSecurityContext();
            return securityContext.UserId != null;
        }

        /// <summary>
        /// Returns the result of every rule above; it is empty when the runtime type is not exactly
        /// TorveraLead.
        /// </summary>
        public override ValidationResult IsSatisfiedby(TorveraLead entity)
        {
            return (Validate(entity));
        }
    }
}
