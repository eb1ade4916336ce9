/*
 * Validates WorkflowActivityTemporarySavedData by requiring a logged-in caller and an ItemId that
 * passes the GUID check. The constructor registers the rules, and they run when IsSatisfiedby
 * calls the inherited Validate.
 */
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;

namespace TagValidators
{
    public class IsAWorkflowActivityTemporarySavedData: ITagSpecificValidator<WorkflowActivityTemporarySavedData>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAWorkflowActivityTemporarySavedData(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            When(model => model.GetType() == typeof(WorkflowActivityTemporarySavedData), () =>
            {

                // The login check is attached to ItemId but ignores its value. Its Stop cascade
                // covers only this chain, so the format checks below still run and can add errors
                // even when no user is logged in.
                RuleFor(model => model.ItemId)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsLoginUser)
                    .WithMessage("YOU_ARE_NOT_LOGGED_IN");

                // Checks run in the order required, string, GUID, and each runs only if the one
                // before it passed.
                RuleFor(p => p.ItemId).
                Cascade(CascadeMode.Stop).
                Must(ValidatorHelpers.IsValid).
                WithMessage("ERR_MSG_REQUIRED").
                Must(ValidatorHelpers.IsString).
                WithMessage("ERR_MSG_STRING").
                Must(ValidatorHelpers.IsValidGuid).
                 WithMessage("ERR_MSG_INVALID_ID");
            });
        }

        /// <summary>
        /// Returns true when the current security context has a user id; both arguments are
        /// ignored.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(WorkflowActivityTemporarySavedData entity)
        {
            return Validate(entity);
        }
    }
}
