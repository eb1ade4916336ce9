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
            string[] arrayType = new string[] { "SingleChoice", "MultipleChoice" };
            return value != null && Array.IndexOf(arrayType, value) >= 0;
        }

        public static bool IsValidRiskProfileGroupKey(string value)
        {
            string[] arrayType = new string[] { "Knowledge", "Experience", "RiskTolerance" };
            return value != null && Array.IndexOf(arrayType, value) >= 0;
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
            string[] arrayType = new string[] { "Personal", "Business" };
            return value != null && Array.IndexOf(arrayType, value) >= 0;
        }
    }
}
