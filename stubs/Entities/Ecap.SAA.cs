// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.SAA: network partners,
// companies, support tickets, credit requests, auto-suggestion tags and courses, with only the
// members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.SAA
{
    public class NetworkPartner : EntityBase
    {
        public int NumberOfCustomers { get; set; }
        public double TotalProductionInCHF { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Logo { get; set; }
    }

    public class Company : EntityBase
    {
    }

    public class SupportTicket : EntityBase
    {
        public string NetworkPartnerId { get; set; }
    }

    public class CreditRequest : EntityBase
    {
        public string RequestStatus { get; set; }
    }

    public class AutoSuggestionTag : EntityBase
    {
        public string Name { get; set; }
    }

    public class Course : EntityBase
    {
        public string CourseCategory { get; set; }
    }
}
