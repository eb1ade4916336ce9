/*
 * Validates a Connection whose parent must be a Client and whose child must be a File. Because the
 * validator is typed on Connection, there is no type guard and the three rules run for every
 * entity passed in. Each rule is checked on its own: first that a user id is present in the
 * security context, then the repository lookups for the parent and the child. A failure adds its
 * message to the result that IsSatisfiedby returns. No rule compares the parent and child ids.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public partial class ClientSiteOfClient : ITagSpecificValidator<Connection>
    {
        /// <summary>
        /// Looks up the parent and child entities by id and type name.
        /// </summary>
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public ClientSiteOfClient(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;

            // The rule is attached to ChildEntityID only so that IsLoginUser has a property to
            // hang on; the value it receives is ignored.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user");
            // The rule covers the whole model because the lookup needs ParentEntityID; the check
            // is against the "Client" type name whatever the message says.
            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ParentExist).WithMessage("There is no Site Map for this parent id (ClientSite-Of-Client)");
            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ChildExist).WithMessage("There is no file for this child id (ClientSite-Of-Client)");
        }

        /// <summary>
        /// Passes when the repository returns a non-null Client for the parent id.
        /// </summary>
        private bool ParentExist(EntityBase arg1)
        {
            // The rule's target is already a Connection, so this cast only restores the concrete
            // type from the EntityBase parameter.
            var model = arg1 as Connection;
            return (Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.Client)_validationRepository.GetFullItemById(model.ParentEntityID,
                                                        "Client",
                                                        typeof(Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.Client)) != null;
        }

        private bool ChildExist(EntityBase arg1)
        {
            var model = arg1 as Connection;
            // Passes only if a File with the child id exists.
            return (Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File)_validationRepository.GetFullItemById(model.ChildEntityID,
                                                        "File",
                                                        typeof(Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File)) != null;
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
        /// Passes whenever the current security context has a non-null UserId; both arguments are
        /// ignored.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }
        
        /// <summary>
        /// Returns the combined result of the three rules registered in the constructor.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
    }
}
