/*
 * Validates a Hotel before it is accepted. The constructor registers FluentValidation rules for
 * the caller's session and for the lengths of selected fields, and IsSatisfiedby runs all of them
 * through Validate. The two access checks read the current security context through siteToken each
 * time they run, so their outcome depends on who is calling rather than on the hotel.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System;
using System.Linq;
using ObvaRen.Genesis.Framework.Infrastructure;
using Dalsalix.Ecap.Entities.PrimaryEntities.IDM;

namespace TagValidators
{
    public class IsAHotel : ITagSpecificValidator<Hotel>
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;
        private readonly string ADMIN;
        /// <summary>
        /// Rules run in the order they are registered. CascadeMode.Stop only ends the chain inside
        /// one rule, so a caller who is not logged in still gets the admin message and every
        /// field-length result in the same ValidationResult.
        /// </summary>
        public IsAHotel(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            ADMIN = "admin";
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;
            this.RuleFor(p => p).Cascade(CascadeMode.Stop).Must(isLoggedInUser).WithMessage("You need to login first.");
            this.RuleFor(p => p).Cascade(CascadeMode.Stop).Must(isAdminUser).WithMessage("You are not a authenticate user.");
            // Each field check is handed to a ValidatorHelpers method and all of them report the
            // same message, so only the property name in the result shows which limit was
            // exceeded.
            this.RuleFor(p => p.BasicInformation.Name).Cascade(CascadeMode.Stop).Must(p => ValidatorHelpers.isValidTextLength40(p)).WithMessage(t => "Number of character limit exceeded.");
            this.RuleFor(p => p.BasicInformation.Description).Cascade(CascadeMode.Stop).Must(p => ValidatorHelpers.isValidMaxTextLength1000(p)).WithMessage(t => "Number of character limit exceeded.");
            this.RuleFor(p => p.BasicInformation.Type).Cascade(CascadeMode.Stop).Must(p => ValidatorHelpers.isValidTextLength40(p)).WithMessage(t => "Number of character limit exceeded.");
            this.RuleFor(p => p.Location.Address).Cascade(CascadeMode.Stop).Must(p => ValidatorHelpers.isValidTextLength200(p)).WithMessage(t => "Number of character limit exceeded.");
            this.RuleFor(p => p.Information.MinimumPrice).Cascade(CascadeMode.Stop).Must(p => ValidatorHelpers.isValidNumberOfDigit(p)).WithMessage(t => "Number of character limit exceeded.");
            this.RuleFor(p => p.Information.MaximumPrice).Cascade(CascadeMode.Stop).Must(p => ValidatorHelpers.isValidNumberOfDigit(p)).WithMessage(t => "Number of character limit exceeded.");
            this.RuleFor(p => p.ContactInformation.Email).Cascade(CascadeMode.Stop).Must(p => ValidatorHelpers.isValidTextLength50(p)).WithMessage(t => "Number of character limit exceeded.");
            this.RuleFor(p => p.ContactInformation.Website).Cascade(CascadeMode.Stop).Must(p => ValidatorHelpers.isValidTextLength200(p)).WithMessage(t => "Number of character limit exceeded.");
            
        }

        /// <summary>
        /// Passes only when the context's Roles contain the value held in ADMIN; the hotel argument
        /// is ignored.
        /// </summary>
        private bool isAdminUser(Hotel arg)
        {
            if (siteToken.GetSecurityContext().Roles.Contains(this.ADMIN))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Treats any non-null UserId as logged in; the hotel argument is not inspected.
        /// </summary>
        private bool isLoggedInUser(Hotel arg)
        {
            if (siteToken.GetSecurityContext().UserId != null)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// The result holds failures from every registered rule, not just the first failing one.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Hotel entity)
        {
            return Validate(entity);
        }
    }
}
