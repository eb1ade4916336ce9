/*
 * Checks a PDF generation query before use. The constructor registers FluentValidation rules that
 * require a logged-in user and an ItemId that passes the required, string and GUID checks in that
 * order. IsSatisfiedby then runs those rules on one query and returns every failure.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAPdfGenerationQuery : ITagSpecificValidator<Dalsalix.Ecap.Entities.PrimaryEntities.CustomerCloud.PdfGenerationQuery>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public IsAPdfGenerationQuery(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The rules apply only when the runtime type matches exactly, so an instance of a
            // derived type skips every rule and validates with no errors.
            When(model => model.GetType() == typeof(Dalsalix.Ecap.Entities.PrimaryEntities.CustomerCloud.PdfGenerationQuery), () => {
// IsLoginUser ignores the ItemId value, and this failure is reported against ItemId.
RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");
// With the Stop cascade, the first failing check in this chain ends it. A value that fails IsValid
// yields only ERR_MSG_REQUIRED.
RuleFor(p => p.ItemId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_GUID_STRING");

            });
        }
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Dalsalix.Ecap.Entities.PrimaryEntities.CustomerCloud.PdfGenerationQuery entity)
        {
            return Validate(entity);
        }
    }
}
