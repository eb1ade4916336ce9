/*
 * Validates an SnMeeting by registering FluentValidation rules for its properties and running them
 * through IsSatisfiedby. The constructor stores its dependencies and attaches the rule set under a
 * runtime-type condition. Required fields run an IsValid check first, and optional ones are
 * skipped when null or empty. Each chain stops at its first failing check, so each property adds
 * at most one error.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;

namespace TagValidators
{
	public class IsASnMeeting: ITagSpecificValidator<SnMeeting>
	{
		private readonly IValidationRepository validationRepository;
		private readonly ISecurityContextProvider siteToken;

        public IsASnMeeting(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
		{ 
			this.validationRepository = validationRepository;	
			this.siteToken = siteToken;
			// The condition compares the exact runtime type, so an object of a type derived from
			// SnMeeting gets none of these rules and validates with no errors.
			When(model => model.GetType() == typeof(SnMeeting), ValidatorExpression);
		}
		private bool IsLoginUser(EntityBase arg1, string arg2)
		{
			return siteToken.GetSecurityContext().UserId != null;
		}
		/// <summary>
		/// Runs every registered rule against the entity; the message keys in the result's errors
		/// come from the WithMessage calls below.
		/// </summary>
		public override FluentValidation.Results.ValidationResult IsSatisfiedby(SnMeeting entity)
		{
			return Validate(entity);
		}
		private void ValidatorExpression() 
		{
			RuleFor(p => p.Status)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsString)
				.WithMessage("ERR_MSG_STRING")
				.When(p => !string.IsNullOrEmpty(p.Status));

			RuleFor(p => p.Type)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsValid)
				.WithMessage("ERR_MSG_REQUIRED")
				.Must(ValidatorHelpers.IsString)
				.WithMessage("ERR_MSG_STRING");

			// Because of Cascade Stop, order matters here: a missing CustomerName reports only
			// ERR_MSG_REQUIRED, and the length checks run only after IsValid passes.
			RuleFor(p => p.CustomerName)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsValid)
				.WithMessage("ERR_MSG_REQUIRED")
				.Must(ValidatorHelpers.IsLengthMinFour)
				.WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
				.Must(ValidatorHelpers.IsLengthMaxFifty)
				.WithMessage("ERR_MSG_MAX_LENGTH_FIFTY");

			RuleFor(p => p.AdvisorId)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsValid)
				.WithMessage("ERR_MSG_REQUIRED")
				.Must(ValidatorHelpers.IsValidGuid)
				.WithMessage("ERR_MSG_INVALID_ID");

			// The When guard skips both checks for a null or empty Email, so the field is
			// optional, but any value given must pass IsValidEmail.
			RuleFor(p => p.Email)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsString)
				.WithMessage("ERR_MSG_STRING")
				.Must(ValidatorHelpers.IsValidEmail)
				.WithMessage("ERR_MSG_EMAIL")
				.When(p => !string.IsNullOrEmpty(p.Email));

			RuleFor(p => p.MeetingHeld)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsString)
				.WithMessage("ERR_MSG_STRING")
				.When(p => !string.IsNullOrEmpty(p.MeetingHeld));

			RuleFor(p => p.MeetingNote)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsString)
				.WithMessage("ERR_MSG_STRING")
				.When(p => !string.IsNullOrEmpty(p.MeetingNote));

			RuleFor(p => p.AdvisorName)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsLengthMinFour)
				.WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
				.Must(ValidatorHelpers.IsLengthMaxFifty)
				.WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
				.When(p => !string.IsNullOrEmpty(p.AdvisorName));

			RuleFor(p => p.Description)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsLengthMinFour)
				.WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
				.When(p => !string.IsNullOrEmpty(p.Description));

			RuleFor(p => p.Date)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsValid)
				.WithMessage("ERR_MSG_REQUIRED")
				.Must(ValidatorHelpers.IsValidDateTime)
				.WithMessage("ERR_MSG_INVALID_DATE");

			// The guard tests only for null, so an empty FileIds array still goes through both
			// array checks.
			RuleFor(p => p.FileIds)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsValidArray)
				.WithMessage("ERR_MSG_ARRAY")
				.Must(ValidatorHelpers.IsValidStringArray)
				.WithMessage("ERR_MSG_STRING_ARRAY")
				.When(p=>p.FileIds != null);

			RuleFor(p => p.Contracts)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsValidArray)
				.WithMessage("ERR_MSG_ARRAY")
				.Must(ValidatorHelpers.IsValidStringArray)
				.WithMessage("ERR_MSG_STRING_ARRAY")
				.When(p => p.Contracts != null);

			// Like Status, MeetingHeld and MeetingNote, Time is optional and is checked only with
			// IsString when present.
			RuleFor(p => p.Time)
				.Cascade(CascadeMode.Stop)
				.Must(ValidatorHelpers.IsString)
				.WithMessage("ERR_MSG_STRING")
				.When(p => !string.IsNullOrEmpty(p.Time));
		}
	}
}
