/*
 * Accepts every entity for its tag: IsSatisfiedby does not read the entity and returns a fresh
 * ValidationResult holding no errors.
 */
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using FluentValidation.Results;

namespace TagValidators
{
    public class NwpPortfolioMessageThread : ITagSpecificValidator
    {
        public NwpPortfolioMessageThread()
        {
        }

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return new ValidationResult();
        }
    }

}
