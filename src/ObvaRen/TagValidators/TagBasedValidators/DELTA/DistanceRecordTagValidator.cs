/*
 * Declares FluentValidation rules for a DistanceRecord that require both locations and, within
 * them, non-zero latitude and longitude and a non-empty address; IsSatisfiedby runs those rules
 * through Validate.
 */
using FluentValidation;
using ObvaRen.Entities.PrimaryEntities.Delta;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace ObvaRen.TagValidators.TagBasedValidators.DELTA
{
    public class DistanceRecordTagValidator : ITagSpecificValidator<DistanceRecord>
    {
        private readonly IValidationRepository _validationRepository;

        /// <summary>
        /// Rules are registered here in the constructor, so they are in place before any call to
        /// IsSatisfiedby.
        /// </summary>
        public DistanceRecordTagValidator(IValidationRepository validationRepository)
        {
            _validationRepository = validationRepository;

            // The rules below the null checks on LocationFrom and LocationTo read a member of these
            // objects, so they run only when both are present.
            RuleFor(model => model.LocationFrom).NotNull().WithMessage("LocationFrom is required");
            RuleFor(model => model.LocationTo).NotNull().WithMessage("LocationTo is required");
            When(model => model.LocationFrom != null && model.LocationTo != null, () =>
            {
            // NotEqual(0) rejects an exact zero coordinate, so a point at latitude 0 fails with
            // the "required" message even though a value is set.
            RuleFor(model => model.LocationFrom.Lat).NotNull().NotEqual(0).WithMessage("LocationFrom.Lat is required");
            RuleFor(model => model.LocationTo.Lat).NotNull().NotEqual(0).WithMessage("LocationTo.Lat is required");
            RuleFor(model => model.LocationFrom.Lng).NotNull().NotEqual(0).WithMessage("LocationFrom.Lng is required");
            RuleFor(model => model.LocationTo.Lng).NotNull().NotEqual(0).WithMessage("LocationTo.Lng is required");
            RuleFor(model => model.LocationFrom.Address).NotNull().NotEmpty().WithMessage("LocationFrom.Address is required");
            RuleFor(model => model.LocationTo.Address).NotNull().NotEmpty().WithMessage("LocationTo.Address is required");
            });
        }

        /// <summary>
        /// Returns FluentValidation's result with one failure per broken rule; a record missing
        /// LocationFrom yields only the null failure for it, because all the guarded rules are
        /// skipped.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(DistanceRecord entity) => Validate(entity);
    }
}
