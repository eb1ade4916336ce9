/*
 * Validates a Connection that links a File parent to a BusinessFile child. Unlike a tag-checked
 * variant, it only needs the File to exist and puts no tag requirement on the connection itself.
 * Three rules apply when the entity's runtime type is exactly Connection: the parent File must
 * exist, the child must carry the Business-File tag, and no connection tagged
 * Business-File-Of-File may already join the pair. IsSatisfiedby passes the entity to Validate and
 * returns its result.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System;
using System.Linq;
using TagValidators;

namespace TagValidators
{
    public class BusinessFileOfFileTagValidator : ITagSpecificValidator
    {

        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public BusinessFileOfFileTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(model => model.GetType() == typeof(Connection), () =>
            {
               

                // Each rule holds one Must predicate. The predicates read the IDs from the
                // Connection itself, not from the rule's property value.
                RuleFor(model => ((Connection)model).ParentEntityID)
                           .Cascade(CascadeMode.Stop)
                           .Must(BeAnExistingFile).WithMessage("File Must exist");

                RuleFor(model => ((Connection)model).ChildEntityID)
                           .Cascade(CascadeMode.Stop)
                           .Must(BeAnExistingBusinessFile).WithMessage("BusinessFile Must exist with tag \"Business-File\"");

                RuleFor(model => ((Connection)model).ParentEntityID)
                            .Cascade(CascadeMode.Stop)
                            .Must(NotBeConnected).WithMessage("Connection already exists");
               
            });
        }

        

        private bool BeAnExistingFile(EntityBase arg1, string arg2)
        {

            var model = (Connection)arg1;
            // This checks existence only: any non-null result passes, with no cast and no tag
            // check.
            return validationRepository.GetFullItemById(model.ParentEntityID, "File", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File)) != null;
        }
        private bool BeAnExistingBusinessFile(EntityBase arg1, string arg2)
        {

            var model = (Connection)arg1;
            var businessFile = (ObvaRen.Genesis.Framework.PDS.Entity.BlocksRootEntityBase)validationRepository.GetFullItemById(model.ChildEntityID, "BusinessFile", typeof(BusinessFile));
            // A null entity or null Tags fails the rule instead of throwing.
            return businessFile != null && businessFile.Tags !=null && businessFile.Tags.Contains("Business-File");
        }
        private bool NotBeConnected(EntityBase arg1, string arg2)
        {
            var model = (Connection)arg1;
            // The tag filter limits the duplicate check to links tagged Business-File-Of-File, so
            // the same pair may already be linked under other tags.
            return !validationRepository.IsConnectionWithTagsExists(model.ParentEntityName, model.ParentEntityID, model.ChildEntityName, model.ChildEntityID, new[] { "Business-File-Of-File" });
        }


      

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
