/*
 * Validates an AdvisoryResource with FluentValidation rules that apply only when the object's
 * runtime type is exactly AdvisoryResource. The constructor stores its dependencies and registers
 * the rules under that condition, and IsSatisfiedby runs them. The rules require a logged-in user,
 * require Type and ProductId, and check Description and Url only when they are non-empty.
 */
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;
using System;

namespace TagValidators
{
    public class IsAAdvisoryResource : ITagSpecificValidator<AdvisoryResource>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAAdvisoryResource(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The exact type comparison means an instance of a derived class skips every rule and
            // always validates as valid.
            When(model => model.GetType() == typeof(AdvisoryResource), Create);
        }

        /// <summary>
        /// Both arguments are ignored, so the result depends only on whether the current security
        /// context carries a UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(AdvisoryResource entity)
        {
            return Validate(entity);
        }

        private void Create()
        {
            // This is a separate rule from the Type chain below, so a login failure does not stop
            // the Type checks from running.
            RuleFor(model => model.Type).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");
            // CascadeMode.Stop ends this chain at the first failing check, so a missing Type
            // reports only ERR_MSG_REQUIRED.
            RuleFor(p => p.Type).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE");
            RuleFor(p => p.ProductId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING");

            RuleFor(p => p.Description).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .Must(ValidatorHelpers.IsLengthMinOne).WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                .When(p => !string.IsNullOrEmpty(p.Description), ApplyConditionTo.AllValidators);

            RuleFor(p => p.Url).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING")
                .Must(ValidatorHelpers.IsValidSiteUrl).WithMessage("ERR_MSG_SITE_URL")
                .When(p => !string.IsNullOrEmpty(p.Url), ApplyConditionTo.AllValidators);
        }
    }
}
