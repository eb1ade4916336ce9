/*
 * Validates an SNAdvisorPromotionStatus entity with FluentValidation rules that are set up once in
 * the constructor and run when IsSatisfiedby passes the entity to Validate. Each of the three
 * checked properties must first be present and then have the right form.
 */
using System.Linq.Expressions;
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SLSN;

namespace TagValidators;

public class IsASnAdvisorPromotionStatus : ITagSpecificValidator<SNAdvisorPromotionStatus>{
  private readonly IValidationRepository validationRepository;
  private readonly ISecurityContextProvider siteToken;

  public IsASnAdvisorPromotionStatus(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
  {
    this.validationRepository = validationRepository;
    this.siteToken = siteToken;
    // The guard compares the exact runtime type, so an instance of a derived type skips every rule
    // below and validates with no errors.
    When(model => model.GetType() == typeof(SNAdvisorPromotionStatus), () => {
        // CascadeMode.Stop ends checks on a property at its first failure, so a missing Status
        // reports one error rather than also failing the string check.
        RuleFor(p => p.Status).Cascade(CascadeMode.Stop)
            .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
            .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_REQUIRED");

        // A present value that is not a valid GUID fails only the second check and reports
        // ERR_MSG_INVALID_ID.
        RuleFor(p => p.AdvisorPersonId).Cascade(CascadeMode.Stop)
            .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
            .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");

        RuleFor(p => p.SNAdvisorPromotionId).Cascade(CascadeMode.Stop)
            .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
            .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID");
    });
  }

  private bool IsLoginUser(EntityBase arg1, string arg2) =>   siteToken.GetSecurityContext().UserId != null;

  public override FluentValidation.Results.ValidationResult IsSatisfiedby(SNAdvisorPromotionStatus entity) => Validate(entity);
}
