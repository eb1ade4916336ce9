/*
 * Holds one rule for entities whose runtime type is exactly ContactDetail. The rule is registered
 * when the validator is constructed, and IsSatisfiedby runs it through Validate; entities of other
 * types skip the rule and produce an error-free result.
 */
using FluentValidation.Results;
using FluentValidation;
using Microsoft.Extensions.Logging;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SB;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace TagValidators
{
    public class IsContactDetail : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsContactDetail(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // The match is on the exact runtime type, so a class derived from ContactDetail does
            // not activate the rule.
            When(model => model.GetType() == typeof(ContactDetail), () =>
            {
                // The cast depends on the When guard admitting only ContactDetail. Under Stop,
                // checks chained after a failing Must would not run.
                RuleFor(model => (ContactDetail)model)
                .Cascade(CascadeMode.Stop)
                .Must(IsEntityExist)
                .WithMessage("Entity not exist");
            });

        }

        #region private methods

        /// <summary>
        /// Returns true for any ContactDetail, so this rule cannot fail.
        /// </summary>
        private bool IsEntityExist(ContactDetail arg)
        {

            return true;
        }

        #endregion
        /// <summary>
        /// Each call evaluates the rules registered once in the constructor via Validate.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
