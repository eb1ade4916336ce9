/*
 * Validates a Connection meant to tie a Project, named by the parent ID, to a ProjectManager,
 * named by the child ID. The constructor registers three rules in order: a login check against the
 * security context, then a repository lookup for each ID; IsSatisfiedby runs them via the base
 * Validate and reports the failures in the result.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SmartCity;

namespace TagValidators
{
    public  class ProjectManagerOfProject : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public ProjectManagerOfProject(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
          
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
                             
            // The selector is the whole model, so ParentExist can read both IDs from the
            // Connection it receives.
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no project for this parent id (ProjectManagerOfProject)");
	
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no project manager for this child id (ProjectManagerOfProject)");
        }

        /// <summary>
        /// The rule selects the whole Connection, so the "as" cast gets a Connection here.
        /// </summary>
        private bool ParentExist(EntityBase arg1)
        {
            var connection = arg1 as Connection;
            return (Project)this.validationRepository.GetFullItemById(connection.ParentEntityID, "Project", typeof(Project)) != null;
        }
        private bool ChildExist(EntityBase arg1)
        {
            var connection = arg1 as Connection;
            // A ProjectManager record under the child ID passes; null fails, and a result of
            // another runtime type would throw on the cast.
            return (ProjectManager)this.validationRepository.GetFullItemById(connection.ChildEntityID, "ProjectManager", typeof(ProjectManager)) != null;
        

        }

        private bool NotSameId(EntityBase arg1)
        {
            var connection = arg1 as Connection;
            return (connection.ParentEntityID != connection.ChildEntityID);
        }
        #region Validation Method
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
           // The Connection and the selected ID are not read; only a null UserId fails the rule.
           return siteToken.GetSecurityContext().UserId != null;
        }
        #endregion
        public override ValidationResult IsSatisfiedby(Connection entity)
        {
            return base.Validate(entity);
        }
    }
}
