/*
 * Validates a Connection tagged SiteVendor-Of-Client. It requires a signed-in user, a Client
 * record for ParentEntityID and a SiteVendor record for ChildEntityID. Each rule reads the
 * injected repository or security context only when IsSatisfiedby triggers Validate.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class SiteVendorOfClient : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;
        public SiteVendorOfClient(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The value of ChildEntityID is passed to IsLoginUser as arg2 but never inspected, so
            // an empty or missing child id does not fail this rule.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user");

            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ParentExist).WithMessage("There is no SiteVendor for this parent id(SiteVendor-Of-Client)");

            RuleFor(model => model).Cascade(CascadeMode.Stop)
                .Must(ChildExist).WithMessage("There is no Client for this child id(SiteVendor-Of-Client)");
        }
        private bool ParentExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // The parent side is looked up in the Client collection. A null result after the cast
            // means no matching Client, and the parent rule fails.
            var parentData = validationRepository.GetFullItemById(entity.ParentEntityID, "Client", typeof(Client)) as Client;
            return parentData != null ? true : false;
        }
        private bool ChildExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            var childData = validationRepository.GetFullItemById(entity.ChildEntityID, "SiteVendor", typeof(SiteVendor)) as SiteVendor;
            // The child side must resolve to a SiteVendor record.
            return childData != null ? true : false;
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
            => siteToken.GetSecurityContext().UserId != null;

        /// <summary>
        /// The returned result lists one message for each rule that failed.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
    }
}
