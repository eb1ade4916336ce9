// Stand-in for the entity package Dalsalix.Zalvalor.Entities.PrimaryEntities.MCG: candidates and their interest in jobs, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Zalvalor.Entities.PrimaryEntities.MCG
{
    public class CandidateJobInterest : EntityBase
    {
        public string Candidate { get; set; }
        public string Job { get; set; }
        public bool HasViewed { get; set; }
        public string ViewData { get; set; }
        public string ViewedData { get; set; }
        public bool HasInterested { get; set; }
    }

    public class McgCandidate : EntityBase
    {
        public string UserId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
