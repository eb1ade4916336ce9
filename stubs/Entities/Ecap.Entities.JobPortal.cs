// Stand-in for the entity package Dalsalix.Ecap.Entities.JobPortal: the parts of a job-portal candidate, with only the members the validators read.
namespace Dalsalix.Ecap.Entities.JobPortal
{
    public class ProfileSheet
    {
        public string WorkPermit { get; set; }
        public string NoticePeriod { get; set; }
        public string TargetSalaryRange { get; set; }
        public string MinimumSalaryString { get; set; }
        public string Revenue { get; set; }
        public string Leadership { get; set; }
        public List<string> Functions { get; set; }
        public List<string> Knowledge { get; set; }
        public string PreferredWorkPlace { get; set; }
        public string PreferredCompanySize { get; set; }
    }
}
