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
    }
}
