/*
 * Runs each contract, product and contact validator on a valid record and on an edited one through
 * the host's Errors helper, and checks the returned messages and their order. Records are written
 * with single quotes and a #G marker, and R turns them into JSON that carries the fixed GUID G.
 * The Anna record is already JSON and is passed in unchanged. Passing a null user shows which
 * validators require a signed-in caller, and cases where a null user yields no login message show
 * the ones that do not.
 */
using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class ContractProductAndContactValidatorTests
    {
        /// <summary>
        /// A hyphenated GUID, substituted for every #G marker.
        /// </summary>
        const string G = "3f2b1c4e-0000-4000-8000-000000000001";
        /// <summary>
        /// Plain double-quoted JSON, so it bypasses R; the household, client contact and contact
        /// person validators all start from it.
        /// </summary>
        const string Anna = """{ "ItemId": "p-1", "CustomerId": "C-10001", "MarketName": "DE", "PhoneNumber": "+49 30 123456", "Email": "anna@example.com", "Salutation": "Ms", "FirstName": "Anna", "LastName": "Berg", "Sex": "Female", "DateOfBirth": "1980-05-04", "Nationality": "German", "AddressLine1": "Main St 1", "Designation": "Manager" }""";

        /// <summary>
        /// Single quotes become JSON double quotes and every #G becomes G, so records need no
        /// escaping. Edits are applied before R, so they must match the single-quoted form.
        /// </summary>
        static string R(string json) => json.Replace("'", "\"").Replace("#G", G);

        [Fact]
        public void GdprUserNeedsASignedInUserAndAGuid()
        {
            // UserPnr is not a GUID yet passes, so only UserId is checked as one.
            Assert.Empty(Errors("IsAGdprUser", R("{ 'UserId': '#G', 'UserPnr': '19900101-1234' }")));
            // A null user and the non-GUID abc give the login message and then the GUID message.
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN", "ERR_MSG_GUID_STRING" }, Errors("IsAGdprUser", R("{ 'UserId': 'abc' }"), user: null));
        }

        [Fact]
        public void GoalChecksAgeDescriptionAndCategory()
        {
            const string goal = "{ 'Title': 'New house', 'PersonId': '#G', 'Age': 40, 'Year': 2030, 'Description': 'A house by the lake', 'GoalValue': 250000, 'GoalsCategory': 'Housing' }";
            Assert.Empty(Errors("IsAGoal", R(goal)));
            // Age -1 fails the positive rule, the 2-character description misses the minimum of
            // three, and a null category is required.
            Assert.Equal(new[] { "ERR_MSG_POSITIVE_NUMBER", "ERR_MSG_MIN_LENGTH_THREE", "ERR_MSG_REQUIRED" },
                Errors("IsAGoal", R(goal.Replace("40", "-1").Replace("A house by the lake", "ab").Replace("'Housing'", "null"))));
        }

        [Fact]
        public void HouseholdChecksTheCustomerIdAndEmail()
        {
            Assert.Empty(Errors("IsAHousehold", Anna));
            // C-1 has 3 characters, under the minimum of five, which C-10001 with 7 meets.
            Assert.Equal(new[] { "ERR_MSG_MIN_LENGTH_FIVE", "ERR_MSG_INVALID_EMAIL" },
                Errors("IsAHousehold", Anna.Replace("C-10001", "C-1").Replace("anna@example.com", "anna-at-example.com")));
        }

        [Fact]
        public void LoanChecksRateFrequencyAndNotes()
        {
            const string loan = "{ 'Title': 'Car loan', 'Type': 'Car', 'Amount': 20000, 'InterestRate': 4.5, 'Term': 48, 'StartDate': '2024-01-01', 'PaymentFrequency': 'Monthly', 'PersonId': '#G', 'Notes': 'Paid on the first of each month' }";
            // A null user still passes, so this validator has no login rule.
            Assert.Empty(Errors("IsALoan", R(loan), user: null));
            // 30 exceeds the rate maximum of 25, a null frequency is required, and short has 5
            // characters, under ten.
            Assert.Equal(new[] { "ERR_MSG_MAXIMUM_VALUE_TWENTY_FIVE", "ERR_MSG_REQUIRED", "ERR_MSG_MIN_LENGTH_TEN" },
                Errors("IsALoan", R(loan.Replace("4.5", "30").Replace("'Monthly'", "null").Replace("Paid on the first of each month", "short"))));
        }

        [Fact]
        public void OtherContractNeedsAPartnerAndAPositivePayment()
        {
            const string contract = "{ 'Title': 'Phone contract', 'PaymentFrequency': 'Monthly', 'PartnerName': 'Telco', 'PartnerItemId': '#G', 'TotalPayment': 480 }";
            Assert.Empty(Errors("IsAOtherContract", R(contract)));
            // -5 is below zero, and a null PartnerItemId fails the one-character minimum.
            Assert.Equal(new[] { "ERR_MSG_MINIMUM_VALUE_ZERO", "ERR_MSG_MIN_LENGTH_ONE" },
                Errors("IsAOtherContract", R(contract.Replace("480", "-5").Replace("'#G'", "null"))));
        }

        [Fact]
        public void PartnerNameCannotBeOther()
        {
            const string partner = "{ 'Name': 'Alpha Insurance', 'MarketName': 'DE', 'PartnerUrl': 'https://www.alpha.de', 'TotalProducts': 3, 'HelplineEmail': 'help@alpha.de', 'HelplinePhone': '+49 30 123456' }";
            Assert.Empty(Errors("IsAPartner", R(partner)));
            // The name is rejected as other even with surrounding spaces; the null user puts the
            // login message first, and not a url fails the URL rule.
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN", "ERR_MSG_PARTNERNAME_CAN_NOT_BE_OTHER", "ERR_MSG_SITE_URL" },
                Errors("IsAPartner", R(partner.Replace("Alpha Insurance", " other ").Replace("https://www.alpha.de", "not a url")), user: null));
        }

        [Fact]
        public void ProductSharedDataChecksIdsAndOptionalNames()
        {
            const string data = "{ 'ProductId': '#G', 'ProductName': 'Alpha Plus', 'PartnerId': '#G', 'PartnerName': 'Alpha', 'MarketTag': 'DE' }";
            Assert.Empty(Errors("IsAProductSharedData", R(data)));
            // 12 is not a GUID, and market tag D has 1 character, under two.
            Assert.Equal(new[] { "ERR_MSG_GUID_STRING", "ERR_MSG_MIN_LENGTH_TWO" },
                Errors("IsAProductSharedData", R(data.Replace("'ProductId': '#G'", "'ProductId': '12'").Replace("'DE'", "'D'"))));
        }

        [Fact]
        public void ResourceNeedsATypeAndAUrlLink()
        {
            const string resource = "{ 'Name': 'Brochure', 'Type': 'Pdf', 'Link': 'https://alpha.de/brochure.pdf', 'FileId': '#G' }";
            Assert.Empty(Errors("IsAResource", R(resource)));
            // A null Type is required, and alpha is not a URL.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_SITE_URL" },
                Errors("IsAResource", R(resource.Replace("'Pdf'", "null").Replace("https://alpha.de/brochure.pdf", "alpha"))));
        }

        [Fact]
        public void RetirementChecksFundTypeAgeAndTheRateOfInterestBearingPlans()
        {
            const string plan = "{ 'Title': 'Company pension', 'Type': 'PENSION_WITH_INTEREST', 'InterestRate': 3, 'FundType': 'EQUITY', 'Term': 20, 'RetirementAge': 65 }";
            Assert.Empty(Errors("IsARetirement", R(plan)));
            // An empty Title alone yields one required message.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED" }, Errors("IsARetirement", R(plan.Replace("'Company pension'", "''"))));
            // GOLD is not a known fund type, and 67 exceeds the retirement age maximum of 65.
            Assert.Equal(new[] { "INVALID_RETIREMENT_FUND_TYPE", "ERR_MSG_MAXIMUM_VALUE_SIXTY_FIVE" },
                Errors("IsARetirement", R(plan.Replace("EQUITY", "GOLD").Replace("65", "67"))));
            // The rate cap holds for both interest-bearing plans, only when a rate is given.
            Assert.Equal(new[] { "ERR_MSG_MAXIMUM_VALUE_TWENTY_FIVE" }, Errors("IsARetirement", R(plan.Replace("'InterestRate': 3", "'InterestRate': 30"))));
            Assert.Equal(new[] { "ERR_MSG_MAXIMUM_VALUE_TWENTY_FIVE" },
                Errors("IsARetirement", R(plan.Replace("'InterestRate': 3", "'InterestRate': 30").Replace("PENSION_WITH_INTEREST", "ONE_TYPE_INVESTMENT_WITH_INTEREST"))));
            // Dropping the rate entirely passes for an interest-bearing plan.
            Assert.Empty(Errors("IsARetirement", R(plan.Replace("'InterestRate': 3, ", "").Replace("PENSION_WITH_INTEREST", "ONE_TYPE_INVESTMENT_WITH_INTEREST"))));
            // For PENSION_WITHOUT_INTEREST a rate of 30 is not capped.
            Assert.Empty(Errors("IsARetirement", R(plan.Replace("'InterestRate': 3", "'InterestRate': 30").Replace("PENSION_WITH_INTEREST", "PENSION_WITHOUT_INTEREST"))));
        }

        [Fact]
        public void ServiceCheckNeedsAPersonAndLongerAnswers()
        {
            Assert.Empty(Errors("IsAServiceCheck", R("{ 'PersonId': '#G', 'QuesOneDescription': 'All fine' }")));
            // A missing PersonId is required, and ok has 2 characters, under three.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_MIN_LENGTH_THREE" }, Errors("IsAServiceCheck", R("{ 'QuesOneDescription': 'ok' }")));
        }

        [Fact]
        public void MeetingChecksTheCustomerNameAndFileIds()
        {
            const string meeting = "{ 'Type': 'Review', 'CustomerName': 'Anna Berg', 'AdvisorId': '#G', 'Email': 'anna@example.com', 'Date': '2025-03-01', 'FileIds': ['f-1'], 'Time': '10:00' }";
            Assert.Empty(Errors("IsASnMeeting", R(meeting)));
            // Ann has 3 characters, under four, and the empty entry makes FileIds fail the string
            // array rule.
            Assert.Equal(new[] { "ERR_MSG_MIN_LENGTH_FOUR", "ERR_MSG_STRING_ARRAY" },
                Errors("IsASnMeeting", R(meeting.Replace("Anna Berg", "Ann").Replace("['f-1']", "['f-1', '']"))));
        }

        [Fact]
        public void TradeLicenceChecksTheIssueDate()
        {
            Assert.Empty(Errors("IsATradeLicence", R("{ 'CompanyIDNumber': 'HRB 12345', 'IssuedBy': 'Court', 'IssuedOn': '2020-02-01' }")));
            // IssuedBy is omitted without error, so only the 1850 issue date fails.
            Assert.Equal(new[] { "ERR_MSG_INVALID_DATE" }, Errors("IsATradeLicence", R("{ 'CompanyIDNumber': 'HRB 12345', 'IssuedOn': '1850-02-01' }")));
        }

        [Fact]
        public void UserPreferenceSettingNeedsAFeatureAndAnOrderOfNames()
        {
            const string setting = "{ 'UserId': '#G', 'EntityName': 'Customer', 'FeatureName': 'List', 'Order': ['Name', 'City'] }";
            Assert.Empty(Errors("IsAUserPreferenceSetting", R(setting)));
            // A null FeatureName is required, and the empty entry in Order fails the string array
            // rule.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_STRING_ARRAY" },
                Errors("IsAUserPreferenceSetting", R(setting.Replace("'List'", "null").Replace("'City'", "''"))));
        }

        [Fact]
        public void WorkflowDocumentChecksItsOwnRecords()
        {
            const string document = "{ 'DocumentName': 'Offer', 'DocumentSource': 'Upload', 'MarketName': 'DE', 'FormType': 'Pdf', 'Category': 'Contract', 'SubCategory': 'Offer', 'StorageFileId': '#G' }";
            Assert.Empty(Errors("IsAWorkflowDocument", R(document)));
            // The '#G' Replace runs before R, so StorageFileId becomes f-1, which is not a GUID.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_GUID_STRING" },
                Errors("IsAWorkflowDocument", R(document.Replace("'SubCategory': 'Offer'", "'SubCategory': null").Replace("'#G'", "'f-1'"))));
        }

        [Fact]
        public void ProductLicenseDocumentAndPathNeedTheirFields()
        {
            Assert.Empty(Errors("IsASnProductLicense", R("{ 'LicenseName': 'Broker licence', 'LicenseKey': 'K-123' }")));
            // With LicenseKey missing and a null user, the login message comes before the required
            // message.
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN", "ERR_MSG_REQUIRED" }, Errors("IsASnProductLicense", R("{ 'LicenseName': 'Broker licence' }"), user: null));

            const string document = "{ 'Title': 'Terms', 'ProductId': 'pr-1', 'FileId': 'f-1', 'WorkflowPathId': 'wp-1', 'SnApplicationId': 'a-1' }";
            Assert.Empty(Errors("IsASnProductWorkflowDocument", R(document)));
            // A null WorkflowPathId and an empty SnApplicationId each add a required message.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_REQUIRED" }, Errors("IsASnProductWorkflowDocument", R(document.Replace("'wp-1'", "null").Replace("'a-1'", "''"))));

            const string path = "{ 'ProductId': 'pr-1', 'ProductName': 'Alpha Plus', 'Category': 'Life', 'SubCategory': 'Term', 'WorkflowId': 'wf-1', 'SnApplicationId': 'a-1' }";
            Assert.Empty(Errors("IsASnProductWorkflowPath", R(path)));
            // A null ProductId is required, and the null user puts the login message first.
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN", "ERR_MSG_REQUIRED" }, Errors("IsASnProductWorkflowPath", R(path.Replace("'pr-1'", "null")), user: null));
        }

        [Fact]
        public void ContactInfoNeedsAStoredPersonAndKnownTypes()
        {
            const string contact = "{ 'PersonId': '#G', 'Street': 'Main St 1', 'City': 'Berlin', 'ZipCode': '10115', 'Phone': '+4930123456', 'PhoneType': 'Mobile', 'Email': 'anna@example.com', 'EmailType': 'Private', 'Fax': '030 123456', 'FaxType': 'Business' }";
            // Lists a Person whose ItemId is G, matching the contact's PersonId after R.
            var store = R("{ 'Person': [ { 'ItemId': '#G' } ] }");
            Assert.Empty(Errors("IsAContactInfo", R(contact), store));
            // Pager and lower-case private are not accepted types and each gives a required
            // message; since Private passes, the EmailType match is case-sensitive.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_REQUIRED" },
                Errors("IsAContactInfo", R(contact.Replace("Mobile", "Pager").Replace("Private", "private")), store));
            // Without the store the PersonId matches no stored person.
            Assert.Equal(new[] { "ERR_MSG_INVALID_PERSONID" }, Errors("IsAContactInfo", R(contact)));
        }

        [Fact]
        public void PersonIdentificationChecksPlaceAndFileIds()
        {
            const string identification = "{ 'Type': 'Passport', 'PersonId': '#G', 'IdentificationNo': 'C01X00T47', 'IssuedDate': '2020-01-01', 'IssuedPlace': 'Berlin', 'FileId': ['#G'] }";
            Assert.Empty(Errors("IsAPersonIdentification", R(identification)));
            // B has 1 character, under two, and f-1 in FileId is not a GUID.
            Assert.Equal(new[] { "ERR_MSG_MIN_LENGTH_TWO", "ERR_MSG_GUID_ARRAY" },
                Errors("IsAPersonIdentification", R(identification.Replace("Berlin", "B").Replace("['#G']", "['f-1']"))));
        }

        [Fact]
        public void ProductCardNeedsASignedInUserAndNoNegativeType()
        {
            Assert.Empty(Errors("IsAProductCard", R("{ 'ProductCardId': 'card-1', 'Name': 'Alpha', 'ProductCardTypeId': 2 }")));
            // Name is missing without error; the null user and type -2 give the two messages.
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN", "ERR_MSG_NEGETIVE_INT" }, Errors("IsAProductCard", R("{ 'ProductCardId': 'card-1', 'ProductCardTypeId': -2 }"), user: null));
        }

        [Fact]
        public void ClientContactNeedsNamesAndAPhone()
        {
            Assert.Empty(Errors("IsAClientContact", Anna));
            // The empty LastName and the null PhoneNumber give these two messages in this order.
            Assert.Equal(new[] { "Last Name require (IsAClient)", "'Phone Number' must not be empty." },
                Errors("IsAClientContact", Anna.Replace("\"Berg\"", "\"\"").Replace("\"+49 30 123456\"", "null")));
        }

        [Fact]
        public void ContactPersonNeedsAKnownDesignation()
        {
            // A null user passes, so no login is required here.
            Assert.Empty(Errors("IsAContactPersonTagValidator", Anna, user: null));
            // The empty last name is reported first; lower-case manager is not a known designation
            // while Manager is, so the match is case-sensitive.
            Assert.Equal(new[] { "LASTNAME_REQUIRED", "INVALID_DESIGNATION" },
                Errors("IsAContactPersonTagValidator", Anna.Replace("\"Berg\"", "\"\"").Replace("Manager", "manager")));
        }
    }
}
