using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class SmartCityValidatorTests
    {
        const string Place = """{ "ItemId": "cp-1", "ClientName": "Bau AG", "Address": "Hauptstr. 1", "PlaceName": "Lager Nord", "PlaceTypeKey": "depot", "PlaceTypeValue": "Depot" }""";
        const string Document = """{ "ItemId": "d-1", "FileId": "f-1", "FileName": "plan.ifc", "ProjectName": "Tower", "SiteName": "North" }""";

        [Theory]
        [InlineData("IsAClient", "Client Name require (IsAClient)")]
        [InlineData("IsAManufacturer", "Manufacturer client name require (IsAManufacturer)")]
        [InlineData("IsASite", "Manufacturer client name require (IsASite)")]
        public void ClientPlaceNeedsItsNamesAndAddress(string validator, string message)
        {
            Assert.Empty(Errors(validator, Place));
            Assert.Equal(new[] { message }, Errors(validator, Place.Replace("Bau AG", "")));
            Assert.Equal(new[] { $"You are not LoggedIn user ({validator})", "'Address' must not be empty." }, Errors(validator, Place.Replace("\"Address\"", "\"Street\""), user: null));
        }

        [Fact]
        public void ProjectNeedsSiteCertificationCategoryAndProduct()
        {
            const string project = """{ "ItemId": "pr-1", "SiteId": "s-1", "SiteName": "North", "CertificationTypeKey": "dgnb", "CertificationTypeName": "DGNB", "ProductCategoryKey": "c", "ProductCategoryName": "Concrete", "ConstructionProductId": "cp-9", "ConstructionProductName": "Beam" }""";
            Assert.Empty(Errors("IsAProject", project));
            Assert.Equal(new[] { "Project site name require (IsAProject)" }, Errors("IsAProject", project.Replace("North", " ")));
        }

        [Theory]
        [InlineData("IsValidBimDocument")]
        [InlineData("IsValidLeanDocument")]
        public void DocumentNeedsFileProjectAndSiteNames(string validator)
        {
            Assert.Empty(Errors(validator, Document));
            Assert.Equal(new[] { $"ProjectName require ({validator})" }, Errors(validator, Document.Replace("Tower", "")));
        }

        [Fact]
        public void DraftedShipmentNeedsATag()
        {
            Assert.Empty(Errors("IsValidDraftedShipment", """{ "ItemId": "sh-1", "Tags": ["Drafted-Shipment"] }"""));
            Assert.Equal(new[] { "Tags can not be empty or null" }, Errors("IsValidDraftedShipment", """{ "ItemId": "sh-1", "Tags": [] }"""));
        }

        [Fact]
        public void GdprContentNeedsTypeAndSite()
        {
            Assert.Empty(Errors("IsValidGdprContent", """{ "TermAndConditionType": "privacy", "SiteId": "s-1" }"""));
            Assert.Equal(new[] { "TermAndConditionType is required (IsValidGdprContent)" }, Errors("IsValidGdprContent", """{ "TermAndConditionType": "", "SiteId": "s-1" }"""));
        }

        [Fact]
        public void CommissionTransportIdNameIsUniqueExceptForItself()
        {
            const string store = """{ "KonsHubCommissionTransport": [ { "ItemId": "k-1", "IdName": "T-100" } ] }""";
            Assert.Empty(Errors("IsValidKonsHubCommissionTransport", """{ "ItemId": "k-2", "IdName": "T-200" }""", store));
            Assert.Empty(Errors("IsValidKonsHubCommissionTransport", """{ "ItemId": "k-1", "IdName": "T-100" }""", store));
            var result = Run("IsValidKonsHubCommissionTransport", """{ "ItemId": "k-2", "IdName": "T-100" }""", store);
            Assert.Equal(("IdName already exists.", "IDNAME_EXISTS"), (result.Errors.Single().ErrorMessage, result.Errors.Single().ErrorCode));
        }

        [Fact]
        public void LeanCardIsOnePerProjectSiteAndActivity()
        {
            const string store = """{ "LeanCard": [ { "ItemId": "lc-1", "ProjectId": "pr-1", "SiteId": "s-1", "ActivityId": "a-1" } ] }""";
            const string card = """{ "ItemId": "lc-2", "ProjectId": "pr-1", "SiteId": "s-1", "ActivityId": "a-2" }""";
            Assert.Empty(Errors("IsValidLeanCard", card, store));
            Assert.Empty(Errors("IsValidLeanCard", card.Replace("lc-2", "lc-1").Replace("a-2", "a-1"), store));
            Assert.Equal(new[] { "This leancard already exist" }, Errors("IsValidLeanCard", card.Replace("a-2", "a-1"), store));
            Assert.Equal(new[] { "You are not LoggedIn user (IsValidLeanCard)", "SiteId require (IsValidLeanCard)" }, Errors("IsValidLeanCard", card.Replace("s-1", ""), store, user: null));
        }

        [Fact]
        public void MaterialNameAndDescriptionHaveTheirOwnLimits()
        {
            const string material = """{ "MaterialName": "Rebar", "MaterialUnit": "t", "MaterialDescription": "Steel" }""";
            Assert.Empty(Errors("IsValidMaterial", material));
            Assert.Empty(Errors("IsValidMaterial", material.Replace("Steel", new string('d', 256))));
            Assert.Equal(new[] { "Material description lenght should not be more than 256" }, Errors("IsValidMaterial", material.Replace("Steel", new string('d', 257))));
            Assert.Equal(new[] { "Material name length should not be greater than 50" }, Errors("IsValidMaterial", material.Replace("Rebar", new string('n', 51))));
        }

        [Fact]
        public void OrganizationNameAndIdentifierAreUniqueWhateverTheCase()
        {
            const string store = """{ "Client": [ { "ItemId": "cl-1", "ClientName": "Bau AG", "ClientNameMirror": "bau ag", "ClientIdentifier": "BAU", "ClientIdentifierMirror": "bau" } ] }""";
            const string client = """{ "ItemId": "cl-2", "ClientName": "Hoch GmbH", "Street": "Ring 2", "City": "Koeln", "Zip": "50667", "ClientIdentifier": "HOCH" }""";
            Assert.Empty(Errors("IsValidOrganization", client, store));
            Assert.Equal(new[] { "Organization name already exist.", "Organization identifier already exist." },
                Errors("IsValidOrganization", client.Replace("Hoch GmbH", "BAU AG").Replace("HOCH", "Bau"), store));
            Assert.Empty(Errors("IsValidOrganization", client.Replace("cl-2", "cl-1").Replace("Hoch GmbH", "Bau AG").Replace("HOCH", "BAU"), store));
            Assert.Equal(new[] { "Zip is required (IsValidOrganization)", "ClientIdentifier length should not be greater than 50" },
                Errors("IsValidOrganization", client.Replace("50667", "").Replace("HOCH", new string('I', 51)), store));
        }

        [Theory]
        [InlineData("IsValidProject", """{ "ProjectName": "Tower", "ClientName": "Bau AG" }""", """{ "ProjectName": "Tower" }""", "'Client Name' must not be empty.|ClientName name require (IsValidProject)")]
        [InlineData("IsValidProject", """{ "ProjectName": "Tower", "ClientName": "Bau AG" }""", """{ "ProjectName": "Tower", "ClientName": "" }""", "'Client Name' must not be empty.")]
        [InlineData("IsValidProjectManager", """{ "ManagerName": "Eva" }""", """{ "ManagerName": "" }""", "'Manager Name' must not be empty.")]
        [InlineData("IsValidProjectSite", """{ "SiteName": "North", "City": "Koeln", "Zip": "50667", "SiteAddress": "Ring 2" }""", """{ "SiteName": "North", "City": "Koeln", "SiteAddress": "Ring 2" }""", "'Zip' must not be empty.|Zip require (IsValidProjectSite)")]
        [InlineData("IsValidShipmentLeanCard", """{ "ActivityId": "a-1", "ProjectId": "pr-1", "SiteId": "s-1", "ShipmentId": "sh-1" }""", """{ "ActivityId": "a-1", "ProjectId": "pr-1", "SiteId": "s-1", "ShipmentId": "" }""", "ShipmentId require (ShipmentLeanCard)")]
        [InlineData("IsValidShipmentMaterial", """{ "MaterialName": "Rebar" }""", """{ "MaterialName": " " }""", "MaterialName name require (IsValidShipmentMaterial)")]
        [InlineData("IsValidSiteEquipment", """{ "NameDe": "Kran", "SiteId": "s-1", "SiteName": "North" }""", """{ "NameDe": "Kran", "SiteId": "", "SiteName": "North" }""", "SiteId required (IsValidSiteEquipment)")]
        [InlineData("IsValidSiteInstruction", """{ "SiteId": "s-1" }""", """{ "SiteId": "" }""", "SiteId require (IsValidSiteInstruction)")]
        [InlineData("IsValidSiteManager", """{ "ManagerName": "Eva" }""", """{ "ManagerName": "" }""", "SiteManager name require (IsValidSiteManager)")]
        public void RecordNeedsItsFields(string validator, string good, string bad, string messages)
        {
            Assert.Empty(Errors(validator, good));
            Assert.Equal(messages.Split('|'), Errors(validator, bad));
        }
    }
}
