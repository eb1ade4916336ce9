/*
 * Decides whether a Person is an acceptable new contact or an acceptable edit of an existing one,
 * after a separate rule requires a logged-in caller. The stored Person with the same ItemId is
 * looked up first. When none is found, the caller must hold one of four roles and every field is
 * checked, with most optional fields passing when null. When a stored Person exists, the caller
 * must be its creator or an admin, and each field passes if it equals the stored value or
 * satisfies the same check used on create. All of this feeds one rule with one combined message,
 * so a failure does not say which field was rejected.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using System.Collections.Generic;
using System.Linq;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.PlatformDataService;
using Dalsalix.Zalvalor.Entities.PrimaryEntities.SLPC;

namespace TagValidators.TagBasedValidators.PRIVALIO
{
    public class IsAContactPerson : ITagSpecificValidator<Person>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ISecurityContextProvider _siteToken;

        public IsAContactPerson(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            _validationRepository = validationRepository;
            _siteToken = siteToken;
            RuleFor(model => model.ItemId).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user (IsAContactPerson)");
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(IsValidAddOrUpdateContactModel).WithMessage("It's either not a valid add or update contact model or you don't have enough permission (IsAContactPerson)");
        }

        public bool IsValidAddOrUpdateContactModel(Person person)
        {

            var itemId = person.ItemId;

            // A stored record whose ItemId is null is treated the same as no record, which routes
            // the request to the create branch.
            var p = _validationRepository.GetItems<Person>(x => x.ItemId == itemId).FirstOrDefault();

            if (p == null || p.ItemId == null)
            {
                var AllowedRoles = new List<string>() { "admin", "internal sales manager", "internal sales", "internal ops" };
                // The permission check returns early, so none of the repository lookups below run
                // for a caller without one of these roles.
                if (!IsAllowdToCreate(AllowedRoles)) return false;

                // Each check is stored in its own variable before the final &&, so every
                // repository lookup runs even after an earlier check has already failed.
                var companyNameIsPartnerName = IsAValidPartnerName(person.CompanyName);
                var companyIdIsAValidId = IsAValidCompanyId(person);
                var subsayorgIsAValidSubsy = IsAValidSubsidiaryName(person);
                // FirstName is required on create, while most fields below are checked only when
                // non-null and otherwise pass.
                var firstnamevalid = ValidatorHelpers.IsString(person.FirstName) && ValidatorHelpers.IsLengthMaxTwoFifty(person.FirstName);
                bool lastNamevalid;
                if (person.LastName != null)
                    lastNamevalid = ValidatorHelpers.IsString(person.LastName) && ValidatorHelpers.IsLengthMaxTwoFifty(person.LastName);
                else
                    lastNamevalid = true;

                bool emailvalid;
                if (person.Email != null)
                    emailvalid = ValidatorHelpers.isValidEmail(person.Email);
                else
                    emailvalid = true;
                var displayNamevalid = IsAValidDisplayName(person);

                bool salutationValid;
                if (person.Salutation != null)
                    salutationValid = IsAValidSalutation(person.Salutation);
                else
                    salutationValid = true;

                bool genderValid;
                if (person.Sex != null)
                    genderValid = IsAValidGender(person.Sex);
                else
                    genderValid = true;

                // DateOfBirth is a non-nullable DateTime, so it is always checked; an unset
                // default value passes because it is not after today.
                var dateOfBirth = person.DateOfBirth;
                var dateOfBirthValid = IsValidDateOfBirth(dateOfBirth);

                bool countryValid;
                if (person.Country != null)
                    countryValid = IsAValidCountry(person.Country);
                else
                    countryValid = true;

                bool numberValid;
                if (person.PhoneNumber != null)
                    numberValid = IsAValidPhoneNumber(person.PhoneNumber);
                else
                    numberValid = true;

                bool countryCodeValid;
                if (person.MobileCountryCode != null)
                    countryCodeValid = IsAValidDialCode(person.MobileCountryCode);
                else
                    countryCodeValid = true;

                bool departmentValid;
                if (person.Department != null)
                    departmentValid = ValidatorHelpers.IsString(person.Department) && ValidatorHelpers.IsLengthMaxTwoFifty(person.Department);
                else
                    departmentValid = true;
                return companyNameIsPartnerName && companyIdIsAValidId && subsayorgIsAValidSubsy && firstnamevalid && lastNamevalid && emailvalid && displayNamevalid && salutationValid && genderValid && dateOfBirthValid && countryValid && numberValid && countryCodeValid && departmentValid;
            }
            // Only the record's creator or an admin may update; the other roles that may create
            // are not enough here.
            if (!IsAllowdToUpdate(p.CreatedBy)) return false;
            // Each field passes when unchanged, so a stored value that would fail its check is
            // still accepted as long as the edit leaves it alone; only changed values are
            // re-validated.
            var CompanyNameIsAValidPartnerName = person.CompanyName == p.CompanyName || IsAValidPartnerName(person.CompanyName);
            var CompanyIdIsAValidId = person.EpwCompanyId.ToString() == p.EpwCompanyId.ToString() || IsAValidCompanyId(person);
            var SubsayorgIsAValidSubsy = person.Organization == p.Organization || IsAValidSubsidiaryName(person);
            var Firstnamevalid = person.FirstName == p.FirstName || (ValidatorHelpers.IsString(person.FirstName) && ValidatorHelpers.IsLengthMaxTwoFifty(person.FirstName));
            var LastNamevalid = person.LastName == p.LastName || (ValidatorHelpers.IsString(person.LastName) && ValidatorHelpers.IsLengthMaxTwoFifty(person.LastName));
            var Emailvalid = person.Email == p.Email || ValidatorHelpers.isValidEmail(person.Email);
            // DisplayName is re-checked even when it is unchanged, so editing FirstName or
            // LastName also requires a matching DisplayName.
            var DisplayNamevalid = IsAValidDisplayName(person);
            // Unlike create, a field cleared to null is validated here: a null Salutation against
            // a stored "Mr" reaches IsAValidSalutation, where Array.IndexOf finds no null entry
            // and returns -1, so the update fails.
            var SalutationValid = person.Salutation == p.Salutation || IsAValidSalutation(person.Salutation);
            var GenderValid = person.Sex == p.Sex || IsAValidGender(person.Sex);
            var DateOfBirthValid = person.DateOfBirth == p.DateOfBirth || IsValidDateOfBirth(person.DateOfBirth);
            var CountryValid = person.Country == p.Country || IsAValidCountry(person.Country);
            var NumberValid = person.PhoneNumber == p.PhoneNumber || IsAValidPhoneNumber(person.PhoneNumber);
            var CountryCodeValid = person.MobileCountryCode == p.MobileCountryCode || IsAValidDialCode(person.MobileCountryCode);
            var DepartmentValid = person.Department == p.Department || (ValidatorHelpers.IsString(person.Department) && ValidatorHelpers.IsLengthMaxTwoFifty(person.Department));
            return CompanyNameIsAValidPartnerName && CompanyIdIsAValidId && SubsayorgIsAValidSubsy && Firstnamevalid && LastNamevalid && Emailvalid && DisplayNamevalid && SalutationValid && GenderValid && DateOfBirthValid && CountryValid && NumberValid && CountryCodeValid && DepartmentValid;

        }

        /// <summary>
        /// DisplayName must equal FirstName, one space and LastName, or just FirstName when
        /// LastName is null; FirstName "X" with LastName "Y" requires "X Y". The comparison is
        /// exact, so extra spaces or a different case fail.
        /// </summary>
        private bool IsAValidDisplayName(Person person)
        {
            if(person.LastName != null)
            {
                return (person.FirstName + " " + person.LastName == person.DisplayName) ? true : false;
            } else
            {
                return (person.FirstName == person.DisplayName) ? true : false;
            }
        }
        /// <summary>
        /// True when the caller holds at least one of AllowedRoles; Intersect uses default
        /// case-sensitive string equality, so a role "Admin" does not match "admin".
        /// </summary>
        public bool IsAllowdToCreate(List<string> AllowedRoles)
        {
            var securityContext = _siteToken.GetSecurityContext();
            var userRoles = securityContext.Roles.ToList();
            return AllowedRoles.Intersect(userRoles).Count() > 0;
        }
        /// <summary>
        /// Grants update rights when the caller's user id equals CreatorId or the caller holds
        /// "admin"; a caller with a null user id can still pass through the admin role.
        /// </summary>
        public bool IsAllowdToUpdate(string CreatorId)
        {
            var securityContext = _siteToken.GetSecurityContext();

            var userId = securityContext.UserId;
            var userRoles = securityContext.Roles.ToList();

            if ((userId != null && userId.Equals(CreatorId)) || userRoles.Contains("admin")) return true;
            return false;
        }
        /// <summary>
        /// Accepts the name only if some SLPCOrganization has exactly that Name; the first match is
        /// enough.
        /// </summary>
        private bool IsAValidPartnerName(string CompanyName)
        {
            var partner = _validationRepository.GetItems<SLPCOrganization>(x => x.Name == CompanyName).FirstOrDefault();
            if (partner != null)
            {
                return true;
            }
            return false;
        }
        private bool IsAValidCompanyId(Person person)
        {
            var company = _validationRepository.GetItems<SLPCOrganization>(x => x.ItemId == person.EpwCompanyId.ToString()).FirstOrDefault();
            if (company != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A company counts as its own subsidiary when the two ids are equal, which skips the
        /// repository call; otherwise a connection tagged Partner-Of-ParentPartner must exist
        /// between the two SLPCOrganization items, with EpwCompanyId passed as the first one.
        /// </summary>
        public bool IsAValidSubsidiaryName(Person person)
        {
            if (person.EpwCompanyId.ToString() == person.OrganizationId)
            {
                return true;
            }

            return _validationRepository.IsConnectionWithTagsExists("SLPCOrganization", person.EpwCompanyId.ToString(), "SLPCOrganization", person.OrganizationId, new[] { "Partner-Of-ParentPartner" });
        }
        private bool IsAValidCountry(string Country)
        {
            var country = _validationRepository.GetItems<CountryInfo>(x => x.Code == Country).FirstOrDefault();
            if (country != null)
            {
                return true;
            }
            return false;
        }


        private bool IsAValidDialCode(string DialCode)
        {
            // Any CountryInfo with this DialingCode is enough; several countries sharing one code
            // do not matter.
            var country = _validationRepository.GetItems<CountryInfo>(x => x.DialingCode == DialCode).FirstOrDefault();
            if (country != null)
            {
                return true;
            }
            return false;
        }
        private bool IsAValidPhoneNumber(string PhoneNumber)
        {
            // Only emptiness and length are checked and any characters are accepted, so "abc"
            // passes and a 21-character string fails.
            if (!string.IsNullOrEmpty(PhoneNumber) && PhoneNumber.Length <= 20)
            {
                return true;
            }
            return false;
        }

        private bool IsAValidSalutation(string value)
        {
            // Matching is exact and case-sensitive: "Mr" passes, while "mr" and "Mr." fail.
            var Salutations = new[] { "Mr", "Ms" };
            return System.Array.IndexOf(Salutations, value) >= 0;
        }

        private bool IsAValidGender(string value)
        {
            // Only these three exact strings pass; "male" fails because IndexOf uses
            // case-sensitive equality.
            var Gender = new[] { "Male", "Female", "Others" };
            return System.Array.IndexOf(Gender, value) >= 0;
        }

        private bool IsValidDateOfBirth(System.DateTime value)
        {
            // DateTime.Today is midnight of the current local day, so a value later today fails as
            // well as any future day.
            if (value > System.DateTime.Today || value < System.DateTime.MinValue)
            {
                return false;
            }
            return true;
        }
        private bool IsLoginUser(EntityBase arg1, string arg2) => _siteToken.GetSecurityContext().UserId != null ? true : false;
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(Person entity) => base.Validate(entity);
    }
}
