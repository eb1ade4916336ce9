/*
 * Defines one rule that runs only when the entity's runtime type is exactly CompanyBasicInfo. The
 * rule is registered in the constructor; IsSatisfiedby passes the entity to FluentValidation's
 * Validate and returns its result, which is empty for non-matching types.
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
    public class IsCompanyBasicInfo : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsCompanyBasicInfo(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // Exact type match: an instance of a class derived from CompanyBasicInfo does not
            // satisfy this condition, so no rule is evaluated for it.
            When(model => model.GetType() == typeof(CompanyBasicInfo), () =>
            {
                // The cast relies on the guard. With Stop, a later check added to this chain would
                // be skipped once Must fails.
                RuleFor(model => (CompanyBasicInfo)model)
                .Cascade(CascadeMode.Stop)
                .Must(IsEntityExist)
                .WithMessage("Entity not exist");
            });

        }

        #region private methods

        /// <summary>
        /// Yields true for every value, so validation of a CompanyBasicInfo always succeeds.
        /// </summary>
        private bool IsEntityExist(CompanyBasicInfo arg)
        {

            return true;
        }

        #endregion
        /// <summary>
        /// Rules are fixed at construction; every call reuses them through Validate.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
