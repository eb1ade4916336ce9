/*
 * Validates a Connection that should pair a Project parent with a ProjectSite child, building its
 * FluentValidation rules once in the constructor. IsSatisfiedby passes the Connection to the base
 * Validate, which evaluates the login rule and then the two repository lookups, one per ID.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SmartCity;

namespace TagValidators
{
    public  class ProjectSiteOfProject : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public ProjectSiteOfProject(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
          
            // Although the rule selects ChildEntityID, the check is about the caller: IsLoginUser
            // reads only the security context, so any child ID value passes when a user ID is
            // present.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
                             
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no Project for this parent id(ProjectSite-Of-Project)");
	
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no ProjectSite for this child id(ProjectSite-Of-Project)");
        }

        /// <summary>
        /// The rule selects the whole Connection, so the "as" cast gets a Connection here.
        /// </summary>
        private bool ParentExist(EntityBase arg1)
        {
            var connection = arg1 as Connection;
            // Parent IDs are resolved with the entity name "Project"; a null result fails the rule
            // with the Project message.
            return (Project)this.validationRepository.GetFullItemById(connection.ParentEntityID, "Project", typeof(Project)) != null;
        }
        private bool ChildExist(EntityBase arg1)
        {
            var connection = arg1 as Connection;
            return (ProjectSite)this.validationRepository.GetFullItemById(connection.ChildEntityID, "ProjectSite", typeof(ProjectSite)) != null;
        }
        #region Validation Method
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
           return siteToken.GetSecurityContext().UserId != null;
        }
        #endregion
        /// <summary>
        /// The returned result's IsValid is false whenever any rule failed, and its errors list
        /// those rules' messages.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Connection entity)
        {
            return base.Validate(entity);
        }
    }
}
