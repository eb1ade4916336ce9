/*
 * Checks a Connection whose parent is a ClientPlace and whose child is a File from the storage
 * service, and checks that a user is logged in. The constructor registers a login rule and two
 * existence rules. Each existence rule resolves one id of the connection through the validation
 * repository by type name and type. IsSatisfiedby runs all of these rules through the inherited
 * Validate.
 */
using FluentValidation;
using File = Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class FileOfManufacturer : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        public FileOfManufacturer(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this._validationRepository = validationRepository;
            _siteToken = siteToken;
            // IsLoginUser takes the connection and the ChildEntityID value as arguments but reads
            // neither of them.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");

            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no Site Map for this parent id (FileOfManufacturer)");

            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no file for this child id (FileOfManufacturer)");


        }

        #region Private methods
        private bool ChildExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // The "File" name and typeof(File) both refer to the StorageService File alias from
            // the using directive. The child passes only when the repository returns a non-null
            // result.
            return (File)_validationRepository.GetFullItemById(entity.ChildEntityID, "File", typeof(File)) != null;
        }

        private bool ParentExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // The parent must resolve as a ClientPlace. The message on this rule still says Site
            // Map.
            return (Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.ClientPlace)_validationRepository.GetFullItemById(entity.ParentEntityID, "ClientPlace", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity.ClientPlace)) != null;
        }

        private bool NotSameId(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // Gives true only when ParentEntityID and ChildEntityID differ. For example, 3 and 3
            // gives false.
            return !(entity.ParentEntityID == entity.ChildEntityID);
        }

        private bool IsNotNullOrEmpty(string arg)
        {
            return !string.IsNullOrEmpty(arg);
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = this._siteToken.GetSecurityContext();
            // A security context with a null UserId fails the login rule.
            return securityContext.UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
        #endregion Private methods
    }
}
