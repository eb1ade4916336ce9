/*
 * Validates a SiteVendor with one rule on the whole entity that chains three checks, each with its
 * own message. The checks are a logged-in user, a non-blank OrganizationName, and no existing
 * vendor on the same site with the same OrganizationId. Cascade Stop ends the chain at the first
 * failure, so the rule reports at most one error, and the repository is queried only when the
 * first two checks pass.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System.Linq;

namespace TagValidators
{
    public class IsValidSiteVendor : ITagSpecificValidator<SiteVendor>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public IsValidSiteVendor(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;

            _siteToken = siteToken;

            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser)
                .WithMessage("You are not LoggedIn user (IsValidSiteVendor)")
                .Must(OrganizationNameNotEmpty)
                .WithMessage("SiteVendor name require (IsValidSiteVendor)")
                .Must(OrganizationAlreadyAssigned)
                .WithMessage("SiteVendor already assigned to this site (IsValidSiteVendor)");
        }

        public override ValidationResult IsSatisfiedby(SiteVendor entity)
        {
            return base.Validate(entity);
        }

        private bool IsLoginUser(SiteVendor siteVendor)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        private bool OrganizationNameNotEmpty(SiteVendor siteVendor)
        {
            // Whitespace-only names fail, as do null or empty ones, and a null entity also returns
            // false here.
            return siteVendor != null && !string.IsNullOrWhiteSpace(siteVendor.OrganizationName);
        }

        private bool OrganizationAlreadyAssigned(SiteVendor siteVendor)
        {
            // Returns true when the site has no stored vendor with this OrganizationId. For
            // example, stored vendors for SiteId 7 with OrganizationIds 3 and 5, and an incoming
            // vendor with 5, make Any true, so this returns false and the "already assigned"
            // message is reported.
            return !_validationRepository.GetItems<SiteVendor>(x => x.SiteId == siteVendor.SiteId).Any(x => x.OrganizationId == siteVendor.OrganizationId);
        }
    }
}
