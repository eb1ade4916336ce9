using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

using System.Security.Claims;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
/// <summary>
/// A user setting validator.
/// </summary>
public class IsValidUserSetting : ITagSpecificValidator<UserSetting>
{
  private readonly IValidationRepository _validationRepository;
  private readonly ISecurityContextProvider _siteToken;

  /// <summary>
  /// Initializes a new instance of the <see cref="IsValidUserSetting"/> class.
  /// </summary>
  /// <param name="validationRepository">The validation repository.</param>
  public IsValidUserSetting(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
  {
    _validationRepository = validationRepository;
    _siteToken = siteToken;
    // ItemId is only the property the login rule hangs on. The predicate never reads it, so an
    // unset ItemId still passes this rule.
    RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsValidUserSetting)");
    // Each field below is an independent rule. A setting missing several fields reports one
    // failure per field, each with its own message.
    RuleFor(model => model.UserId).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("UserId required (IsValidUserSetting)");
    RuleFor(model => model.AppId).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("AppId required (IsValidUserSetting)");
    RuleFor(model => model.ObjectId).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("ObjectId required (IsValidUserSetting)");
    // For a string Setting, NotEmpty also fails on whitespace-only text. The message belongs to
    // NotEmpty alone, so a null Setting gets the default NotNull text.
    RuleFor(model => model.Setting).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Setting required (IsValidUserSetting)");
  }

  /// <summary>
  /// Determines whether [is logged in user] [the specified argument 1].
  /// </summary>
  /// <param name="arg1">The argument 1.</param>
  /// <param name="arg2">The argument 2.</param>
  /// <returns><c>true</c> if [is logged in user] [the specified argument 1]; otherwise, <c>false</c>.</returns>
  private bool IsLoginUser(EntityBase arg1, string arg2)
  {
    // The answer depends only on the security context having a UserId. The entity and the property
    // value passed in are not used.
    return _siteToken.GetSecurityContext().UserId != null;
  }

  /// <summary>
  /// Determines whether the specified entity is satisfiedby.
  /// </summary>
  /// <param name="entity">The entity.</param>
  /// <returns>A validation result.</returns>
  public override ValidationResult IsSatisfiedby(UserSetting entity)
  {
    // The result may combine a not-signed-in failure with missing-field failures from the same
    // call.
    return Validate(entity);
  }
}
}
