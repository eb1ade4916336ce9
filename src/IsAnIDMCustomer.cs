/*
 * Validates an IDMCustomer with FluentValidation rules: the caller must have a user id and the
 * admin role, and the customer's name, designation, company, location and contact fields must pass
 * ValidatorHelpers checks. The constructor registers every rule once, and IsSatisfiedby runs them
 * all through base.Validate, returning the collected failures. The login and role checks read the
 * injected security context each time validation runs, so the result depends on the caller as well
 * as on the entity.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TagValidators
{
    public class IsAnIDMCustomer : ITagSpecificValidator<Dalsalix.Ecap.Entities.PrimaryEntities.IDM.IDMCustomer>
    {
        /// <summary>
        /// Queried on every validation run for the current user id and roles; it is not cached
        /// here.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;
        private readonly string ADMIN = "admin";

        public IsAnIDMCustomer(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;


            var ERR_MSG_LOG_IN_FIRST = "You need to login first.";
            var ERR_MSG_NOT_AUTH = "You are not a authenticate user.";
            
            
            var ERR_MSG_CHAR_LIMIT = "Number of character limit exceeded.";

            // CascadeMode.Stop halts only the later checks inside this one chain, so it does not
            // skip the other RuleFor chains.
            RuleFor(p => p).Cascade(CascadeMode.Stop).Must(isLoggedInUser).WithMessage(ERR_MSG_LOG_IN_FIRST);
            RuleFor(p => p).Cascade(CascadeMode.Stop).Must(isAdminUser).WithMessage(ERR_MSG_NOT_AUTH);                  
            
            // The message is the literal text ERR_MSG_REQUIRED in quotes, not a variable, so
            // callers receive exactly that string.
            RuleFor(p => p.Salutation).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

            // Because of Stop, the length check runs only after IsValid passes, so a value that
            // fails IsValid reports only the required message.
            RuleFor(p => p.FirstName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsTextLength40).WithMessage(ERR_MSG_CHAR_LIMIT);

            RuleFor(p => p.LastName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsTextLength40).WithMessage(ERR_MSG_CHAR_LIMIT);

            RuleFor(p => p.Designation).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsTextLength100).WithMessage(ERR_MSG_CHAR_LIMIT);

            RuleFor(p => p.CompanyName).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED").Must(ValidatorHelpers.IsTextLength200).WithMessage(ERR_MSG_CHAR_LIMIT);

            RuleFor(p => p.Location.Country).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

            RuleFor(p => p.Location.Address).Cascade(CascadeMode.Stop).Must(ValidatorHelpers.IsValid).WithMessage("ERR_MSG_REQUIRED");

            // A single message covers both a missing or empty list and a bad entry, because
            // IsValidArrayOfEmail returns one bool for all of these cases.
            RuleFor(p => p.ContactEmails).Cascade(CascadeMode.Stop).Must(IsValidArrayOfEmail).WithMessage("ERR_MSG_REQUIRED_OR_CHAR_LIMIT_EXCEED");

            RuleFor(p => p.ContactMobileNumbers).Cascade(CascadeMode.Stop).Must(IsValidArrayOfMobileNumber).WithMessage("ERR_MSG_REQUIRED_OR_CHAR_LIMIT_EXCEED");
        }
        private bool isAdminUser(Dalsalix.Ecap.Entities.PrimaryEntities.IDM.IDMCustomer arg)
        {
            var roles = siteToken.GetSecurityContext().Roles;

            if (roles.Contains(ADMIN))
            {
                return true;
            }

            return false;
        }

        private bool isLoggedInUser(Dalsalix.Ecap.Entities.PrimaryEntities.IDM.IDMCustomer arg)
        {
            // Login is judged only by a non-null UserId; the entity argument is ignored.
            return siteToken.GetSecurityContext().UserId != null;
        }
        private bool IsValidArrayOfEmail(List<string> emailList)
        {

            if (emailList == null)
            { return false; }

            string[] _emails = emailList.ToArray();

            if (_emails.Length > 0)
            {
                if (Array.TrueForAll(_emails, ValidatorHelpers.isValidEmail) && Array.TrueForAll(_emails, ValidatorHelpers.IsTextLength40))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsValidArrayOfMobileNumber(List<string> mobileNumberList)
        {

            if (mobileNumberList == null)
            { return false; }

            string[] _mobileNumbers = mobileNumberList.ToArray();

            if (_mobileNumbers.Length > 0)
            {
                // Mobile numbers only have to pass IsValid; unlike emails, they get no length or
                // format helper.
                if (Array.TrueForAll(_mobileNumbers, ValidatorHelpers.IsValid))
                {
                    return true;
                }
            }

            return false;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Dalsalix.Ecap.Entities.PrimaryEntities.IDM.IDMCustomer entity)
        {
            // Runs every rule registered in the constructor, including the login and admin checks.
            return base.Validate(entity);
        }
    }
}
