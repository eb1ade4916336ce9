/*
 * Validates a FieldOfWork entry in a hierarchy. The three titles, the parent and the order are
 * required. The parent must be either the literal root marker or the ItemId of an existing
 * FieldOfWork in the repository.
 */
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.JobPortal;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsACriteriaTagValidator : ITagSpecificValidator<FieldOfWork>
    {

        readonly IValidationRepository validationRepository;

        public IsACriteriaTagValidator(
        IValidationRepository validationRepository
        )
        {
            this.validationRepository = validationRepository;
            RuleFor(model => model.Title).NotEmpty().WithMessage("TITLE_REQUIRED");
            RuleFor(model => model.TitleDE).NotEmpty().WithMessage("TITLEDE_REQUIRED");
            RuleFor(model => model.TitleFR).NotEmpty().WithMessage("TITLEFR_REQUIRED");
            RuleFor(model => model.Parent).NotEmpty().WithMessage("PARENT_REQUIRED").Must(IsValidParent).WithMessage("NOT_VALID_PARENT");
            // NotEmpty also rejects the default value of the property's type, so a numeric Order
            // of 0 would fail.
            RuleFor(model => model.Order).NotEmpty().WithMessage("ORDER_REQUIRED");
        }

        private bool IsValidParent(string arg)
        {
            // The root marker is accepted without a repository lookup.
            if (arg == "root")
                return true;
            return validationRepository.GetItems<FieldOfWork>(i => i.ItemId == arg).Any();
        }

        public override ValidationResult IsSatisfiedby(FieldOfWork entity)
        {
            return Validate(entity);
        }
    }
}
