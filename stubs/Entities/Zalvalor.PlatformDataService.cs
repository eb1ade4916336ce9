// Stand-in for the entity package Dalsalix.Zalvalor.Entities.PrimaryEntities.PlatformDataService: persons and country information, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Zalvalor.Entities.PrimaryEntities.PlatformDataService
{
    public class Person : EntityBase
    {
        public string CompanyId { get; set; }
        public string CompanyName { get; set; }
        public Guid EpwCompanyId { get; set; }
        public string Organization { get; set; }
        public string OrganizationId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public bool IsPrimaryContact { get; set; }
        public string Salutation { get; set; }
        public string Sex { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        public string MobileCountryCode { get; set; }
        public string Department { get; set; }
    }

    public class CountryInfo : EntityBase
    {
        public string Code { get; set; }
        public string DialingCode { get; set; }
    }
}
