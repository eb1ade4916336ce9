/*
 * Validates a Connection whose parent ID should name a TeamMember and whose child ID should name a
 * Person, with rules registered once in the constructor. IsSatisfiedby runs them through the base
 * Validate, the two existence checks calling the injected repository and the login check reading
 * the security context.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.PlatformDataService;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SmartCity;

namespace TagValidators
{
    public  class PersonOfTeamMember : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public PersonOfTeamMember(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
          
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
                             
            // CascadeMode.Stop acts inside this rule's own chain, which holds a single Must, so a
            // failure here does not by itself skip the child check below.
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no TeamMember for this parent id(Person-Of-TeamMember)");
	
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no Person for this child id(Person-Of-TeamMember)");
        }

        /// <summary>
        /// The rule selects the whole Connection, so the "as" cast gets a Connection here.
        /// </summary>
        private bool ChildExist(EntityBase arg1)
        {
            var connection = arg1 as Connection;
            return (Person)this.validationRepository.GetFullItemById(connection.ChildEntityID, "Person", typeof(Person)) != null;
        }
        private bool ParentExist(EntityBase arg1)
        {
            var connection = arg1 as Connection;
            // The lookup uses the type name string and the Type together; a missing record gives
            // null and the rule fails with the TeamMember message.
            return (TeamMember)this.validationRepository.GetFullItemById(connection.ParentEntityID, "TeamMember", typeof(TeamMember)) != null;
        }
        #region Validation Method
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
           // Both arguments are ignored; the result depends only on whether the current security
           // context has a non-null UserId.
           return siteToken.GetSecurityContext().UserId != null;
        }
        #endregion
        public override ValidationResult IsSatisfiedby(Connection entity)
        {
            return base.Validate(entity);
        }
    }
}
