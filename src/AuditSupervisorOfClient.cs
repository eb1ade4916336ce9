using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    /// <summary>
    /// Validates a Connection whose parent must be a stored Client and whose child must be a stored
    /// Person, created by a logged-in user.
    /// </summary>
    public class AuditSupervisorOfClient : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public AuditSupervisorOfClient(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            
            // Rules apply only when the runtime type is exactly Connection; any other entity,
            // including a subclass, gets no rules and passes.
            When((EntityBase model) => model.GetType() == typeof(Connection),
                 () =>
                     {
                         // The child id is only the rule target here; the check reads the security
                         // context, not the id.
                         DefaultValidatorOptions.WithMessage(
                             DefaultValidatorExtensions.Must(DefaultValidatorOptions.Cascade(RuleFor(model => ((Connection)model).ChildEntityID), CascadeMode.Stop), IsLoginUser),
                             "You are not LoggedIn user");
                         DefaultValidatorOptions.WithMessage(
                             DefaultValidatorExtensions.Must(DefaultValidatorOptions.Cascade(RuleFor(model => (Connection)model), CascadeMode.Stop), ParentExist), "There is no client for this parent id");
                         DefaultValidatorOptions.WithMessage(
                             DefaultValidatorExtensions.Must(DefaultValidatorOptions.Cascade(RuleFor(model => (Connection)model), CascadeMode.Stop), ChildExist), "There is no client manager for this child id");
                         // Blocks a connection from a record to itself.
                         DefaultValidatorOptions.WithMessage(
                             DefaultValidatorExtensions.Must(DefaultValidatorOptions.Cascade(RuleFor(model => (Connection)model), CascadeMode.Stop), NotSameId), "Parent and child id are same");
                     });
        }

        /// <summary>
        /// Reached only under the Connection guard, so the as cast does not yield null here.
        /// </summary>
        private bool ChildExist(EntityBase arg1)
        {
            var model = arg1 as Connection;
            // Passes only if a Person with the child id exists; an id of another entity type
            // fails.
            return (Person)validationRepository.GetFullItemById(model.ChildEntityID,
                                                        "Person",
                                                        typeof(Person)) != null;
        }

        private bool ParentExist(EntityBase arg1)
        {
            var model = arg1 as Connection;
            // Passes only if a Client with the parent id exists.
            return (Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.Client)validationRepository.GetFullItemById(model.ParentEntityID,
                                                        "Client",
                                                        typeof(Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.Client)) != null;
        }

        private bool NotSameId(EntityBase arg1)
        {
            var model = arg1 as Connection;
            return model.ParentEntityID != model.ChildEntityID;
        }

        private bool IsNotNullOrEmpty(string arg)
        {
            return !string.IsNullOrEmpty(arg);
        }
        
        /// <summary>
        /// Both arguments are ignored; any non-null UserId in the current security context counts
        /// as logged in.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }
        
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
