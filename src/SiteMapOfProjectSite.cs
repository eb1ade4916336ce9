/*
 * Validates a Connection tagged SiteMap-Of-ProjectSite by running three independent rules: a
 * signed-in user, a ProjectSite found for ParentEntityID and a SiteMap found for ChildEntityID.
 * The repository calls happen only when IsSatisfiedby invokes Validate, not at construction.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class SiteMapOfProjectSite : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public SiteMapOfProjectSite(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // Hanging the login rule on ChildEntityID gives Must the (model, value) pair that
            // IsLoginUser's signature expects.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user");

            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ParentExist).WithMessage("There is no ProjectSite for this parent id(SiteMap-Of-ProjectSite)");

            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ChildExist).WithMessage("There is no SiteMap for this child id(SiteMap-Of-ProjectSite)");
        }
        private bool ParentExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // A record counts as present only if the repository returns something castable to
            // ProjectSite.
            var parentData = validationRepository.GetFullItemById(entity.ParentEntityID, "ProjectSite", typeof(ProjectSite)) as ProjectSite;
            return parentData != null ? true : false;
        }
        private bool ChildExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // The child lookup uses the SiteMap collection and type, so an id that belongs to
            // another entity type yields null and fails.
            var childData = validationRepository.GetFullItemById(entity.ChildEntityID, "SiteMap", typeof(SiteMap)) as SiteMap;
            return childData != null ? true : false;
        }

        /// <summary>
        /// Any non-null UserId in the current security context lets this rule pass.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
            => siteToken.GetSecurityContext().UserId != null;


        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
    }
}
