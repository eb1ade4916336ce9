/*
 * Checks the recruiting and campaign validators through Host, each starting from a constant record
 * that passes and editing its JSON text to break one rule at a time. Expected lists are compared
 * in order, so where two failures share a message only their count shows. Tags, names, flags and
 * lists are tested for presence, and the Experience, criteria and candidate checks also look ids
 * up in a store of fields of work or users. The constants are matched by exact text in Replace, so
 * changing their spacing makes an edit do nothing.
 */
using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class RecruitingCampaignValidatorTests
    {
        const string Job = """{ "Tags": ["Is-A-Job"], "Title": "Engineer", "Description": "Builds", "Organization": { "Name": "Acme", "OrganizationId": "o-1" } }""";
        const string Organization = """{ "Tags": ["Is-An-Organization"], "Name": "Acme", "OrganizationId": "o-1", "ContactPerson": { "FirstName": "Ann", "LastName": "Lee", "Email": "a@acme.test" } }""";
        const string Candidate = """{ "Tags": ["Is-A-Candidate"], "UserId": "u-1", "Email": "a@b.test", "FirstName": "Ann", "LastName": "Lee", "Salutation": "Ms", "Language": "en", "Functions": ["f-1"] }""";
        const string Interest = """{ "Tags": ["Is-A-Candidate-Contacted"], "Candidate": "c-1", "Job": "j-1", "HasContacted": true, "ContactData": "phone", "ContactedData": "2026-01-02", "HasViewed": true, "ViewData": "cv", "ViewedData": "2026-01-02", "HasInterested": true }""";
        const string Campaign = """{ "Name": "Spring", "Type": "Email", "Status": "Draft", "WorkflowInstance": "wf-1" }""";
        const string Company = """{ "Name": "Acme", "Emails": [ { "Email": "i@acme.test", "Type": "Work" } ], "PhoneNumbers": [ { "Phone": "123", "Type": "Work" } ] }""";
        const string Lead = """
            { "Salutation": "Mr", "Sex": "M", "FirstName": "Bob", "LastName": "Stone", "DisplayName": "Bob Stone", "DateOfBirth": "1990-05-01",
              "Emails": [ { "Email": "bob@x.test", "Type": "Home" } ], "PhoneNumbers": [ { "Phone": "123", "Type": "Mobile" } ] }
            """;
        /// <summary>
        /// Supplies the ids that Experience and criteria records refer to. fow-1 is a field of
        /// work, and fn-1, fn-2 and sp-1 match the function and speciality entries.
        /// </summary>
        const string FieldsOfWork = """{ "FieldOfWork": [ { "ItemId": "fow-1" }, { "ItemId": "fn-1" }, { "ItemId": "fn-2" }, { "ItemId": "sp-1" } ] }""";
        const string Experience = """
            { "Experience": { "ExperienceOnFoW1": { "FieldOfWork": { "ItemId": "fow-1" }, "FunctionIds": ["fn-1", "fn-2"], "SpecialityIds": ["sp-1"],
                "Functions": [ { "Activity": { "ItemId": "fn-1" } }, { "Activity": { "ItemId": "fn-2" } } ], "Specialities": [ { "Activity": { "ItemId": "sp-1" } } ] } } }
            """;
        const string ProfileSheet = """
            { "CurrentOrLastEmployer": "Acme", "ProfileSheet": { "WorkPermit": "C_PERMANENT", "NoticePeriod": "3M", "TargetSalaryRange": "130k_TO_160k", "MinimumSalaryString": "120000",
              "Revenue": "B_UPTO_15M", "Leadership": "A_0_M", "Functions": ["a", "b"], "Knowledge": ["x", "y", "z"], "PreferredWorkPlace": "Zurich", "PreferredCompanySize": "SME" } }
            """;

        [Theory]
        [InlineData("IsACommissionTagValidator")]
        [InlineData("IsAARCDmsArtifact")]
        [InlineData("IsAnEsignatureTemplate")]
        public void ValidatorsThatAcceptEveryRecord(string validator)
        {
            // Each validator here passes a signed-out record holding only an ItemId.
            Assert.Empty(Errors(validator, """{ "ItemId": "x-1" }""", user: null));
        }

        [Fact]
        public void QuarenexJobNeedsItsTagAndAFullOrganization()
        {
            Assert.Empty(Errors("IsAQuarenexJob", Job));
            // The lower-case tag fails, so the tag must match exactly, and an empty OrganizationId
            // gives its own message.
            Assert.Equal(new[] { "ERRORS.NOT_VALID_TAG", "ERRORS.REQUIRED_ORGANIZATION_ID" },
                Errors("IsAQuarenexJob", Job.Replace("Is-A-Job", "is-a-job").Replace("\"OrganizationId\": \"o-1\"", "\"OrganizationId\": \"\"")));
            // With no Tags and no Organization, two required messages come back.
            Assert.Equal(new[] { "ERRORS.REQUIRED", "ERRORS.REQUIRED" }, Errors("IsAQuarenexJob", """{ "Title": "Engineer", "Description": "Builds" }"""));
        }

        [Theory]
        [InlineData("IsAQuarenexOrganization")]
        [InlineData("IsAnInternallyCreatedOrganization")]
        public void OrganizationNeedsAFullContactPersonWhenItHasOne(string validator)
        {
            Assert.Empty(Errors(validator, Organization.Replace("Is-An-Organization", "Is-An-Internally-Created-Organization")));
            // A ContactPerson without LastName fails, while a record with no ContactPerson at all
            // passes.
            Assert.Equal(new[] { "ERRORS.REQUIRED" }, Errors(validator, Organization.Replace("\"LastName\": \"Lee\", ", "")));
            Assert.Empty(Errors(validator, """{ "Tags": ["Is-An-Organization"], "Name": "Acme", "OrganizationId": "o-1" }"""));
        }

        [Fact]
        public void CandidateStepsNeedTheSignedInUserAndTheirOwnFields()
        {
            Assert.Empty(Errors("IsAProfileStepOneCompletedCandidate", Candidate));
            Assert.Equal(new[] { "ERRORS.NOT_LOGGED_IN" }, Errors("IsAProfileStepOneCompletedCandidate", Candidate, user: null));
            Assert.Empty(Errors("IsAProfileStepTwoCompletedCandidate", Candidate));
            Assert.Equal(new[] { "ERRORS.REQUIRED" }, Errors("IsAProfileStepTwoCompletedCandidate", Candidate.Replace("\"Ms\"", "\"\"")));
            Assert.Empty(Errors("IsAProfileStepThreeCompletedCandidate", Candidate));
            // With the tag emptied and Functions made an empty list, only the functions message
            // appears, so step three does not check the tag.
            Assert.Equal(new[] { "ERRORS.REQUIRED_AT_LEAST_ONE_FIELD" }, Errors("IsAProfileStepThreeCompletedCandidate", Candidate.Replace("\"f-1\"", "").Replace("Is-A-Candidate", "")));
            // Removing the Functions key gives the same message as an empty list.
            Assert.Equal(new[] { "ERRORS.REQUIRED_AT_LEAST_ONE_FIELD" }, Errors("IsAProfileStepThreeCompletedCandidate", Candidate.Replace(", \"Functions\": [\"f-1\"]", "")));
        }

        [Fact]
        public void BlacklistedJobTagMustBeExact()
        {
            Assert.Empty(Errors("IsABlacklistedJob", """{ "Tags": ["Is-A-Blacklisted-Job"], "Title": "Scam" }"""));
            // A tag list holding only an empty string gives both the required message and the tag
            // message, while no Tags gives only the required one.
            Assert.Equal(new[] { "ERRORS.REQUIRED", "ERRORS.NOT_VALID_TAG" }, Errors("IsABlacklistedJob", """{ "Tags": [""], "Title": "Scam" }"""));
            Assert.Equal(new[] { "ERRORS.REQUIRED" }, Errors("IsABlacklistedJob", """{ "Title": "Scam" }"""));
        }

        [Theory]
        [InlineData("IsACandidateContacted", "HasContacted")]
        [InlineData("IsACandidateViewed", "HasViewed")]
        [InlineData("IsAJobInterested", "HasInterested")]
        public void JobInterestNeedsItsFlagSet(string validator, string flag)
        {
            Assert.Empty(Errors(validator, Interest));
            // Setting the validator's own flag to false gives the required message, while the
            // other flags stay true.
            Assert.Equal(new[] { "ERRORS.REQUIRED" }, Errors(validator, Interest.Replace($"\"{flag}\": true", $"\"{flag}\": false")));
        }

        [Fact]
        public void McgCandidateMustBeAnExistingUser()
        {
            const string store = """{ "User": [ { "ItemId": "u-1" } ] }""";
            var candidate = """{ "Tags": ["Is-A-Basic-Candidate"], "UserId": "u-1", "Email": "a@b.test", "FirstName": "Ann", "LastName": "Lee", "Language": "en" }""";
            Assert.Empty(Errors("IsAMcgBasicCandidate", candidate, store));
            // UserId must match an ItemId in the store's User list, so u-2 fails.
            Assert.Equal(new[] { "ERRORS.INVALID_USERID" }, Errors("IsAMcgBasicCandidate", candidate.Replace("u-1", "u-2"), store));
        }

        [Fact]
        public void CandidateExperienceMustMatchStoredFieldsOfWork()
        {
            Assert.Empty(Errors("IsACandidateTagValidator", Experience, FieldsOfWork));
            // An experience whose field of work is not in the store fails as a whole.
            Assert.Equal(new[] { "INVALID_EXPERIENCES" }, Errors("IsACandidateTagValidator", Experience.Replace("fow-1", "fow-9"), FieldsOfWork));
            // FunctionIds cut to fn-1 while Functions still lists two entries also fails, so the
            // ids and the entries must agree.
            Assert.Equal(new[] { "INVALID_EXPERIENCES" }, Errors("IsACandidateTagValidator", Experience.Replace("[\"fn-1\", \"fn-2\"]", "[\"fn-1\"]"), FieldsOfWork));
        }

        [Fact]
        public void CriteriaNeedsTitlesAndAKnownParent()
        {
            const string criteria = """{ "Title": "Dev", "TitleDE": "Entw", "TitleFR": "Dev", "Parent": "fow-1", "Order": 2 }""";
            Assert.Empty(Errors("IsACriteriaTagValidator", criteria, FieldsOfWork));
            // A parent of root passes without any store.
            Assert.Empty(Errors("IsACriteriaTagValidator", criteria.Replace("fow-1", "root")));
            // An empty TitleFR, unknown parent fow-7 and Order 0 give three messages in that
            // order.
            Assert.Equal(new[] { "TITLEFR_REQUIRED", "NOT_VALID_PARENT", "ORDER_REQUIRED" },
                Errors("IsACriteriaTagValidator", criteria.Replace("\"TitleFR\": \"Dev\"", "\"TitleFR\": \"\"").Replace("fow-1", "fow-7").Replace("2 }", "0 }"), FieldsOfWork));
        }

        [Fact]
        public void ProfileSheetTakesKnownValuesAndTwoOrThreeChoices()
        {
            Assert.Empty(Errors("ProfileSheetTagValidators", ProfileSheet));
            // One function gives the at-least-two message, and lower-case sme is not an accepted
            // company size.
            Assert.Equal(new[] { "SELECT_ATLEAST_TWO_FUNCTIONS", "INVALID_COMPANYSIZE" },
                Errors("ProfileSheetTagValidators", ProfileSheet.Replace("\"SME\"", "\"sme\"").Replace("[\"a\", \"b\"]", "[\"a\"]")));
            // An empty WorkPermit fails as both required and invalid.
            Assert.Equal(new[] { "WorkPermit_REQUIRED", "INVALID_WORK_PERMIT" }, Errors("ProfileSheetTagValidators", ProfileSheet.Replace("\"C_PERMANENT\"", "\"\"")));
            // Removing Functions and Knowledge gives only their required messages, not the
            // choice-count message.
            Assert.Equal(new[] { "Functions_REQUIRED", "Knowledge_REQUIRED" },
                Errors("ProfileSheetTagValidators", ProfileSheet.Replace("\"Functions\": [\"a\", \"b\"], \"Knowledge\": [\"x\", \"y\", \"z\"], ", "")));
        }

        [Theory]
        [InlineData("IsAArcCampaign")]
        [InlineData("IsAArcTempCampaign")]
        [InlineData("IsATorveraCampaign")]
        public void CampaignNeedsTheSignedInUserAndItsFields(string validator)
        {
            Assert.Empty(Errors(validator, Campaign));
            // Signed out plus an empty Status give the login message, then the required message.
            Assert.Equal(new[] { "You are not LoggedIn user", "ERR_MSG_REQUIRED" }, Errors(validator, Campaign.Replace("\"Draft\"", "\"\""), user: null));
        }

        [Theory]
        [InlineData("IsAArcCompany")]
        [InlineData("IsATenantCompany")]
        public void CompanyContactEntriesNeedValueAndType(string validator)
        {
            Assert.Empty(Errors(validator, Company));
            // An email entry with an empty Type fails the required check.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED" }, Errors(validator, Company.Replace("\"Type\": \"Work\" } ], \"Phone", "\"Type\": \"\" } ], \"Phone")));
            Assert.Empty(Errors(validator, """{ "Name": "Acme", "Emails": [], "PhoneNumbers": [] }"""));
            // Empty Emails and PhoneNumbers lists pass, but missing lists give one required
            // message each.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_REQUIRED" }, Errors(validator, """{ "Name": "Acme" }"""));
        }

        [Theory]
        [InlineData("IsALead")]
        [InlineData("IsAArcEmployee")]
        [InlineData("IsATorveraLead")]
        public void LeadNeedsNamesContactsAndAPastDateOfBirth(string validator)
        {
            Assert.Empty(Errors(validator, Lead));
            // DateOfBirth is optional.
            Assert.Empty(Errors(validator, Lead.Replace("\"DateOfBirth\": \"1990-05-01\",", "")));
            // A one-letter LastName fails the two-character minimum, and a birth year of 2999
            // fails the date check.
            Assert.Equal(new[] { "ERR_MSG_MIN_LENGTH_TWO", "INVALID_DATE_FORMAT" }, Errors(validator, Lead.Replace("Stone\"", "S\"").Replace("1990", "2999")));
            // Unlike the company validators, empty email and phone lists each fail as required
            // here.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_REQUIRED" },
                Errors(validator, Lead.Replace("[ { \"Email\": \"bob@x.test\", \"Type\": \"Home\" } ]", "[]").Replace("[ { \"Phone\": \"123\", \"Type\": \"Mobile\" } ]", "[]")));
        }
    }
}
