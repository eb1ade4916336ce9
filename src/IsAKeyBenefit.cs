/*
 * Checks KeyBenefit entities with FluentValidation: the constructor registers rules that apply
 * only when the runtime type is exactly KeyBenefit, and IsSatisfiedby runs them through Validate.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;

namespace TagValidators
{
    public class IsAKeyBenefit : ITagSpecificValidator<KeyBenefit>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsAKeyBenefit(
            IValidationRepository validationRepository,
            ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The exact type comparison means subclasses of KeyBenefit get none of these rules.
            When(
                model => model.GetType() == typeof(KeyBenefit),
                AddKeyBenefitRules);
        }

        /// <summary>
        /// Both arguments are ignored; the result depends only on whether the current security
        /// context has a user id.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override ValidationResult IsSatisfiedby(KeyBenefit entity)
        {
            return Validate(entity);
        }

        private void AddKeyBenefitRules()
        {
            RuleFor(model => model.Name)
                .Cascade(CascadeMode.Stop)
                .Must(IsLoginUser)
                .WithMessage("YOU_ARE_NOT_LOGGED_IN");

            // With Stop cascade, the first failing check ends the chain, so at most one message is
            // reported; the trailing When skips the whole chain for null or empty names.
            RuleFor(p => p.Name)
                .Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValid)
                .WithMessage("ERR_MSG_REQUIRED")
                .Must(ValidatorHelpers.IsString)
                .WithMessage("ERR_MSG_STRING")
                .Must(ValidatorHelpers.IsLengthMinOne)
                .WithMessage("ERR_MSG_MIN_LENGTH_ONE")
                .When(p => !string.IsNullOrEmpty(p.Name));
        }
    }
}
