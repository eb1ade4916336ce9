/*
 * Tag validator for Commission entities that stores the validation repository but adds no RuleFor
 * rules; IsSatisfiedby returns whatever Validate reports for the commission.
 */
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.JobPortal;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsACommissionTagValidator : ITagSpecificValidator<Commission>
    {
        readonly IValidationRepository validationRepository;

        public IsACommissionTagValidator(IValidationRepository validationRepository)
        {
            this.validationRepository = validationRepository;
        }

        public override ValidationResult IsSatisfiedby(Commission entity)
        {
            return Validate(entity);
        }
    }
}
