// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.Arc: companies and leads, with only the members the validators read.
using Dalsalix.Ecap.Entities.BaseEntity;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.Arc
{
    public class ArcCompany : EntityBase
    {
        public string Name { get; set; }
        public List<EmailDetail> Emails { get; set; }
        public List<PhoneDetail> PhoneNumbers { get; set; }
    }

    public class ArcLead : EntityBase
    {
        public string Salutation { get; set; }
        public string Sex { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string DisplayName { get; set; }
        public List<EmailDetail> Emails { get; set; }
        public List<PhoneDetail> PhoneNumbers { get; set; }
        public DateTime? DateOfBirth { get; set; }
    }
}
