// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.QUARENEX: jobs, organizations and candidates, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.QUARENEX
{
    public class QuarenexJob : EntityBase
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public QuarenexOrganization Organization { get; set; }
    }

    public class QuarenexOrganization : EntityBase
    {
        public string Name { get; set; }
        public string OrganizationId { get; set; }
        public ContactPerson ContactPerson { get; set; }
    }

    public class ContactPerson
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }

    public class QuarenexCandidate : EntityBase
    {
        public string UserId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Salutation { get; set; }
        public List<string> Functions { get; set; }
    }

    public class ForbiddenJob : EntityBase
    {
        public string Title { get; set; }
    }

    public class CandidateJobInterest : EntityBase
    {
        public string Candidate { get; set; }
        public string Job { get; set; }
        public bool HasContacted { get; set; }
        public string ContactData { get; set; }
        public string ContactedData { get; set; }
    }
}
