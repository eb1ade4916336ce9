/*
 * Validates a Connection tagged as a network partner's logo by checking, through the validation
 * repository, that both ends exist: the parent id must load a NetworkPartner and the child id must
 * load a File. The constructor registers both rules only for entities whose runtime type is
 * exactly Connection, so other entities produce no errors. IsSatisfiedby runs the registered rules
 * and returns FluentValidation's result.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SAA;
using File = Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File;


namespace TagValidators
{
    public class IsLogoForNetworkPartner : ITagSpecificValidator
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;

        public IsLogoForNetworkPartner(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;
            
            // Exact type comparison, so a subclass of Connection does not trigger these rules, and
            // the casts inside them can rely on the type.
            When(model => model.GetType() == typeof(Connection), () =>
            {
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(IsExistNetworkPartner)
                    .WithMessage("NetworkParter does not exist");
                // The rule selects ParentEntityID, but IsExistFile ignores that value and looks up
                // the Connection's ChildEntityID as a File instead.
                RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(IsExistFile)
                    .WithMessage("File does not exist");
            });
        }

        private bool IsExistFile(EntityBase arg1, string arg)
        {
            var entity = arg1 as Connection;
            return (File)validationRepository.GetFullItemById(entity.ChildEntityID, "File", typeof(File)) !=
                   null;
        }

        private bool IsExistNetworkPartner(EntityBase arg1, string arg)
        {
            var entity = arg1 as Connection;
            return (NetworkPartner)validationRepository.GetFullItemById(entity.ParentEntityID, "NetworkPartner", typeof(NetworkPartner)) !=
                   null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return this.Validate(entity);
        }
    }
}
