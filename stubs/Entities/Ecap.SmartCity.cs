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
        public string ProjectName { get; set; }
        public string ClientName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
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

    public class Material : EntityBase
    {
        public string MaterialName { get; set; }
        public string MaterialUnit { get; set; }
        public string MaterialDescription { get; set; }
    }

    public class Client : EntityBase
    {
        public string ClientName { get; set; }
        public string Address { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string ClientIdentifier { get; set; }
    }

    public class ProjectManager : EntityBase
    {
        public string ManagerName { get; set; }
    }

    public class ProjectSite : EntityBase
    {
        public string SiteName { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string SiteAddress { get; set; }
        public string ProjectId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class ShipmentLeanCard : EntityBase
    {
        public string ActivityId { get; set; }
        public string ProjectId { get; set; }
        public string SiteId { get; set; }
        public string ShipmentId { get; set; }
    }

    public class ShipmentMaterial : EntityBase
    {
        public string MaterialName { get; set; }
    }

    public class SiteEquipment : EntityBase
    {
        public string NameDe { get; set; }
        public string SiteId { get; set; }
        public string SiteName { get; set; }
    }

    public class SiteInstruction : EntityBase
    {
        public string SiteId { get; set; }
    }

    public class SiteManager : EntityBase
    {
        public string ManagerName { get; set; }
    }

    public class SiteVendor : EntityBase
    {
        public string OrganizationName { get; set; }
        public string SiteId { get; set; }
        public string OrganizationId { get; set; }
    }

    public class TeamMember : EntityBase
    {
        public string Name { get; set; }
    }

    public class UserSetting : EntityBase
    {
        public string UserId { get; set; }
        public string AppId { get; set; }
        public string ObjectId { get; set; }
        public string Setting { get; set; }
    }

    public class Vehicle : EntityBase
    {
        public string Name { get; set; }
        public string Status { get; set; }
        public string Key { get; set; }
    }

    public class WareHouseSiteResponsiblePerson : EntityBase
    {
        public string Email { get; set; }
    }

    public class Organization : EntityBase
    {
        public string Name { get; set; }
        public string ContactPerson { get; set; }
        public string ContactPersonEmail { get; set; }
        public string ContactPersonDesignation { get; set; }
    }

    public class SiteMap : EntityBase
    {
    }

    public class Incident : EntityBase
    {
        public string Remark { get; set; }
        public string SiteId { get; set; }
        public string ShipmentId { get; set; }
    }
}
