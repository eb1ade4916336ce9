/*
 * Checks a Connection whose parent is a ClientPlace and whose child is a Person, and checks that a
 * user is logged in. The constructor registers three rules. One rule reads the security context
 * for a user id. The other two look up the parent id and the child id through the validation
 * repository and fail when a lookup finds nothing. IsSatisfiedby passes the entity to the
 * inherited Validate and returns the result holding every rule failure.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class ContactPersonOfClientManufacturer : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        public ContactPersonOfClientManufacturer(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this._validationRepository = validationRepository;
            _siteToken = siteToken;
            // The rule is attached to ChildEntityID only so it has a property to report against.
            // IsLoginUser ignores both the connection and the id value, so the outcome depends on
            // the security context alone.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");

            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no manufacturer for this parent id (ContactPersonOfClientManufacturer)");

            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no conatact person for this child id (ContactPersonOfClientManufacturer)");
        }
        #region Private methods
        private bool ChildExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // A null lookup fails the rule. The explicit cast throws if the repository returns an
            // object that is not a Person.
            var Person = (Person)_validationRepository.GetFullItemById(entity.ChildEntityID, "Person", typeof(Person));
            return Person != null;
        }

        private bool ParentExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // The parent id is looked up only as a ClientPlace. A parent of any other entity type
            // therefore fails with the manufacturer message.
            var ClientPlace = (Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.ClientPlace)_validationRepository.GetFullItemById(entity.ParentEntityID, "ClientPlace", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.ClientPlace));
            return ClientPlace != null;
        }

        private bool NotSameId(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // Returns false when both ends carry the same id. For example, parent 7 and child 7
            // gives false, and parent 7 and child 8 gives true.
            return !(entity.ParentEntityID == entity.ChildEntityID);
        }

        private bool IsNotNullOrEmpty(string arg)
        {
            return !string.IsNullOrEmpty(arg);
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            // Only UserId is checked. Null fails the login rule, and any non-null value passes.
            var securityContext = this._siteToken.GetSecurityContext();
            return securityContext.UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
        #endregion Private methods
    }
}
