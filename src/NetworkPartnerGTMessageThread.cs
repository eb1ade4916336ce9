/*
 * Accepts every entity for its tag: IsSatisfiedby disregards the entity and returns an empty
 * ValidationResult, which FluentValidation treats as valid.
 */
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using FluentValidation;
using FluentValidation.Results;

namespace TagValidators
{
    public class NetworkPartnerGTMessageThread : ITagSpecificValidator
    {
        public NetworkPartnerGTMessageThread()
        {
        }

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return new ValidationResult();
        }
    }
}
