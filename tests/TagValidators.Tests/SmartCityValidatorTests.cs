/*
 * Exercises the smart-city validators through Host. Each test runs a named validator on a raw JSON
 * record, optionally against a JSON store of existing records or with user: null, and compares the
 * messages in order. The uniqueness tests use three records: a new record beside a stored one, the
 * stored record itself (same ItemId), and a clash. The connection theory uses one store where
 * every entity has a record whose ItemId is its own name, so an id resolves when it is the entity
 * name and fails when it is x.
 */
using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class SmartCityValidatorTests
    {
        /// <summary>
        /// A client place that passes IsAClient, IsAManufacturer and IsASite. The theory breaks it
        /// by blanking the client name or by renaming the Address key.
        /// </summary>
        const string Place = """{ "ItemId": "cp-1", "ClientName": "Bau AG", "Address": "Hauptstr. 1", "PlaceName": "Lager Nord", "PlaceTypeKey": "depot", "PlaceTypeValue": "Depot" }""";
        /// <summary>
        /// A document that passes both document validators. Blanking ProjectName is the single
        /// failure tested.
        /// </summary>
        const string Document = """{ "ItemId": "d-1", "FileId": "f-1", "FileName": "plan.ifc", "ProjectName": "Tower", "SiteName": "North" }""";

        /// <summary>
        /// The three validators accept the same Place record, but each reports its own wording for
        /// an empty client name, with its name in parentheses.
        /// </summary>
        [Theory]
        [InlineData("IsAClient", "Client Name require (IsAClient)")]
        [InlineData("IsAManufacturer", "Manufacturer client name require (IsAManufacturer)")]
        [InlineData("IsASite", "Manufacturer client name require (IsASite)")]
        public void ClientPlaceNeedsItsNamesAndAddress(string validator, string message)
        {
            // The unchanged place gives no message under the default user.
            Assert.Empty(Errors(validator, Place));
            // Replacing "Bau AG" with an empty string keeps the ClientName key, so only the
            // client-name rule reports.
            Assert.Equal(new[] { message }, Errors(validator, Place.Replace("Bau AG", "")));
            // Renaming the key to Street leaves Address absent. With user: null, the login message
            // comes first and the empty-Address message second.
            Assert.Equal(new[] { $"You are not LoggedIn user ({validator})", "'Address' must not be empty." }, Errors(validator, Place.Replace("\"Address\"", "\"Street\""), user: null));
        }

        [Fact]
        public void ProjectNeedsSiteCertificationCategoryAndProduct()
        {
            // A project record carrying every field the validator needs, including both key and
            // display name of the certification and product category.
            const string project = """{ "ItemId": "pr-1", "SiteId": "s-1", "SiteName": "North", "CertificationTypeKey": "dgnb", "CertificationTypeName": "DGNB", "ProductCategoryKey": "c", "ProductCategoryName": "Concrete", "ConstructionProductId": "cp-9", "ConstructionProductName": "Beam" }""";
            Assert.Empty(Errors("IsAProject", project));
            // A single space replaces North, and it still counts as a missing site name, so the
            // rule treats whitespace as empty.
            Assert.Equal(new[] { "Project site name require (IsAProject)" }, Errors("IsAProject", project.Replace("North", " ")));
        }

        [Theory]
        [InlineData("IsValidBimDocument")]
        [InlineData("IsValidLeanDocument")]
        public void DocumentNeedsFileProjectAndSiteNames(string validator)
        {
            Assert.Empty(Errors(validator, Document));
            // An empty ProjectName gives one message carrying the validator's name.
            Assert.Equal(new[] { $"ProjectName require ({validator})" }, Errors(validator, Document.Replace("Tower", "")));
        }

        [Fact]
        public void DraftedShipmentNeedsATag()
        {
            // A Tags array holding Drafted-Shipment passes.
            Assert.Empty(Errors("IsValidDraftedShipment", """{ "ItemId": "sh-1", "Tags": ["Drafted-Shipment"] }"""));
            // An empty Tags array gives the single tag message.
            Assert.Equal(new[] { "Tags can not be empty or null" }, Errors("IsValidDraftedShipment", """{ "ItemId": "sh-1", "Tags": [] }"""));
        }

        [Fact]
        public void GdprContentNeedsTypeAndSite()
        {
            // Both a terms type and a SiteId are present, so no message.
            Assert.Empty(Errors("IsValidGdprContent", """{ "TermAndConditionType": "privacy", "SiteId": "s-1" }"""));
            // An empty TermAndConditionType is reported while the SiteId is still set.
            Assert.Equal(new[] { "TermAndConditionType is required (IsValidGdprContent)" }, Errors("IsValidGdprContent", """{ "TermAndConditionType": "", "SiteId": "s-1" }"""));
        }

        [Fact]
        public void CommissionTransportIdNameIsUniqueExceptForItself()
        {
            // One stored transport, k-1, uses IdName T-100. The three runs below check a new name,
            // the record itself, and a clash.
            const string store = """{ "KonsHubCommissionTransport": [ { "ItemId": "k-1", "IdName": "T-100" } ] }""";
            // A new ItemId with an unused IdName passes.
            Assert.Empty(Errors("IsValidKonsHubCommissionTransport", """{ "ItemId": "k-2", "IdName": "T-200" }""", store));
            // The stored record passes against itself: the check skips the entry with the same
            // ItemId, so re-saving an unchanged record is allowed.
            Assert.Empty(Errors("IsValidKonsHubCommissionTransport", """{ "ItemId": "k-1", "IdName": "T-100" }""", store));
            // Run is used instead of Errors because the error code must be read as well as the
            // message.
            var result = Run("IsValidKonsHubCommissionTransport", """{ "ItemId": "k-2", "IdName": "T-100" }""", store);
            // k-2 reusing T-100 gives exactly one error, with the message and the IDNAME_EXISTS
            // code.
            Assert.Equal(("IdName already exists.", "IDNAME_EXISTS"), (result.Errors.Single().ErrorMessage, result.Errors.Single().ErrorCode));
        }

        [Fact]
        public void LeanCardIsOnePerProjectSiteAndActivity()
        {
            // One stored lean card for project pr-1, site s-1 and activity a-1.
            const string store = """{ "LeanCard": [ { "ItemId": "lc-1", "ProjectId": "pr-1", "SiteId": "s-1", "ActivityId": "a-1" } ] }""";
            const string card = """{ "ItemId": "lc-2", "ProjectId": "pr-1", "SiteId": "s-1", "ActivityId": "a-2" }""";
            // Same project and site but activity a-2, which is not stored, so it passes.
            Assert.Empty(Errors("IsValidLeanCard", card, store));
            // Changed to lc-1 with a-1, the card matches only itself and passes.
            Assert.Empty(Errors("IsValidLeanCard", card.Replace("lc-2", "lc-1").Replace("a-2", "a-1"), store));
            // A different ItemId with the same project, site and activity is reported as a
            // duplicate.
            Assert.Equal(new[] { "This leancard already exist" }, Errors("IsValidLeanCard", card.Replace("a-2", "a-1"), store));
            // An empty SiteId with no user gives the login message first, then the SiteId message.
            // Activity a-2 is not stored, so no duplicate message joins them.
            Assert.Equal(new[] { "You are not LoggedIn user (IsValidLeanCard)", "SiteId require (IsValidLeanCard)" }, Errors("IsValidLeanCard", card.Replace("s-1", ""), store, user: null));
        }

        [Fact]
        public void MaterialNameAndDescriptionHaveTheirOwnLimits()
        {
            // A material within both limits. The description and the name are pushed past their
            // limits separately below.
            const string material = """{ "MaterialName": "Rebar", "MaterialUnit": "t", "MaterialDescription": "Steel" }""";
            Assert.Empty(Errors("IsValidMaterial", material));
            // A description of exactly 256 characters is still accepted.
            Assert.Empty(Errors("IsValidMaterial", material.Replace("Steel", new string('d', 256))));
            // At 257 characters the description message appears.
            Assert.Equal(new[] { "Material description lenght should not be more than 256" }, Errors("IsValidMaterial", material.Replace("Steel", new string('d', 257))));
            // The name has its own cap of 50, so 51 characters fail with a different message.
            Assert.Equal(new[] { "Material name length should not be greater than 50" }, Errors("IsValidMaterial", material.Replace("Rebar", new string('n', 51))));
        }

        [Fact]
        public void OrganizationNameAndIdentifierAreUniqueWhateverTheCase()
        {
            // The stored client keeps lower-case mirrors of its name and identifier. The checks
            // below match across case.
            const string store = """{ "Client": [ { "ItemId": "cl-1", "ClientName": "Bau AG", "ClientNameMirror": "bau ag", "ClientIdentifier": "BAU", "ClientIdentifierMirror": "bau" } ] }""";
            const string client = """{ "ItemId": "cl-2", "ClientName": "Hoch GmbH", "Street": "Ring 2", "City": "Koeln", "Zip": "50667", "ClientIdentifier": "HOCH" }""";
            // Name and identifier both unused, so no message.
            Assert.Empty(Errors("IsValidOrganization", client, store));
            // "BAU AG" and "Bau" differ only in case from the stored values, yet both clash. The
            // name message comes before the identifier message.
            Assert.Equal(new[] { "Organization name already exist.", "Organization identifier already exist." },
                Errors("IsValidOrganization", client.Replace("Hoch GmbH", "BAU AG").Replace("HOCH", "Bau"), store));
            // With ItemId cl-1, the same values belong to the record itself, so no clash.
            Assert.Empty(Errors("IsValidOrganization", client.Replace("cl-2", "cl-1").Replace("Hoch GmbH", "Bau AG").Replace("HOCH", "BAU"), store));
            // An empty Zip and a 51-character identifier each report, Zip first.
            Assert.Equal(new[] { "Zip is required (IsValidOrganization)", "ClientIdentifier length should not be greater than 50" },
                Errors("IsValidOrganization", client.Replace("50667", "").Replace("HOCH", new string('I', 51)), store));
            // Removing both keys gives four messages. For the name and then the identifier, the
            // empty message comes first, followed by the length message, so the length rule also
            // reports when the value is absent.
            Assert.Equal(new[] { "'Client Name' must not be empty.", "Client name length should not be greater than 50", "'Client Identifier' must not be empty.", "ClientIdentifier length should not be greater than 50" },
                Errors("IsValidOrganization", client.Replace("\"ClientName\": \"Hoch GmbH\", ", "").Replace(", \"ClientIdentifier\": \"HOCH\"", ""), store));
        }

        /// <summary>
        /// Rows record that a missing key can give more messages than an empty one. IsValidProject
        /// without ClientName gives two messages but an empty ClientName gives one, and
        /// IsValidProjectSite without Zip gives two. The ShipmentLeanCard message omits the IsValid
        /// prefix.
        /// </summary>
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
        [InlineData("IsValidTeamMember", """{ "Name": "Eva" }""", """{ "Name": "" }""", "Name required (IsValidTeamMember)")]
        [InlineData("IsValidUserSetting", """{ "UserId": "u-1", "AppId": "app", "ObjectId": "o-1", "Setting": "{}" }""", """{ "UserId": "u-1", "AppId": "app", "ObjectId": "", "Setting": "{}" }""", "ObjectId required (IsValidUserSetting)")]
        [InlineData("IsValidVehicle", """{ "Name": "Truck 1", "Status": "active", "Key": "T1" }""", """{ "Name": "Truck 1", "Status": "", "Key": "T1" }""", "Status require (IsValidVehicle)")]
        [InlineData("IsValidIncident", """{ "Remark": "Crane fault", "SiteId": "s-1", "ShipmentId": "sh-1" }""", """{ "Remark": "Crane fault", "SiteId": "s-1", "ShipmentId": "" }""", "Shipment Id require (IsValidIncident)")]
        [InlineData("IsValidUserGuide", """{ "Slides": [ { "Title": "Start" } ] }""", """{ "Slides": [] }""", "Slides require (IsValidUserGuide)")]
        public void RecordNeedsItsFields(string validator, string good, string bad, string messages)
        {
            // The good record must pass with no store and the default user.
            Assert.Empty(Errors(validator, good));
            // The split list must match exactly and in order.
            Assert.Equal(messages.Split('|'), Errors(validator, bad));
        }

        [Fact]
        public void SiteVendorOrganizationIsOncePerSiteAndChecksStopAtTheFirstFailure()
        {
            // One stored vendor, Beton KG (organization o-1), assigned to site s-1.
            const string store = """{ "SiteVendor": [ { "ItemId": "sv-1", "SiteId": "s-1", "OrganizationId": "o-1", "OrganizationName": "Beton KG" } ] }""";
            const string vendor = """{ "ItemId": "sv-2", "SiteId": "s-1", "OrganizationId": "o-2", "OrganizationName": "Stahl KG" }""";
            // Organization o-2 at s-1 is not yet assigned, so it passes.
            Assert.Empty(Errors("IsValidSiteVendor", vendor, store));
            // o-1 at a different site, s-2, passes, so the uniqueness check is per site.
            Assert.Empty(Errors("IsValidSiteVendor", vendor.Replace("o-2", "o-1").Replace("s-1", "s-2"), store));
            // o-1 again at s-1 is reported as already assigned.
            Assert.Equal(new[] { "SiteVendor already assigned to this site (IsValidSiteVendor)" }, Errors("IsValidSiteVendor", vendor.Replace("o-2", "o-1"), store));
            // The blank name and the duplicate together give only the name message, so the checks
            // stop at the first failure.
            Assert.Equal(new[] { "SiteVendor name require (IsValidSiteVendor)" }, Errors("IsValidSiteVendor", vendor.Replace("o-2", "o-1").Replace("Stahl KG", " "), store));
            // Without a user, only the login message comes back, even though the record is also a
            // duplicate.
            Assert.Equal(new[] { "You are not LoggedIn user (IsValidSiteVendor)" }, Errors("IsValidSiteVendor", vendor.Replace("o-2", "o-1"), store, user: null));
        }

        [Fact]
        public void WarehouseResponsiblePersonEmailIsUniqueExceptForItself()
        {
            const string store = """{ "WareHouseSiteResponsiblePerson": [ { "ItemId": "w-1", "Email": "a@bau.de" } ] }""";
            // A new email passes even with user: null, so no login message comes from this
            // validator.
            Assert.Empty(Errors("IsValidWareHouseSiteResponsiblePerson", """{ "ItemId": "w-2", "Email": "b@bau.de" }""", store, user: null));
            // The stored record passes against itself, the same ItemId rule as for the transports.
            Assert.Empty(Errors("IsValidWareHouseSiteResponsiblePerson", """{ "ItemId": "w-1", "Email": "a@bau.de" }""", store));
            var result = Run("IsValidWareHouseSiteResponsiblePerson", """{ "ItemId": "w-2", "Email": "a@bau.de" }""", store);
            Assert.Equal(("E-mail already exists.", "EMAIL_EXISTS"), (result.Errors.Single().ErrorMessage, result.Errors.Single().ErrorCode));
        }

        // Each entity of the store has one record whose ItemId is the entity's name.
        const string Linked = """
            { "User": [ { "ItemId": "User" } ], "Client": [ { "ItemId": "Client" } ], "Person": [ { "ItemId": "Person" } ], "ProjectManager": [ { "ItemId": "ProjectManager" } ],
              "SiteVendor": [ { "ItemId": "SiteVendor" } ], "ProjectSite": [ { "ItemId": "ProjectSite" } ], "SiteManager": [ { "ItemId": "SiteManager" } ], "SiteMap": [ { "ItemId": "SiteMap" } ],
              "SiteInstruction": [ { "ItemId": "SiteInstruction" } ], "Shipment": [ { "ItemId": "Shipment" } ], "ShipmentMaterial": [ { "ItemId": "ShipmentMaterial" } ],
              "ShipmentLeanCard": [ { "ItemId": "ShipmentLeanCard" } ], "TeamMember": [ { "ItemId": "TeamMember" } ], "Project": [ { "ItemId": "Project" } ], "LeanCard": [ { "ItemId": "LeanCard" } ] }
            """;

        /// <summary>
        /// Each row gives a connection validator, the parent and child entity names, and the exact
        /// messages for a missing parent or child. The entity named in a message does not always
        /// match the end that is missing, so every row spells out its own text.
        /// </summary>
        [Theory]
        [InlineData("OrganizationOfUser", "User", "Client", "There is no User for this parent id(Organization-Of-User)", "There is no Client for this child id(Organization-Of-User)")]
        [InlineData("PersonOfProjectManager", "Person", "ProjectManager", "There is no project for this parent id (PersonOfProjectManager)", "There is no project manager for this child id (PersonOfProjectManager)")]
        [InlineData("SiteVendorOfClient", "Client", "SiteVendor", "There is no SiteVendor for this parent id(SiteVendor-Of-Client)", "There is no Client for this child id(SiteVendor-Of-Client)")]
        [InlineData("SiteVendorOfProjectSite", "ProjectSite", "SiteVendor", "There is no ProjectSite for this parent id(SiteVendor-Of-ProjectSite)", "There is no SiteVendor for this child id(SiteVendor-Of-ProjectSite)")]
        [InlineData("SiteManagerOfPerson", "Person", "SiteManager", "There is no SiteManager for this parent id(SiteManager-Of-Person)", "There is no Person for this child id(SiteManager-Of-Person)")]
        [InlineData("SiteManagerOfProjectSite", "ProjectSite", "SiteManager", "There is no SiteManager for this parent id(SiteManager-Of-ProjectSite)", "There is no ProjectSite for this child id(SiteManager-Of-ProjectSite)")]
        [InlineData("SiteMapOfProjectSite", "ProjectSite", "SiteMap", "There is no ProjectSite for this parent id(SiteMap-Of-ProjectSite)", "There is no SiteMap for this child id(SiteMap-Of-ProjectSite)")]
        [InlineData("SiteInstructionOfProjectSite", "ProjectSite", "SiteInstruction", "There is no ProjectSite for this parent id(SiteInstruction-Of-ProjectSite)", "There is no SiteInstruction for this child id(SiteInstruction-Of-ProjectSite)")]
        [InlineData("ShipmentOfProjectSite", "ProjectSite", "Shipment", "There is no Shipment for this parent id(Shipment-Of-ProjectSite)", "There is no ProjectSite for this child id(Shipment-Of-ProjectSite)")]
        [InlineData("ShipmentMaterialOfShipment", "Shipment", "ShipmentMaterial", "There is no ShipmentMaterial for this parent id(ShipmentMaterial-Of-Shipment)", "There is no Shipment for this child id(ShipmentMaterial-Of-Shipment)")]
        [InlineData("ShipmentLeanCardOfShipment", "Shipment", "ShipmentLeanCard", "There is no ShipmentLeanCard for this parent id(ShipmentLeanCard-Of-Shipment)", "There is no Shipment for this child id((ShipmentLeanCard-Of-Shipment)")]
        [InlineData("PersonOfShipment", "Shipment", "Person", "There is no Person for this parent id(Person-Of-Shipment)", "There is no Shipment for this child id(Person-Of-Shipment)")]
        [InlineData("PersonOfTeamMember", "TeamMember", "Person", "There is no TeamMember for this parent id(Person-Of-TeamMember)", "There is no Person for this child id(Person-Of-TeamMember)")]
        [InlineData("ProjectManagerOfProject", "Project", "ProjectManager", "There is no project for this parent id (ProjectManagerOfProject)", "There is no project manager for this child id (ProjectManagerOfProject)")]
        [InlineData("ProjectSiteOfProject", "Project", "ProjectSite", "There is no Project for this parent id(ProjectSite-Of-Project)", "There is no ProjectSite for this child id(ProjectSite-Of-Project)")]
        [InlineData("ShipmentLeanCardOfLeanCard", "LeanCard", "ShipmentLeanCard", "There is no ShipmentLeanCard for this parent id(ShipmentLeanCard-Of-LeanCard)", "There is no LeanCard for this child id((ShipmentLeanCard-Of-LeanCard)")]
        public void ConnectionNeedsASignedInUserAndBothEnds(string validator, string parent, string child, string noParent, string noChild)
        {
            // The entity names double as ids, so both ends resolve in Linked.
            var connection = $$"""{ "ParentEntityName": "{{parent}}", "ParentEntityID": "{{parent}}", "ChildEntityName": "{{child}}", "ChildEntityID": "{{child}}" }""";
            // Both ends found and the default user present, so no message.
            Assert.Empty(Errors(validator, connection, Linked));
            // The replacement matches the "ID": prefix, so only the parent id becomes x and the
            // entity name stays. The result is the single parent message.
            Assert.Equal(new[] { noParent }, Errors(validator, connection.Replace($"ID\": \"{parent}\"", "ID\": \"x\""), Linked));
            // A missing child with no user gives the login message first, then the child message.
            Assert.Equal(new[] { "You are not LoggedIn user", noChild }, Errors(validator, connection.Replace($"ID\": \"{child}\"", "ID\": \"x\""), Linked, user: null));
        }
    }
}
