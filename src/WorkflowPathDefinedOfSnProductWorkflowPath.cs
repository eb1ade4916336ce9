/*
 * Validates a Connection from an SnProductWorkflowPath parent to a WorkflowPathDefined child. The
 * constructor registers six rules with no type guard, so each selector casts the entity straight
 * to Connection. In registration order, the rules check for a signed-in user, that no identical
 * connection is already stored, the exact parent and child entity names, different parent and
 * child IDs, and that both the child and the parent records exist. Failures report message keys
 * rather than sentences.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators;

public partial class WorkflowPathDefinedOfSnProductWorkflowPath: ITagSpecificValidator
{
    #region Constructor and private properties
    private readonly IValidationRepository validationRepository;
    private readonly ISecurityContextProvider siteToken;

    public WorkflowPathDefinedOfSnProductWorkflowPath(IValidationRepository validationRepository,
        ISecurityContextProvider siteToken)
    {
        this.validationRepository = validationRepository;
        this.siteToken = siteToken;

        // There is no type guard here, so an entity that is not a Connection makes this cast throw
        // InvalidCastException when Validate runs.
        RuleFor(model => (Connection)model)
            .Cascade(CascadeMode.Stop)
            .Must(IsLoginUser)
            .WithMessage("YOU_ARE_NOT_LOGGED_IN");

        RuleFor(model => ((Connection)model).ParentEntityID)
            .Cascade(CascadeMode.Stop)
            .Must(IsConnectionAlreadyExist)
            .WithMessage("CONNECTION_ALREADY_EXIST");

        RuleFor(model => ((Connection)model).ParentEntityID)
            .Cascade(CascadeMode.Stop)
            .Must(IsParentChildNameValid)
            .WithMessage("PARENTNAME_OR_CHILDNAME_INVALID");

        RuleFor(model => (Connection)model)
            .Cascade(CascadeMode.Stop)
            .Must(NotSameId)
            .WithMessage("PARENT_AND_CHILD_ID_SAME");

        RuleFor(model => (Connection)model)
            .Cascade(CascadeMode.Stop)
            .Must(ChildExist)
            .WithMessage("CHILD_DOES_NOT_EXIST");

        RuleFor(model => (Connection)model)
            .Cascade(CascadeMode.Stop)
            .Must(ParentExist)
            .WithMessage("PARENT_DOES_NOT_EXIST");
    }
    #endregion

    private bool IsParentChildNameValid(EntityBase arg1, string arg2)
    {
        var model = arg1 as Connection;
        // Both comparisons use string equality, which is ordinal and case-sensitive.
        // ParentEntityName "SnProductWorkflowPath" with ChildEntityName "WorkflowPathDefined"
        // passes, while the same names swapped, or "snproductworkflowpath", fail.
        return model.ParentEntityName == "SnProductWorkflowPath" &&
               model.ChildEntityName == "WorkflowPathDefined";
    }

    /// <summary>
    /// Returns true when the repository reports no stored connection with the same parent name and
    /// ID and the same child name and ID. The rule therefore passes only for a new link, and an
    /// existing one fails with CONNECTION_ALREADY_EXIST.
    /// </summary>
    private bool IsConnectionAlreadyExist(EntityBase arg1, string arg2)
    {
        var model = arg1 as Connection;
        return !validationRepository.IsConnectionExists(model.ParentEntityName, model.ParentEntityID, model.ChildEntityName,
            model.ChildEntityID);
    }

    private bool NotSameId(EntityBase arg1)
    {
        var model = arg1 as Connection;
        return model.ParentEntityID != model.ChildEntityID;
    }

    private bool IsLoginUser(EntityBase arg1)
    {
        return siteToken.GetSecurityContext().UserId != null;
    }

    private bool ParentExist(EntityBase arg1)
    {
        var model = arg1 as Connection;
        var parent = (Dalsalix.Ecap.Entities.PrimaryEntities.SLSN.SnProductWorkflowPath)validationRepository.GetFullItemById(model.ParentEntityID, "SnProductWorkflowPath",
            typeof(Dalsalix.Ecap.Entities.PrimaryEntities.SLSN.SnProductWorkflowPath));
        return parent is object;
    }

    private bool ChildExist(EntityBase arg1)
    {
        var model = arg1 as Connection;
        // Looks the child up by identifier as a WorkflowPathDefined; a null result means no such
        // record and the rule fails.
        var child = (Dalsalix.Ecap.Entities.PrimaryEntities.SLSN.WorkflowPathDefined)validationRepository.GetFullItemById(model.ChildEntityID, "WorkflowPathDefined",
            typeof(Dalsalix.Ecap.Entities.PrimaryEntities.SLSN.WorkflowPathDefined));
        return child is object;
    }

    public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
    {
        return Validate(entity);
    }
}
