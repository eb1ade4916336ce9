/*
 * Validates an AdvisorLicense entity, and IsSatisfiedby exposes the result. The constructor
 * registers the rules under a condition that the runtime type is exactly AdvisorLicense, so a
 * derived type is not checked. No rule carries a When guard, so each check runs on every value,
 * including null or empty ones.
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
    public class IsAAdvisorLicense
        : ITagSpecificValidator<AdvisorLicense>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAAdvisorLicense(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Exact type equality means a subclass of AdvisorLicense passes with an empty result.
            When(
                model => model.GetType() == typeof(AdvisorLicense)
            ,
            IsAAdvisorLicenseRules
            );
        }
        /// <summary>
        /// Returns true whenever the security context has a non-null UserId; both arguments are
        /// ignored.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = siteToken.GetSecurityContext();
            if (securityContext.UserId == null)
                return false;
            return true;
        }
        /// <summary>
        /// Runs the registered rules through the inherited Validate and returns their combined
        /// result.
        /// </summary>
        public override ValidationResult IsSatisfiedby(AdvisorLicense entity)
        {
            return Validate(entity);
        }

        private void IsAAdvisorLicenseRules()
        {
            #region LicenseId
                // Without a When guard, this ERR_MSG_REQUIRED check applies to every entity,
                // including one whose LicenseId is null or empty.
                RuleFor(p => p.LicenseId).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
			#endregion
            #region LicenseName
                RuleFor(p => p.LicenseName).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
			#endregion
            #region IssueDate
                // A failing IssueDate reports ERR_MSG_INVALID_DATE under the IssueDate property
                // name.
                RuleFor(p => p.IssueDate).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");
			#endregion
            #region IssueDate
                RuleFor(p => p.IssueDate).Cascade(CascadeMode.Stop)
                        .Must(ValidatorHelpers.IsValidDateTime).WithMessage("ERR_MSG_INVALID_DATE");
			#endregion

        }
    }
}
