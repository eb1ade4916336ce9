/*
 * Validates an SnProductWorkflowPath: when the runtime type is exactly SnProductWorkflowPath, it
 * requires a logged-in user and checks ProductId, ProductName, Category, SubCategory, WorkflowId
 * and SnApplicationId with the IsValid helper. IsSatisfiedby runs these rules through the base
 * Validate and returns its result.
 */
namespace TagValidators
{
    using FluentValidation;
    using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
    using ObvaRen.Genesis.Framework.Infrastructure;
    using ObvaRen.Genesis.Framework.PDS.Entity;
    using ObvaRen.Genesis.Framework.PDS.TagValidator;

    public class IsASnProductWorkflowPath : ITagSpecificValidator<SnProductWorkflowPath>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsASnProductWorkflowPath(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The exact type comparison skips every rule for subclass instances.
            this.When(model => model.GetType() == typeof(SnProductWorkflowPath), () => { 

                // The login check is its own rule chain on ProductId, so Cascade Stop does not
                // link it to the required check below. With no user and an invalid ProductId, both
                // messages are reported for ProductId.
                RuleFor(model => model.ProductId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");

                RuleFor(p => p.ProductId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.ProductName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.Category).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.SubCategory).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.WorkflowId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

                RuleFor(p => p.SnApplicationId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
            });
        }
        /// <summary>
        /// Ignores its arguments and passes only when the security context carries a non-null
        /// UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2) => siteToken.GetSecurityContext().UserId != null;
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SnProductWorkflowPath entity)
        {
            return base.Validate(entity);
        }
    }
}
