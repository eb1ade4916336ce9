/*
 * Validates an entity through FluentValidation rules that apply only when its runtime type is
 * exactly UploadLegalDocument; the constructor registers the rules, and IsSatisfiedby runs them.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SB;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsUploadLegalDocument : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsUploadLegalDocument(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The exact type comparison means subclasses of UploadLegalDocument and other entity
            // types skip this rule.
            When(model => model.GetType() == typeof(UploadLegalDocument), () =>
            {
                RuleFor(model => (UploadLegalDocument)model)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsEntityyExist)
                    .WithMessage("Entity not exist");
            });
        }

        private bool IsEntityyExist(UploadLegalDocument arg)
        {
            return true;
        }

        /// <summary>
        /// Delegates to Validate, so a failing rule appears in the result as "Entity not exist".
        /// </summary>
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
