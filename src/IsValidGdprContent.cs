/*
 * Validates GdprContent by requiring TermAndConditionType and SiteId to be non-null and non-empty.
 * The constructor registers both rules, and IsSatisfiedby runs them through Validate and returns
 * the collected result. No rule here checks the signed-in user.
 */
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidGdprContent : ITagSpecificValidator<GdprContent>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        public IsValidGdprContent(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this._validationRepository = validationRepository;
            _siteToken = siteToken;
            // Stop ends this chain at NotNull when the value is null. The custom message is
            // attached to NotEmpty, so it appears only for an empty value.
            RuleFor(model => model.TermAndConditionType).Cascade(CascadeMode.Stop).NotNull().NotEmpty()
                .WithMessage("TermAndConditionType is required (IsValidGdprContent)");
            RuleFor(model => model.SiteId).Cascade(CascadeMode.Stop).NotNull().NotEmpty()
                .WithMessage("SiteId is required (IsValidGdprContent)");
        }
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }
        /// <summary>
        /// Returns whatever Validate produced, with failures listed in the result and no exception
        /// raised.
        /// </summary>
        public override ValidationResult IsSatisfiedby(GdprContent entity)
        {
            return Validate(entity);
        }
    }
}
