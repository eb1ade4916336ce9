/*
 * Validates a Partner entity with FluentValidation rules. The constructor registers the rule set
 * under a condition that the runtime type is exactly Partner, and IsSatisfiedby runs Validate
 * against it. Name first gets a check that the current security context has a user id, then
 * required, type and length checks. MarketName is always required, and the other fields are
 * checked only when present. Each rule chain uses CascadeMode.Stop, so it reports only its first
 * failing check, and errors are message keys rather than display text.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAPartner : ITagSpecificValidator<Partner>
    {
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Supplies the security context whose UserId decides the login rule.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;

        public IsAPartner(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The condition is checked on every validation. A type derived from Partner matches no
            // rules and comes back valid.
            When(model => model.GetType() == typeof(Partner), AddPartnerRules);
        }
        /// <summary>
        /// Ignores both arguments and only asks whether the security context has a non-null UserId.
        /// The signature fits the Must overload that receives the entity and the property value.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            ///if login then crud else give error message
            return this.siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Entry point for callers: returns the combined result of every rule registered in
        /// AddPartnerRules.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Partner entity)
        {
            return Validate(entity);
        }

        private void AddPartnerRules()
        {
            // The login check is attached to Name so its error appears under that property. It is
            // a separate chain from the Name checks below, so a logged-out user still gets field
            // errors too.
            RuleFor(model => model.Name)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");

            // IsValid runs first, so a missing name yields only ERR_MSG_REQUIRED and never reaches
            // the length checks. A 300-character name passes the minimum and stops at
            // ERR_MSG_MAX_LENGTH_TWO_FIFTY.
            RuleFor(p => p.Name)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                .Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("ERR_MSG_MAX_LENGTH_TWO_FIFTY")
                .Must(DataValidationHelper.IsStringValueNotOther).WithMessage("ERR_MSG_PARTNERNAME_CAN_NOT_BE_OTHER");
            // Required like Name, but it has a minimum length and no maximum.
            RuleFor(p => p.MarketName)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");
            // A null or empty Description skips every check, so leaving it out is valid. A
            // non-empty "abc" fails with ERR_MSG_MIN_LENGTH_FIVE.
            When(p => !string.IsNullOrEmpty(p.Description), () =>
            {
                RuleFor(p => p.Description)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinFive).WithMessage("ERR_MSG_MIN_LENGTH_FIVE")
                    .Must(ValidatorHelpers.IsLengthMaxTwentyFiveHundred).WithMessage("ERR_MSG_MAX_LENGTH_TWENTY_FIVE_HUNDRED");
            });
            // The URL format check runs only after the string check passes.
            When(p => !string.IsNullOrEmpty(p.PartnerUrl), () =>
            {
                RuleFor(p => p.PartnerUrl)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsValidSiteUrl).WithMessage("ERR_MSG_SITE_URL");
            });
            // When present, Logo must be a GUID string.
            When(p => !string.IsNullOrEmpty(p.Logo), () =>
            {
                RuleFor(p => p.Logo)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING");
            });
            // Icon follows the same GUID rule as Logo.
            When(p => !string.IsNullOrEmpty(p.Icon), () =>
            {
                RuleFor(p => p.Icon)
                   .Cascade(CascadeMode.Stop)
                   .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                   .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING");
            });
            // TotalProducts is numeric, so "absent" means NaN here. Any other value must pass the
            // integer check before the positivity check.
            When(p => !double.IsNaN(p.TotalProducts), () =>
            {
                RuleFor(p => p.TotalProducts).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidInt).WithMessage("ERR_MSG_INT")
                .Must(ValidatorHelpers.IsPositiveIntValue).WithMessage("ERR_MSG_POSITIVE_NUMBER");
            });
            // Optional helpline email. It is checked only when non-empty.
            When(p => !string.IsNullOrEmpty(p.HelplineEmail), () =>
            {
                RuleFor(p => p.HelplineEmail)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.isValidEmail).WithMessage("ERR_MSG_EMAIL");
            });

            // Optional helpline phone, checked with the same telephone validator as
            // KeyAccountManagerNumber.
            When(p => !string.IsNullOrEmpty(p.HelplinePhone), () =>
            {
                RuleFor(p => p.HelplinePhone)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidTelephoneNumber).WithMessage("ERR_MSG_INVALID_PHONE");
            });
            // Each key account manager field is optional on its own. Supplying one does not make
            // the others required.
            When(p => !string.IsNullOrEmpty(p.KeyAccountManagerDesignation), () =>
            {
                RuleFor(p => p.KeyAccountManagerDesignation)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");
            });
            // Uses the same email check as HelplineEmail.
            When(p => !string.IsNullOrEmpty(p.KeyAccountManagerEmail), () =>
            {
                RuleFor(p => p.KeyAccountManagerEmail)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.isValidEmail).WithMessage("ERR_MSG_EMAIL");
            });
            // Only type and a minimum length are enforced, with no upper bound.
            When(p => !string.IsNullOrEmpty(p.KeyAccountManagerName), () =>
            {
                RuleFor(p => p.KeyAccountManagerName)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");
            });
            // Validated with the same telephone check as HelplinePhone.
            When(p => !string.IsNullOrEmpty(p.KeyAccountManagerNumber), () =>
            {
                RuleFor(p => p.KeyAccountManagerNumber)
                    .Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                    .Must(ValidatorHelpers.IsValidTelephoneNumber).WithMessage("ERR_MSG_INVALID_PHONE");
            });
        }
    }
}
