/*
 * Accepts every entity for its tag: IsSatisfiedby ignores the entity and returns a new
 * ValidationResult without errors, so it passes.
 */
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using FluentValidation.Results;

namespace TagValidators
{
    public class MarketUpdateFavourite : ITagSpecificValidator
    {
        public MarketUpdateFavourite()
        {
        }

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return new ValidationResult();
        }
    }
}
