/*
 * Validates a Connection whose parent must be a File tagged Is-An-Audio and whose child must be a
 * BusinessFile tagged Business-File, and which must carry its own linking tag. The constructor
 * registers four rules, and each one except the connection-tag check loads its entity through
 * validationRepository. IsSatisfiedby runs these rules through Validate. They apply only when the
 * entity's runtime type is exactly Connection, so any other entity gets no errors from these
 * rules.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using System;
using System.Linq;
using TagValidators;
using File = Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;


namespace TagValidators
{
    public class AudioConnectorTagValidator : ITagSpecificValidator
    {

        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public AudioConnectorTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The exact type comparison means a subclass of Connection skips every rule below.
            When(model => model.GetType() == typeof(Connection), () =>
            {
               

                // Each rule holds a single Must predicate. The predicates take the whole entity as
                // their first argument and read the IDs from it rather than from the rule's
                // property value.
                RuleFor(model => ((Connection)model).ParentEntityID)
                            .Cascade(CascadeMode.Stop)
                            .Must(BeAnExistingFile).WithMessage("File Must exist with \"Audio\" Tag");

                RuleFor(model => ((Connection)model).ChildEntityID)
                            .Cascade(CascadeMode.Stop)
                            .Must(BeAnExistingBusinessFile).WithMessage("BusinessFile Must exist with tag \"Business-File\"");

                // The tags checked here are on the connection itself, not on stored data, so this
                // rule makes no repository call.
                RuleFor(model => ((Connection)model).ChildEntityID)
                            .Cascade(CascadeMode.Stop)
                            .Must(HaveCorrespondingTags).WithMessage("Connection should contain \"Business-File\" or \"Purchased-File-Of-File\" Tag");

                RuleFor(model => ((Connection)model).ParentEntityID)
                            .Cascade(CascadeMode.Stop)
                            .Must(NotBeConnected).WithMessage("Connection already exists");
               
            });
        }

        private bool HaveCorrespondingTags(EntityBase arg1, string arg2)
        {
            Connection connection = arg1 as Connection;
            // Either tag is enough to pass. Null Tags, or an entity that is not a Connection,
            // fails the rule instead of throwing.
            return (connection != null) && connection.Tags != null && (connection.Tags.Contains("Business-File-Of-File") ||
                connection.Tags.Contains("Purchased-File-Of-File"));
        }

        private bool BeAnExistingFile(EntityBase arg1, string arg2)
        {

            var model = (Connection)arg1;
            // The hard cast throws if the repository returns an object of another type. A null
            // result fails the rule.
            File file = (File)validationRepository.GetFullItemById(model.ParentEntityID, "File", typeof(File));
            return file != null && file.Tags !=null && file.Tags.Contains("Is-An-Audio");
        }
        private bool BeAnExistingBusinessFile(EntityBase arg1, string arg2)
        {

            var model = (Connection)arg1;
            // The item is loaded with the BusinessFile type but read only as BlocksRootEntityBase,
            // because only its Tags are used.
            ObvaRen.Genesis.Framework.PDS.Entity.BlocksRootEntityBase businessFile = (ObvaRen.Genesis.Framework.PDS.Entity.BlocksRootEntityBase)validationRepository.GetFullItemById(model.ChildEntityID, "BusinessFile", typeof(BusinessFile));
            return businessFile != null && businessFile.Tags !=null && businessFile.Tags.Contains("Business-File");
        }
        private bool NotBeConnected(EntityBase arg1, string arg2)
        {
            var model = (Connection)arg1;
            // Fails when the same parent and child are already linked by a connection tagged
            // Business-File-Of-File. Existing links with other tags do not block the new one.
            return !validationRepository.IsConnectionWithTagsExists(model.ParentEntityName, model.ParentEntityID, model.ChildEntityName, model.ChildEntityID, new[] { "Business-File-Of-File" });
        }

      

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ObvaRen.Genesis.Framework.PDS.Entity.EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
