/*
 * Validates a Connection from a Client parent to a contact Person child. The validator is typed on
 * Connection, so all three rules apply to every entity it is given. One rule needs a logged-in
 * user, meaning the security context has a non-null UserId. The other two resolve the parent id as
 * a Client and the child id as a Person through the validation repository. IsSatisfiedby returns
 * every failed message together, because each rule is evaluated independently.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;

namespace TagValidators
{
    public class ContactPersonOfClient : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public ContactPersonOfClient(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;

            // The ChildEntityID value reaches IsLoginUser as its second argument and is not used
            // there.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user");
            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ParentExist).WithMessage("There is no Client for this parent id (ContactPersonOfClient)");
            // Only existence is checked, so any Person id passes, including one that is already
            // linked to another client.
            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ChildExist).WithMessage("There is no Contact Person for this child id (ContactPersonOfClient)");
        }

        /// <summary>
        /// Fails when the repository returns null for the child id under the "Person" type name.
        /// </summary>
        private bool ChildExist(EntityBase arg1)
        {
            var model = arg1 as Connection;
            return (Person)_validationRepository.GetFullItemById(model.ChildEntityID,
                                                        "Person",
                                                        typeof(Person)) != null;
        }

        /// <summary>
        /// Passes when a Client exists for the parent id.
        /// </summary>
        private bool ParentExist(EntityBase arg1)
        {
            var model = arg1 as Connection;
            return (Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.Client)_validationRepository.GetFullItemById(model.ParentEntityID,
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
        /// The outcome depends only on the current security context, not on the entity being
        /// validated.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }
        
        /// <summary>
        /// Runs the constructor's rules and returns their combined result.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
    }
}
