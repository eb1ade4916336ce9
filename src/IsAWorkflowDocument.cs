/*
 * Validates a WorkflowDocument with FluentValidation rules that are all registered in the
 * constructor and run when IsSatisfiedby passes the entity to Validate. Required text fields fail
 * with ERR_MSG_REQUIRED or ERR_MSG_MIN_LENGTH_ONE. Optional text fields are checked only when they
 * hold a non-empty value. The four flags and the expiration date are checked only when set. The
 * result collects the failures from every rule chain.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators;

public class IsAWorkflowDocument : ITagSpecificValidator<WorkflowDocument>
{
    private readonly IValidationRepository _validationRepository;
    /// <summary>
    /// The security context provider is read only by IsLoginUser.
    /// </summary>
    private readonly ISecurityContextProvider _siteToken;
    /// <summary>
    /// The rules are registered once, here, and stored on the validator, so each later Validate
    /// call re-runs the same set against the entity passed in.
    /// </summary>
    public IsAWorkflowDocument(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
    {
        _validationRepository = validationRepository;
        _siteToken = siteToken;

        // Every rule below runs only when the runtime type equals typeof(WorkflowDocument) exactly.
        // A subclass of that type does not match, so none of its rules run.
        When(
            model => model.GetType() == typeof(WorkflowDocument),
            () =>
            {
                // With CascadeMode.Stop, the first failing check ends the chain: a DocumentName
                // that fails IsValid reports only ERR_MSG_REQUIRED and never reaches the length
                // check.
                RuleFor(p => p.DocumentName)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");

                RuleFor(p => p.DocumentSource)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");

                // The trailing When covers both checks in the chain, so a null or "" DocumentType
                // skips this rule and is treated as optional.
                RuleFor(p => p.DocumentType)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                .When(p => !string.IsNullOrEmpty(p.DocumentType));

                RuleFor(p => p.MarketName)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");

                RuleFor(p => p.FormType)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");

                RuleFor(p => p.Category)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");

                RuleFor(p => p.SubCategory)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");

                // A non-empty DocumentUrl must pass the length check and then IsValidSiteUrl;
                // because of Stop it reports at most one of the two messages.
                RuleFor(p => p.DocumentUrl)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                .Must(ValidatorHelpers.IsValidSiteUrl).WithMessage("ERR_MSG_SITE_URL")
                .When(p => !string.IsNullOrEmpty(p.DocumentUrl));

                // A non-empty StorageFileId is checked in the same way, with IsValidGuid as the
                // second check, so a malformed value yields ERR_MSG_GUID_STRING.
                RuleFor(p => p.StorageFileId)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING")
                .When(p => !string.IsNullOrEmpty(p.StorageFileId));

                RuleFor(p => p.DocumentId)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                .When(p => !string.IsNullOrEmpty(p.DocumentId));

                RuleFor(p => p.ProcessingId)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                .When(p => !string.IsNullOrEmpty(p.ProcessingId));

                RuleFor(p => p.Type)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                .When(p => !string.IsNullOrEmpty(p.Type));

                // The condition reads the flag itself, so IsValidBoolean runs only when the flag
                // is true and a false value is never checked.
                RuleFor(p => p.IsSignatureRequirement)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidBoolean).WithMessage("ERR_MSG_BOOLEAN")
                .When(p => p.IsSignatureRequirement);

                RuleFor(p => p.IsApprovalRequirement)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidBoolean).WithMessage("ERR_MSG_BOOLEAN")
                .When(p => p.IsApprovalRequirement);

                RuleFor(p => p.IsPrimaryPolicyholder)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidBoolean).WithMessage("ERR_MSG_BOOLEAN")
                .When(p => p.IsPrimaryPolicyholder);

                RuleFor(p => p.IsSecondPolicyholder)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidBoolean).WithMessage("ERR_MSG_BOOLEAN")
                .When(p => p.IsSecondPolicyholder);

                // The date check runs only when the nullable value is present, so a missing
                // expiration date raises no error.
                RuleFor(p => p.DocumentExpirationDateTime)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_VALID_DATE")
                .When(p => p.DocumentExpirationDateTime.HasValue);
            }
      );
    }

    /// <summary>
    /// Returns true when the current security context has a non-null UserId and false otherwise;
    /// both parameters are ignored.
    /// </summary>
    private bool IsLoginUser(EntityBase arg1, string arg2)
    {
        return _siteToken.GetSecurityContext().UserId != null ? true : false;
    }

    /// <summary>
    /// Runs every registered rule through Validate and returns the combined ValidationResult; a
    /// subclass instance returns a result with no failures because of the type check.
    /// </summary>
    public override ValidationResult IsSatisfiedby(WorkflowDocument entity)
    {
        return Validate(entity);
    }
}
