/*
 * Validates a ServiceExperience only by who is asking. One rule requires a non-null UserId in the
 * current security context, another requires the context's Roles to contain the admin role name,
 * and none of the entity's own fields are read. IsSatisfiedby runs both rules through Validate and
 * returns the result.
 */
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.IDM;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAServiceExperience : ITagSpecificValidator<ServiceExperience>
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;
        private readonly string ADMIN ;

        public IsAServiceExperience(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            ADMIN = "admin";
            this.siteToken = siteToken;

            this.validationRepository = validationRepository;

            RuleFor(p => p).Cascade(CascadeMode.Stop).Must(isLoggedInUser).WithMessage("You need to login first.");

            // The admin check is a separate rule, not part of the login chain, so CascadeMode.Stop
            // on the login rule does not govern it.
            RuleFor(p => p).Cascade(CascadeMode.Stop).Must(isAdminUser).WithMessage("You are not a authenticate user.");


        }

        private bool isAdminUser(ServiceExperience arg)
        {
            var roles = siteToken.GetSecurityContext().Roles;
            if (roles.Contains(ADMIN))
            {
                return true;
            }

            return false;
        }

        private bool isLoggedInUser(ServiceExperience arg)
        {
            var userId = siteToken.GetSecurityContext().UserId;
            if (userId == null)
            {
                return false;
            }
            return true;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(ServiceExperience entity)
        {
            return Validate(entity);
        }
    }
}
