/*
 * Validates an AdvisorDenormalized entity with FluentValidation rules for six optional string
 * fields, and IsSatisfiedby returns the resulting ValidationResult. The constructor stores the
 * repository and security-context provider, then registers the rule set under a condition that the
 * model's runtime type is exactly AdvisorDenormalized. Each field's checks run only when its value
 * is non-empty. Within a field, checking stops at the first failure, so one field reports at most
 * one message key.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;


namespace TagValidators
{
    public class IsAAdvisorDenormalized
        : ITagSpecificValidator<AdvisorDenormalized>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAAdvisorDenormalized(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The check compares GetType for equality rather than using is, so a subclass of
            // AdvisorDenormalized matches no rules and gets an empty result, which counts as
            // valid.
            When(
                model => model.GetType() == typeof(AdvisorDenormalized)
            ,
            IsAAdvisorDenormalizedRules
            );
        }
        /// <summary>
        /// Returns false only when the current security context's UserId is null and true
        /// otherwise; neither parameter is read.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = siteToken.GetSecurityContext();
            if (securityContext.UserId == null)
                return false;
            return true;
        }
        public override ValidationResult IsSatisfiedby(AdvisorDenormalized entity)
        {
            // Delegates to the inherited Validate, which applies the rules registered in the
            // constructor.
            return Validate(entity);
        }

        private void IsAAdvisorDenormalizedRules()
        {
            #region DisplayName
                // With Cascade Stop and the trailing When, a null or empty DisplayName reports
                // nothing. If IsLengthMinFour fails, IsLengthMaxFifty is not evaluated, so only
                // ERR_MSG_MIN_LENGTH_FOUR is reported.
                RuleFor(p => p.DisplayName).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsLengthMinFour).WithMessage("ERR_MSG_MIN_LENGTH_FOUR")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                .When(p => !string.IsNullOrEmpty(p.DisplayName));
			#endregion
            #region Email
                // Format is checked before length, so a value failing isValidEmail reports
                // ERR_MSG_EMAIL even when it is also too long.
                RuleFor(p => p.Email).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.isValidEmail).WithMessage("ERR_MSG_EMAIL")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                .When(p => !string.IsNullOrEmpty(p.Email));
			#endregion
            #region Phone
                RuleFor(p => p.Phone).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValidTelephoneNumber).WithMessage("ERR_MSG_INVALID_PHONE_NUMBER")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                .When(p => !string.IsNullOrEmpty(p.Phone));
			#endregion
            #region ProposedUserId
                // ProposedUserId and PersonId both use IsValidGuid but report different message
                // keys, so a caller can tell which field failed.
                RuleFor(p => p.ProposedUserId).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_PROPOSED_USERID")
                .When(p => !string.IsNullOrEmpty(p.ProposedUserId));
			#endregion
            #region MarketName
                RuleFor(p => p.MarketName).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                        .Must(ValidatorHelpers.IsLengthMaxFifty).WithMessage("ERR_MSG_MAX_LENGTH_FIFTY")
                .When(p => !string.IsNullOrEmpty(p.MarketName));
			#endregion
            #region PersonId
                RuleFor(p => p.PersonId).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_INVALID_ID")
                .When(p => !string.IsNullOrEmpty(p.PersonId));
			#endregion

        }
    }
}
