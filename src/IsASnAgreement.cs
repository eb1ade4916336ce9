/*
 * Validates an SnAgreement entity with FluentValidation rules set up in the constructor;
 * IsSatisfiedby passes the entity to Validate and returns that result. The agreement type must be
 * a string and then pass the agreement-type check. The three amounts are held to a ten-digit limit
 * only when they have a value.
 */
using System.Linq.Expressions;
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SLSN;

namespace TagValidators;

public class IsASnAgreement : ITagSpecificValidator<SnAgreement>{
  private readonly IValidationRepository validationRepository;
  private readonly ISecurityContextProvider siteToken;

  public IsASnAgreement(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
  {
    this.validationRepository = validationRepository;
    this.siteToken = siteToken;
    // Only an object whose runtime type is exactly SnAgreement gets these rules; an instance of a
    // derived type validates with no errors.
    When(model => model.GetType() == typeof(SnAgreement), () => {
        // AgreementType has no IsValid check, so IsString alone decides the outcome for a missing
        // value, and a failed string check stops the agreement-type check.
        RuleFor(p => p.AgreementType).Cascade(CascadeMode.Stop)
            .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
            .Must(DataValidationHelper.IsValidAgreementType).WithMessage("ERR_MSG_INVALID_AGREEMENT_TYPE");

        // The When clause skips the rule when the amount is null, so an empty CurrentBalance
        // produces no error.
        RuleFor(p => p.CurrentBalance).Cascade(CascadeMode.Stop)
             .Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT")
             .When(p => p.CurrentBalance.HasValue);

        RuleFor(p => p.MonthlyPersonalExpense).Cascade(CascadeMode.Stop)
           .Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT")
           .When(p => p.MonthlyPersonalExpense.HasValue);

        RuleFor(p => p.MonthlyBusinessExpense).Cascade(CascadeMode.Stop)
           .Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT")
           .When(p => p.MonthlyBusinessExpense.HasValue);
    });
  }

  private bool IsLoginUser(EntityBase arg1, string arg2) =>   siteToken.GetSecurityContext().UserId != null;

  public override FluentValidation.Results.ValidationResult IsSatisfiedby(SnAgreement entity) => Validate(entity);
}
