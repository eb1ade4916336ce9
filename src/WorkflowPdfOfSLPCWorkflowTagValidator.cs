/*
 * Validates a Connection that links an SLPCWorkflow parent to a File child. Six rules run in
 * registration order: the current security context must carry a user id, the connection must not
 * already be stored, the parent and child names must be exactly "SLPCWorkflow" and "File", the two
 * ids must differ, the child id must load a File and the parent id must load an SLPCWorkflow.
 * There is no When guard here, so every rule assumes the entity is a Connection; IsSatisfiedby
 * returns the collected failures.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.StorageService;
using File = Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File;

namespace TagValidators
{
    public partial class WorkflowPdfOfSLPCWorkflowTagValidator : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public WorkflowPdfOfSLPCWorkflowTagValidator(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
           
            // Selects the whole Connection, so a failure is reported against the model rather than
            // a property; IsLoginUser reads only the security context, not the entity.
            RuleFor(model => (Connection)model).Cascade(CascadeMode.Stop).Must(IsLoginUser)
                .WithMessage("You are not LoggedIn user");

            RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(IsConnectionAlreadyExist)
                .WithMessage("Connection already exists");

            RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop).Must(IsParentChildNameValid)
                .WithMessage("ParentName or ChildName is invalid for this Tag");

            RuleFor(model => ((Connection)model)).Cascade(CascadeMode.Stop).Must(NotSameId).WithMessage("Parent and child id are same");

            RuleFor(model => (Connection)model).Cascade(CascadeMode.Stop).Must(FileExist).WithMessage("There is no file for this child id");

            RuleFor(model => (Connection)model).Cascade(CascadeMode.Stop)
                .Must(SLPCWorkflowExist).WithMessage("There is no SLPCWorkflow for this parent id");

        }

        /// <summary>
        /// String == is an ordinal, case-sensitive comparison, so a parent name of "slpcworkflow"
        /// fails.
        /// </summary>
        private bool IsParentChildNameValid(EntityBase arg1, string arg2)
        {
            var entity = arg1 as Connection;
            return entity.ParentEntityName == "SLPCWorkflow" && entity.ChildEntityName == "File";
        }

        /// <summary>
        /// Named for the failing case: returns true when the repository reports no existing
        /// connection with the same parent and child names and ids, so a duplicate fails.
        /// </summary>
        private bool IsConnectionAlreadyExist(EntityBase arg1, string arg2)
        {
            var entity = arg1 as Connection;
            return !this.validationRepository.IsConnectionExists(entity.ParentEntityName, entity.ParentEntityID, entity.ChildEntityName, entity.ChildEntityID);
        }
        private bool NotSameId(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            return entity.ParentEntityID != entity.ChildEntityID;
        }

        /// <summary>
        /// Passes whenever the current security context carries a non-null UserId; the entity
        /// argument is ignored.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        private bool FileExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            return (File)validationRepository.GetFullItemById(entity.ChildEntityID, "File", typeof(File)) !=
                   null;
        }

        private bool SLPCWorkflowExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // Existence is judged by the repository returning a non-null SLPCWorkflow for the parent id.
            return (Dalsalix.Ecap.Entities.PrimaryEntities.SLPC.SLPCWorkflow)validationRepository.GetFullItemById(entity.ParentEntityID, "SLPCWorkflow", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.SLPC.SLPCWorkflow)) !=
                   null;
        }
        
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return this.Validate(entity);
        }
    }
}
