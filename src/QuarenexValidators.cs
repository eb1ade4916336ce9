/*
 * Defines FluentValidation validators for Quarenex jobs, organizations and candidates, each
 * derived from ITagSpecificValidator. Every constructor registers its rules with RuleFor, and
 * IsSatisfiedby runs them through base.Validate, which returns the failures of all rules in
 * declaration order instead of stopping at the first. Each validator ends with a Custom rule that
 * checks the entity's Tags array against a private allowed list held in isAValidTag, adding
 * message keys such as ERRORS.REQUIRED or ERRORS.NOT_VALID_TAG. The candidate validator also reads
 * the injected security context to require a signed-in user.
 */
using System.Collections.Generic;
using System.Linq;
using Dalsalix.Ecap.Entities.PrimaryEntities.QUARENEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System;
using FluentValidation;
using Microsoft.Extensions.Logging;

namespace TagValidators
{
    /// <summary>
    /// Validates a QuarenexJob: Title and Description must be non-empty, every tag must be the
    /// single job tag, and Organization must be present with a name and an id.
    /// </summary>
    public class IsAQuarenexJob : ITagSpecificValidator<QuarenexJob>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAQuarenexJob(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // NotEmpty rejects null, empty and, for strings, whitespace-only values, unlike the
            // string.IsNullOrEmpty checks in the Custom rule below, which accept a whitespace-only
            // value.
            RuleFor(model => model.Title).NotEmpty().WithMessage("ERRORS.REQUIRED");
            RuleFor(model => model.Description).NotEmpty().WithMessage("ERRORS.REQUIRED");
            // Cascade(CascadeMode.Stop) on a single Custom rule does not stop the later checks
            // inside it, so one record can collect several failures. A null Tags adds
            // "ERRORS.REQUIRED" once here; an empty Tags adds it in the else branch.
            RuleFor(model => model).Cascade(CascadeMode.Stop).Custom((model, context) =>
            {
                if (model.Tags == null)
                {
                    context.AddFailure("ERRORS.REQUIRED");
                }
                else if (model.Tags != null && model.Tags.Length > 0)
                {
                    // Both checks run for each element: a null or empty element adds
                    // ERRORS.REQUIRED and then, because it is not in the allowed list,
                    // ERRORS.NOT_VALID_TAG as well. Tags {"Is-A-Job", null} therefore yields
                    // exactly two failures, both from the second element.
                    foreach (var t in model.Tags)
                    {
                        if (string.IsNullOrEmpty(t))
                        {
                            context.AddFailure("ERRORS.REQUIRED");
                        }
                        if (!isAValidTag(t))
                        {
                            context.AddFailure("ERRORS.NOT_VALID_TAG");
                        }
                    }
                }
                else
                {
                    context.AddFailure("ERRORS.REQUIRED");
                }

                // A null Organization adds "ERRORS.REQUIRED" once, here. When Organization is
                // present, each missing field adds its own specific message.
                if (model.Organization == null)
                {
                    context.AddFailure("ERRORS.REQUIRED");
                }
                else if(model.Organization != null) {
                    if (string.IsNullOrEmpty(model.Organization.Name))
                    {
                        context.AddFailure("ERRORS.REQUIRED_ORGANIZATION_NAME");
                    }
                    if (string.IsNullOrEmpty(model.Organization.OrganizationId))
                    {
                        context.AddFailure("ERRORS.REQUIRED_ORGANIZATION_ID");
                    }
                }
                else {
                    context.AddFailure("ERRORS.REQUIRED");
                }
                
            });
        }


        /// <summary>
        /// Matching uses List.Contains with the default string comparer, so it is exact and
        /// case-sensitive: "Is-A-Job" passes, while "is-a-job" or "Is-A-Job " fails. The list is
        /// rebuilt on each call.
        /// </summary>
        private bool isAValidTag(string tag)
        {
            var allowedTags = new List<string>()
            {
                "Is-A-Job"
            };

            return allowedTags.Contains(tag);
        }

        /// <summary>
        /// Runs every rule registered in the constructor and returns the combined result; failures
        /// from separate rules accumulate, so a job with a blank Title and null Tags reports at
        /// least two errors.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(QuarenexJob entity)
        {
            return base.Validate(entity);
        }
    }

/// <summary>
/// Validates a QuarenexOrganization: Name and OrganizationId must be non-empty, every tag must be
/// one of the two organization tags, and a ContactPerson, when given, must have a first name, last
/// name and email.
/// </summary>
public class IsAQuarenexOrganization : ITagSpecificValidator<QuarenexOrganization>
    {
            private readonly IValidationRepository validationRepository;
            private readonly ISecurityContextProvider siteToken;

            public IsAQuarenexOrganization(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
            {
                this.validationRepository = validationRepository;
                this.siteToken = siteToken;

                RuleFor(model => model.Name).NotEmpty().WithMessage("ERRORS.REQUIRED");
                RuleFor(model => model.OrganizationId).NotEmpty().WithMessage("ERRORS.REQUIRED");
                RuleFor(model => model).Cascade(CascadeMode.Stop).Custom((model, context) =>
                {
                    if (model.Tags == null)
                    {
                        context.AddFailure("ERRORS.REQUIRED");
                    }
                    else if (model.Tags != null && model.Tags.Length > 0)
                    {
                        foreach (var t in model.Tags)
                        {
                            if (string.IsNullOrEmpty(t))
                            {
                                context.AddFailure("ERRORS.REQUIRED");
                            }
                            if (!isAValidTag(t))
                            {
                                context.AddFailure("ERRORS.NOT_VALID_TAG");
                            }
                        }
                    }
                    else
                    {
                        context.AddFailure("ERRORS.REQUIRED");
                    }
                    
                        // ContactPerson is optional: a null ContactPerson adds nothing, while one
                        // that is present adds a separate ERRORS.REQUIRED for each of FirstName,
                        // LastName and Email that is null or empty, giving up to three identical
                        // messages.
                        if (model.ContactPerson != null)
                        {
                            if (string.IsNullOrEmpty(model.ContactPerson.FirstName))
                            {
                                context.AddFailure("ERRORS.REQUIRED");
                            }
                            if (string.IsNullOrEmpty(model.ContactPerson.LastName))
                            {
                                context.AddFailure("ERRORS.REQUIRED");
                            }
                            if (string.IsNullOrEmpty(model.ContactPerson.Email))
                            {
                                context.AddFailure("ERRORS.REQUIRED");
                            }
                        }
                    
                });
            }


            /// <summary>
            /// Accepts either organization tag with exact, case-sensitive matching; a tag list such
            /// as {"Is-An-Organization", "Is-A-Job"} gets one ERRORS.NOT_VALID_TAG, for the second
            /// element only.
            /// </summary>
            private bool isAValidTag(string tag)
            {
                var allowedTags = new List<string>()
                {
                    "Is-An-Organization","Is-An-Internally-Created-Organization"
                };

                return allowedTags.Contains(tag);
            }

            /// <summary>
            /// Returns the failures of the Name, OrganizationId and Custom rules together; an
            /// organization with no ContactPerson can still pass.
            /// </summary>
            public override FluentValidation.Results.ValidationResult IsSatisfiedby(QuarenexOrganization entity)
            {
                return base.Validate(entity);
            }
    }

/// <summary>
/// This does the same checks as IsAQuarenexOrganization, but checks ContactPerson before Tags, so
/// its failures are listed in a different order.
/// </summary>
public class IsAnInternallyCreatedOrganization : ITagSpecificValidator<QuarenexOrganization>
    {
            private readonly IValidationRepository validationRepository;
            private readonly ISecurityContextProvider siteToken;

            public IsAnInternallyCreatedOrganization(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
            {
                this.validationRepository = validationRepository;
                this.siteToken = siteToken;

                // These two property rules run before the Custom rule, so their ERRORS.REQUIRED
                // entries come ahead of any contact or tag failures in the result.
                RuleFor(model => model.Name).NotEmpty().WithMessage("ERRORS.REQUIRED");
                RuleFor(model => model.OrganizationId).NotEmpty().WithMessage("ERRORS.REQUIRED");
                RuleFor(model => model).Cascade(CascadeMode.Stop).Custom((model, context) =>
                {
                    if (model.ContactPerson != null)
                    {
                        if (string.IsNullOrEmpty(model.ContactPerson.FirstName))
                        {
                            context.AddFailure("ERRORS.REQUIRED");
                        }
                        if (string.IsNullOrEmpty(model.ContactPerson.LastName))
                        {
                            context.AddFailure("ERRORS.REQUIRED");
                        }
                        if (string.IsNullOrEmpty(model.ContactPerson.Email))
                        {
                            context.AddFailure("ERRORS.REQUIRED");
                        }
                    }
                    // Null and zero-length Tags arrays each add ERRORS.REQUIRED exactly once,
                    // after any contact failures already added above.
                    if (model.Tags == null)
                    {
                        context.AddFailure("ERRORS.REQUIRED");
                    }
                    else if (model.Tags != null && model.Tags.Length > 0)
                    {
                        foreach (var t in model.Tags)
                        {
                            if (string.IsNullOrEmpty(t))
                            {
                                context.AddFailure("ERRORS.REQUIRED");
                            }
                            if (!isAValidTag(t))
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
            /// This holds the same allowed tags as IsAQuarenexOrganization, but each class keeps
            /// its own copy, so editing one list leaves the other validator unchanged.
            /// </summary>
            private bool isAValidTag(string tag)
            {
                var allowedTags = new List<string>()
                {
                    "Is-An-Organization","Is-An-Internally-Created-Organization"
                };

                return allowedTags.Contains(tag);
            }

            public override FluentValidation.Results.ValidationResult IsSatisfiedby(QuarenexOrganization entity)
            {
                return base.Validate(entity);
            }
    }

/// <summary>
/// Validates a QuarenexCandidate: the call must come from a signed-in session and every tag must be
/// one of the candidate tags; no profile fields are checked.
/// </summary>
public class IsAProfileStepOneCompletedCandidate : ITagSpecificValidator<QuarenexCandidate>
    {
            private readonly IValidationRepository validationRepository;
            /// <summary>
            /// Source of the current security context, read by IsLoggedInUser on every validation.
            /// </summary>
            private readonly ISecurityContextProvider siteToken;

            public IsAProfileStepOneCompletedCandidate(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
            {
                this.validationRepository = validationRepository;
                this.siteToken = siteToken;

                // Must passes the whole entity and its UserId to IsLoggedInUser; a false result
                // adds ERRORS.NOT_LOGGED_IN once, and the Custom rule below still runs.
                RuleFor(model => model.UserId).Cascade(CascadeMode.Stop).Must(IsLoggedInUser).WithMessage("ERRORS.NOT_LOGGED_IN");
                RuleFor(model => model).Cascade(CascadeMode.Stop).Custom((model, context) =>
                {
                    // The Tags check matches the other validators: null or zero-length arrays add
                    // ERRORS.REQUIRED once, and each element is then tested for emptiness and
                    // membership.
                    if (model.Tags == null)
                    {
                        context.AddFailure("ERRORS.REQUIRED");
                    }
                    else if (model.Tags != null && model.Tags.Length > 0)
                    {
                        foreach (var t in model.Tags)
                        {
                            if (string.IsNullOrEmpty(t))
                            {
                                context.AddFailure("ERRORS.REQUIRED");
                            }
                            if (!isAValidTag(t))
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
            /// Any of the five candidate tags passes, so the list is not limited to the step-one
            /// tag; a candidate tagged only "Is-A-Candidate" satisfies this check.
            /// </summary>
            private bool isAValidTag(string tag)
            {
                var allowedTags = new List<string>()
                {
                    "Is-A-Profile-Step-Three-Completed-Candidate","Is-A-Profile-Step-Two-Completed-Candidate","Is-A-Profile-Step-One-Completed-Candidate","Is-A-Basic-Candidate","Is-A-Candidate"
                };

                return allowedTags.Contains(tag);
            }

            /// <summary>
            /// Passes only when the current security context has a non-null UserId; neither arg1
            /// nor arg2 is consulted, so the entity's own UserId may hold any value, including
            /// null.
            /// </summary>
            private bool IsLoggedInUser(EntityBase arg1, string arg2)
            {
                return siteToken.GetSecurityContext().UserId != null;
            }

            /// <summary>
            /// When no user is signed in, the result holds ERRORS.NOT_LOGGED_IN plus any tag
            /// failures, because the Custom rule runs regardless of the first rule's outcome.
            /// </summary>
            public override FluentValidation.Results.ValidationResult IsSatisfiedby(QuarenexCandidate entity)
            {
                return base.Validate(entity);
            }
    }
}
