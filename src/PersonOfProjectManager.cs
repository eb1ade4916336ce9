using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
/// <summary>
/// A person of project manager validator.
/// </summary>
public class PersonOfProjectManager : ITagSpecificValidator<Connection>
{
  private readonly IValidationRepository validationRepository;
  private readonly ISecurityContextProvider siteToken;

  /// <summary>
  /// Initializes a new instance of the <see cref="PersonOfProjectManager"/> class.
  /// </summary>
  /// <param name="validationRepository">The validation repository.</param>
  public PersonOfProjectManager(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
  {
    this.validationRepository = validationRepository;
    this.siteToken = siteToken;
    // ChildEntityID is only where the login rule is attached; the predicate does not read it. The
    // existence rules below run even when this rule fails.
    RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
    // The rule targets the whole model so that ParentExist can reach ParentEntityID. What it
    // checks is defined by ParentExist, not by the message text.
    RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no project for this parent id (PersonOfProjectManager)");
    // This rule runs regardless of the parent result, so two missing ends produce two separate
    // failures.
    RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no project manager for this child id (PersonOfProjectManager)");
  }

  /// <summary>
  /// Parents the exist.
  /// </summary>
  /// <param name="arg1">The argument1.</param>
  /// <returns>Return true is Person exist. False otherwise.</returns>
  private bool ParentExist(EntityBase arg1)
  {
    var connection = arg1 as Connection;
    // The parent end is looked up as a stored "Person" record. It counts as existing whenever the
    // repository returns non-null.
    return (Person)validationRepository.GetFullItemById(connection.ParentEntityID, "Person", typeof(Person)) != null;
  }

  /// <summary>
  /// Childrens the exist.
  /// </summary>
  /// <param name="arg1">The argument1.</param>
  /// <returns>Return true is Project Manager exist. False otherwise.</returns>
  private bool ChildExist(EntityBase arg1)
  {
    var connection = arg1 as Connection;
    // The child end is looked up as a stored "ProjectManager" record. A null result from the
    // repository means it is missing.
    return (ProjectManager)validationRepository.GetFullItemById(connection.ChildEntityID, "ProjectManager", typeof(ProjectManager)) != null;
  }

  private bool IsLoginUser(EntityBase arg1, string arg2)
  {
    // The answer depends only on the current security context carrying a UserId.
    return siteToken.GetSecurityContext().UserId != null;
  }

  /// <summary>
  /// Determines whether the specified entity is satisfiedby.
  /// </summary>
  /// <param name="entity">The connection entity.</param>
  /// <returns>A validation result.</returns>
  public override ValidationResult IsSatisfiedby(Connection entity)
  {
    // All three rules run on each call, so the result can hold the login failure and both
    // existence failures together.
    return Validate(entity);
  }
}
}
