using Dalsalix.Ecap.Entities.PrimaryEntities.Security;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
/// <summary>
/// A user of organization validator.
/// </summary>
public class OrganizationOfUser : ITagSpecificValidator<Connection>
{
  private readonly IValidationRepository validationRepository;
  private readonly ISecurityContextProvider siteToken;

  /// <summary>
  /// Initializes a new instance of the <see cref="OrganizationOfUser"/> class.
  /// </summary>
  /// <param name="validationRepository">The validation repository.</param>
  public OrganizationOfUser(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
  {
    this.validationRepository = validationRepository;
    this.siteToken = siteToken;
    // The login rule does not stop the existence rules below. With no signed-in user, both
    // repository lookups still run.
    RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
    // This rule is attached to the whole model so that ParentExist receives the Connection and can
    // read ParentEntityID.
    RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no User for this parent id(Organization-Of-User)");
    // This check is independent of the parent check. A connection whose two ends are both missing
    // reports two failures.
    RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no Client for this child id(Organization-Of-User)");
  }

  /// <summary>
  /// Parents the exist.
  /// </summary>
  /// <param name="arg1">The argument1.</param>
  /// <returns>Return true is user exist. False otherwise.</returns>
  private bool ParentExist(EntityBase arg1)
  {
    var connection = arg1 as Connection;
    // The parent end must resolve to a stored "User" record. Any non-null result from the
    // repository counts as existing.
    return (User)validationRepository.GetFullItemById(connection.ParentEntityID, "User", typeof(User)) != null;
  }

  /// <summary>
  /// Childrens the exist.
  /// </summary>
  /// <param name="arg1">The argument1.</param>
  /// <returns>Return true is organization exist. False otherwise.</returns>
  private bool ChildExist(EntityBase arg1)
  {
    var connection = arg1 as Connection;
    // The child end must resolve to a stored "Client" record. Existence means only that the lookup
    // returned something non-null.
    return (Client)validationRepository.GetFullItemById(connection.ChildEntityID, "Client", typeof(Client)) != null;
  }

  /// <summary>
  /// The Connection and property value are ignored. The rule passes whenever the security context
  /// has a UserId.
  /// </summary>
  private bool IsLoginUser(EntityBase arg1, string arg2)
  {
    return siteToken.GetSecurityContext().UserId != null;
  }

  /// <summary>
  /// Determines whether the specified entity is satisfiedby.
  /// </summary>
  /// <param name="entity">The connection entity.</param>
  /// <returns>A validation result.</returns>
  public override ValidationResult IsSatisfiedby(Connection entity)
  {
    // One call can cost two repository lookups, one for each end of the connection.
    return Validate(entity);
  }
}
}
