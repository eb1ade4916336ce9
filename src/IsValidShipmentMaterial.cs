/*
 * Validates a ShipmentMaterial. The constructor registers two FluentValidation rules on
 * MaterialName, and IsSatisfiedby runs them through base Validate. The first fails when the
 * security context has no UserId, the second when MaterialName is null or empty.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidShipmentMaterial : ITagSpecificValidator<ShipmentMaterial>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public IsValidShipmentMaterial(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;

            _siteToken = siteToken;

            // MaterialName only anchors this rule: IsLoginUser ignores its value, so a caller with
            // no UserId fails here even when the name is valid.
            RuleFor(model => model.MaterialName).Cascade(CascadeMode.Stop)
        .Must(IsLoginUser)
        .WithMessage("You are not LoggedIn user (IsValidShipmentMaterial)");

            // Under Cascade Stop a null name halts at NotNull with the library's default message,
            // because WithMessage attaches to NotEmpty alone.
            RuleFor(model => model.MaterialName).Cascade(CascadeMode.Stop)
                .NotNull()
               .NotEmpty()
               .WithMessage("MaterialName name require (IsValidShipmentMaterial)");
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        public override ValidationResult IsSatisfiedby(ShipmentMaterial entity)
        {
            return base.Validate(entity);
        }
    }
}
