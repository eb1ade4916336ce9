/*
 * Applies to ClientPlace the same logged-in check and the same five required fields as
 * IsAManufacturer, with messages tagged IsASite. Rules are set in the constructor, and
 * IsSatisfiedby returns all failures from Validate.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsASite : ITagSpecificValidator<ClientPlace>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public IsASite(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;

            // ItemId is only a carrier here, because IsLoginUser looks at the security context,
            // not at the entity.
            RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must<ClientPlace, string>(IsLoginUser).WithMessage("You are not LoggedIn user (IsASite)");
            // With Stop, a null name fails once at NotNull. The custom text belongs to NotEmpty.
            RuleFor(model => model.PlaceName).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Manufacturer place name require (IsASite)");

            RuleFor(model => model.ClientName).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Manufacturer client name require (IsASite)");

            RuleFor(model => model.PlaceTypeKey).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Manufacturer place type require (IsASite)");

            RuleFor(model => model.PlaceTypeValue).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Manufacturer place value value require (IsASite)");

            RuleFor(model => model.Address).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Manufacturer Address require (IsASite)");


        }

        /// <summary>
        /// The result depends only on whether the current security context has a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs every registered rule and passes the result straight back to the caller.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ClientPlace entity)
        {
            return Validate(entity);
        }
    }
}
