/*
 * Exercises the hospitality and knowledge validators by name through Host.Errors, which parses
 * JSON text for the record and the store and returns the failure messages in the order the
 * validator reports them. Each test starts from one record that passes and then edits its JSON
 * text with string Replace calls to break fields, asserting the exact message list, so both
 * wording and order matter. Calls that give no user run as the default signed-in user u-1, while
 * user: null runs signed out. Roles and type are passed where a validator reads them, and store
 * JSON supplies the records that cross-reference checks look up.
 */
using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class HospitalityKnowledgeValidatorTests
    {
        /// <summary>
        /// Holds the body of a place record without its outer braces, so tests wrap it in braces
        /// and reuse the same fields for the hotel and restaurant validators. The Replace calls
        /// below match its exact text, spacing included, and change nothing if that text is edited.
        /// </summary>
        const string Place = """
            "BasicInformation": { "Name": "Harbour Inn", "Description": "By the sea", "Type": "Boutique" }, "Location": { "Address": "1 Quay St" },
            "Information": { "MinimumPrice": 80, "MaximumPrice": 200 }, "ContactInformation": { "Email": "desk@harbour.example", "Website": "harbour.example" }
            """;

        /// <summary>
        /// Each validator named here returns no failures for a record holding only an ItemId,
        /// signed out and with the paired type, so none of them checks fields or sign-in for this
        /// input.
        /// </summary>
        [Theory]
        [InlineData("IsABeneficiary", "Beneficiary")]
        [InlineData("IsAEmployee", "Employee")]
        [InlineData("IsAuthorisedSignatory", "ContactPerson")]
        [InlineData("IsCompanyBasicInfo", "CompanyBasicInfo")]
        [InlineData("IsCompanyInformation", "CompanyInformation")]
        [InlineData("IsContactDetail", "ContactDetail")]
        [InlineData("IsContactPerson", "ContactPerson")]
        [InlineData("IsPremium", "Premium")]
        [InlineData("IsUploadLegalDocument", "UploadLegalDocument")]
        [InlineData("IsATherapistMethod", "OfferedMethod")]
        [InlineData("ReportedIssue", "Issue")]
        public void ValidatorsThatAcceptEveryRecord(string validator, string type)
        {
            Assert.Empty(Errors(validator, """{ "ItemId": "x-1" }""", type: type, user: null));
        }

        [Fact]
        public void HotelNeedsASignedInAdminAndShortFields()
        {
            var hotel = "{" + Place + "}";
            Assert.Empty(Errors("IsAHotel", hotel, roles: "admin"));
            // Signed out, two messages come back, login first and authentication second, while the
            // same record passes for a signed-in admin.
            Assert.Equal(new[] { "You need to login first.", "You are not a authenticate user." }, Errors("IsAHotel", hotel, user: null));
            // A 41-character Name yields the single limit message, so 41 is past the limit while
            // the 11-character original is within it.
            Assert.Equal(new[] { "Number of character limit exceeded." }, Errors("IsAHotel", hotel.Replace("Harbour Inn", new string('n', 41)), roles: "admin"));
        }

        [Fact]
        public void RestaurantNeedsASignedInAdminAndItsFields()
        {
            var restaurant = "{" + Place + "}";
            Assert.Empty(Errors("IsARestaurant", restaurant, type: "Restaurant", roles: "admin"));
            // The restaurant validator uses its own wording for the same signed-out case, again
            // login before authentication.
            Assert.Equal(new[] { "Please_login_first.", "You_are_not_a_authenticate_user." }, Errors("IsARestaurant", restaurant, type: "Restaurant", user: null));
            // Emptying only the Email produces exactly one failure.
            Assert.Equal(new[] { "TextLength:50" }, Errors("IsARestaurant", restaurant.Replace("desk@harbour.example", ""), type: "Restaurant", roles: "admin"));
            // A bare, signed-out record typed Hotel passes, so the restaurant checks are not
            // applied to that type.
            Assert.Empty(Errors("IsARestaurant", """{ "ItemId": "h-1" }""", type: "Hotel", user: null));
            // Three edits give three messages in this order: MaximumPrice -1, a 201-character
            // Website and a 41-character Type. The expected strings keep their exact spaces and
            // tab characters.
            Assert.Equal(new[] { "maxValue:10000000000     ||     maxLength:200\t", "TextLength:200\t", "maxLength:40" }, Errors("IsARestaurant",
                restaurant.Replace("\"MaximumPrice\": 200", "\"MaximumPrice\": -1").Replace("\"harbour.example\"", $"\"{new string('w', 201)}\"").Replace("Boutique", new string('t', 41)), type: "Restaurant", roles: "admin"));
        }

        [Fact]
        public void QuotationNeedsItsInformationDestinationsAndCompleteHotels()
        {
            const string quotation = """
                { "QuotationInfo": { "ClientName": "Acme", "GroupName": "Sales trip", "Currency": "EUR", "Amount": 1200 }, "NumberOfDelegates": { "TotalPAX": 10, "TotalStaff": 2 },
                  "Destination": [ { "Country": "PT", "Address": "Lisbon" } ], "PeriodOfTravelling": { "StartTime": "2027-03-01", "EndTime": "2027-03-05" },
                  "Hotel": [ { "HotelId": "h-1", "PeriodOfStaying": {}, "HotelRooms": [ { "Type": "Double", "NumberOfRoom": 5, "Currency": "EUR", "CostPerRoom": 90 } ] } ] }
                """;
            Assert.Empty(Errors("IsAQuotation", quotation));
            // Signed out adds only the login message here. An empty ClientName and a missing
            // Amount each add ERR_MSG_REQUIRED, a null destination Address adds the destination
            // message, and NumberOfRoom -1 adds the hotel message, five in order.
            Assert.Equal(new[] { "You need to login first.", "ERR_MSG_REQUIRED", "ERR_MSG_REQUIRED", "ERR_MSG_INVALID_DESTINATION", "ERR_MSG_INVALID_HOTEL_INFO" },
                Errors("IsAQuotation", quotation.Replace("\"Acme\"", "\"\"").Replace(", \"Amount\": 1200", "").Replace("\"Lisbon\"", "null").Replace("\"NumberOfRoom\": 5", "\"NumberOfRoom\": -1"), user: null));
            // Renaming the list key leaves nothing under Hotel and the record passes, so the hotel
            // checks read only that key.
            Assert.Empty(Errors("IsAQuotation", quotation.Replace("\"Hotel\": [", "\"Hotels\": [")));
            // Dropping PeriodOfStaying fails the hotel, while the empty object {} in the base
            // record is enough to pass.
            Assert.Equal(new[] { "ERR_MSG_INVALID_HOTEL_INFO" }, Errors("IsAQuotation", quotation.Replace("\"PeriodOfStaying\": {}, ", "")));
        }

        [Fact]
        public void ServiceExperienceNeedsASignedInAdmin()
        {
            // A signed-in user holding admin among other roles passes even an empty record.
            Assert.Empty(Errors("IsAServiceExperience", "{}", roles: new[] { "sales", "admin" }));
            // Signed out, both messages appear even though an Admin role is given.
            Assert.Equal(new[] { "You need to login first.", "You are not a authenticate user." }, Errors("IsAServiceExperience", "{}", user: null, roles: "Admin"));
        }

        [Fact]
        public void CalendarEventNeedsTitleAndTimes()
        {
            Assert.Empty(Errors("IsAnIDMCalendarEvent", """{ "Title": "Site visit", "StartTime": "2027-03-01T09:00", "EndTime": "2027-03-01T11:00" }"""));
            // A 201-character Title gives the character message and the missing EndTime gives the
            // required message, Title first.
            Assert.Equal(new[] { "ERR_MSG_CHAR_EXCEED", "ERR_MSG_REQUIRED" }, Errors("IsAnIDMCalendarEvent", $$"""{ "Title": "{{new string('t', 201)}}", "StartTime": "2027-03-01T09:00" }"""));
        }

        [Fact]
        public void CustomerNeedsItsFieldsAndValidContacts()
        {
            const string customer = """
                { "Salutation": "Ms", "FirstName": "Ana", "LastName": "Silva", "Designation": "Buyer", "CompanyName": "Acme", "Location": { "Country": "PT", "Address": "Lisbon" },
                  "ContactEmails": ["ana@acme.example"], "ContactMobileNumbers": ["+351 900 000 000"] }
                """;
            Assert.Empty(Errors("IsAnIDMCustomer", customer, roles: "admin"));
            // A null FirstName gives the required message. One non-address entry beside a valid
            // email fails the whole email list, and an empty mobile list fails the same way,
            // giving three messages.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_REQUIRED_OR_CHAR_LIMIT_EXCEED", "ERR_MSG_REQUIRED_OR_CHAR_LIMIT_EXCEED" },
                Errors("IsAnIDMCustomer", customer.Replace("\"Ana\"", "null").Replace("ana@acme.example\"", "ana@acme.example\", \"not an address\"").Replace("[\"+351 900 000 000\"]", "[]"), roles: "admin"));
        }

        [Fact]
        public void ConceptCrossReferencesMayNotClashWithinAGroup()
        {
            // New concept k-2 puts art-1 in group g-1. Store concept k-1 also lists art-1 under
            // g-1, and that overlap is the clash the following cases switch on and off.
            const string concept = """
                { "ItemId": "k-2", "UIDesignProperties": [ { "ItemId": "d-1", "LastModifiedDate": "2026-12-01T10:00:00", "MediaList": [ { "StorageServiceId": "s-1" } ] } ],
                  "ConceptCrossReferences": [ { "GroupId": "g-1", "ArticleCrossReferences": ["art-1"] } ] }
                """;
            const string store = """{ "Concept": [ { "ItemId": "k-1", "ConceptCrossReferences": [ { "GroupId": "g-1", "ArticleCrossReferences": ["art-9", "art-1"] } ] } ] }""";
            // Moving the stored reference to group g-2 leaves no shared group, so there is no
            // failure.
            Assert.Empty(Errors("IsAValidConcept", concept, store.Replace("g-1\"", "g-2\"")));
            // The same group plus the shared article art-1 gives the clash message.
            Assert.Equal(new[] { "Cannot have more than one matching Cross Reference per concept" }, Errors("IsAValidConcept", concept, store));
            // A stored reference with IsMarkedForDelete true is left out of the comparison, so the
            // same overlap passes.
            Assert.Empty(Errors("IsAValidConcept", concept, store.Replace("\"GroupId\"", "\"IsMarkedForDelete\": true, \"GroupId\"")));
            // Signed out adds the login message, and a StorageServiceId of a single space counts
            // as missing, failing the design-property rule.
            Assert.Equal(new[] { "You are not LoggedIn user", "UI Design Properties must have LastModifiedDate, ItemId  and All Media must have StorageServiceId" },
                Errors("IsAValidConcept", concept.Replace("\"s-1\"", "\" \""), user: null));
        }

        [Fact]
        public void SectionDescriptionChecksConceptSchedulesAndPreselection()
        {
            // Section sd-1 belongs to concept k-1, preselects sd-2 with MaxQuantity 2, and has one
            // schedule with NumericSlots 0 and 6 and a three-hour time slot. Each later case
            // changes one part of it.
            const string section = """
                { "ItemId": "sd-1", "ConceptId": "k-1", "PreselectedItems": ["sd-2"], "MaxQuantity": 2,
                  "FoodSchedules": [ { "ItemId": "f-1", "LastModifiedDate": "2026-12-01T10:00:00", "ScheduleType": 4, "NumericSlots": [0, 6],
                    "TimeSlots": [ { "StartTime": "2026-12-01T11:00:00", "EndTime": "2026-12-01T14:00:00" } ] } ] }
                """;
            const string store = """{ "Concept": [ { "ItemId": "k-1" } ], "SectionDescription": [ { "ItemId": "sd-2" }, { "ItemId": "sd-3" } ] }""";
            const string schedulesFail = "Food Schedules must be valid. Moreover, each FoodSchedule must have an ItemId";
            Assert.Empty(Errors("IsAValidSectionDescription", section, store));
            // Concept k-9 is not in the store, and three preselected entries (sd-2 twice, plus
            // sd-3) go past MaxQuantity 2. Each rule adds its own message, concept first.
            Assert.Equal(new[] { "ConceptId must be valid", "Preselected Items must be valid. Each Item should be present in SectionDescriptions. Moreover, max quantity must me greater or equal to the number of preselected items" },
                Errors("IsAValidSectionDescription", section.Replace("k-1", "k-9").Replace("[\"sd-2\"]", "[\"sd-2\", \"sd-3\", \"sd-2\"]"), store));
            // A slot value of 7 fails where 0 and 6 pass. Every schedule problem below returns
            // this same single message.
            Assert.Equal(new[] { schedulesFail }, Errors("IsAValidSectionDescription", section.Replace("[0, 6]", "[0, 7]"), store));
            // An EndTime equal to StartTime, 11:00 to 11:00, fails the schedule.
            Assert.Equal(new[] { schedulesFail }, Errors("IsAValidSectionDescription", section.Replace("T14:00", "T11:00"), store));
            // Adding a ChildFoodSchedule to the schedule fails it as well.
            Assert.Equal(new[] { schedulesFail }, Errors("IsAValidSectionDescription", section.Replace("\"TimeSlots\"", "\"ChildFoodSchedule\": { \"ItemId\": \"f-2\" }, \"TimeSlots\""), store));
        }

        [Fact]
        public void SectionTreeNeedsItsDescriptionsAndNoCycle()
        {
            const string tree = """{ "SectionId": "A", "ConceptId": "k-1", "ChildSectionIds": ["B"] }""";
            // Stored trees C to A and D, plus the new tree A to B, form no loop. Descriptions A
            // and B both carry concept k-1.
            const string store = """
                { "Concept": [ { "ItemId": "k-1" } ], "SectionDescription": [ { "ItemId": "A", "ConceptId": "k-1" }, { "ItemId": "B", "ConceptId": "k-1" } ],
                  "SectionHierarchicalTree": [ { "SectionId": "C", "ChildSectionIds": ["A"] }, { "SectionId": "D" } ] }
                """;
            Assert.Empty(Errors("IsAValidSectionHierarchicalTree", tree, store));
            // Renaming stored tree C to B makes B point back to A, so A to B to A is a cycle.
            Assert.Equal(new[] { "Tree can not have any cycles" }, Errors("IsAValidSectionHierarchicalTree", tree, store.Replace("\"C\"", "\"B\"")));
            // A tree that lists itself as its own child is also a cycle.
            Assert.Equal(new[] { "Tree can not have any cycles" }, Errors("IsAValidSectionHierarchicalTree", tree.Replace("[\"B\"]", "[\"A\"]"), store));
            // Changing only the new tree's ConceptId to k-2 fails the concept lookup. It also
            // fails the description lookup, since stored descriptions A and B carry k-1 and no
            // longer match.
            Assert.Equal(new[] { "Corresponding Concept Not Found", "Corresponding SectionDescription Not Found" },
                Errors("IsAValidSectionHierarchicalTree", tree.Replace("k-1", "k-2"), store));
        }
    }
}
