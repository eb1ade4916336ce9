// Stand-in for the entity package Dalsalix.AppSuite.DataDefination.Core.PrimaryEntities: the app suite's core records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.AppSuite.DataDefination.Core.PrimaryEntities
{
    public class ContactInfo : EntityBase
    {
        public string PersonId { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string PhoneType { get; set; }
        public string Email { get; set; }
        public string EmailType { get; set; }
        public string Fax { get; set; }
        public string FaxType { get; set; }
    }
}
