/*
 * Accepts a Project only when a user is logged in and its site, certification type, product
 * category and construction product each have both an identifier and a name. The rules are built
 * once in the constructor, and IsSatisfiedby runs them through Validate. Each rule stops at its
 * own first failure, but the rules are independent, so one call can report several missing fields.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAProject : ITagSpecificValidator<Project>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public IsAProject(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;

            // Bound to ItemId only to carry the login check, whose delegate ignores both the
            // entity and this value.
            RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must<Project, string>(IsLoginUser).WithMessage("You are not LoggedIn user (IsAProject)");
            // An empty string passes NotNull but fails NotEmpty. Stop keeps a null value from also
            // failing NotEmpty.
            RuleFor(model => model.SiteId).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Project siteId name require (IsAProject)");
            RuleFor(model => model.SiteName).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Project site name require (IsAProject)");

            RuleFor(model => model.CertificationTypeKey).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Project CertificationTypeKey require (IsAProject)");

            RuleFor(model => model.CertificationTypeName).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Project CertificationTypeName require (IsAProject)");

            RuleFor(model => model.ProductCategoryKey).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Project ProductCategoryKey require (IsAProject)");

            RuleFor(model => model.ProductCategoryName).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Project ProductCategoryName require (IsAProject)");

            // Both the identifier and the name of the construction product are required, and each
            // has its own rule.
            RuleFor(model => model.ConstructionProductId).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Project ConstructionProductId require (IsAProject)");

            RuleFor(model => model.ConstructionProductName).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Project ConstructionProductName require (IsAProject)");


        }

        /// <summary>
        /// Calls GetSecurityContext on every validation. Any non-null UserId passes, whichever
        /// project is being checked.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Returns the full FluentValidation result rather than a bool, so callers see each
        /// message.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Project entity)
        {
            return Validate(entity);
        }
    }
}
