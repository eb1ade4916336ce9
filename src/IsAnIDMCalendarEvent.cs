/*
 * Validates a calendar event by checking that a user is logged in and that Title, StartTime and
 * EndTime pass ValidatorHelpers checks; IsSatisfiedby returns the combined result of Validate.
 */
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.IDM;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class IsAnIDMCalendarEvent : ITagSpecificValidator<IDMCalendarEvent>
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;
        public IsAnIDMCalendarEvent(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;
            this.RuleFor(p => p).Cascade(CascadeMode.Stop).Must(IsLoggedInUser).WithMessage("You need to login first.");
            // With CascadeMode.Stop, the length check on Title runs only after the IsValid check
            // passes, so a failing Title yields a single message; both messages are keys returned
            // unchanged.
            this.RuleFor(x => x.Title).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsTextLength200).WithMessage("ERR_MSG_CHAR_EXCEED");
                                            this.RuleFor(x => x.StartTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
                                            this.RuleFor(x => x.EndTime).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
                        }
        /// <summary>
        /// Depends only on whether the security context has a non-null UserId; the event itself is
        /// not read.
        /// </summary>
        private bool IsLoggedInUser(IDMCalendarEvent arg)
        {
            if (siteToken.GetSecurityContext().UserId != null)
            {
                return true;
            }
            return false;

        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(IDMCalendarEvent entity)
        {
            return Validate(entity);
        }
    }
}
