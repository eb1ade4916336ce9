// Stand-in for the entity package Dalsalix.Zalvalor.Entities.PrimaryEntities.SB: the company
// registration records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Zalvalor.Entities.PrimaryEntities.SB
{
    public class Beneficiary : EntityBase
    {
    }

    public class Employee : EntityBase
    {
    }

    public class ContactPerson : EntityBase
    {
    }

    public class CompanyBasicInfo : EntityBase
    {
    }

    public class CompanyInformation : EntityBase
    {
    }

    public class ContactDetail : EntityBase
    {
    }

    public class Premium : EntityBase
    {
    }
}
