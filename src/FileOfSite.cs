/*
 * Checks a Connection whose child is a stored File and whose parent must resolve as a ClientPlace,
 * and checks that a user is logged in. The constructor wires three rules. One is a login check
 * against the security context. The other two look up ParentEntityID and ChildEntityID through the
 * validation repository, and each fails when its lookup returns null. IsSatisfiedby hands the
 * connection to the inherited Validate.
 */
using FluentValidation;
using File = Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class FileOfSite : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        public FileOfSite(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this._validationRepository = validationRepository;
            _siteToken = siteToken;
            // The login check is hung on ChildEntityID, but the id value is ignored when deciding
            // the result.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");

            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no Site Map for this parent id (FileOfSite)");

            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no file for this child id (FileOfSite)");


        }

        #region Private methods
        private bool ChildExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // Resolves the child under the "File" type name. A null result fails the rule, so a
            // child id that does not exist produces the file message.
            return (File)_validationRepository.GetFullItemById(entity.ChildEntityID, "File", typeof(File)) != null;

        }

        private bool ParentExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // Resolves the parent as a ClientPlace. A missing parent fails the rule, and so does a
            // parent id that only exists under another type.
            return (Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.ClientPlace)_validationRepository.GetFullItemById(entity.ParentEntityID, "ClientPlace", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.ClientPlace)) != null;
        }

        private bool NotSameId(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // For example, ParentEntityID 4 and ChildEntityID 4 gives false.
            return !(entity.ParentEntityID == entity.ChildEntityID);
        }

        private bool IsNotNullOrEmpty(string arg)
        {
            return !string.IsNullOrEmpty(arg);
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = this._siteToken.GetSecurityContext();
            // The check passes for any non-null UserId and fails for null.
            return securityContext.UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
        #endregion Private methods
    }
}
