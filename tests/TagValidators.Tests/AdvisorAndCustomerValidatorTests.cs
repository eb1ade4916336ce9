/*
 * Runs the advisor and customer tag validators through Host.Errors on JSON records and compares
 * the codes they return, in order, with an exact list. Each test first shows a record that passes,
 * then breaks it by editing the JSON text and asserts the codes for that break. Every id in the
 * records is the GUID G. Tests that pass Store let those ids be found as a stored Person and File;
 * the same records checked without Store fail their lookups. With user: null,
 * YOU_ARE_NOT_LOGGED_IN heads each list.
 */
using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class AdvisorAndCustomerValidatorTests
    {
        /// <summary>
        /// The one GUID that every id field here uses, so the single Person and single File in
        /// Store answer all lookups.
        /// </summary>
        const string G = "8c6e1b2a-0d4f-4b8e-9a51-3f2c7d9e6a10";
        const string Store = """{ "Person": [ { "ItemId": "8c6e1b2a-0d4f-4b8e-9a51-3f2c7d9e6a10" } ], "File": [ { "ItemId": "8c6e1b2a-0d4f-4b8e-9a51-3f2c7d9e6a10" } ] }""";

        /// <summary>
        /// Lets records be written with single quotes and the word GUID: R("{ 'Id': 'GUID' }")
        /// gives {"Id": "&lt;G&gt;"}. Every apostrophe turns into a double quote, so no value may
        /// contain one.
        /// </summary>
        static string R(string json) => json.Replace("GUID", G).Replace("'", "\"");

        [Fact]
        public void Advisor()
        {
            var advisor = R("{ 'Salutation': 'Mr', 'FirstName': 'Anna', 'LastName': 'Berg', 'ProposedUserId': 'GUID', 'DisplayName': 'Anna Berg', 'Email': 'anna@example.com', 'PhoneNumber': '+49 30 123456' }");
            Assert.Empty(Errors("IsAAdvisor", advisor));
            // The quotes in the search text keep the change to the Salutation value; Dr gives only
            // ERR_MSG_INVALID_SALUTATION.
            Assert.Equal(new[] { "ERR_MSG_INVALID_SALUTATION" }, Errors("IsAAdvisor", advisor.Replace("\"Mr\"", "\"Dr\"")));
        }

        [Fact]
        public void AdvisorDenormalized()
        {
            var advisor = R("{ 'DisplayName': 'Anna Berg', 'Email': 'anna@example.com', 'Phone': '+49 30 123456', 'MarketName': 'Berlin', 'PersonId': 'GUID' }");
            Assert.Empty(Errors("IsAAdvisorDenormalized", advisor));
            // Anna Berg occurs only in DisplayName, which becomes Ann, three characters, one short
            // of four.
            Assert.Equal(new[] { "ERR_MSG_MIN_LENGTH_FOUR" }, Errors("IsAAdvisorDenormalized", advisor.Replace("Anna Berg", "Ann")));
        }

        [Fact]
        public void AdvisorLicenseChecksTheIssueDateTwice()
        {
            var license = R("{ 'LicenseId': 'L-1', 'LicenseName': 'Broker', 'IssueDate': '2020-05-01' }");
            Assert.Empty(Errors("IsAAdvisorLicense", license));
            // The edit empties LicenseId and sets IssueDate to 1899-05-01: the empty id gives
            // ERR_MSG_REQUIRED and the one date gives ERR_MSG_INVALID_DATE twice.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_INVALID_DATE", "ERR_MSG_INVALID_DATE" }, Errors("IsAAdvisorLicense", license.Replace("2020", "1899").Replace("L-1", "")));
        }

        [Fact]
        public void AdvisorPlanning()
        {
            var plan = R("{ 'Month': 'May', 'Year': '2024', 'AgreementWith': 'GUID', 'MeetingNo': 3, 'IntroductoryMeetings': 2, 'ServiceMeeting': 5 }");
            Assert.Empty(Errors("IsAAdvisorPlanning", plan));
            // Year becomes 24 (two characters), MeetingNo -3 and ServiceMeeting 123456789 (nine
            // digits), one code each in that order; the patterns ": 3" and ": 5" rely on the exact
            // spacing and match no other field.
            Assert.Equal(new[] { "ERR_MSG_LENGTH_EQUAL_FOUR", "ERR_MSG_POSITIVE_NUMBER", "ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT" },
                Errors("IsAAdvisorPlanning", plan.Replace("2024", "24").Replace(": 3", ": -3").Replace(": 5", ": 123456789")));
        }

        [Fact]
        public void BranchManagerPlanning()
        {
            var plan = R("{ 'Month': 'May', 'BranchName': 'Mitte', 'BranchId': 'GUID', 'AdvisorName': 'Anna Berg', 'MeetingNo': 3, 'Recruitment': 1 }");
            Assert.Empty(Errors("IsABranchManagerPlanning", plan));
            // R has already turned the quotes into double ones, so the Month pattern is converted
            // the same way before it removes that field. ": 1 " with its trailing space matches
            // only Recruitment, the last value.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_MAXIMUM_VALUE_EIGHT_DIGIT" },
                Errors("IsABranchManagerPlanning", plan.Replace("'Month': 'May', ".Replace("'", "\""), "").Replace(": 1 ", ": 123456789 ")));
        }

        [Fact]
        public void BankAccountNeedsAnAccountNumberOnlyWhenManual()
        {
            var account = R("{ 'Title': 'Salary', 'AccountType': 'Manual', 'AccountNo': 'DE123', 'Balance': 1500.5, 'SixMonthNames': ['Jan', 'Feb'], 'SixMonthBalances': [1.0, 2.0] }");
            Assert.Empty(Errors("IsABankAccount", account));
            var noNumber = account.Replace("\"AccountNo\": \"DE123\", ", "");
            // Without AccountNo a Manual account gives ERR_MSG_REQUIRED. The record has one
            // closing brace, so the Replace appends Notes of five characters, which gives
            // ERR_MSG_MIN_LENGTH_TEN.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_MIN_LENGTH_TEN" }, Errors("IsABankAccount", noNumber.Replace("}", ", \"Notes\": \"short\" }")));
            Assert.Empty(Errors("IsABankAccount", noNumber.Replace("Manual", "FinAPI")));
            // Lower-case manual gives ERR_MSG_ACC_TYPE and no code for the missing AccountNo,
            // unlike Manual.
            Assert.Equal(new[] { "ERR_MSG_ACC_TYPE" }, Errors("IsABankAccount", noNumber.Replace("Manual", "manual")));
        }

        [Fact]
        public void CampaignSegmentation()
        {
            var segmentation = R("{ 'AdvisorPersonId': 'GUID', 'AdvisorPromotionId': 'GUID', 'WorkflowInstanceId': 'GUID', 'CustomerPersonId': 'GUID', 'AdvisorName': 'Anna Berg', 'CustomerName': 'Carl Dorn', 'AdvisorEmail': 'anna@example.com', 'CustomerEmail': 'carl@example.com', 'CustomerPhoneNumber': '+4930-123456' }");
            Assert.Empty(Errors("IsACampaignSegmentation", segmentation));
            Assert.Equal(new[] { "ERR_MSG_PHONE_NUM" }, Errors("IsACampaignSegmentation", segmentation.Replace("+4930-123456", "030 123456")));
        }

        [Fact]
        public void CoverageScopeNeedsASignedInUser()
        {
            Assert.Empty(Errors("IsACoverageScope", """{ "Name": "Household" }"""));
            // An empty record with no user gives the login code, then ERR_MSG_REQUIRED for the
            // missing Name.
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN", "ERR_MSG_REQUIRED" }, Errors("IsACoverageScope", "{}", user: null));
        }

        [Fact]
        public void Customer()
        {
            // The plain-text numbers are comma-separated and include an empty entry, and the
            // record still passes.
            var customer = R("{ 'Salutation': 'Ms', 'Sex': 'Female', 'FirstName': 'Carla', 'PhoneNumber': '+49 30 123456', 'CompanyId': 'GUID', 'ContactPhoneNumbersPlainText': '+49 30 123456, ,0301234567', 'TypeOfUser': 'Customer', 'LivingSituation': 'Tenant', 'CustomerStatus': 'Active', 'TypeOfCustomer': 'Private', 'Correspondence': 'Email' }");
            Assert.Empty(Errors("IsACustomer", customer));
            Assert.Equal(new[] { "ERR_MSG_STRING" }, Errors("IsACustomer", customer.Replace("Tenant", "Nomad")));
        }

        [Fact]
        public void CustomerPhoneNumbers()
        {
            var customer = """{ "FirstName": "Carla", "PhoneNumber": "+49 30 123456", "ContactPhoneNumbersPlainText": "030 1234567" }""";
            // +49 (30) 123 456 789 has 20 characters, three over 17.
            Assert.Equal(new[] { "ERR_MSG_MAX_LENGTH_SEVENTEEN" }, Errors("IsACustomer", customer.Replace("+49 30 123456", "+49 (30) 123 456 789")));
            Assert.Equal(new[] { "ERR_MSG_INVALID_PHONE_NUMBER" }, Errors("IsACustomer", customer.Replace("030 1234567", "030 1234567, call me")));
            // Signed out, the login code is the only one, so this record lacks no required field.
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN" }, Errors("IsACustomer", customer, user: null));
        }

        [Fact]
        public void CustomerDriveResource()
        {
            var resource = R("{ 'Name': 'contract.pdf', 'PersonId': 'GUID', 'Type': 'pdf', 'FileId': 'GUID' }");
            Assert.Empty(Errors("IsACustomerDriveResource", resource));
            // Including the key in the search text leaves PersonId at G. A FileId of f-1 is not a
            // GUID, and the valid record passes with no Store.
            Assert.Equal(new[] { "ERR_MSG_INVALID_ID" }, Errors("IsACustomerDriveResource", resource.Replace("\"FileId\": \"" + G, "\"FileId\": \"f-1")));
        }

        [Fact]
        public void CustomerResource()
        {
            var resource = R("{ 'Name': 'contract.pdf', 'PersonId': 'GUID', 'Type': 'pdf', 'Link': 'https://example.com/c.pdf' }");
            Assert.Empty(Errors("IsACustomerResource", resource));
            Assert.Equal(new[] { "ERR_MSG_SITE_URL" }, Errors("IsACustomerResource", resource.Replace("https://example.com/c.pdf", "not a link")));
        }

        [Fact]
        public void DisabledCustomerIsAStoredPersonWithoutTheCustomerTag()
        {
            var person = R("{ 'ItemId': 'GUID', 'Tags': ['Is-A-Disabled-Customer'] }");
            Assert.Empty(Errors("IsADisabledCustomer", person, Store));
            Assert.Equal(new[] { "Cannot contain Is-A-Customer Tag" }, Errors("IsADisabledCustomer", person.Replace("Is-A-Disabled-Customer", "Is-A-Customer"), Store));
            // Without Store the same person is not found. The next assertion shows that a person
            // with no Tags passes.
            Assert.Equal(new[] { "Person with the ItemId must exist" }, Errors("IsADisabledCustomer", person));
            Assert.Empty(Errors("IsADisabledCustomer", R("{ 'ItemId': 'GUID' }"), Store));
            // p-1 with no user and no Store fails three ways, in this order: the login, the GUID
            // form of ItemId and the lookup.
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN", "Must be a guid string", "Person with the ItemId must exist" }, Errors("IsADisabledCustomer", """{ "ItemId": "p-1" }""", user: null));
        }

        [Fact]
        public void Education()
        {
            var education = R("{ 'LevelCompleted': 'Master', 'Institution': 'TU Berlin', 'StartYear': '2010', 'PersonId': 'GUID' }");
            Assert.Empty(Errors("IsAEducation", education));
            Assert.Equal(new[] { "ERR_MSG_MIN_LENGTH_FOUR" }, Errors("IsAEducation", education.Replace("2010", "10")));
        }

        [Fact]
        public void EmploymentNeedsAnEndDateOnceItIsOver()
        {
            var employment = """{ "Designation": "Analyst", "Industry": "Banking", "CompanyName": "Bank AG", "Type": "Full time", "EmployedSince": "2015-01-01", "IsStillWorking": true }""";
            Assert.Empty(Errors("IsAEmployment", employment));
            Assert.Equal(new[] { "ERR_MSG_REQUIRED" }, Errors("IsAEmployment", employment.Replace("true", "false")));
            // The longer replacement sets IsStillWorking to false and adds an EmployedTill of
            // 1800-01-01, before the EmployedSince of 2015-01-01. An omitted EmployedTill gives
            // ERR_MSG_REQUIRED instead.
            Assert.Equal(new[] { "ERR_MSG_VALID_DATE" }, Errors("IsAEmployment", employment.Replace("true", "false, \"EmployedTill\": \"1800-01-01\"")));
        }

        [Fact]
        public void EntityBasedChatNeedsTwoRecipients()
        {
            var chat = R("{ 'TopicName': 'Retirement', 'TopicEntityName': 'Goal', 'TopicId': 'GUID', 'Recipients': ['GUID', 'GUID'] }");
            Assert.Empty(Errors("IsAEntityBasedChat", chat));
            // The closing bracket in the pattern removes only the second recipient, leaving one.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED" }, Errors("IsAEntityBasedChat", chat.Replace(", \"" + G + "\"]", "]")));
        }

        [Fact]
        public void FamilyMemberNeedsADialcodeWithAPhoneNumber()
        {
            var member = """{ "Name": "Lena Berg", "Relation": "Daughter", "Gender": "Female", "Email": "lena@example.com", "DateOfBirth": "2010-03-04", "PhoneNumber": "+4930-123456", "Dialcode": "+49" }""";
            Assert.Empty(Errors("IsAFamilyMember", member));
            // A PhoneNumber without a Dialcode gives ERR_MSG_REQUIRED.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED" }, Errors("IsAFamilyMember", member.Replace(", \"Dialcode\": \"+49\"", "")));
            // +4930-12345678901234 has 20 characters, three over 17.
            Assert.Equal(new[] { "ERR_MSG_MAX_LENGTH_SEVENTEEN" }, Errors("IsAFamilyMember", member.Replace("+4930-123456", "+4930-12345678901234")));
        }

        [Fact]
        public void FinancialBudget()
        {
            Assert.Empty(Errors("IsAFinancialBudget", """{ "ExpectedIncome": 4000, "ExpectedExpense": 2500 }"""));
            // The missing ExpectedIncome gives ERR_MSG_REQUIRED, then the ExpectedExpense of -1
            // gives ERR_MSG_MINIMUM_VALUE_ZERO.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_MINIMUM_VALUE_ZERO" }, Errors("IsAFinancialBudget", """{ "ExpectedExpense": -1 }"""));
        }

        [Fact]
        public void FixedAssetOfAStoredPersonWithStoredFiles()
        {
            var asset = R("{ 'Name': 'Flat', 'PersonId': 'GUID', 'Type': 'RealEstate', 'Ownership': 'Joint', 'AssetValue': 250000, 'FileId': ['GUID'] }");
            Assert.Empty(Errors("IsAFixedAsset", asset, Store));
            // Adding DueAmount 0 before the only closing brace brings one ERR_MSG_REQUIRED to a
            // record that passed.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED" }, Errors("IsAFixedAsset", asset.Replace("}", ", \"DueAmount\": 0 }"), Store));
            // Boat is not a type this validator takes, and a CurrentValue of 100000000 has nine
            // digits, one over eight.
            Assert.Equal(new[] { "ERR_MSG_INVALID_FIXED_ASSET_TYPE", "ERR_MSG_VALUE_BETWEEN_ZERO_TO_EIGHT_DIGIT" },
                Errors("IsAFixedAsset", asset.Replace("}", ", \"CurrentValue\": 100000000 }").Replace("RealEstate", "Boat"), Store));
            Assert.Equal(new[] { "ERR_MSG_INVALID_PERSONID", "ERR_MSG_INVALID_FILEID" }, Errors("IsAFixedAsset", asset));
            // Apart from the user, the only change is an AssetValue of 0, which gives
            // ERR_MSG_REQUIRED after the login code.
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN", "ERR_MSG_REQUIRED" }, Errors("IsAFixedAsset", asset.Replace("250000", "0"), Store, user: null));
        }
    }
}
