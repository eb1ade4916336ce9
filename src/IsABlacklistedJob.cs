/*
 * Validates a ForbiddenJob for a tag-specific check. The constructor registers two rules: Title
 * must not be empty, and a custom rule checks the Tags array. IsSatisfiedby runs both rules
 * through Validate. Each tag must be non-empty and must appear in the single-entry allow-list that
 * isAValidTag builds. Failures are reported as message keys rather than text.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System.Collections.Generic;
using Dalsalix.Ecap.Entities.PrimaryEntities.QUARENEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using System;

namespace TagValidators
{
    public class IsABlacklistedJob : ITagSpecificValidator<ForbiddenJob>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsABlacklistedJob(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken; RuleFor(model => model.Title).NotEmpty().WithMessage("ERRORS.REQUIRED");

            RuleFor(model => model).Cascade(CascadeMode.Stop)
            .Custom((model, context) =>
            {
                // A null tag list adds REQUIRED here once; an empty one adds it in the else branch.
                if (model.Tags == null)
                {
                    context.AddFailure("ERRORS.REQUIRED");
                }

                else if (model.Tags != null && model.Tags.Length > 0)
                {
                    // Every entry is checked. A null or empty entry gets both REQUIRED and
                    // NOT_VALID_TAG, because the allow-list test still runs after the emptiness
                    // test. For example, tags ["Is-A-Blacklisted-Job", ""] yield two failures,
                    // both for the second entry.
                    foreach (string tag in model.Tags)
                    {
                        if (string.IsNullOrEmpty(tag))
                        {
                            context.AddFailure("ERRORS.REQUIRED");
                        }

                        if (!isAValidTag(tag))
                        {
                            context.AddFailure("ERRORS.NOT_VALID_TAG");
                        }
                    }
                }
                else
                {
                    context.AddFailure("ERRORS.REQUIRED");
                }
            });

        }
        /// <summary>
        /// This is an exact, case-sensitive match against a list that is rebuilt on each call. A
        /// null tag is simply not found.
        /// </summary>
        private bool isAValidTag(string tag)
        {
            List<string> allowedTags = new List<string>() { 
                "Is-A-Blacklisted-Job"
            };
            return allowedTags.Contains(tag);
        }
        public override ValidationResult IsSatisfiedby(ForbiddenJob entity)
        {
            return Validate(entity);
        }
    }
}
