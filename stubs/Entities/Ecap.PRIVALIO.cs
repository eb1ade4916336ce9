// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.PRIVALIO: subsidiaries, calendar events and their comments, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.PRIVALIO
{
    public class PRIVALIOOrganization : EntityBase
    {
        public string Name { get; set; }
        public string[] CompetencyCenterList { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
    }

    public class PRIVALIOComment : EntityBase
    {
        public string EntityItemId { get; set; }
    }

    public class PRIVALIOCalendarEvent : BlocksRootEntityBase
    {
    }
}
