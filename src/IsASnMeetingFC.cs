/*
 * Validates SnMeeting entities with FluentValidation rules registered once in the constructor and
 * run by IsSatisfiedby through base.Validate. All rules sit in a When block that matches only when
 * the runtime type is exactly SnMeeting, so a derived type gets no errors. Each property chain
 * stops at its first failed check, so at most one message key is reported per property.
 */
using ObvaRen.Genesis.Framework.Infrastructure;
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;

namespace TagValidators;

public class IsASnMeetingFC : ITagSpecificValidator<SnMeeting>
{

    private readonly IValidationRepository validationRepository;
    /// <summary>
    /// Used only by IsLoginUser to fetch the current security context.
    /// </summary>
    private readonly ISecurityContextProvider siteToken;

    public IsASnMeetingFC(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
    {
        this.validationRepository = validationRepository;
        this.siteToken = siteToken;
        When(model => model.GetType() == typeof(SnMeeting), () =>
        {
            // Under the stop cascade, a missing subject yields only ERR_MSG_REQUIRED, and the
            // length checks run only once it passes.
            RuleFor(p => p.ActivitySubject).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                .Must(ValidatorHelpers.IsLengthMaxFiveHundred).WithMessage("ERR_MSG_MAX_LENGTH_FIVE_HUNDRED");
            RuleFor(p => p.MeetingCategory).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING");
            // The trailing When covers the whole chain, so when MeetingCategory is "Other" neither
            // the required nor the string check runs for the subcategory.
            RuleFor(p => p.MeetingSubCategory).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .When(p => p.MeetingCategory != "Other");
            RuleFor(p => p.RelatedToCategory).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .When(p => !string.IsNullOrEmpty(p.RelatedToCategory));
            RuleFor(p => p.RelatedToItem).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .When(p => !string.IsNullOrEmpty(p.RelatedToItem));
            RuleFor(p => p.Date).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");
            RuleFor(p => p.FileIds).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidArray).WithMessage("ERR_MSG_ARRAY")
                .Must(ValidatorHelpers.IsValidStringArray).WithMessage("ERR_MSG_STRING_ARRAY")
                .When(p => p.FileIds != null);
            RuleFor(p => p.Time).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING");
            RuleFor(p => p.Location).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .When(p => !string.IsNullOrEmpty(p.Location));
            // The condition skips null or empty values, so an absent ReservationId produces no
            // error, and a supplied one must pass the Guid check.
            RuleFor(p => p.ReservationId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID")
                .When(p => !string.IsNullOrEmpty(p.ReservationId));
        });
    }

    /// <summary>
    /// Ignores both arguments and returns true when the security context carries a non-null UserId.
    /// </summary>
    private bool IsLoginUser(EntityBase arg1, string arg2)
    {
        return siteToken.GetSecurityContext().UserId != null;
    }

    /// <summary>
    /// Runs the constructor's rules against the entity; each failure in the result carries its
    /// message key.
    /// </summary>
    public override FluentValidation.Results.ValidationResult IsSatisfiedby(SnMeeting entity)
    {
        return base.Validate(entity);
    }
}
