// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity: the construction platform's records, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity
{
    public class ClientPlace : EntityBase
    {
        public string ClientName { get; set; }
        public string Address { get; set; }
        public string PlaceName { get; set; }
        public string PlaceTypeKey { get; set; }
        public string PlaceTypeValue { get; set; }
    }

    public class Project : EntityBase
    {
        public string SiteId { get; set; }
        public string SiteName { get; set; }
        public string CertificationTypeKey { get; set; }
        public string CertificationTypeName { get; set; }
        public string ProductCategoryKey { get; set; }
        public string ProductCategoryName { get; set; }
        public string ConstructionProductId { get; set; }
        public string ConstructionProductName { get; set; }
    }

    public class LeanDocument : EntityBase
    {
        public string FileId { get; set; }
        public string FileName { get; set; }
        public string ProjectName { get; set; }
        public string SiteName { get; set; }
    }

    public class Shipment : EntityBase
    {
    }

    public class GdprContent : EntityBase
    {
        public string TermAndConditionType { get; set; }
        public string SiteId { get; set; }
    }

    public class LeanCard : EntityBase
    {
        public string ActivityId { get; set; }
        public string ProjectId { get; set; }
        public string SiteId { get; set; }
    }
}
