/*
 * Validates a Connection that links a Client parent to a Person child, with FluentValidation rules
 * set up once in the constructor. The rules apply only when the entity's runtime type is exactly
 * Connection, so for any other EntityBase no rule runs and validation passes. The four checks are:
 * the security context has a user id, the parent id resolves to a Client through the validation
 * repository, the child id resolves to a Person, and the two ids differ. IsSatisfiedby runs them
 * through Validate and returns every failure it collects.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class AuditSupervisorOfClient : ITagSpecificValidator
    {
        /// <summary>
        /// Used by ChildExist and ParentExist to look up stored entities by id and type name.
        /// </summary>
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Supplies the current security context that IsLoginUser reads.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;

        public AuditSupervisorOfClient(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            
            // The guard compares exact types, so a subclass of Connection does not match and skips
            // all four rules.
            When((EntityBase model) => model.GetType() == typeof(Connection),
                 () =>
                     {
                         // Each RuleFor is a separate rule with one check, so CascadeMode.Stop
                         // never ends the chain early and a failed login check does not stop the
                         // later repository lookups.
                         RuleFor(model => ((Connection)model).ChildEntityID).Cascade(CascadeMode.Stop)
                             .Must(IsLoginUser).WithMessage("You are not LoggedIn user");
                         RuleFor(model => (Connection)model).Cascade(CascadeMode.Stop)
                             .Must(ParentExist).WithMessage("There is no client for this parent id");
                         RuleFor(model => (Connection)model).Cascade(CascadeMode.Stop)
                             .Must(ChildExist).WithMessage("There is no client manager for this child id");
                         RuleFor(model => (Connection)model).Cascade(CascadeMode.Stop)
                             .Must(NotSameId).WithMessage("Parent and child id are same");
                     });
        }

        /// <summary>
        /// Passes when the repository returns a non-null item for the child id under the "Person"
        /// type name.
        /// </summary>
        private bool ChildExist(EntityBase arg1)
        {
            // The When guard means the entity is a Connection whenever this runs, so the cast does
            // not give null here.
            var model = arg1 as Connection;
            return (Person)validationRepository.GetFullItemById(model.ChildEntityID,
                                                        "Person",
                                                        typeof(Person)) != null;
        }

        /// <summary>
        /// Passes when a Client is found for the parent id; a null result fails with the "no
        /// client" message.
        /// </summary>
        private bool ParentExist(EntityBase arg1)
        {
            var model = arg1 as Connection;
            return (Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.Client)validationRepository.GetFullItemById(model.ParentEntityID,
                                                        "Client",
                                                        typeof(Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.Client)) != null;
        }

        private bool NotSameId(EntityBase arg1)
        {
            var model = arg1 as Connection;
            // Rejects a connection that points from an entity to itself, for example parent and
            // child both set to the same id.
            return model.ParentEntityID != model.ChildEntityID;
        }

        private bool IsNotNullOrEmpty(string arg)
        {
            return !string.IsNullOrEmpty(arg);
        }
        
        /// <summary>
        /// Neither argument is read; the result depends only on whether the current security
        /// context carries a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }
        
        /// <summary>
        /// Runs every rule registered in the constructor against the entity and returns the
        /// combined result.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
