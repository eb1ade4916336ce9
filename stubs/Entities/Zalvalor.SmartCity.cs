// Stand-in for the entity package Dalsalix.Zalvalor.Entities.PrimaryEntities.SmartCity: the construction platform's records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Zalvalor.Entities.PrimaryEntities.SmartCity
{
    public class Shipment : EntityBase
    {
    }

    public class TeamMember : EntityBase
    {
    }

    public class Project : EntityBase
    {
    }

    public class ProjectManager : EntityBase
    {
    }

    public class ProjectSite : EntityBase
    {
    }

    public class LeanCard : EntityBase
    {
    }

    public class ShipmentLeanCard : EntityBase
    {
    }
}
