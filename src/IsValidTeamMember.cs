using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Microsoft.Extensions.Logging;
using ObvaRen.Genesis.Framework.Infrastructure;

using System.Security.Claims;

namespace TagValidators
{
/// <summary>
/// A team member validator.
/// </summary>
public class IsValidTeamMember : ITagSpecificValidator<TeamMember>
{
  private readonly IValidationRepository _validationRepository;
  private readonly ILogger<IsValidTeamMember> _ecapLogger;
  private readonly ISecurityContextProvider _siteToken;

  /// <summary>
  /// Initializes a new instance of the <see cref="IsValidTeamMember"/> class.
  /// </summary>
  /// <param name="validationRepository">The validation repository.</param>
  public IsValidTeamMember(IValidationRepository validationRepository, ILogger<IsValidTeamMember> ecapLogger, ISecurityContextProvider siteToken)
  {
    _validationRepository = validationRepository;
    _ecapLogger = ecapLogger;
    _siteToken = siteToken;
    // The login check is a separate rule from the Name check. CascadeMode.Stop only halts the
    // chain inside one rule, so the Name rule still runs and reports even when nobody is signed
    // in.
    RuleFor(model => model.Name).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsValidTeamMember)");
    // NotEmpty also rejects an empty or whitespace-only Name. The single message is attached to
    // NotEmpty, so a null Name reports FluentValidation's default NotNull message instead.
    RuleFor(model => model.Name).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Name required (IsValidTeamMember)");
  }

  /// <summary>
  /// Determines whether [is logged in user] [the specified argument 1].
  /// </summary>
  /// <param name="arg1">The argument 1.</param>
  /// <param name="arg2">The argument 2.</param>
  /// <returns><c>true</c> if [is logged in user] [the specified argument 1]; otherwise, <c>false</c>.</returns>
  private bool IsLoginUser(EntityBase arg1, string arg2)
  {
    // Both arguments are ignored. The result depends only on whether the current security context
    // carries a UserId, so the entity's contents never affect it.
    return _siteToken.GetSecurityContext().UserId != null;
  }

  /// <summary>
  /// Determines whether the specified entity is satisfiedby.
  /// </summary>
  /// <param name="entity">The entity.</param>
  /// <returns>A validation result.</returns>
  public override ValidationResult IsSatisfiedby(TeamMember entity)
  {
    // Every rule runs on each call and all failures are gathered in one result. The login rule
    // does not short-circuit the others.
    return Validate(entity);
  }
}
}
