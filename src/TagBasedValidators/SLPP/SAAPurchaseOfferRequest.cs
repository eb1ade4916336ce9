/*
 * Stops users with certain roles from setting RequestStatus on a CreditRequest. One rule, active
 * only when the runtime type is exactly CreditRequest, passes RequestStatus to IsPropertyValid.
 * IsPropertyValid weighs that value against the roles in the current security context, and
 * IsSatisfiedby runs the rule through the base Validate.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SAA;
using System;
using System.Linq;

namespace TagValidators.TagBasedValidators.SLPP
{
    public class SAAPurchaseOfferRequest : ITagSpecificValidator
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;

        public SAAPurchaseOfferRequest(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;
            When(model => model.GetType() == typeof(CreditRequest), () =>
            {
                RuleFor(model => ((CreditRequest)model).RequestStatus)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsPropertyValid)
                    .WithMessage("You are not suppose to set RequestStatus property");
            });
        }

        private bool IsPropertyValid(EntityBase arg1, string requestStatus)
        {
            // Roles are copied to an array so Array.IndexOf can test membership. Holding either
            // nwp_user or customer_user restricts the caller; any other set of roles leaves the
            // property unchecked. For example, roles [customer_user] with RequestStatus Approved
            // fail, while roles [admin] with Approved pass. A customer_user whose status is null
            // or empty also passes.
            var roles = siteToken.GetSecurityContext().Roles.ToArray();
            
            if (Array.IndexOf(roles, "nwp_user") > -1 || Array.IndexOf(roles, "customer_user") > -1)
            {
                if (requestStatus != null && !string.IsNullOrEmpty(requestStatus))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return base.Validate(entity);
        }
    }
}
