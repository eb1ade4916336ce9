/*
 * Validates a Connection tagged SiteManager-Of-ProjectSite. It checks that a user is signed in,
 * that ParentEntityID resolves to a stored ProjectSite and that ChildEntityID resolves to a stored
 * SiteManager. Each failed check adds its own message to the result returned by IsSatisfiedby.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class SiteManagerOfProjectSite : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        /// <summary>
        /// Both dependencies are stored before the rules are registered, because the rule delegates
        /// read them only later, when Validate runs.
        /// </summary>
        public SiteManagerOfProjectSite(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user");

            // Cascade(CascadeMode.Stop) governs only this rule's own chain, so a failed login
            // check does not by itself keep this lookup from running.
            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ParentExist).WithMessage("There is no SiteManager for this parent id(SiteManager-Of-ProjectSite)");

            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ChildExist).WithMessage("There is no ProjectSite for this child id(SiteManager-Of-ProjectSite)");
        }
        private bool ParentExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // The parent id is resolved against the ProjectSite collection. A null result after
            // the cast fails the parent rule.
            var parentData = validationRepository.GetFullItemById(entity.ParentEntityID, "ProjectSite", typeof(ProjectSite)) as ProjectSite;
            return parentData != null ? true : false;
        }
        private bool ChildExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            var childData = validationRepository.GetFullItemById(entity.ChildEntityID, "SiteManager", typeof(SiteManager)) as SiteManager;
            return childData != null ? true : false;
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
            => siteToken.GetSecurityContext().UserId != null;

        /// <summary>
        /// The tag framework calls this entry point. Failed rules come back as messages in the
        /// ValidationResult rather than as exceptions.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
    }
}
