/*
 * Checks a Connection that ties an Audit parent to a Person child in the internal-manager role.
 * The rules are registered only under a guard on the exact runtime type Connection, so for
 * anything else Validate returns no failures from them. The guarded rules require a non-null
 * UserId in the security context, an Audit found by ParentEntityID and a Person found by
 * ChildEntityID.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using FluentValidation.Results;

namespace TagValidators;

public partial class InternalManagerOfAudit : ITagSpecificValidator
{
    private readonly IValidationRepository validationRepository;
    private readonly ISecurityContextProvider siteToken;

    public InternalManagerOfAudit(IValidationRepository validationRepository,
        ISecurityContextProvider siteToken)
    {
        this.validationRepository = validationRepository;
        this.siteToken = siteToken;
        When(model => model.GetType() == typeof(Connection), () =>
        {
            // IsLoginUser ignores its two arguments, the root entity and ChildEntityID. The
            // outcome depends only on whether GetSecurityContext reports a UserId.
            RuleFor(model => ((Connection)model).ChildEntityID)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser)
                .WithMessage("You are not LoggedIn user");

            RuleFor(model => (Connection)model)
                .Cascade(CascadeMode.Stop)
                .Must(ParentExist)
                .WithMessage("There is no audit for this parent id");

            RuleFor(model => (Connection)model)
                .Cascade(CascadeMode.Stop)
                .Must(ChildExist)
                .WithMessage("There is no internal manager for this child id");
        });
    }

    /// <summary>
    /// A null lookup result means no Audit has this parent identifier.
    /// </summary>
    private bool ParentExist(EntityBase arg1)
    {
        var model = arg1 as Connection;
        // A null from the repository stays null through the cast, so the rule returns false. A
        // non-null object of another type would make the cast throw.
        var parent = (Audit)validationRepository.GetFullItemById(model.ParentEntityID, "Audit",
            typeof(Audit));
        return parent is object;
    }

    private bool ChildExist(EntityBase arg1)
    {
        var model = arg1 as Connection;
        // Existing as a Person is the whole check here, and no role is inspected.
        var child = (Person)validationRepository.GetFullItemById(model.ChildEntityID, "Person",
            typeof(Person));
        return child is object;
    }

    private bool NotSameId(EntityBase arg1)
    {
        var model = arg1 as Connection;
        return model.ParentEntityID != model.ChildEntityID;
    }

    private bool IsNotNullOrEmpty(string arg)
    {
        return !string.IsNullOrEmpty(arg);
    }

    private bool IsLoginUser(EntityBase arg1, string arg2)
    {
        return siteToken.GetSecurityContext().UserId != null;
    }

    public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
    {
        return Validate(entity);
    }
}
