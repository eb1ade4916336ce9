/*
 * Checks that a QuarenexCandidate carries the basic profile fields and valid tags. The constructor
 * registers FluentValidation rules, and IsSatisfiedby runs them through Validate. The rules are
 * independent, so one result can report a missing login, several missing fields and tag errors
 * together. Login is judged from the current security context, not from the entity.
 */
using System.Collections.Generic;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.QUARENEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAProfileStepTwoCompletedCandidate : ITagSpecificValidator<QuarenexCandidate>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAProfileStepTwoCompletedCandidate(IValidationRepository validationRepository,
                                                     ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // IsLoggedInUser ignores its arguments. It passes whenever the security context has a
            // user id, whatever UserId the candidate holds.
            RuleFor(model => model.UserId).Cascade(CascadeMode.Stop).Must(IsLoggedInUser).WithMessage("ERRORS.NOT_LOGGED_IN");
            // NotEmpty fails on null, empty or default values and on whitespace-only strings. Each
            // of these five fields adds its own REQUIRED failure.
            RuleFor(model => model.Email).NotEmpty().WithMessage("ERRORS.REQUIRED");
            RuleFor(model => model.FirstName).NotEmpty().WithMessage("ERRORS.REQUIRED");
            RuleFor(model => model.LastName).NotEmpty().WithMessage("ERRORS.REQUIRED");
            RuleFor(model => model.Salutation).NotEmpty().WithMessage("ERRORS.REQUIRED");
            RuleFor(model => model.Language).NotEmpty().WithMessage("ERRORS.REQUIRED");
            // Here the tags are checked with no Functions precondition, so tag errors appear even
            // when other rules fail.
            RuleFor(model => model).Cascade(CascadeMode.Stop).Custom((model, context) => {
                // A null Tags array and a zero-length one each give exactly one REQUIRED failure.
                if (model.Tags == null)
                {
                    context.AddFailure("ERRORS.REQUIRED");
                }
                else if (model.Tags != null && model.Tags.Length > 0)
                {
                    foreach (var tag in model.Tags)
                    {
                        // A null or empty tag fails both checks, so it adds REQUIRED and then
                        // NOT_VALID_TAG.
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
            // The list is rebuilt on each call. Contains compares exactly, so "Is-A-Candidate"
            // passes and "is-a-candidate" fails.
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
