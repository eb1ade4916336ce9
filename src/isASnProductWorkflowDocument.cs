/*
 * Validates an SnProductWorkflowDocument: for an instance whose runtime type is exactly
 * SnProductWorkflowDocument, it checks that a user is logged in and that Title, ProductId, FileId,
 * WorkflowPathId and SnApplicationId each pass the IsValid helper. Each property that fails
 * reports ERR_MSG_REQUIRED. IsSatisfiedby is the entry point and returns the result of the base
 * Validate over these rules.
 */
namespace TagValidators
{
    using FluentValidation;
    using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
    using ObvaRen.Genesis.Framework.Infrastructure;
    using ObvaRen.Genesis.Framework.PDS.Entity;
    using ObvaRen.Genesis.Framework.PDS.TagValidator;

    public class IsASnProductWorkflowDocument : ITagSpecificValidator<SnProductWorkflowDocument>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsASnProductWorkflowDocument(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // A subclass instance fails this exact type match, so none of the rules run for it.
            this.When(model => model.GetType() == typeof(SnProductWorkflowDocument), () => {
                // IsLoginUser ignores the ItemId value, so this rule fails only when the security
                // context has no UserId, and the failure is reported under ItemId.
                RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");

                RuleFor(p => p.Title).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.ProductId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
                
                RuleFor(p => p.FileId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");   

                RuleFor(p => p.WorkflowPathId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED"); 

                RuleFor(p => p.SnApplicationId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED"); 
            });
        }
        /// <summary>
        /// Passes only when the current security context carries a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2) => siteToken.GetSecurityContext().UserId != null;
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SnProductWorkflowDocument entity)
        {
            return base.Validate(entity);
        }
    }
}
