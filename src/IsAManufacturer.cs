/*
 * Accepts a ClientPlace only when a user is logged in and place name, client name, place type key
 * and value, and address are all present. The constructor registers the rules, and IsSatisfiedby
 * runs them through Validate, returning every failure together.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAManufacturer : ITagSpecificValidator<ClientPlace>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public IsAManufacturer(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;

            // ItemId only gives this check a property slot. IsLoginUser ignores its value, so a
            // blank ItemId still passes when someone is logged in.
            RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must<ClientPlace, string>(IsLoginUser).WithMessage("You are not LoggedIn user (IsAManufacturer)");
            // Stop ends this chain once NotNull fails, so a null name yields one error, not two.
            // WithMessage sets NotEmpty's text.
            RuleFor(model => model.PlaceName).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Manufacturer place name require (IsAManufacturer)");

            RuleFor(model => model.ClientName).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Manufacturer client name require (IsAManufacturer)");

            RuleFor(model => model.PlaceTypeKey).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Manufacturer place type require (IsAManufacturer)");

            RuleFor(model => model.PlaceTypeValue).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Manufacturer place value value require (IsAManufacturer)");

            RuleFor(model => model.Address).Cascade(CascadeMode.Stop).NotNull().NotEmpty().WithMessage("Manufacturer Address require (IsAManufacturer)");


        }

        /// <summary>
        /// Checks the security context afresh on each validation, and the result rests only on
        /// UserId being non-null.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ClientPlace entity)
        {
            return Validate(entity);
        }
    }
}
