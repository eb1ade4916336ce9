/*
 * Accepts every entity for its tag: IsSatisfiedby ignores the entity passed in and returns a new
 * ValidationResult with no errors.
 */
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using FluentValidation.Results;

namespace TagValidators
{
    public class NwpOpportunityMessageThread : ITagSpecificValidator
    {
        public NwpOpportunityMessageThread()
        {
        }

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return new ValidationResult();
        }
    }

}
