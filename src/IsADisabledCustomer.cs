/*
 * Validates a Person submitted for tagging. The constructor registers FluentValidation rules that
 * run only when the model's runtime type is exactly Person, and IsSatisfiedby runs them through
 * Validate. The rules check that a user is logged in through the security context, that ItemId is
 * a GUID string naming a Person the repository can load, and that any Tags array holds strings
 * without the Is-A-Customer tag.
 */
using System;
using FluentValidation;
using Microsoft.Extensions.Logging;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsADisabledCustomer : ITagSpecificValidator<Person>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsADisabledCustomer(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // This is an exact type comparison, so a subclass of Person gets none of these rules
            // and validates with no errors.
            When(model => model.GetType() == typeof(Person), () =>
            {
                RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop)
                           .Must(IsLoginUser).WithMessage("YOU_ARE_NOT_LOGGED_IN");
                RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop)
                    .Must(ValidatorHelpers.IsValid).WithMessage("Must be provided")
                    .Must(ValidatorHelpers.IsValidGuid).WithMessage("Must be a guid string");
                RuleFor(model => model).Cascade(CascadeMode.Stop)
                           .Must(this.ItemExist).WithMessage("Person with the ItemId must exist");
                // The whole chain is skipped when Tags is null. With Cascade Stop, the first
                // failing check ends the chain, so only one Tags message is reported.
                RuleFor(model => model.Tags).Cascade(CascadeMode.Stop)
                .Must(ValidatorHelpers.IsValidArray).WithMessage("Tags must be an array")
                .Must(ValidatorHelpers.IsValidStringArray).WithMessage("Tags must be an array of string")
                .Must(CheckCustomerTagNotExists).WithMessage("Cannot contain Is-A-Customer Tag")
                .When(p => p.Tags is not null);
            });
        }

        private bool CheckCustomerTagNotExists(string[] arr)
        {
            // This is an exact, case-sensitive match: ["x", "Is-A-Customer"] gives index 1 and
            // fails, while ["is-a-customer"] gives -1 and passes.
            if (Array.IndexOf(arr, "Is-A-Customer") >= 0)
            {
                return false;
            }
            return true;
        }

        private bool ItemExist(EntityBase arg1)
        {
            Person person = arg1 as Person;
            Person res = (Person) validationRepository.GetFullItemById(person.ItemId, "Person", typeof(Person));
            return res != null;
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {

            // The result depends only on the current security context, not on the model or its
            // ItemId.
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Person entity)
        {
            return Validate(entity);
        }
    }
}
