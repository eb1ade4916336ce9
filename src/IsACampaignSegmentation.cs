/*
 * Validates a CampaignSegmentation entity with FluentValidation rules that the constructor
 * declares. The constructor stores its two dependencies and registers, for each property, a chain
 * of ValidatorHelpers predicates, each tied to a message code. IsSatisfiedby then runs those rules
 * through the inherited Validate and hands back the collected result. The rules exist from
 * construction onward, so any instance is ready to validate.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace TagValidators
{
    public class IsACampaignSegmentation : ITagSpecificValidator<CampaignSegmentation>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsACampaignSegmentation(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The condition compares the runtime type exactly, so for an instance of a class
            // derived from CampaignSegmentation none of the rules below apply.
            When(model => model.GetType() == typeof(CampaignSegmentation), () =>
            {
                // CascadeMode.Stop ends a property's chain at its first failing check, so each
                // property yields at most one message. For example, an AdvisorPersonId that fails
                // IsValid reports only ERR_MSG_REQUIRED, and IsValidGuid is not tried.
                RuleFor(p => p.AdvisorPersonId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");

                RuleFor(p => p.AdvisorPromotionId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");

                RuleFor(p => p.WorkflowInstanceId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");

                RuleFor(p => p.CustomerPersonId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");

                // Checks run in the order required, minimum length, maximum length, so a name that
                // fails the minimum check never reaches the maximum check.
                RuleFor(p => p.AdvisorName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                RuleFor(p => p.CustomerName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                    .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

                RuleFor(p => p.AdvisorEmail).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.isValidEmail).WithMessage("ERR_MSG_EMAIL");

                RuleFor(p => p.CustomerEmail).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.isValidEmail).WithMessage("ERR_MSG_EMAIL");

                RuleFor(p => p.CustomerPhoneNumber).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                    .Must(ValidatorHelpers.IsValidPhoneNumber).WithMessage("ERR_MSG_PHONE_NUM");

            });
        }

        /// <summary>
        /// Applies every rule registered in the constructor and returns the whole result, with at
        /// most one error per property, so callers read failures from the result rather than from
        /// an exception.
        /// </summary>
        public override ValidationResult IsSatisfiedby(CampaignSegmentation entity)
        {
            return Validate(entity);
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId is not null;
        }
    }
}
