/*
 * Validates an SnProductLicense: when the instance's runtime type is exactly SnProductLicense, it
 * requires a logged-in user and checks LicenseName and LicenseKey with the helper checks.
 * IsSatisfiedby runs these rules through the base Validate.
 */
namespace TagValidators
{
    using FluentValidation;
    using Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX;
    using ObvaRen.Genesis.Framework.Infrastructure;
    using ObvaRen.Genesis.Framework.PDS.Entity;
    using ObvaRen.Genesis.Framework.PDS.TagValidator;

    public class IsASnProductLicense : ITagSpecificValidator<SnProductLicense>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsASnProductLicense(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The exact type comparison means a subclass instance matches none of the rules and
            // validates with no errors.
            this.When(model => model.GetType() == typeof(SnProductLicense), () => {
                RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");

                // Cascade Stop ends this chain at the first failing check, so a value failing
                // IsValid reports only ERR_MSG_REQUIRED and IsString is not run.
                RuleFor(p => p.LicenseName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING");

                RuleFor(p => p.LicenseKey).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING");
            });
        }
        /// <summary>
        /// Both arguments are ignored, so the result depends only on whether the current security
        /// context has a UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2) => siteToken.GetSecurityContext().UserId != null;
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SnProductLicense entity)
        {
            return base.Validate(entity);
        }
    }
}
