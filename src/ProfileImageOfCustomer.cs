/*
 * Validates a Connection for a customer's profile image by requiring that the repository can load
 * a File for the Connection's child id. The rule is registered only when the entity's runtime type
 * is exactly Connection; any other entity produces no errors. IsSatisfiedby runs this rule set and
 * returns FluentValidation's result.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using File = Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File;

namespace TagValidators
{
    public class ProfileImageOfCustomer : ITagSpecificValidator
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;

        public ProfileImageOfCustomer(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;
            When(model => model.GetType() == typeof(Connection), () =>
            {
                // Attached to ParentEntityID for reporting, yet FileExist reads ChildEntityID and
                // ignores the selected value.
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(FileExist)
                    .WithMessage("File Must exist");
            });
        }

        private bool FileExist(EntityBase arg1, string arg2)
        {
            var entity = arg1 as Connection;

            return (File)validationRepository.GetFullItemById(entity.ChildEntityID, "File", typeof(File)) !=
                   null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return this.Validate(entity);
        }
    }

}
