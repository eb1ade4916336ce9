/*
 * Checks a QuarenexCandidate for a tag. The constructor registers FluentValidation rules, and
 * IsSatisfiedby runs them all through Validate and returns the failures. Login is judged from the
 * current security context. The model-level rule needs at least one function before it checks the
 * tags against a fixed allow-list.
 */
using System.Collections.Generic;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.QUARENEX;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class IsAProfileStepThreeCompletedCandidate : ITagSpecificValidator<QuarenexCandidate>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAProfileStepThreeCompletedCandidate(IValidationRepository validationRepository,
                                                     ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // IsLoggedInUser ignores the entity and the UserId value it is given. It passes only
            // when the security context reports a user id.
            RuleFor(model => model.UserId).Cascade(CascadeMode.Stop).Must(IsLoggedInUser).WithMessage("ERRORS.NOT_LOGGED_IN");
            // Cascade Stop runs Custom only after the Functions check passes. A candidate with
            // null or no functions therefore gets the at-least-one error and no tag errors.
            RuleFor(model => model)
            .Cascade(CascadeMode.Stop)
            .Must(model => model.Functions != null && model.Functions.Count > 0)
            .WithMessage("ERRORS.REQUIRED_AT_LEAST_ONE_FIELD")
            .Custom((model, context) => {
                // A null Tags array and a zero-length one each add a single REQUIRED failure.
                if (model.Tags == null)
                {
                    context.AddFailure("ERRORS.REQUIRED");
                }
                else if (model.Tags != null && model.Tags.Length > 0)
                {
                    foreach (var tag in model.Tags)
                    {
                        // Both checks run for each tag. A null or empty tag adds REQUIRED and also
                        // NOT_VALID_TAG, because no allowed name is empty.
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
            // Matching is exact and case-sensitive against five names, so "is-a-candidate" fails.
            List<string> list = new List<string>
    {
      "Is-A-Profile-Step-Three-Completed-Candidate",
            "Is-A-Profile-Step-Two-Completed-Candidate",
            "Is-A-Profile-Step-One-Completed-Candidate",
"Is-A-Basic-Candidate",
      "Is-A-Candidate"
    };
            return list.Contains(tag);
        }
        private bool IsLoggedInUser(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase arg1, string? arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(QuarenexCandidate entity)
        {
            return Validate(entity);
        }
    }
}
