// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor: meeting records (measures, minutes, protocols), with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor
{
    public class Measure : EntityBase
    {
        public string MeasureName { get; set; }
    }

    public class Minute : EntityBase
    {
        public string MinuteTitle { get; set; }
    }

    public class Protocol : EntityBase
    {
        public string ProtocolName { get; set; }
    }

    public class Event : EntityBase
    {
    }

    public class Category : EntityBase
    {
    }

    public class TechnicalFacility : EntityBase
    {
    }
}
