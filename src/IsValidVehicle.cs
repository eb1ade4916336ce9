using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;

using System.Security.Claims;

namespace TagValidators
{
/// <summary>
/// A vehicle validator.
/// </summary>
public class IsValidVehicle : ITagSpecificValidator<Vehicle>
{
  private readonly IValidationRepository _validationRepository;
  private readonly ISecurityContextProvider _siteToken;

  /// <summary>
  /// Initializes a new instance of the <see cref="IsValidVehicle"/> class.
  /// </summary>
  /// <param name="validationRepository">The validation repository.</param>
  public IsValidVehicle(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
  {
    _validationRepository = validationRepository;
    _siteToken = siteToken;
    // Name is only the anchor for the login rule. The predicate does not look at it, so an empty
    // Name is caught by the next rule, not this one.
    RuleFor(model => model.Name).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsValidVehicle)");
    RuleFor(model => model.Name).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Name require (IsValidVehicle)");
    // Name, Status and Key are checked independently. A vehicle missing all three yields three
    // failures plus the login failure if nobody is signed in.
    RuleFor(model => model.Status).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Status require (IsValidVehicle)");
    RuleFor(model => model.Key).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Key require (IsValidVehicle)");
  }

  /// <summary>
  /// Determines whether [is logged in user] [the specified argument 1].
  /// </summary>
  /// <param name="arg1">The argument 1.</param>
  /// <param name="arg2">The argument 2.</param>
  /// <returns><c>true</c> if [is logged in user] [the specified argument 1]; otherwise, <c>false</c>.</returns>
  private bool IsLoginUser(EntityBase arg1, string arg2)
  {
    // The result comes only from the security context's UserId. Both arguments are ignored.
    return _siteToken.GetSecurityContext().UserId != null;
  }

  /// <summary>
  /// Determines whether the specified entity is satisfiedby.
  /// </summary>
  /// <param name="entity">The entity.</param>
  /// <returns>A validation result.</returns>
  public override ValidationResult IsSatisfiedby(Vehicle entity)
  {
    // All four rules run on every call. Stop applies within each rule's own chain only.
    return Validate(entity);
  }
}
}
