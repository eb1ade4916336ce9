/*
 * Checks an Incident before it is accepted. There must be a logged-in user, and Remark, SiteId and
 * ShipmentId must each be present and non-empty. The validator is typed to Incident, so no runtime
 * type guard is needed. Its four rules are independent, so a missing user and missing fields are
 * reported together.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;

namespace TagValidators.TagBasedValidators.SmartCity.CLM
{
    public class IsValidIncident : ITagSpecificValidator<Incident>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public IsValidIncident(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;

            // Attached to Remark, but IsLoginUser ignores the value and only asks the security
            // context whether a UserId exists.
            RuleFor(model => model.Remark)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser)
                .WithMessage("You are not LoggedIn user (IsValidIncident)");

            // With CascadeMode.Stop, NotEmpty does not run once NotNull has failed, so a null
            // Remark yields a single error.
            RuleFor(model => model.Remark)
                .Cascade(CascadeMode.Stop)
                .NotNull()
                .NotEmpty()
                .WithMessage("Remark require (IsValidIncident)");

            RuleFor(model => model.SiteId)
                .Cascade(CascadeMode.Stop)
                .NotNull()
                .NotEmpty()
                .WithMessage("Site Id require (IsValidIncident)");

            RuleFor(model => model.ShipmentId)
                .Cascade(CascadeMode.Stop)
                .NotNull()
                .NotEmpty()
                .WithMessage("Shipment Id require (IsValidIncident)");
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = _siteToken.GetSecurityContext();

            if (securityContext.UserId != null) return true;
            else return false;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Incident entity)
        {
            return base.Validate(entity);
        }
    }
}
