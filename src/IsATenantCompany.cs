/*
 * Validates an ArcCompany with FluentValidation rules that the constructor sets up once. The
 * caller must have a user in the security context, and the name must pass a shared helper check.
 * The email and phone lists must be present, and every entry in them needs both a value and a
 * type. IsSatisfiedby is the entry point: it runs all the rules through Validate and returns the
 * result with the collected failures.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.BaseEntity;
using Dalsalix.Ecap.Entities.PrimaryEntities.Arc;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System;
using System.Collections.Generic;
namespace TagValidators
{
    public class IsATenantCompany : ITagSpecificValidator<Dalsalix.Ecap.Entities.PrimaryEntities.Arc.ArcCompany>
    {

        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsATenantCompany(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The rules apply only when the runtime type is exactly ArcCompany. An instance of a
            // derived type skips all of them and comes back with no failures from this validator.
            When(model => model.GetType() == typeof(ArcCompany), () =>
            {
                // IsLoginUser ignores the name and looks only at the security context, so this
                // rule fails with its message whenever no user id is set, whatever the name holds.
                RuleFor(model => model.Name)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsLoginUser).WithMessage("You are not LoggedIn user");

                RuleFor(p => p.Name)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.Emails)
                    .Cascade(CascadeMode.Stop)
                    .Custom((List<EmailDetail>? emails, ValidationContext<ArcCompany> context) =>
                    {
                        // A null list gives one failure. An empty list passes, because the loop
                        // below has nothing to check.
                        if (emails == null)
                        {
                            context.AddFailure("ERR_MSG_REQUIRED");
                        }

                        if (emails != null && emails.Count > 0)
                        {
                            foreach (EmailDetail email in emails)
                            {
                                // Email and Type are checked separately, so an entry with neither
                                // adds two ERR_MSG_REQUIRED failures, and two such entries add
                                // four.
                                if (string.IsNullOrEmpty(email.Email))
                                {
                                    context.AddFailure("ERR_MSG_REQUIRED");
                                }

                                if (string.IsNullOrEmpty(email.Type))
                                {
                                    context.AddFailure("ERR_MSG_REQUIRED");
                                }
                            }
                        }
                    });

               
                // Same shape as the email rule: a null list fails once, an empty list passes, and
                // each entry needs a non-empty Phone and a non-empty Type.
                RuleFor(p => p.PhoneNumbers)
                    .Cascade(CascadeMode.Stop)
                    .Custom((List<PhoneDetail>? phones, ValidationContext<ArcCompany> context) =>
                    {
                        if (phones == null)
                        {
                            context.AddFailure("ERR_MSG_REQUIRED");   
                        }

                        if (phones != null && phones.Count > 0)
                        {
                            foreach (PhoneDetail phone in phones)
                            {
                                if (string.IsNullOrEmpty(phone.Phone))
                                {
                                    context.AddFailure("ERR_MSG_REQUIRED");
                                }

                                if (string.IsNullOrEmpty(phone.Type))
                                {
                                    context.AddFailure("ERR_MSG_REQUIRED");
                                }
                            }
                        }
                    });

            });
        }

        /// <summary>
        /// Matches the Must overload that receives the whole entity and the property value. Both
        /// arguments are unused, and the result depends only on whether the current security
        /// context has a user id.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return this.siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs every rule defined in the constructor against the entity and returns the
        /// FluentValidation result unchanged.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Dalsalix.Ecap.Entities.PrimaryEntities.Arc.ArcCompany entity)
        {
            return this.Validate(entity);
        }
    }
}
