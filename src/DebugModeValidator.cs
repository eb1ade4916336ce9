/*
 * Tag validator that judges every entity valid: IsSatisfiedby builds no rules and returns an empty
 * FluentValidation ValidationResult, whose IsValid is true.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;

namespace TagValidators
{
    public class DebugModeValidator : ITagSpecificValidator
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;
        public DebugModeValidator(IValidationRepository validationRepository,ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
        }
        /// <summary>
        /// The entity is never read, so even a null entity yields a result with no errors.
        /// </summary>
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return new ValidationResult();

        }
    }
}
