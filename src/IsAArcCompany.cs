/*
 * Validates an ArcCompany: under an exact-type guard, the constructor registers a login check, a
 * required check on Name, and custom checks that Emails and PhoneNumbers exist and that each entry
 * has text in both of its fields; IsSatisfiedby runs them through Validate.
 */
using Dalsalix.Ecap.Entities.BaseEntity;
using Dalsalix.Ecap.Entities.PrimaryEntities.Arc;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;

namespace TagValidators
{
    public class IsAArcCompany : ITagSpecificValidator<ArcCompany>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAArcCompany(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(ArcCompany), () =>
            {
               
                // The predicate ignores Name and passes whenever the security context has a
                // non-null UserId.
                RuleFor(model => model.Name).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");

                RuleFor(p => p.Name).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid)
                        .WithMessage("ERR_MSG_REQUIRED");

                // Within one Custom check every AddFailure is kept, so failures are counted per
                // empty field: two emails, the first with empty Email and Type and the second
                // complete, give two failures.
                RuleFor(p => p.Emails).Cascade(CascadeMode.Stop).Custom((emails, context) =>
                {
                    if (emails == null)
                    {
                        context.AddFailure("ERR_MSG_REQUIRED");
                    }

                    // For a null list the lifted comparison is false, so null yields exactly one
                    // failure and skips the loop; an empty list yields none.
                    if (emails?.Count > 0)
                    {
                        foreach (var item in emails)
                        {
                            if (string.IsNullOrEmpty(item.Email))
                            {
                                context.AddFailure("ERR_MSG_REQUIRED");
                            }

                            if (string.IsNullOrEmpty(item.Type))
                            {
                                context.AddFailure("ERR_MSG_REQUIRED");
                            }
                        }
                    }
                });

                // Same pattern as Emails, with Phone and Type checked for each entry.
                RuleFor(p => p.PhoneNumbers).Cascade(CascadeMode.Stop).Custom((phones, context) =>
                {
                    if (phones == null)
                    {
                        context.AddFailure("ERR_MSG_REQUIRED");
                    }

                    if (phones?.Count > 0)
                    {
                        foreach (var item in phones)
                        {
                            if (string.IsNullOrEmpty(item.Phone))
                            {
                                context.AddFailure("ERR_MSG_REQUIRED");
                            }

                            if (string.IsNullOrEmpty(item.Type))
                            {
                                context.AddFailure("ERR_MSG_REQUIRED");
                            }
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Returns true for any non-null UserId in the current security context.
        /// </summary>
        private bool IsLoginUser(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase arg1, string arg2)
        {
            var securityContext = siteToken.GetSecurityContext();

            return securityContext.UserId !=null ;
        }

        /// <summary>
        /// Returns Validate's result as is; an instance of a subclass skips every rule above.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ArcCompany entity)
        {
            return Validate(entity);
        }
    }
}
