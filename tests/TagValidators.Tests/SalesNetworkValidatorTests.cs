/*
 * Checks the sales-network validators by name through the shared Host helpers. Each case builds a
 * JSON record from a field list, runs the named validator against a store holding one Person
 * record, and compares the returned messages in order. The main theory pairs a record that must
 * pass with a broken one whose expected codes are joined by '|'. Other cases cover a run with no
 * signed-in user, where exactly one failure is expected on a named property, and the
 * survey-answer, survey and meeting rules that depend on other fields or on the store.
 */
using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class SalesNetworkValidatorTests
    {
        /// <summary>
        /// A 32-character hex id used wherever an id must pass the id checks. Field lists write
        /// "$G" and R swaps this value in. PersonStore holds a Person with this same ItemId, so a
        /// PersonId of G resolves.
        /// </summary>
        const string G = "0123456789abcdef0123456789abcdef";
        /// <summary>
        /// Passed as the store argument so that person lookups find an existing Person. The
        /// survey-answer fact leaves it out once to get ERR_MSG_INVALID_PERSONID.
        /// </summary>
        const string PersonStore = """{ "Person": [ { "ItemId": "0123456789abcdef0123456789abcdef" } ] }""";

        /// <summary>
        /// Wraps a field list in braces and replaces every "$G" with G. For example, ' "PersonId":
        /// "$G" ' becomes { "PersonId": "0123…cdef" }.
        /// </summary>
        static string R(string fields) => "{ " + fields.Replace("$G", G) + " }";

        /// <summary>
        /// Each row gives a validator, a passing field list, a failing one, and the expected
        /// messages in report order. In the IsAInsure row, the five-letter Notes fails the
        /// ten-character minimum and 123456789 fails the six-digit maximum, so two codes are
        /// expected.
        /// </summary>
        [Theory]
        [InlineData("IsAInsure", """ "Title": "Life cover", "StartDate": "2024-01-01", "PremiumAmount": 50, "PersonId": "$G", "Notes": "Yearly premium" """,
            """ "Notes": "short", "GrossPremium": 123456789 """, "ERR_MSG_MIN_LENGTH_TEN|ERR_MSG_MAXIMUM_VALUE_SIX_DIGIT")]
        [InlineData("IsAMeetingRecord", """ "Name": "Q1 review", "IsMeetingRecord": true """, """ "Name": "Q1 review" """, "MUST_BE_TRUE")]
        [InlineData("IsASnAdvisorPromotion", """ "Name": "Spring drive", "Description": "New pensions", "StartDate": "2025-03-01", "EndDate": "2025-05-31", "Gender": ["F"], "Priority": "High" """,
            """ "Name": "Spr", "Description": "New pensions", "StartDate": "2025-03-01", "EndDate": "2025-05-31", "Priority": "High" """, "ERR_MSG_MIN_LENGTH_FOUR")]
        [InlineData("IsASnAdvisorPromotionStatus", """ "Status": "Accepted", "AdvisorPersonId": "$G", "SNAdvisorPromotionId": "$G" """,
            """ "Status": "Accepted", "AdvisorPersonId": "p-1", "SNAdvisorPromotionId": "$G" """, "ERR_MSG_INVALID_ID")]
        [InlineData("IsASnAgreement", """ "AgreementType": "Personal", "CurrentBalance": 1200.5 """, """ "AgreementType": "Leasing", "MonthlyBusinessExpense": 12345678901 """,
            "ERR_MSG_INVALID_AGREEMENT_TYPE|ERR_MSG_MAXIMUM_VALUE_TEN_DIGIT")]
        [InlineData("IsASnAnnouncement", """ "Title": "Office closed", "Message": "Closed on Friday", "StartDate": "2025-01-01", "State": 4 """,
            """ "Title": "Office closed", "State": 5 """, "ERR_MSG_MIN_LENGTH_FOUR")]
        [InlineData("IsASnApplication", """ "Title": "Pension plan", "Customer": "Jane Roe", "CustomerId": "$G", "AdvisorName": "John Doe", "Status": "Open" """,
            """ "Title": "Plan", "Customer": "Jane Roe", "CustomerId": "c-1", "AdvisorName": "John Doe", "Status": "Open" """, "ERR_MSG_MIN_LENGTH_FIVE|ERR_MSG_REQUIRED")]
        [InlineData("IsASnApplicationBasket", """ "SnApplicationId": "$G", "CategoryId": "$G", "Category": "Life", "SubCategory": "Term" """,
            """ "SnApplicationId": "$G", "CategoryId": "cat-1", "Category": "Life" """, "ERR_MSG_REQUIRED|ERR_MSG_REQUIRED")]
        [InlineData("IsASnMeetingFC", """ "ActivitySubject": "Portfolio review", "MeetingCategory": "Advice", "MeetingSubCategory": "Pension", "Date": "2025-02-03", "Time": "10:00" """,
            """ "ActivitySubject": "Portfolio review", "MeetingCategory": "Advice", "Date": "2025-02-03", "Time": "10:00" """, "ERR_MSG_REQUIRED")]
        [InlineData("IsASnMotivationalFactor", """ "GoalName": "House", "ValueOfMoney": 250000, "Priority": 1, "Deadline": "2030-01-01" """,
            """ "GoalName": "House", "ValueOfMoney": -5, "Deadline": "2030-01-01" """, "ERR_MSG_POSITIVE_NUMBER|ERR_MSG_REQUIRED")]
        [InlineData("IsASnSignature", """ "SnAppBasketId": "b-1", "SnApplicationId": "a-1", "FileId": "$G", "Status": "Signed" """,
            """ "SnAppBasketId": "b-1", "FileId": "f-1", "Status": "Signed" """, "ERR_MSG_REQUIRED|ERR_MSG_REQUIRED")]
        [InlineData("IsASnSurvey", """ "PersonId": "$G", "SurveyType": "Pension", "PenSecRetireAge": 67, "PenSecRetireDuration": 25, "InvestQuesOneAns": "Stocks and bonds" """,
            """ "PersonId": "$G", "SurveyType": "P", "PenSecRetireDuration": 10 """, "ERR_MSG_MIN_LENGTH_TWO|ERR_MSG_MIN_TWENTY")]
        [InlineData("IsASnTask", """ "Title": "Call client", "StartDate": "2025-01-02", "EndDate": "2025-01-03", "Priority": "High", "Status": "Open", "Organizer": "$G", "Team": ["$G"], "ResponsiblePerson": "$G", "ResponsiblePersonName": "John Doe", "TaskTags": ["call"] """,
            """ "Title": "Call client", "StartDate": "2025-01-02", "EndDate": "2025-01-03", "Priority": "Very very high", "Status": "Open", "Organizer": "$G", "Team": ["t-1"], "ResponsiblePerson": "$G", "ResponsiblePersonName": "John Doe", "TaskTags": [] """,
            "ERR_MSG_MAX_LENGTH_TEN|ERR_MSG_GUID_ARRAY")]
        [InlineData("IsASnTaskTitle", """ "Title": "Call client" """, """ "Title": "Cal" """, "ERR_MSG_MIN_LENGTH_FOUR")]
        [InlineData("IsASurveyAnswer", """ "PersonId": "$G", "Type": "RiskProfile", "QuestionKey": "InvestQuesOne", "Answer": ["B"], "AnswerType": "SingleChoice", "Weight": "2", "GroupKey": "Knowledge" """,
            """ "PersonId": "$G", "Type": "RiskProfile", "QuestionKey": "InvestQuesOne", "Answer": ["E"], "AnswerType": "Free", "Weight": "2", "GroupKey": "Knowledge" """, "ERR_MSG_INVALID_ANSWER|ERR_MSG_INVALID_ANSWER_TYPE")]
        [InlineData("IsATag", """ "Name": "vip" """, """ "Name": "" """, "ERR_MSG_REQUIRED")]
        [InlineData("IsAAdvisoryResource", """ "Type": "Brochure", "ProductId": "$G", "Url": "https://example.com/a.pdf" """,
            """ "Type": "Brochure", "ProductId": "p-1", "Url": "not a url" """, "ERR_MSG_GUID_STRING|ERR_MSG_SITE_URL")]
        [InlineData("IsABusinessOppurtunity", """ "BusinessOpportunityName": "Fleet insurance", "SelectedCustomerId": "$G", "SelectedCustomerName": "ACME", "CatagoryName": "Insurance", "Currency": "EUR", "Frequency": "Yearly", "ExpiringDate": "2026-01-01", "SalesStage": "Lead", "AsignedAdvisorId": "$G", "AsignedAdvisorName": "John Doe", "BruttoBody": 1500 """,
            """ "BusinessOpportunityName": "Fleet insurance", "SelectedCustomerId": "$G", "SelectedCustomerName": "ACME", "CatagoryName": "Insurance", "Currency": "EUR", "Frequency": "Yearly", "SalesStage": "Lead", "AsignedAdvisorId": "$G", "AsignedAdvisorName": "John Doe", "BruttoBody": -1 """,
            "ERR_MSG_INVALID_DATE|ERR_MSG_POSITIVE_NUMBER")]
        public void GoodRecordPassesAndMistakeIsReported(string validator, string good, string bad, string messages)
        {
            // The good record must produce no message at all, so a rule added to one of these
            // validators must still accept these fields.
            Assert.Empty(Errors(validator, R(good), PersonStore));
            // Assert.Equal compares the split list as a sequence, so order counts. Repeated codes,
            // such as two ERR_MSG_REQUIRED entries, must appear as often as they are listed.
            Assert.Equal(messages.Split('|'), Errors(validator, R(bad), PersonStore));
        }

        /// <summary>
        /// Each row runs an otherwise valid record with no signed-in user. It names the property
        /// that carries the login failure, which differs by validator: Name, ItemId,
        /// SnApplicationId or Type.
        /// </summary>
        [Theory]
        [InlineData("IsAKeyBenefit", """ "Name": "Tax relief" """, "Name")]
        [InlineData("IsAMeetingRecord", """ "Name": "Q1 review", "IsMeetingRecord": true """, "Name")]
        [InlineData("IsASnApplication", """ "Title": "Pension plan", "Customer": "Jane Roe", "CustomerId": "$G", "AdvisorName": "John Doe", "Status": "Open" """, "ItemId")]
        [InlineData("IsASnApplicationBasket", """ "SnApplicationId": "$G", "CategoryId": "$G", "Category": "Life", "SubCategory": "Term" """, "SnApplicationId")]
        [InlineData("IsASnSignature", """ "SnAppBasketId": "b-1", "SnApplicationId": "a-1", "FileId": "$G", "Status": "Signed" """, "ItemId")]
        [InlineData("IsATag", """ "Name": "vip" """, "Name")]
        [InlineData("IsAAdvisoryResource", """ "Type": "Brochure", "ProductId": "$G" """, "Type")]
        public void SignedOutUserIsRejected(string validator, string record, string property)
        {
            // Assert.Single fails unless exactly one error comes back, so the record must break no
            // other rule. No store is passed here.
            var failure = Assert.Single(Run(validator, R(record), user: null).Errors);
            // The tuple compares property name and message in one assertion.
            Assert.Equal((property, "YOU_ARE_NOT_LOGGED_IN"), (failure.PropertyName, failure.ErrorMessage));
        }

        [Fact]
        public void SurveyAnswerChecksThePersonAndTheRiskProfileData()
        {
            // A risk-profile answer that passes when its person exists. The asserts below change
            // one or more parts of it.
            const string answer = """ "PersonId": "$G", "Type": "RiskProfile", "QuestionKey": "InvestQuesOne", "Answer": ["B"], "AnswerType": "SingleChoice", "Weight": "2", "GroupKey": "Knowledge" """;
            // Without PersonStore, the id G matches no Person, so that is the only message.
            Assert.Equal(new[] { "ERR_MSG_INVALID_PERSONID" }, Errors("IsASurveyAnswer", R(answer)));
            // The answer is checked against the question given, so an unknown question fails both.
            Assert.Equal(new[] { "ERR_MSG_INVALID_QUESTION_KEY", "ERR_MSG_INVALID_ANSWER" },
                Errors("IsASurveyAnswer", R(answer.Replace("InvestQuesOne", "InvestQuesNine")), PersonStore));
            // Three changes give three messages in rule order: type Pension is not a risk profile,
            // the empty Answer array counts as missing, and group key Luck is not known.
            Assert.Equal(new[] { "ERR_MSG_NOT_RISKPROFILE", "ERR_MSG_REQUIRED", "ERR_MSG_INVALID_GROUP_KEY" },
                Errors("IsASurveyAnswer", R(answer.Replace("RiskProfile", "Pension").Replace("[\"B\"]", "[]").Replace("Knowledge", "Luck")), PersonStore));
        }

        [Fact]
        public void SurveyChecksEachChildAmountOnce()
        {
            // A family survey whose retire duration of 20 meets its minimum, so any message must
            // come from the child amount appended below.
            const string survey = """ "PersonId": "$G", "SurveyType": "Family", "PenSecRetireDuration": 20 """;
            // A negative study amount must give one ERR_MSG_MINIMUM_VALUE_ZERO; a second copy
            // would fail the assertion.
            Assert.Equal(new[] { "ERR_MSG_MINIMUM_VALUE_ZERO" }, Errors("IsASnSurvey", R(survey + """, "FinSecChildStudyAmountRequired": -1 """)));
            // The same rule for the initial-life amount, using the field name exactly as the
            // validator reads it.
            Assert.Equal(new[] { "ERR_MSG_MINIMUM_VALUE_ZERO" }, Errors("IsASnSurvey", R(survey + """, "FinSecChildInitailLifeAmountRequired": -1 """)));
        }

        [Fact]
        public void MeetingInTheOtherCategoryNeedsNoSubCategory()
        {
            // With category Other, the record passes without MeetingSubCategory. In the theory
            // row, category Advice without it gives ERR_MSG_REQUIRED.
            Assert.Empty(Errors("IsASnMeetingFC", R(""" "ActivitySubject": "Portfolio review", "MeetingCategory": "Other", "Date": "2025-02-03", "Time": "10:00" """)));
        }
    }
}
