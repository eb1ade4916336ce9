namespace TagValidators
{
    /// <summary>
    /// Yes/no checks of the values entered on the financial-planning and sales-network forms,
    /// beside ValidatorHelpers.
    /// </summary>
    public static class DataValidationHelper
    {
        /// <summary>
        /// The survey type of a risk-profile answer. Exact, case-sensitive match.
        /// </summary>
        public static bool IsRiskProfile(string value)
        {
            return value == "RiskProfile";
        }

        /// <summary>
        /// The questions of the risk profile: the survey's investment questions.
        /// </summary>
        private static readonly string[] RiskProfileQuestions = new string[]
        {
            "InvestQuesOne", "InvestQuesTwo", "InvestQuesThree", "InvestQuesFour", "InvestQuesFive", "InvestQuesSix", "InvestQuesSeven"
        };

        /// <summary>
        /// The answer options that every risk-profile question offers.
        /// </summary>
        private static readonly string[] RiskProfileAnswers = new string[] { "A", "B", "C", "D" };

        public static bool IsValidRiskProfileQuestion(string value)
        {
            return value != null && Array.IndexOf(RiskProfileQuestions, value) >= 0;
        }

        /// <summary>
        /// True when the question is one of the risk profile's and every answer given is one of
        /// its options. An unknown question has no answers.
        /// </summary>
        public static bool IsRiskProfileAnswerExist(string questionKey, string[] answer)
        {
            return IsValidRiskProfileQuestion(questionKey) && answer != null
                && Array.TrueForAll(answer, a => a != null && Array.IndexOf(RiskProfileAnswers, a) >= 0);
        }

        public static bool IsValidRiskProfileAnswerType(string value)
        {
            return Array.IndexOf(new[] { "SingleChoice", "MultipleChoice" }, value) >= 0;
        }

        public static bool IsValidRiskProfileGroupKey(string value)
        {
            return Array.IndexOf(new[] { "Knowledge", "Experience", "RiskTolerance" }, value) >= 0;
        }

        /// <summary>
        /// A required list: present and holding at least one element.
        /// </summary>
        public static bool IsValidArray(string[] value)
        {
            return value != null && value.Length > 0;
        }

        /// <summary>
        /// The agreement types, after the expenses an agreement records: personal or business.
        /// Exact, case-sensitive match.
        /// </summary>
        public static bool IsValidAgreementType(string value)
        {
            return Array.IndexOf(new[] { "Personal", "Business" }, value) >= 0;
        }

        /// <summary>Salutations as the contact-person form lists them; exact, case-sensitive.</summary>
        public static bool IsValidSalutation(string value)
        {
            return Array.IndexOf(new[] { "Mr", "Ms" }, value) >= 0;
        }

        /// <summary>Genders as the contact-person form lists them; exact, case-sensitive.</summary>
        public static bool IsValidGender(string value)
        {
            return Array.IndexOf(new[] { "Male", "Female", "Others" }, value) >= 0;
        }

        /// <summary>At most max characters. Null fails, as in ValidatorHelpers' length checks.</summary>
        public static bool IsLengthUpToMax(string value, int max)
        {
            return value != null && value.Length <= max;
        }

        /// <summary>
        /// Comma-separated telephone numbers. Blank entries are dropped after trimming; every other
        /// entry must be a valid telephone number. Null throws on Split.
        /// </summary>
        public static bool IsValidPhoneNumPlainText(string value)
        {
            return value.Split(',').Select(p => p.Trim()).Where(p => p.Length > 0).All(ValidatorHelpers.IsValidTelephoneNumber);
        }

        public static bool IsValidCustomerTypeOfUser(string value)
        {
            return Array.IndexOf(new[] { "Customer", "Prospect" }, value) >= 0;
        }

        public static bool IsValidCustomerLivingSituation(string value)
        {
            return Array.IndexOf(new[] { "Owner", "Tenant" }, value) >= 0;
        }

        public static bool IsValidAdditionalInfoCustomerStatus(string value)
        {
            return Array.IndexOf(new[] { "Active", "Inactive" }, value) >= 0;
        }

        public static bool IsValidAdditionalInfoTypeOfCustomer(string value)
        {
            return Array.IndexOf(new[] { "Private", "Business" }, value) >= 0;
        }

        public static bool IsValidAdditionalInfoCorrespondence(string value)
        {
            return Array.IndexOf(new[] { "Email", "Post" }, value) >= 0;
        }

        public static bool IsValidAssetType(string value)
        {
            return Array.IndexOf(new[] { "RealEstate", "Vehicle", "Other" }, value) >= 0;
        }

        public static bool IsValidOwnerShip(string value)
        {
            return Array.IndexOf(new[] { "Sole", "Joint" }, value) >= 0;
        }

        /// <summary>Whether value lies from min to max, the bounds included when inclusive. NaN fails.</summary>
        public static bool Between(double value, double min, double max, bool inclusive)
        {
            return inclusive ? value >= min && value <= max : value > min && value < max;
        }

        /// <summary>
        /// False for "Other" in any case, with surrounding spaces ignored; true for every other
        /// value, null included.
        /// </summary>
        public static bool IsStringValueNotOther(string value)
        {
            return !string.Equals(value?.Trim(), "Other", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Exact, case-sensitive match against the fund types a retirement contract may hold.
        /// </summary>
        public static bool IsValidRetirementFundType(string value)
        {
            return Array.IndexOf(new[] { "EQUITY", "BOND", "MIXED" }, value) >= 0;
        }

        /// <summary>
        /// Exact, case-sensitive match against the kinds of phone number of a contact.
        /// </summary>
        public static bool IsValidContactInfoPhoneType(string value)
        {
            return Array.IndexOf(new[] { "Private", "Business", "Mobile" }, value) >= 0;
        }

        /// <summary>
        /// Exact, case-sensitive match against the kinds of email address of a contact.
        /// </summary>
        public static bool IsValidContactInfoEmailType(string value)
        {
            return Array.IndexOf(new[] { "Private", "Business" }, value) >= 0;
        }

        /// <summary>
        /// Exact, case-sensitive match against the kinds of fax number of a contact.
        /// </summary>
        public static bool IsValidContactInfoFaxType(string value)
        {
            return Array.IndexOf(new[] { "Private", "Business" }, value) >= 0;
        }
    }
}
