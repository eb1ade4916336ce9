/*
 * Builds one rule for entities whose runtime type is exactly Premium, registered once in the
 * constructor. IsSatisfiedby evaluates it with FluentValidation's Validate and returns the result,
 * which has no failures when the type differs.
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
    public class IsPremium : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsPremium(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // An exact type check, so classes derived from Premium fall outside this rule.
            When(model => model.GetType() == typeof(Premium), () =>
            {
                // The cast relies on the guard. Stop ensures that checks added after Must would
                // not run once it fails.
                RuleFor(model => (Premium)model)
                .Cascade(CascadeMode.Stop)
                .Must(IsEntityExist)
                .WithMessage("Entity not exist");
            });

        }

        #region private methods

        /// <summary>
        /// Returns true for every Premium, so validation never fails here.
        /// </summary>
        private bool IsEntityExist(Premium arg)
        {

            return true;
        }

        #endregion
        /// <summary>
        /// Reuses the constructor's rules through Validate.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
