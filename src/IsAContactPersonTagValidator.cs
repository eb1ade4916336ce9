/*
 * Validates a Person used as a contact person. Last name, first name, email, first address line
 * and designation must all be non-empty, and the designation must also equal one of the
 * Designation enum names. The rules are registered in the constructor and run by IsSatisfiedby.
 */
using System;
using System.Net.Mail;
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsAContactPersonTagValidator : ITagSpecificValidator<Person>
    {
        readonly IValidationRepository validationRepository;
        public IsAContactPersonTagValidator(
        IValidationRepository validationRepository
        )
        {
            this.validationRepository = validationRepository;

            RuleFor(model => model.LastName).NotEmpty().WithMessage("LASTNAME_REQUIRED");
            RuleFor(model => model.FirstName).NotEmpty().WithMessage("FIRSTNAME_REQUIRED");
            RuleFor(model => model.Email).NotEmpty().WithMessage("EMAIL_REQUIRED");
            RuleFor(model => model.AddressLine1).NotEmpty().WithMessage("ADDRESS_REQUIRED");
            RuleFor(model => model.Designation).NotEmpty().WithMessage("DESIGNATION_REQUIRED").Must(isValidDesignation).WithMessage("INVALID_DESIGNATION");
        }

        /// <summary>
        /// Compares the string with each Designation member's name using ordinal, case-sensitive
        /// equality, so a value that differs only in letter case fails.
        /// </summary>
        private bool isValidDesignation(string designation)
        {
            foreach (var item in Enum.GetValues(typeof(Designation)))
            {
                if (item.ToString() == designation)
                    return true;
            }
            return false;
        }

        public override ValidationResult IsSatisfiedby(Person entity)
        {
            return Validate(entity);
        }
    }
}
