/*
 * Validates a PRIVALIOOrganization under the subsidiary tag. The constructor registers one
 * FluentValidation rule chain per property, and IsSatisfiedby runs them all through Validate and
 * returns the collected result. The first chain passes only when the security context reports a
 * signed-in user. The others check that the text fields are present and within length bounds. Each
 * chain uses CascadeMode.Stop, so a property reports at most one failure message.
 */
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PRIVALIO;
using FluentValidation;
using FluentValidation.Results;

namespace TagValidators.TagBasedValidators.PRIVALIO
{
    public class IsASubsidiary : ITagSpecificValidator<PRIVALIOOrganization>
    {
        private readonly IValidationRepository _validationRepository;

        /// <summary>
        /// Read on every validation through IsLoginUser. The signed-in user is looked up at each
        /// call, not captured when the validator is built.
        /// </summary>
        private readonly ISecurityContextProvider _siteToken;

        public IsASubsidiary(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;

            // ItemId only anchors this rule. IsLoginUser ignores the value it is given, so an
            // unauthenticated request fails here whatever the id is.
            RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsASubsidiary)");
            // Step order matters under CascadeMode.Stop. If IsString fails, only the required
            // message is reported. Otherwise the minimum-length check runs, and the 250 maximum is
            // tried only after that passes.
            RuleFor(model => model.Name).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("Name is a required field (IsASubsidiary)")
                    .Must(ValidatorHelpers.IsLengthMinOne)
                    .WithMessage("Minimum length of Name is one (IsASubsidiary)")
                     .Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("Maximum length of Name is 250 (IsASubsidiary)");
            RuleFor(model => model.CompetencyCenterList).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidStringArray).WithMessage("CompetencyCenterList is a required field (IsASubsidiary)");
            // Format is checked before length, so a value that fails IsValidEmail reports "not
            // valid" even if it is also over 250 characters.
            RuleFor(model => model.Email).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("Email is a required field (IsASubsidiary)")
            .Must(ValidatorHelpers.IsValidEmail).WithMessage("Email is not valid (IsASubsidiary)").Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("Maximum length of Email is 250 (IsASubsidiary)");
            RuleFor(model => model.Phone).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("Phone number is a required field (IsASubsidiary)")
            .Must(ValidatorHelpers.IsLengthMaxTwenty).WithMessage("Maximum length of name is 20 (IsASubsidiary)");
            RuleFor(model => model.Address).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("Address is a required field (IsASubsidiary)")
            .Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("Maximum length of Address is 250 (IsASubsidiary)");
            RuleFor(model => model.PostalCode).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("PostalCode is a required field (IsASubsidiary)")
            .Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("Maximum length of PostalCode is 250 (IsASubsidiary)");

            RuleFor(model => model.City).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("City is a required field (IsASubsidiary)")
            .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("Minimum lenght of City is one (IsASubsidiary)")
            .Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("Maximum length of City is 250 (IsASubsidiary)");

            RuleFor(model => model.Country).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("Country is a required field (IsASubsidiary)")
            .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("Minimum lenght of Country is one (IsASubsidiary)")
            .Must(ValidatorHelpers.IsLengthMaxTwoFifty).WithMessage("Maximum length of Country is 250 (IsASubsidiary)");
        }
        /// <summary>
        /// Matches the Must overload that passes the parent object and the property value. Both
        /// arguments are unused, and the result depends only on whether the current UserId is
        /// non-null.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }
        /// <summary>
        /// Returns the full ValidationResult, with one message for each failing property chain.
        /// </summary>
        public override ValidationResult IsSatisfiedby(PRIVALIOOrganization entity)
        {
            return Validate(entity);
        }

    }
}
