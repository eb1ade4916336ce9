/*
 * Validates a Trigger through the same IsSatisfiedby entry point, but its constructor registers no
 * rules of its own.
 */
using FluentValidation;
using Dalsalix.Ecap.Entities.Workflow.Cru;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class TriggerTagValidator : ITagSpecificValidator<Trigger>
    {
        public TriggerTagValidator()
        {
          
        }

        private bool IsLoginUser(string arg)
        {
            return false;
        }

        /// <summary>
        /// With no rules added here, the result carries no errors from this class.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Trigger entity)
        {
            return base.Validate(entity);
        }
    }
}
