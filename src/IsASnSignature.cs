/*
 * Validates an SnSignature: the constructor registers FluentValidation rules that need a logged-in
 * user and check four string properties, and IsSatisfiedby runs them and returns the failures as a
 * ValidationResult.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SLSN;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace TagValidators
{
    public class IsASnSignature : ITagSpecificValidator<SnSignature>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsASnSignature(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // Rules apply only when the runtime type is exactly SnSignature, so a derived type
            // passes with no errors.
            When((model) => model.GetType() == typeof(SnSignature), () =>
            {
                // The ItemId value is ignored; this rule fails whenever the current security
                // context has no UserId.
                RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");
                // CascadeMode.Stop ends a property's chain at its first failed check, so each
                // property reports at most one message.
                RuleFor(p => p.SnAppBasketId).Cascade(CascadeMode.Stop).Must((string s) => ValidatorHelpers.IsValid(s)).WithMessage("ERR_MSG_REQUIRED").Must((string s) => ValidatorHelpers.IsString(s)).WithMessage("ERR_MSG_STRING");
                RuleFor(p => p.SnApplicationId).Cascade(CascadeMode.Stop).Must((string s) => ValidatorHelpers.IsValid(s)).WithMessage("ERR_MSG_REQUIRED").Must((string s) => ValidatorHelpers.IsString(s)).WithMessage("ERR_MSG_STRING");
                // FileId uses the GUID check instead of the required check but still reports
                // ERR_MSG_REQUIRED.
                RuleFor(p => p.FileId).Cascade(CascadeMode.Stop).Must((string s) => ValidatorHelpers.IsValidGuid(s)).WithMessage("ERR_MSG_REQUIRED").Must((string s) => ValidatorHelpers.IsString(s)).WithMessage("ERR_MSG_STRING");
                RuleFor(p => p.Status).Cascade(CascadeMode.Stop).Must((string s) => ValidatorHelpers.IsValid(s)).WithMessage("ERR_MSG_REQUIRED").Must((string s) => ValidatorHelpers.IsString(s)).WithMessage("ERR_MSG_STRING");
            });
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override ValidationResult IsSatisfiedby(SnSignature entity)
        {
            return Validate(entity);
        }
    }
}
