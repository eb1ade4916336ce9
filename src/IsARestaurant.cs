/*
 * Validates restaurants through a non-generic validator that receives any EntityBase and applies
 * its rules only when the entity's runtime type is exactly Restaurant, so subclasses and other
 * entity types get no failures from it. Every rule targets the whole restaurant cast from the
 * model and calls one private predicate. The login and admin checks read the injected security
 * context, and the rest check required text fields against length limits and both prices against a
 * numeric range. The failure messages are fixed strings encoding the limit, and IsSatisfiedby is
 * the entry point that runs them.
 */
using System;
using System.Linq;
using FluentValidation;
using Newtonsoft.Json;
using Dalsalix.Ecap.Entities.PrimaryEntities.IDM;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsARestaurant : ITagSpecificValidator
    {

        private readonly ISecurityContextProvider _siteToken;
        /// <summary>
        /// Holds the role name that isAdminUser looks for; it is set once in the constructor.
        /// </summary>
        private readonly string ADMIN ;
        public IsARestaurant(ISecurityContextProvider siteToken)
        {
            ADMIN = "admin";
            _siteToken = siteToken;
            // Each rule casts the EntityBase to Restaurant, because this validator is not generic
            // over Restaurant.
            When(model => model.GetType() == typeof(Restaurant), () =>
            {
                // Each chain holds a single check, so CascadeMode.Stop within it has no further
                // check to skip.
                RuleFor(model => (Restaurant)model).Cascade(CascadeMode.Stop).Must(isLoggedInUser).WithMessage("Please_login_first.");

                RuleFor(model => (Restaurant)model).Cascade(CascadeMode.Stop).Must(isValidNumberOfDigit)
                    .WithMessage("maxValue:10000000000     ||     maxLength:200	");

                RuleFor(model => (Restaurant)model).Cascade(CascadeMode.Stop).Must(isValidTextLength200)
                    .WithMessage("TextLength:200	");


                RuleFor(model => (Restaurant)model).Cascade(CascadeMode.Stop).Must(isValidMaxTextLength1000)
                    .WithMessage("maxLength:1000	");

                RuleFor(model => (Restaurant)model).Cascade(CascadeMode.Stop).Must(isValidTextLength40)
                    .WithMessage("maxLength:40");


                RuleFor(model => (Restaurant)model).Cascade(CascadeMode.Stop).Must(isValidTextLength50)
                    .WithMessage("TextLength:50");

                RuleFor(model => (Restaurant)model).Cascade(CascadeMode.Stop).Must(isAdminUser).WithMessage("You_are_not_a_authenticate_user.");
            });
        }

        private bool isValidTextLength50(Restaurant restaurant)
        {
            // The email is required and may be at most 50 characters, so a 50-character address
            // passes and a 51-character one fails.
            if (string.IsNullOrEmpty(restaurant.ContactInformation.Email))
            {
                return false;
            }
            if (restaurant.ContactInformation.Email.Length <= 50)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// It passes when both prices are within 0..9999999999. For example, MinimumPrice 5 with
        /// MaximumPrice -1 fails.
        /// </summary>
        private bool isValidNumberOfDigit(Restaurant restaurant)
        {
            const double maxValue = 9999999999;
            // The minimum price is checked first and fails the rule on its own; the maximum is
            // then checked against the same inclusive bounds, and the two are not compared, so
            // MinimumPrice 500 with MaximumPrice 100 passes.
            if (!(restaurant.Information.MinimumPrice >= 0 && restaurant.Information.MinimumPrice <= maxValue))
            {
                return false;
            }

            if (restaurant.Information.MaximumPrice >= 0 && restaurant.Information.MaximumPrice <= maxValue)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Both the address and the website are required, and each must be at most 200 characters:
        /// a 300-character website with a short address fails.
        /// </summary>
        private bool isValidTextLength200(Restaurant restaurant)
        {
            if (string.IsNullOrEmpty(restaurant.Location.Address))
            {
                return false;
            }

            if (string.IsNullOrEmpty(restaurant.ContactInformation.Website))
            {
                return false;
            }

            // Both null-or-empty checks run before any Length is read, so a missing field fails
            // the rule instead of reaching the length tests.
            if (restaurant.Location.Address.Length > 200)
            {
                return false;
            }

            if (restaurant.ContactInformation.Website.Length <= 200)
            {
                return true;
            }


            return false;
        }

        private bool isValidMaxTextLength1000(Restaurant restaurant)
        {
            // A description is required, and 1000 characters is the inclusive limit: 1000 passes,
            // 1001 fails.
            if (string.IsNullOrEmpty(restaurant.BasicInformation.Description))
            {  
                return false;
            }
            if (restaurant.BasicInformation.Description.Length <= 1000)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Both name and type are required, and, as with the 200 rule, each must be at most 40
        /// characters; a 60-character type fails even if the name is short.
        /// </summary>
        private bool isValidTextLength40(Restaurant restaurant)
        {
            if (string.IsNullOrEmpty(restaurant.BasicInformation.Name))
            {
                return false;
            }

            if (string.IsNullOrEmpty(restaurant.BasicInformation.Type))
            {
                return false;
            }

            // Both limits are inclusive, so a 40-character name with a 40-character type passes.
            if (restaurant.BasicInformation.Name.Length > 40)
            {
                return false;
            }

            if (restaurant.BasicInformation.Type.Length <= 40)
            {
                return true;
            }

            return false;
        }

        private bool isAdminUser(Restaurant arg)
        {
            // Passes only when the security context's Roles contain the ADMIN value, regardless of
            // the restaurant passed in.
            var roles = _siteToken.GetSecurityContext().Roles;
            if (roles.Contains(ADMIN))
            {
                return true;
            }

            return false;
        }

        private bool isLoggedInUser(Restaurant arg)
        {
            var userId = _siteToken.GetSecurityContext().UserId;
            if (userId == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes the base entity type, so the When condition in the constructor decides whether any
        /// rule applies to it.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }
}
