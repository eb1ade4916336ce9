// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.Torvera: campaigns and leads, with only the members the validators read.
using Dalsalix.Ecap.Entities.BaseEntity;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.Torvera
{
    public class TorveraCampaign : EntityBase
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Status { get; set; }
        public string WorkflowInstance { get; set; }
    }

    public class TorveraLead : EntityBase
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
