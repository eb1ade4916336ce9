/*
 * Validates a SiteEquipment through FluentValidation rules built in the constructor and run by
 * IsSatisfiedby. It requires a logged-in user in the security context and a non-null, non-empty
 * SiteId and SiteName. NameDe carries the login rule, but its own value is never checked.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidSiteEquipment : ITagSpecificValidator<SiteEquipment>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;
        private readonly IRepository repository;

        public IsValidSiteEquipment(IValidationRepository validationRepository, ISecurityContextProvider siteToken, IRepository repo)
        {
            _validationRepository = validationRepository;

            _siteToken = siteToken;

            repository = repo;

            // IsLoginUser looks only at the security context, so an empty NameDe still passes this
            // rule when a user is present.
            RuleFor(model => model.NameDe).Cascade(CascadeMode.Stop)
        .Must(IsLoginUser)
        .WithMessage("You are not LoggedIn user (IsValidSiteEquipment)");

            // NotEmpty also rejects a default value, such as zero or an empty string, depending on
            // SiteId's type. The custom message covers only that step; a null fails at NotNull
            // first.
            RuleFor(model => model.SiteId).Cascade(CascadeMode.Stop)
                .NotNull()
               .NotEmpty()
               .WithMessage("SiteId required (IsValidSiteEquipment)");


            RuleFor(model => model.SiteName).Cascade(CascadeMode.Stop)
               .NotNull()
              .NotEmpty()
              .WithMessage("SiteName required (IsValidSiteEquipment)");


        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Delegates to base Validate, which runs every rule registered in the constructor against
        /// the entity.
        /// </summary>
        public override ValidationResult IsSatisfiedby(SiteEquipment entity)
        {
            return base.Validate(entity);
        }
    }
}
