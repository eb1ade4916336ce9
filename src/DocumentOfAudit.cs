/*
 * Validates a Connection that links an Audit parent to a File child. The constructor registers
 * three rules: a user must be signed in, the parent ID must resolve to an Audit, and the child ID
 * must resolve to a File. IsSatisfiedby passes the Connection to Validate and returns the combined
 * result, and each failed rule adds its own message.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using File = Dalsalix.Ecap.Entities.PrimaryEntities.StorageService.File;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;
using FluentValidation.Results;

namespace TagValidators;

public partial class DocumentOfAudit : ITagSpecificValidator<Connection>
{
    private readonly IValidationRepository _validationRepository;
    private readonly ISecurityContextProvider _siteToken;

    public DocumentOfAudit(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
    {
        _validationRepository = validationRepository;
        _siteToken = siteToken;

        // IsLoginUser ignores both the Connection and the ChildEntityID value it receives, so this
        // rule passes or fails on the current security context alone, whatever ID is supplied.
        RuleFor(model => model.ChildEntityID)
           .Cascade(CascadeMode.Stop)
           .Must(IsLoginUser)
           .WithMessage("You are not LoggedIn user");

        RuleFor(model => model)
            .Cascade(CascadeMode.Stop)
            .Must(ParentExist)
            .WithMessage("There is no audit for this parent id (Document-Of-Audit)");

        RuleFor(model => model)
            .Cascade(CascadeMode.Stop)
            .Must(ChildExist)
            .WithMessage("There is no document for this child id (Document-Of-Audit)");
    }

    /// <summary>
    /// A null lookup result means no Audit has this parent identifier.
    /// </summary>
    private bool ParentExist(EntityBase arg1)
    {
        var model = arg1 as Connection;
        var parent = (Audit)_validationRepository.GetFullItemById(model.ParentEntityID, "Audit",
            typeof(Audit));
        return parent is object;
    }

    private bool ChildExist(EntityBase arg1)
    {
        var model = arg1 as Connection;
        // The record is fetched under the "File" type name as the storage-service File entity.
        // Casting a null result gives null, so a missing file makes the rule return false instead
        // of throwing.
        var child = (File)_validationRepository.GetFullItemById(model.ChildEntityID, "File",
            typeof(File));
        return child is object;
    }

    private bool NotSameId(EntityBase arg1)
    {
        var model = arg1 as Connection;
        return model.ParentEntityID != model.ChildEntityID;
    }

    private bool IsLoginUser(EntityBase arg1, string arg2)
    {
        return _siteToken.GetSecurityContext().UserId != null;
    }

    public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
    {
        return Validate(entity);
    }
}
