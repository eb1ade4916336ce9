/*
 * Validates a ShipmentLeanCard. The constructor registers FluentValidation rules, and
 * IsSatisfiedby runs them, returning a ValidationResult that carries the messages below. One rule
 * checks that the current security context has a user. The other rules require ActivityId,
 * ProjectId, SiteId and ShipmentId to be non-null and non-empty.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidShipmentLeanCard : ITagSpecificValidator<ShipmentLeanCard>
    {
        private readonly IValidationRepository _validationRepository;
        /// <summary>
        /// Queried again each time the login rule runs, not captured at construction.
        /// </summary>
        private readonly ISecurityContextProvider _siteToken;

        public IsValidShipmentLeanCard(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;

            _siteToken = siteToken;

            // The ActivityId value is passed to IsLoginUser but not used, so this rule passes or
            // fails on login state alone, whatever ActivityId holds.
            RuleFor(model => model.ActivityId).Cascade(CascadeMode.Stop)
        .Must(IsLoginUser)
        .WithMessage("You are not LoggedIn user (ShipmentLeanCard)");

            // WithMessage sets the text for NotEmpty only. Under Cascade Stop a null ActivityId
            // stops at NotNull and reports the library's default message instead.
            RuleFor(model => model.ActivityId).Cascade(CascadeMode.Stop)
                .NotNull()
               .NotEmpty()
               .WithMessage("ActivityId require (ShipmentLeanCard)");

            RuleFor(model => model.ProjectId).Cascade(CascadeMode.Stop)
               .NotNull()
              .NotEmpty()
              .WithMessage("ProjectId require (ShipmentLeanCard)");

            RuleFor(model => model.SiteId).Cascade(CascadeMode.Stop)
              .NotNull()
             .NotEmpty()
             .WithMessage("SiteId require (ShipmentLeanCard)");

            RuleFor(model => model.ShipmentId).Cascade(CascadeMode.Stop)
              .NotNull()
             .NotEmpty()
             .WithMessage("ShipmentId require (ShipmentLeanCard)");
        }

        /// <summary>
        /// Receives the entity and the property value but looks at neither; it returns true when
        /// the security context has a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        public override ValidationResult IsSatisfiedby(ShipmentLeanCard entity)
        {
            return base.Validate(entity);
        }
    }
}
