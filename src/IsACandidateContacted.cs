/*
 * Validates a CandidateJobInterest before it is accepted under a tag. Five required-field rules
 * (Candidate, Job, HasContacted, ContactData, ContactedData) and a custom rule over Tags are all
 * run by IsSatisfiedby through Validate. Tags must be a non-empty array, and each entry must match
 * one of the three interest tags in isAValidTag.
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
    public class IsACandidateContacted : ITagSpecificValidator<CandidateJobInterest>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsACandidateContacted(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            RuleFor(model => model.Candidate).NotEmpty().WithMessage("ERRORS.REQUIRED");
            RuleFor(model => model.Job).NotEmpty().WithMessage("ERRORS.REQUIRED");
            // NotEmpty rejects null, empty strings, empty collections and a value type's default
            // value, so whatever type these properties have, their default value fails.
            RuleFor(model => model.HasContacted).NotEmpty().WithMessage("ERRORS.REQUIRED");
            RuleFor(model => model.ContactData).NotEmpty().WithMessage("ERRORS.REQUIRED");
            RuleFor(model => model.ContactedData).NotEmpty().WithMessage("ERRORS.REQUIRED");

            // CascadeMode.Stop has nothing to halt here. The rule holds one Custom validator, and
            // each AddFailure call inside it is kept.
            RuleFor(model => model).Cascade(CascadeMode.Stop)
            .Custom((model, context) =>
            {
                if (model.Tags == null)
                {
                    context.AddFailure("ERRORS.REQUIRED");
                }

                if (model.Tags != null && model.Tags.Length > 0)
                {
                    // For tags ["Is-A-Candidate-Viewed", "Is-A-Blacklisted-Job"], the second entry
                    // adds NOT_VALID_TAG. A null or empty entry adds REQUIRED and then
                    // NOT_VALID_TAG.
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
        private bool isAValidTag(string tag)
        {
            List<string> allowedTags = new List<string>() { 
                "Is-A-Job-Interested",
                "Is-A-Candidate-Viewed",
                "Is-A-Candidate-Contacted"
            };
            return allowedTags.Contains(tag);
        }
        public override ValidationResult IsSatisfiedby(CandidateJobInterest entity)
        {
            return Validate(entity);
        }
    }
}
