/*
 * Validates SnMotivationalFactor entities with FluentValidation rules registered in the
 * constructor and applied by IsSatisfiedby through base.Validate. The rules apply only when the
 * runtime type is exactly SnMotivationalFactor, and each property stops at its first failed check.
 */
using ObvaRen.Genesis.Framework.Infrastructure;
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;

namespace TagValidators;

public class IsASnMotivationalFactor : ITagSpecificValidator<SnMotivationalFactor>
{

    private readonly IValidationRepository validationRepository;
    private readonly ISecurityContextProvider siteToken;

    public IsASnMotivationalFactor(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
    {
        this.validationRepository = validationRepository;
        this.siteToken = siteToken;
        When(model => model.GetType() == typeof(SnMotivationalFactor), () =>
        {
            RuleFor(p => p.GoalName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY");
            // Order matters under the stop cascade: a missing ValueOfMoney reports only
            // ERR_MSG_REQUIRED, and the digit limit is checked only after the positive check
            // passes.
            RuleFor(p => p.ValueOfMoney).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                .Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT");
            RuleFor(p => p.Priority).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsPositiveValue).WithMessage("ERR_MSG_POSITIVE_NUMBER")
                .Must(ValidatorHelpers.IsValueMaxTenDigit).WithMessage("ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT");
            // Deadline has no required check or condition, so the date check runs on every entity.
            RuleFor(p => p.Deadline).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");
        });
    }

    /// <summary>
    /// Ignores its arguments and returns true when the security context has a non-null UserId.
    /// </summary>
    private bool IsLoginUser(EntityBase arg1, string arg2)
    {
        return siteToken.GetSecurityContext().UserId != null;
    }

    public override FluentValidation.Results.ValidationResult IsSatisfiedby(SnMotivationalFactor entity)
    {
        return base.Validate(entity);
    }
}
