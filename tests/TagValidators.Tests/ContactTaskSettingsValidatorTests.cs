/*
 * Runs named tag validators through the host's Errors helper and compares the returned messages,
 * in order, with the expected ones. Each call passes a validator name and a JSON record, plus a
 * JSON store of existing records when a rule looks things up. Optional user, roles and type
 * arguments steer the permission checks and choose which record type a validator handles. The
 * shared Contact, ContactStore and Task records are valid baselines. Each failing case edits them
 * with string Replace, so only the named fields change, and the expected array fixes both the
 * messages and their order.
 */
using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class ContactTaskSettingsValidatorTests
    {
        /// <summary>
        /// A 32-digit hex string without hyphens; the task and PDF query cases accept it where an
        /// id is checked as a GUID.
        /// </summary>
        const string Guid = "0123456789abcdef0123456789abcdef";
        /// <summary>
        /// Used as the contact's EpwCompanyId and OrganizationId and also as the ItemId of the
        /// stored organization, so the two match.
        /// </summary>
        const string Company = "11111111-1111-1111-1111-111111111111";
        /// <summary>
        /// DisplayName is FirstName and LastName joined by a space, and Country CH is listed in
        /// ContactStore's CountryInfo; the IsAContactPerson cases fail once either of these is
        /// edited.
        /// </summary>
        const string Contact = $$"""
            { "ItemId": "p-9", "CompanyId": "{{Guid}}", "FirstName": "Ann", "LastName": "Lee", "DisplayName": "Ann Lee", "Email": "ann@example.com", "IsPrimaryContact": true,
              "CompanyName": "Acme", "EpwCompanyId": "{{Company}}", "OrganizationId": "{{Company}}", "Salutation": "Ms", "Sex": "Female", "DateOfBirth": "1990-05-01",
              "Country": "CH", "PhoneNumber": "+41 44 000 00 00", "MobileCountryCode": "+41" }
            """;
        /// <summary>
        /// Has no Person entry, so the contact is judged as new. Event ev-1 is created by u-1 and
        /// readable by u-1 and u-3, which the comment cases check the caller against.
        /// </summary>
        const string ContactStore = $$"""
            { "SLPCOrganization": [ { "ItemId": "{{Company}}", "Name": "Acme" } ], "CountryInfo": [ { "Code": "CH", "DialingCode": "+41" } ],
              "PRIVALIOCalendarEvent": [ { "ItemId": "ev-1", "CreatedBy": "u-1", "IdsAllowedToRead": ["u-1", "u-3"] } ] }
            """;
        const string Task = $$"""
            { "Title": "Call back", "StartDate": "2026-01-05", "EndDate": "2026-01-06", "Priority": "High", "Status": "Open", "Organizer": "{{Guid}}",
              "Team": ["{{Guid}}"], "ResponsiblePerson": "{{Guid}}", "ResponsiblePersonName": "Ann", "TaskTags": ["sales"] }
            """;

        [Fact]
        public void ContactPersonOfEventNeedsNamesAndAValidEmail()
        {
            Assert.Empty(Errors("ContactPersonOfEvent", Contact));
            // Only the email changes, to a string without an at sign, so the single message names
            // the email rule.
            Assert.Equal(new[] { "Email is not valid (ContactPersonOfEvent)" }, Errors("ContactPersonOfEvent", Contact.Replace("ann@example.com", "ann-at-example")));
        }

        [Fact]
        public void ContactPersonIsCreatedBySalesOnlyAndUpdatedWhereChangedFieldsAreValid()
        {
            const string message = "It's either not a valid add or update contact model or you don't have enough permission (IsAContactPerson)";
            // With no stored Person the record is judged as a new contact: an internal sales
            // caller may add it and a customer may not.
            Assert.Empty(Errors("IsAContactPerson", Contact, ContactStore, roles: "internal sales"));
            Assert.Equal(new[] { message }, Errors("IsAContactPerson", Contact, ContactStore, roles: "customer"));
            // Only DisplayName differs from the baseline, so it no longer equals FirstName plus
            // LastName, and even an admin is refused.
            Assert.Equal(new[] { message }, Errors("IsAContactPerson", Contact.Replace("\"Ann Lee\"", "\"Ann\""), ContactStore, roles: "admin"));
            // Builds a store that also lists the contact itself as a Person created by u-1,
            // inserting the Person array before SLPCOrganization, so the calls that follow judge
            // updates of an existing record.
            var stored = ContactStore.Replace("\"SLPCOrganization\"", $$"""  "Person": [ {{Contact.Replace("\"ItemId\"", "\"CreatedBy\": \"u-1\", \"ItemId\"")}} ], "SLPCOrganization" """);
            // The Replace targets the only "CH" in the contact and adds a Department field after
            // Country; the default caller may make this change.
            Assert.Empty(Errors("IsAContactPerson", Contact.Replace("\"CH\"", "\"CH\", \"Department\": \"Sales\""), stored));
            // A caller other than the creator may update as admin but, per the next assertion, not
            // as internal sales.
            Assert.Empty(Errors("IsAContactPerson", Contact, stored, user: "u-2", roles: "admin"));
            Assert.Equal(new[] { message }, Errors("IsAContactPerson", Contact, stored, user: "u-2", roles: "internal sales"));
            // XX has no CountryInfo entry in the store, so the update fails.
            Assert.Equal(new[] { message }, Errors("IsAContactPerson", Contact.Replace("\"Country\": \"CH\"", "\"Country\": \"XX\""), stored));
        }

        [Fact]
        public void TaskColumnIsCreatedBySalesOnlyAndKeepsATitle()
        {
            // Without the store the column is new and judged by role alone; with the store, col-1
            // already exists, created by u-1.
            const string column = """{ "ItemId": "col-1", "Title": "Backlog" }""", store = """{ "SLPCTaskColumn": [ { "ItemId": "col-1", "Title": "Backlog", "CreatedBy": "u-1" } ] }""";
            const string message = "You don't have enough permission or the model is invalid (IsACreatorTask)";
            Assert.Empty(Errors("IsACreatorTask", column, roles: "admin"));
            Assert.Equal(new[] { message }, Errors("IsACreatorTask", column, roles: "customer"));
            Assert.Empty(Errors("IsACreatorTask", column, store));
            // Replacing Backlog with an empty string leaves a blank Title, which fails even for
            // the default caller.
            Assert.Equal(new[] { message }, Errors("IsACreatorTask", column.Replace("Backlog", ""), store));
            // u-2 is not the column's creator, so an internal sales caller is refused a title
            // change.
            Assert.Equal(new[] { message }, Errors("IsACreatorTask", column.Replace("Backlog", "Done"), store, user: "u-2", roles: "internal sales"));
        }

        [Fact]
        public void SubsidiaryNeedsItsContactFields()
        {
            // The phone +41440000000 has 12 characters, within the limit.
            const string subsidiary = """{ "Name": "Acme AG", "CompetencyCenterList": ["Tax"], "Email": "info@acme.ch", "Phone": "+41440000000", "Address": "Main 1", "PostalCode": "8000", "City": "Zurich", "Country": "CH" }""";
            Assert.Empty(Errors("IsASubsidiary", subsidiary));
            // The spaced phone has 22 characters, over the limit of 20, and the blank City adds
            // the required-field message after it.
            Assert.Equal(new[] { "Maximum length of name is 20 (IsASubsidiary)", "City is a required field (IsASubsidiary)" },
                Errors("IsASubsidiary", subsidiary.Replace("+41440000000", "+41 44 000 00 00 00 00").Replace("Zurich", "")));
        }

        [Fact]
        public void CommentNeedsTheEventsCreatorOrAReader()
        {
            const string message = "You don't have permission to comment on the event.";
            // The default caller passes, and so does u-3, who is in IdsAllowedToRead; u-2 is
            // neither the creator nor a reader.
            Assert.Empty(Errors("IsValidComment", """{ "EntityItemId": "ev-1" }""", ContactStore));
            Assert.Empty(Errors("IsValidComment", """{ "EntityItemId": "ev-1" }""", ContactStore, user: "u-3"));
            // A refused caller gets the same message twice, so the count is part of the
            // expectation.
            Assert.Equal(new[] { message, message }, Errors("IsValidComment", """{ "EntityItemId": "ev-1" }""", ContactStore, user: "u-2"));
            // A null user adds the login message ahead of the two permission messages.
            Assert.Equal(new[] { "You are not LoggedIn user.", message, message }, Errors("IsValidComment", """{ "EntityItemId": "ev-1" }""", ContactStore, user: null));
            // ev-2 is not in the store, so even the default caller is refused.
            Assert.Equal(new[] { message, message }, Errors("IsValidComment", """{ "EntityItemId": "ev-2" }""", ContactStore));
        }

        [Fact]
        public void TaskNeedsTitleDatesPeopleAndTags()
        {
            Assert.Empty(Errors("IsASLPCTask", Task));
            // Cal has 3 characters, under four, and Very very high has 14, over ten; the title
            // message comes before the priority message.
            Assert.Equal(new[] { "ERR_MSG_MIN_LENGTH_FOUR", "ERR_MSG_MAX_LENGTH_TEN" }, Errors("IsASLPCTask", Task.Replace("Call back", "Cal").Replace("High", "Very very high")));
            // An empty Description is accepted, so the four-character minimum applies only to a
            // non-empty one.
            Assert.Empty(Errors("IsASLPCTask", Task.Replace("\"Status\"", "\"Description\": \"\", \"Status\"")));
            // A non-empty abc has 3 characters and fails, the 1899 end date is invalid, and a Team
            // entry that is not a GUID fails the GUID array rule; the date message is listed
            // first.
            Assert.Equal(new[] { "ERR_MSG_INVALID_DATE", "ERR_MSG_MIN_LENGTH_FOUR", "ERR_MSG_GUID_ARRAY" },
                Errors("IsASLPCTask", Task.Replace("\"Status\"", "\"Description\": \"abc\", \"Status\"").Replace("2026-01-06", "1899-01-01").Replace($"[\"{Guid}\"]", "[\"ann\"]")));
            Assert.Empty(Errors("IsASLPCTaskTitle", Task));
            // IsASLPCTaskTitle checks only the title, so a record with just an empty Title yields
            // one required message.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED" }, Errors("IsASLPCTaskTitle", """{ "Title": "" }"""));
        }

        [Fact]
        public void CourseValidatorsCheckTheUserAndTheCourse()
        {
            // The link ties course co-1, as parent, to user u-1, as child.
            const string link = """{ "ParentEntityName": "Course", "ParentEntityID": "co-1", "ChildEntityName": "User", "ChildEntityID": "u-1" }""";
            foreach (var validator in new[] { "SAACourseFavourite", "SaaSelfLearningCourseModule" })
            {
                Assert.Empty(Errors(validator, link, type: "Connection"));
                // The default caller passes where u-2 fails, so the caller is checked against
                // ChildEntityID.
                Assert.Equal(new[] { "You are pretending to be a different user." }, Errors(validator, link, user: "u-2", type: "Connection"));
            }
            // With type Course the self-learning validator checks CourseCategory rather than the
            // caller.
            Assert.Empty(Errors("SaaSelfLearningCourseModule", """{ "CourseCategory": "self-learning" }""", type: "Course"));
            Assert.Equal(new[] { "The course you've requested isn't of a self-learning type." }, Errors("SaaSelfLearningCourseModule", """{ "CourseCategory": "classroom" }""", type: "Course"));
        }

        [Fact]
        public void PurchaseOfferStatusIsNotSetByPartnersOrCustomers()
        {
            const string request = """{ "RequestStatus": "Approved" }""";
            Assert.Empty(Errors("SAAPurchaseOfferRequest", request, type: "CreditRequest", roles: "admin"));
            Assert.Empty(Errors("SAAPurchaseOfferRequest", "{}", type: "CreditRequest", roles: "nwp_user"));
            // An admin may set RequestStatus and a nwp_user record without it passes, but a
            // customer_user who sets it is refused.
            Assert.Equal(new[] { "You are not suppose to set RequestStatus property" }, Errors("SAAPurchaseOfferRequest", request, type: "CreditRequest", roles: "customer_user"));
        }

        [Fact]
        public void AutoSuggestionTagIsNewByLowerCasedName()
        {
            // The stored tag keeps its lower-cased name in NameMirror.
            const string store = """{ "AutoSuggestionTag": [ { "ItemId": "a-0", "Name": "Tax", "NameMirror": "tax" } ] }""";
            Assert.Empty(Errors("SaaAutoSuggestion", """{ "Name": "Travel" }""", store, type: "AutoSuggestionTag"));
            // TAX lower-cases to tax, which matches the stored NameMirror, so it counts as a
            // duplicate.
            Assert.Equal(new[] { "Tag for this specific category already exists." }, Errors("SaaAutoSuggestion", """{ "Name": "TAX" }""", store, type: "AutoSuggestionTag"));
            // A record with no Name raises nothing.
            Assert.Empty(Errors("SaaAutoSuggestion", "{}", store, type: "AutoSuggestionTag"));
        }

        /// <summary>
        /// Each row gives the record type, the record and the one expected message, or null when
        /// none is expected. pc-1 Tools passes because it is the stored record itself, while pc-2
        /// tools clashes with it ignoring case. X64 with a trailing space clashes for OS bitness,
        /// but x64 with a trailing space is accepted for Office bitness.
        /// </summary>
        [Theory]
        [InlineData("NorderoProductCategory", """{ "ItemId": "pc-2", "Name": "Games" }""", null)]
        [InlineData("NorderoProductCategory", """{ "ItemId": "pc-1", "Name": "Tools" }""", null)]
        [InlineData("NorderoProductCategory", """{ "ItemId": "pc-2", "Name": "tools" }""", "Product category with same name already exists")]
        [InlineData("NorderoOSBitness", """{ "ItemId": "b-2", "Name": "X64 " }""", "OS bitness with same name already exists")]
        [InlineData("NorderoOfficeBitness", """{ "ItemId": "b-2", "Name": "x64 " }""", null)]
        [InlineData("NorderoOSLanguage", """{ "ItemId": "l-2", "Code": "DE-ch" }""", "OS Language with same code already exists")]
        [InlineData("NorderoClientType", """{ "ItemId": "ct-2", "Name": " " }""", "Client type name is required")]
        [InlineData("NorderoOSBitness", """{ "ItemId": "b-2" }""", null)]
        [InlineData("NorderoTermsAndCondition", """{ "FileId": "" }""", "FileId cannot be empty")]
        public void NorderoSettingsAreUniqueByNameIgnoringCase(string type, string record, string message)
        {
            // Holds category pc-1 Tools, OS and Office bitness entries b-1 named x64, and OS
            // language l-1 with code de-CH.
            const string store = """
                { "NorderoProductCategory": [ { "ItemId": "pc-1", "Name": "Tools" } ], "NorderoOSBitness": [ { "ItemId": "b-1", "Name": "x64" } ],
                  "NorderoOfficeBitness": [ { "ItemId": "b-1", "Name": "x64" } ], "NorderoOSLanguage": [ { "ItemId": "l-1", "Code": "de-CH" } ] }
                """;
            // A null message expects an empty list; DE-ch clashes with de-CH, and a
            // whitespace-only client type name or an empty FileId each give their message.
            Assert.Equal(message == null ? new string[0] : new[] { message }, Errors("NorderoSettings", record, store, type: type));
        }

        [Fact]
        public void ConstructionApplicationNeedsItsFieldsAndAnUnlockedCompany()
        {
            const string application = """
                { "Tags": ["Construction-Application"], "CompanyId": "cc-1", "ApplicationId": "A-1", "ApplicationName": "Bridge", "CompanyCountry": "CH", "BeneficiaryName": "City",
                  "GuaranteeAmount": 10000, "CompanyStreet": "Main 1", "CompanyLocation": "Bern", "GuaranteeTypeDe": "Anzahlung", "GuaranteeTypeEn": "Advance Payment", "GuaranteeTypeFr": "Acompte",
                  "GuaranteeTypeIt": "Acconto", "SubGuaranteeTypeEn": "First Demand", "SubGuaranteeTypeDe": "Erstes", "SubGuaranteeTypeFr": "Premier", "SubGuaranteeTypeIt": "Prima", "CertificateLanguage": "de" }
                """;
            // cc-1 is unlocked and cc-2 is flagged IsTemporaryBlocked.
            const string store = """{ "ConstructionCompany": [ { "ItemId": "cc-1" }, { "ItemId": "cc-2", "IsTemporaryBlocked": true } ] }""";
            Assert.Empty(Errors("GCApplication", application, store, type: "ConstructionApplication"));
            // Blanking ApplicationName and switching to cc-2 gives the mandatory-field message
            // followed by the lock message.
            Assert.Equal(new[] { "Application mandatory field error", "The Company is Locked for creating Application" },
                Errors("GCApplication", application.Replace("Bridge", "").Replace("cc-1", "cc-2"), store, type: "ConstructionApplication"));
            // With the CompanyExcel tag in place of Construction-Application and cc-1 kept, a
            // blank ApplicationName passes.
            Assert.Empty(Errors("GCApplication", application.Replace("Bridge", "").Replace("Construction-Application", "CompanyExcel"), store, type: "ConstructionApplication"));
            // With no Tags at all the mandatory fields are checked again, and cc-9, which is
            // absent from the store, is reported with the lock message.
            Assert.Equal(new[] { "Application mandatory field error", "The Company is Locked for creating Application" },
                Errors("GCApplication", application.Replace("Bridge", "").Replace("\"Tags\": [\"Construction-Application\"], ", "").Replace("cc-1", "cc-9"), store, type: "ConstructionApplication"));
        }

        [Fact]
        public void PdfGenerationQueryNeedsASignedInUserAndAGuid()
        {
            // The 32-digit hex Guid is accepted as a GUID here.
            Assert.Empty(Errors("IsAPdfGenerationQuery", $$"""{ "ItemId": "{{Guid}}" }"""));
            // A null user puts the login message first, and q-1 is not a GUID.
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN", "ERR_MSG_GUID_STRING" }, Errors("IsAPdfGenerationQuery", """{ "ItemId": "q-1" }""", user: null));
        }
    }
}
