using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLSN;

namespace TagValidators
{
       public class IsASnApplicationBasket : ITagSpecificValidator<SnApplicationBasket>
        {

            private readonly IValidationRepository validationRepository;
            private readonly ISecurityContextProvider siteToken;

            public IsASnApplicationBasket(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
            {
                this.validationRepository = validationRepository;
                this.siteToken = siteToken;
                When(model => model.GetType() == typeof(SnApplicationBasket), () => {
                    // Cascade stops only within one rule chain, so a failed login check does not
                    // suppress the GUID check on the same property in the next rule. Both message
                    // keys can come back together.
                    DefaultValidatorOptions.WithMessage(DefaultValidatorExtensions.Must(DefaultValidatorOptions.Cascade(RuleFor(model => model.SnApplicationId), CascadeMode.Stop), IsLoginUser), "YOU_ARE_NOT_LOGGED_IN");
                    DefaultValidatorOptions.WithMessage(DefaultValidatorExtensions.Must(DefaultValidatorOptions.Cascade(RuleFor(p => p.SnApplicationId), CascadeMode.Stop),ValidatorHelpers.IsValidGuid),"ERR_MSG_REQUIRED");
                    DefaultValidatorOptions.WithMessage(DefaultValidatorExtensions.Must(DefaultValidatorOptions.Cascade(RuleFor(p => p.CategoryId), CascadeMode.Stop),ValidatorHelpers.IsValidGuid),"ERR_MSG_REQUIRED");
                    DefaultValidatorOptions.WithMessage(DefaultValidatorExtensions.Must(DefaultValidatorOptions.Cascade(RuleFor(p => p.Category), CascadeMode.Stop),ValidatorHelpers.IsValid),"ERR_MSG_REQUIRED");
                    DefaultValidatorOptions.WithMessage(DefaultValidatorExtensions.Must(DefaultValidatorOptions.Cascade(RuleFor(p => p.SubCategory), CascadeMode.Stop),ValidatorHelpers.IsValid),"ERR_MSG_REQUIRED");
                
            });
            }

            /// <summary>
            /// Ignores the entity and the identifier value it receives. It passes whenever the
            /// current security context carries a non-null UserId.
            /// </summary>
            private bool IsLoginUser(EntityBase arg1, string arg2) => siteToken.GetSecurityContext().UserId!=null;
            

            /// <summary>
            /// Runs every rule registered in the constructor and returns all failures together as
            /// message keys. It does not stop at the first failure.
            /// </summary>
            public override ValidationResult IsSatisfiedby(SnApplicationBasket entity)
            {
                return Validate(entity);
            }

    }
}
