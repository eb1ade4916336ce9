/*
 * Validates a product card. The constructor registers rules that require a logged-in user and a
 * ProductCardId passing the required and string checks. Name and ProductCardTypeId are checked
 * only when they are set. The login rule reads the user from the security context given to the
 * constructor, and IsSatisfiedby runs all the rules and returns every failure.
 */
using System;
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAProductCard : ITagSpecificValidator<Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX.ProductCard>
    {
        private readonly ISecurityContextProvider siteToken;
        public IsAProductCard(ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;

            When(model => model.GetType() == typeof(Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX.ProductCard), () => {
// The login result does not depend on ItemId. The property only gives the failure a place to be
// reported.
RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");
RuleFor(p => p.ProductCardId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING");
// A null or "" Name is accepted with no error.
RuleFor(p => p.Name).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsString).WithMessage("ERR_MSG_STRING").When(p => !String.IsNullOrEmpty(p.Name), ApplyConditionTo.AllValidators);
// A null ProductCardTypeId skips the check, and any other value must pass IsValidPositiveInt.
RuleFor(p => p.ProductCardTypeId).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValidPositiveInt).WithMessage("ERR_MSG_NEGETIVE_INT").When(p => p.ProductCardTypeId.HasValue, ApplyConditionTo.AllValidators);

            });
        }
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }
        /// <summary>
        /// Returns the full ValidationResult rather than a bool, so callers read its IsValid flag
        /// and Errors list.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Dalsalix.Ecap.Entities.PrimaryEntities.OBTADEX.ProductCard entity)
        {
            return Validate(entity);
        }
    }
}
