/*
 * Validates an SnApplicationBasket with FluentValidation rules set up in the constructor: a
 * logged-in-user check, then required-value checks on the application id, category id, category
 * and subcategory. IsSatisfiedby runs them and returns the failures as message keys.
 */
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
                // Rules apply only when the runtime type is exactly SnApplicationBasket, so a
                // derived type gets an empty, valid result.
                When(model => model.GetType() == typeof(SnApplicationBasket), () => {
                    // Separate RuleFor chains all run, so a logged-out request with a bad id
                    // reports both failures on SnApplicationId.
                    RuleFor(model => model.SnApplicationId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");
                    RuleFor(p => p.SnApplicationId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_REQUIRED");
                    RuleFor(p => p.CategoryId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidGuid).WithMessage("ERR_MSG_REQUIRED");
                    RuleFor(p => p.Category).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
                    RuleFor(p => p.SubCategory).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");
                
            });
            }

            /// <summary>
            /// Ignores both arguments and checks only whether the current security context has a
            /// user id.
            /// </summary>
            private bool IsLoginUser(EntityBase arg1, string arg2) => siteToken.GetSecurityContext().UserId!=null;
            

            public override ValidationResult IsSatisfiedby(SnApplicationBasket entity)
            {
                return Validate(entity);
            }

    }
}
