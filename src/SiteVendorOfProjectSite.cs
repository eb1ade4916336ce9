/*
 * Validates a Connection tagged SiteVendor-Of-ProjectSite. It confirms that a user is signed in,
 * that ParentEntityID names a stored ProjectSite and that ChildEntityID names a stored SiteVendor.
 * The constructor wires these rules once, and IsSatisfiedby evaluates them against each incoming
 * Connection.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class SiteVendorOfProjectSite : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public SiteVendorOfProjectSite(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user");

            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ParentExist).WithMessage("There is no ProjectSite for this parent id(SiteVendor-Of-ProjectSite)");

            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ChildExist).WithMessage("There is no SiteVendor for this child id(SiteVendor-Of-ProjectSite)");
        }
        private bool ParentExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // The entity passed in is always a Connection here because the validator is typed on
            // Connection, so the cast yields a usable reference.
            var parentData = validationRepository.GetFullItemById(entity.ParentEntityID, "ProjectSite", typeof(ProjectSite)) as ProjectSite;
            return parentData != null ? true : false;
        }
        private bool ChildExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // The child id is matched against the SiteVendor collection, and anything that is not
            // a SiteVendor is treated as absent.
            var childData = validationRepository.GetFullItemById(entity.ChildEntityID, "SiteVendor", typeof(SiteVendor)) as SiteVendor;
            return childData != null ? true : false;
        }

        /// <summary>
        /// Only the current security context decides this rule. Neither the Connection nor the
        /// child id affects it.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
            => siteToken.GetSecurityContext().UserId != null;

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
    }
}
