/*
 * Validates a Person with a single rule that rejects certain role combinations; IsSatisfiedby runs
 * it through the base validator and returns the result.
 */
using System.Linq;
using System.Linq.Expressions;
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;

namespace TagValidators
{
    public class IsValidPerson : ITagSpecificValidator<Person>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsValidPerson(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The rule receives the whole Person because it inspects the Roles collection rather
            // than one property.
            RuleFor(model => model)
                .Cascade(CascadeMode.Stop)
                .Must(IsNotAllowedAsAdmin).WithMessage("This person is not allow for admin role");
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            var securityContext = siteToken.GetSecurityContext();
            if (securityContext.UserId != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The result holds the failure from the role rule, if any.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Person entity)
        {
            return Validate(entity);
        }

        private bool IsValidAddress(string adress)
        {
            if(!string.IsNullOrEmpty(adress) && adress.Length > 256)
            {
                return false;
            }

            return true;
        }

        private bool IsNotAllowedAsAdmin(EntityBase entity)
        {
            var person = entity as Person;

            // Role names are matched exactly, including case. For example, {"admin","site
            // manager"} and {"admin","project manager"} fail, while {"admin"} alone or {"project
            // manager","site manager"} pass.
            if((person.Roles.ToList().Contains("admin") && person.Roles.ToList().Contains("project manager")) || (person.Roles.ToList().Contains("admin") && person.Roles.ToList().Contains("site manager")))
            {
                return false;
            }

            return true;
        }
    }
}
