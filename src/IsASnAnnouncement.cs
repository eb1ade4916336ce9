/*
 * Validates SnAnnouncement entities against rules that the constructor registers once. The text
 * fields are length-checked only when non-empty. The four nullable date fields are checked only
 * when set. State must lie in an inclusive 0..4 range. IsSatisfiedby runs every registered rule
 * through Validate and returns the collected result.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SLSN;
namespace TagValidators
{
    public class IsASnAnnouncement : ITagSpecificValidator<SnAnnouncement>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsASnAnnouncement(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The guard compares the exact runtime type, so an instance of a subclass of
            // SnAnnouncement skips every rule below.
            When(model => model.GetType() == typeof(SnAnnouncement), () =>
            {
                // CascadeMode.Stop reports only the first failing check, so a two-character title
                // gets just the minimum-length message. The trailing When covers the whole chain,
                // which makes a null or empty Title acceptable.
                RuleFor(p => p.Title)
               .Cascade(CascadeMode.Stop)
               .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
               .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
               .When(p => !string.IsNullOrEmpty(p.Title));

                // Subtitle follows the same optional, stop-on-first-failure pattern as Title, but
                // its upper bound comes from IsLengthMaxFiveHundred.
                RuleFor(p => p.Subtitle)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                .Must(ValidatorHelpers.IsLengthMaxFiveHundred).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                .When(p => !string.IsNullOrEmpty(p.Subtitle));

                RuleFor(p => p.Message)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                .Must(ValidatorHelpers.IsLengthMaxFiveHundred).WithMessage("ERR_MSG_MAX_LENGTH_FIVE_HUNDRED")
                .When(p => !string.IsNullOrEmpty(p.Message));

                // Each nullable date reaches IsValidDateTime only when HasValue is true, so a
                // missing date produces no error.
                RuleFor(p => p.StartDate)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                .When(p => p.StartDate.HasValue);

                RuleFor(p => p.EndDate)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                .When(p => p.EndDate.HasValue);

                RuleFor(p => p.PublishTime)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                .When(p => p.PublishTime.HasValue);

                RuleFor(p => p.AbortTime)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE")
                .When(p => p.AbortTime.HasValue);

                // State has no When guard, so every SnAnnouncement is range-checked here.
                RuleFor(p => p.State)
                .Cascade(CascadeMode.Stop)
                .Must(IsValidAnnouncementState).WithMessage("ERR_MSG_MIN_LENGTH_FOUR");

            });

        }

        /// <summary>
        /// The bounds are inclusive, which gives five accepted values: 0 and 4 pass, while -1 and 5
        /// fail.
        /// </summary>
        public static bool IsValidAnnouncementState(int value)
        {
            const int START_VALUE = 0;
            const int END_VALUE = 4;
            if (value >= START_VALUE && value <= END_VALUE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the constructor's rules against entity and returns their ValidationResult.
        /// </summary>
        public override ValidationResult IsSatisfiedby(SnAnnouncement entity)
        {
            return this.Validate(entity);
        }
    }
}
