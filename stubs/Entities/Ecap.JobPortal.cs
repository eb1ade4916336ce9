// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.JobPortal: the job portal's candidates, commissions and fields of work, with only the members the validators read.
using Dalsalix.Ecap.Entities.JobPortal;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.JobPortal
{
    public class Candidate : EntityBase
    {
        public Experience Experience { get; set; }
        public ProfileSheet ProfileSheet { get; set; }
        public string CurrentOrLastEmployer { get; set; }
    }

    public class Experience
    {
        public ExperienceOnFieldOfWork ExperienceOnFoW1 { get; set; }
        public ExperienceOnFieldOfWork ExperienceOnFoW2 { get; set; }
        public ExperienceOnFieldOfWork ExperienceOnFoW3 { get; set; }
    }

    public class ExperienceOnFieldOfWork
    {
        public FieldOfWork FieldOfWork { get; set; }
        public List<string> FunctionIds { get; set; }
        public List<string> SpecialityIds { get; set; }
        public List<ExperienceActivity> Functions { get; set; }
        public List<ExperienceActivity> Specialities { get; set; }
    }

    public class ExperienceActivity
    {
        public FieldOfWork Activity { get; set; }
    }

    public class FieldOfWork : EntityBase
    {
        public string Title { get; set; }
        public string TitleDE { get; set; }
        public string TitleFR { get; set; }
        public string Parent { get; set; }
        public int Order { get; set; }
    }

    public class Commission : EntityBase
    {
    }
}
