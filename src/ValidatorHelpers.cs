/*
 * Static yes/no checks for single values and arrays: text length limits, numeric bounds, date
 * windows, fixed code lists and regular-expression patterns. No method keeps state, so they can be
 * called in any order. The array checks reuse the single-value checks through Array.TrueForAll.
 * The comma-separated list checks split their text and pass each piece to isValidEmail and
 * IsLengthMaxFifty. Null is handled differently by each family: IsTextLengthValid, IsLengthMinTen
 * and the Seven-Series checks let null through, most IsLengthMin and IsLengthMax checks reject it,
 * and lifted comparisons on nullable numbers return false for null.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace TagValidators
{
    /// <summary>
    /// Many names are overloaded by parameter type. When a method is passed as a Predicate, the
    /// element type of the array picks the overload, and that decides which bound applies.
    /// </summary>
    public static class ValidatorHelpers
    {
        /// <summary>
        /// Accepts text that parses as a double in the range 0 to 100 inclusive. For example, "100"
        /// passes and "100.5" fails.
        /// </summary>
        public static bool IsPercentValue(string value)
        {
            double val;
            bool checkDoubleValid = double.TryParse(value, out val);
            // When parsing fails, val is 0 and would pass the range test on its own, so the
            // checkDoubleValid term is what rejects unparsable text such as "abc".
            if (val >= 0 && val <= 100 && checkDoubleValid)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses with the current culture and accepts zero or any larger value. "0" passes, "-1"
        /// fails, and unparsable text fails through checkDoubleValid even though val is 0.
        /// </summary>
        public static bool IsPositiveValue(string value)
        {
            double val;
            bool checkDoubleValid = double.TryParse(value, out val);
            if (val >= 0 && checkDoubleValid)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null counts as valid here. Only non-null text longer than 250 characters fails.
        /// </summary>
        public static bool IsTextLengthValid(string value)
        {
            if (value != null && value.Length > 250)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Null passes. Non-null text longer than 15 characters fails, whatever characters it
        /// holds.
        /// </summary>
        public static bool IsNumberLengthValid(string value)
        {
            if (value != null && value.Length > 15)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same rule as IsNumberLengthValid, with a limit of 50 characters.
        /// </summary>
        public static bool IsLengthValid(string value)
        {
            if (value != null && value.Length > 50)
            {
                return false;
            }
            return true;
        }

        public static bool IsValidDateTime(DateTime value)
        {
            // The lower limit falls in December 1900 on today's day of the month, so it moves from
            // day to day. On the 15th of any month it is 15 December 1900. Every day from 1 to 31
            // exists in December, so building it cannot fail.
            var lowerDateLimit = new DateTime(1900, 12, DateTime.Today.Day);
            if (value >= lowerDateLimit)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// The lifted comparison returns false when value is null, so null fails this check.
        /// </summary>
        public static bool IsValidDateTime(DateTime? value)
        {
            var lowerDateLimit = new DateTime(1900, 12, DateTime.Today.Day);
            if (value >= lowerDateLimit)
            {
                return true;
            }
            return false;
        }

        public static bool IsValidDateTime(string value)
        {
            DateTime dt;
            // DateTime.TryParse uses the current culture, so the same text can parse on one
            // machine and not on another.
            var c = DateTime.TryParse(value, out dt);
            if (c)
            {
                var lowerDateLimit = new DateTime(1900, 12, DateTime.Today.Day);
                if (dt >= lowerDateLimit)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Accepts dates from the moving December 1900 limit up to, but not including, today at
        /// midnight. A null value makes both lifted comparisons false, so null returns true here.
        /// </summary>
        public static bool IsValidDate(DateTime? value)
        {
            var lowerDateLimit = new DateTime(1900, 12, DateTime.Today.Day);
            if ((value >= DateTime.Today) || (value < lowerDateLimit))
            {
                return false;
            }
            return true;
        }


        public static bool IsValidAdvisorAssignStatus(string value)
        {
            // The match is exact and case-sensitive through Array.IndexOf. "assigned" fails, and
            // so does null, which the guard rejects first.
            string[] arrayType = new string[] { "Assigned", "Requested", "ReAssignRequested" };
            if ((value != null && Array.IndexOf(arrayType, value) >= 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// DateTime.Today is midnight, so any time on the current day fails the &gt;= test. Only
        /// earlier days at or after the December 1900 limit pass.
        /// </summary>
        public static bool IsValidDate(DateTime value)
        {
            var lowerDateLimit = new DateTime(1900, 12, DateTime.Today.Day);
            if ((value >= DateTime.Today) || (value < lowerDateLimit))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Null is treated as today and so returns false. Non-null text that is not a date also
        /// returns false. Only dates strictly before today pass.
        /// </summary>
        public static bool IsValidDate(string value)
        {
            if (value != null && !DateTime.TryParse(value, out _))
            {
                return false;
            }
            // Only the date part is compared, so "today 23:59" still counts as today and fails.
            if (((value != null) ? System.Convert.ToDateTime(value).Date : DateTime.Today) >= DateTime.Today)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same window as IsValidDate(DateTime): from the moving December 1900 limit up to, but not
        /// including, midnight today.
        /// </summary>
        public static bool IsValidDateOfBirth(DateTime value)
        {
            var lowerDateLimit = new DateTime(1900, 12, DateTime.Today.Day);
            if ((value >= DateTime.Today) || (value < lowerDateLimit))
            {
                return false;
            }
            return true;
        }
        public static bool IsDateOfBirthGreaterToday(DateTime value)
        {
            var lowerDateLimit = new DateTime(1900, 12, DateTime.Today.Day);
            // Uses > where IsValidDateOfBirth uses >=, so a value of exactly midnight today
            // passes. Today at 09:00 is later than DateTime.Today and fails.
            if ((value > DateTime.Today) || (value < lowerDateLimit))
            {
                return false;
            }
            return true;
        }

        public static bool IsValidTelephoneNumber(string telephoneNumber)
        {
            // Optional leading symbols (+ # * brackets), then 6 to 50 digits. Each digit may be
            // followed by spaces, the letters e x t p w, or + - # * and brackets. For example,
            // "+49 (30) 1234567" has nine digits and passes, while "12345" has too few digits.
            return Regex.Match(telephoneNumber, @"^[+#*\(\)\[\]]*([0-9][ ext+\-pw#*\(\)\[\]]*){6,50}$").Success;
        }

        public static bool IsValidPhoneNumber(string number)
        {
            // An optional leading +, then digits, then at most one hyphen between two digit runs.
            // At least two digits are needed: "+12-34" passes, "5" and "1-2-3" fail.
            return Regex.Match(number, @"^[+]?\d+[-]?\d+$").Success;
        }

        public static bool IsValidEmail(string email)
        {
            // Pattern check: a local part of word characters and dots, then @, then domain
            // segments joined by hyphens or dots, ending in a dot and a word. "a.b@x-y.com"
            // passes, "a@b" fails because it has no final dot.
            return Regex.Match(email, @"^[\w\.]+@\w+([\-\.]\w+)*\.\w+$").Success;
        }

        /// <summary>
        /// Validation is left to the MailAddress constructor. Text it rejects with a
        /// FormatException returns false, and null or whitespace is rejected before it is called.
        /// </summary>
        public static bool isValidEmail(string emailaddress)
        {
            if (string.IsNullOrWhiteSpace(emailaddress)) return false;
            try
            {
                new MailAddress(emailaddress);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public static bool isValidEmailPlainText(string emailaddress)
        {
            var list = emailaddress.Split(',').Select(p => p.Trim()).Where(p => !string.IsNullOrWhiteSpace(p)).ToArray();
            // Text with no addresses at all, such as " , ", counts as valid.
            if (list.Count() == 0) return true;
            // Every address must pass the MailAddress parse and be at most 50 characters long.
            return Array.TrueForAll(list, isValidEmail)
                && Array.TrueForAll(list, IsLengthMaxFifty);
        }
        public static bool isValidPhoneNumPlainText(string phoneNumber)
        {
            // Removes spaces before splitting, then checks only that each comma-separated piece is
            // at most 50 characters. The characters themselves are not checked, and an empty piece
            // from "1,,2" has length 0 and passes.
            if (Array.TrueForAll(phoneNumber.Replace(" ", "").Split(','), IsLengthMaxFifty))
            { return true; }
            return false;
        }

        public static bool isValidDoB(string value)
        {
            // Unlike IsValidDate(string), there is no TryParse guard, so text that
            // Convert.ToDateTime cannot read throws instead of returning false. Null is treated as
            // today and fails.
            if (((value != null) ? System.Convert.ToDateTime(value).Date : DateTime.Today) >= DateTime.Today)
            {
                return false;
            }
            return true;
        }

        public static bool IsMCGValidDoB(DateTime value)
        {
            // The limit is the current UTC date minus 18 years. A value later than that fails, so
            // a birth date exactly 18 years before the UTC date passes.
            var dateLimit = DateTime.UtcNow.Date.AddYears(-18);
            if (value > dateLimit)
            {
                return false;
            }
            return true;
        }

        public static bool isValidFax(string value)
        {
            // Inside the brackets, ")-/" is a range from ')' to '/', which also admits * + , . and
            // -. Letters, digits, whitespace and '(' are allowed as well. Because of the *, empty
            // text passes.
            return Regex.Match(value, @"^[a-zA-Z0-9\s()-/]*$").Success;
        }

        public static bool IsPositiveIntValue(string value)
        {
            int val;
            // Text outside the int range, such as "3000000000", fails to parse and returns false.
            // Zero passes.
            if (int.TryParse(value, out val) && val >= 0)
            {
                return true;
            }
            return false;
        }

        public static bool IsPositiveIntValue(int value)
        {
            if ((value >= 0))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A null value makes the lifted comparison false, so null fails. The same holds for every
        /// nullable overload below that compares with &gt;= or &lt;=.
        /// </summary>
        public static bool IsPositiveIntValue(int? value)
        {
            if ((value >= 0))
            {
                return true;
            }
            return false;
        }

        public static bool IsPositiveLongValue(long value)
        {
            if ((value >= 0))
            {
                return true;
            }
            return false;
        }
        public static bool IsPositiveLongValue(long? value)
        {
            if ((value >= 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// NaN compares false with everything, so NaN fails this check and every double bound check
        /// below.
        /// </summary>
        public static bool IsPositiveValue(double value)
        {
            if ((value >= 0))
            {
                return true;
            }
            return false;
        }
        public static bool IsPositiveValue(double? value)
        {
            if ((value >= 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null passes. Non-null text longer than 9 characters fails, so "123456789" is the longest
        /// text accepted.
        /// </summary>
        public static bool IsIntLengthValid(string value)
        {
            if (value != null && value.Length > 9)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts 100 or more. The name counts digits, but 1000.5 also passes because no upper
        /// bound is applied.
        /// </summary>
        public static bool IsValueMinThreeDigit(double value)
        {
            if ((value >= 100))
            {
                return true;
            }
            return false;
        }

        public static bool IsValueIntMinTwenty(int value)
        {
            if ((value >= 20))
            {
                return true;
            }
            return false;
        }

        public static bool IsValueIntMaxOneFifty(int value)
        {
            if ((value <= 150))
            {
                return true;
            }
            return false;
        }

        public static bool IsValueIntMaxOneThousand(int value)
        {
            if ((value <= 1000))
            {
                return true;
            }
            return false;
        }

        public static bool IsValueMinTen(double value)
        {
            if ((value >= 10))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The lower bound is minus 99,999,999 inclusive. -100000000 fails.
        /// </summary>
        public static bool IsValueMinMinusEightDigit(double value)
        {
            if ((value >= (-99999999)))
            {
                return true;
            }
            return false;
        }
        public static bool IsValueMinMinusEightDigit(double? value)
        {
            if ((value >= -99999999))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The literal is beyond the int range and becomes a long, then a double. The bound is
        /// exact, so -9999999999 passes and -10000000000 fails.
        /// </summary>
        public static bool IsValueMinMinusTenDigit(double value)
        {
            if ((value >= (-9999999999)))
            {
                return true;
            }
            return false;
        }
        public static bool IsValueMinMinusTenDigit(double? value)
        {
            if ((value >= (-9999999999)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as IsValueMinOne(double): any value of 1 or more passes, including 1.5.
        /// </summary>
        public static bool IsValueMinOneDigit(double value)
        {
            if ((value >= 1))
            {
                return true;
            }
            return false;
        }

        public static bool IsValueMinOne(double value)
        {
            if ((value >= 1))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMinZero(double value)
        {
            if ((value >= 0))
            {
                return true;
            }
            return false;
        }

        public static bool IsValueMinOne(int value)
        {
            if ((value >= 1))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMinTwenty(int value)
        {
            if ((value >= 20))
            {
                return true;
            }
            return false;
        }

        public static bool IsValueMaxSixtyFive(int value)
        {
            if ((value <= 65))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts 0.1 and above, so zero and negative values fail.
        /// </summary>
        public static bool IsValueMinZeroPointOne(double value)
        {
            if ((value >= 0.1))
            {
                return true;
            }
            return false;
        }

        public static bool IsValueMaxTwentyFive(double value)
        {
            if ((value <= 25))
            {
                return true;
            }
            return false;
        }
        public static bool IsValueMaxTwentyFive(double? value)
        {
            if ((value <= 25))
            {
                return true;
            }
            return false;
        }

        public static bool IsValueMaxTen(int value)
        {
            if ((value <= 10))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMaxOneHundred(double value)
        {
            if ((value <= 100))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMaxOneHundred(int value)
        {
            if ((value <= 100))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Upper bound 99,999,999 inclusive. 100000000 fails, and any negative value passes because
        /// no lower bound is applied.
        /// </summary>
        public static bool IsValueMaxEightDigit(double value)
        {
            if ((value <= 99999999))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMaxEightDigit(double? value)
        {
            if ((value <= 99999999))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMaxEightDigit(int? value)
        {
            if ((value <= 99999999))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMaxEightDigit(long value)
        {
            if ((value <= 99999999))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMaxEightDigit(long? value)
        {
            if ((value <= 99999999))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMaxTenDigit(double value)
        {
            if ((value <= 9999999999))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMaxTenDigit(double? value)
        {
            if ((value <= 9999999999))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// In a double comparison the literal 999999999999999999 rounds to 1e18, so a value of
        /// exactly 1e18 passes as well.
        /// </summary>
        public static bool IsValueMaxEighteenDigit(double value)
        {
            if ((value <= 999999999999999999))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMaxEighteenDigit(double? value)
        {
            if ((value <= 999999999999999999))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMaxEightDigit(int value)
        {
            if ((value <= 99999999))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Upper bound 999,999 inclusive. Values below zero also pass.
        /// </summary>
        public static bool IsValueMaxSixDigit(double value)
        {
            if ((value <= 999999))
            {
                return true;
            }

            return false;
        }

        public static bool IsValueMaxSixDigit(double? value)
        {
            if ((value <= 999999))
            {
                return true;
            }

            return false;
        }

        public static bool IsValid(double value)
        {
            // Only NaN fails. Positive and negative infinity pass.
            return !double.IsNaN(value);
        }

        public static bool IsValid(double? value)
        {
            // Returns false only for null. A NaN inside the nullable still passes.
            return value.HasValue;
        }

        public static bool IsValid(string[] value)
        {
            // Needs at least two elements. A single-element or empty array fails.
            if (value.Length >= 2)
            {
                return true;
            }

            return false;
        }

        public static bool IsValid(int value)
        {
            // The int widens to a double, which can never be NaN, so every int passes.
            return !double.IsNaN(value);
        }

        /// <summary>
        /// Any DateTime value passes, including DateTime.MinValue.
        /// </summary>
        public static bool IsValid(DateTime value)
        {
            return true;
        }

        public static bool IsValid(string arg)
        {
            // Null and empty text fail. Whitespace-only text such as " " passes.
            return !String.IsNullOrEmpty(arg);
        }

        /// <summary>
        /// This check and the IsLengthMax and IsLengthMin checks that follow reject null, unlike
        /// IsTextLengthValid, which lets it through.
        /// </summary>
        public static bool IsLengthMaxFifty(string value)
        {
            if (value != null && value.Length <= 50)
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMaxFifteen(string value)
        {
            if (value != null && value.Length <= 15)
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMaxTwenty(string value)
        {
            if (value != null && value.Length <= 20)
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMinThree(string value)
        {
            if (value != null && value.Length >= 3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exactly four characters are required, with no check of which characters they are.
        /// </summary>
        public static bool IsLengthEquelFour(string value)
        {
            if (value != null && value.Length == 4)
            {
                return true;
            }

            return false;
        }

        public static bool IsLengthMinOne(string value)
        {
            if (value != null && value.Length >= 1)
            {
                return true;
            }

            return false;
        }

        public static bool IsLengthMinTwo(string value)
        {
            if (value != null && value.Length >= 2)
            {
                return true;
            }

            return false;
        }

        public static bool IsLengthMinFour(string value)
        {
            if (value != null && value.Length >= 4)
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMinFive(string value)
        {
            if (value != null && value.Length >= 5)
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMaxTen(string value)
        {
            if (value != null && value.Length <= 10)
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMaxFive(string value)
        {
            if (value != null && value.Length <= 5)
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMaxTwoFifty(string value)
        {
            if (value != null && value.Length <= 250)
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMaxFiveHundred(string value)
        {
            if (value != null && value.Length <= 500)
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMaxTwentyFiveHundred(string value)
        {
            if (value != null && value.Length <= 2500)
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMaxHundred(string value)
        {
            if (value != null && value.Length <= 100)
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMaxThreeHundred(string value)
        {
            if (value != null && value.Length <= 300)
            {
                return true;
            }
            return false;
        }
        public static bool IsLengthMaxThirty(string value)
        {

            if (value != null && value.Length <= 30)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the character count is checked, with a limit of 10. "abc" passes even though it is
        /// not a number.
        /// </summary>
        public static bool IsValidDoubleMaxTen(string value)
        {
            if (value != null && value.Length <= 10)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null passes here, because only non-null text shorter than 10 characters returns false.
        /// </summary>
        public static bool IsLengthMinTen(string value)
        {
            if (value != null && value.Length < 10)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Length is never negative, so the outer test is always true and the result comes from
        /// TrueForAll alone. An empty array passes, and any null element fails through
        /// IsLengthMinFour.
        /// </summary>
        public static bool IsValidStringArray_MinLenFour(string[] value)
        {
            if (value.Length >= 0)
            {
                if (!(Array.TrueForAll(value, IsLengthMinFour)))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Every element must be exactly four characters long. An empty array passes because
        /// TrueForAll is true when there are no elements.
        /// </summary>
        public static bool IsValidStringArray_LenFour(string[] value)
        {
            if (value.Length >= 0)
            {
                if (!(Array.TrueForAll(value, IsLengthEquelFour)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every element must be non-null and at most 50 characters long. For example, { "a", null
        /// } fails on the null element.
        /// </summary>
        public static bool IsValidStringArray_MaxLenFifty(string[] value)
        {
            if (value.Length >= 0)
            {
                if (!(Array.TrueForAll(value, IsLengthMaxFifty)))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsValidStringArray_MaxLenTwoFifty(string[] value)
        {
            if (value.Length >= 0)
            {
                if (!(Array.TrueForAll(value, IsLengthMaxTwoFifty)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The double element type selects the IsPositiveValue(double) overload, so a NaN element
        /// fails and an empty array passes.
        /// </summary>
        public static bool IsValidDoubleArray_IsPositive(double[] value)
        {
            if (value.Length >= 0)
            {
                if (!(Array.TrueForAll(value, IsPositiveValue)))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Uses the double overload of IsValueMaxEightDigit, so each element must be at most
        /// 99,999,999.
        /// </summary>
        public static bool IsValidDoubleArray_MaxValEightDigit(double[] value)
        {
            if (value.Length >= 0)
            {
                if (!(Array.TrueForAll(value, IsValueMaxEightDigit)))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Each element goes to IsValidGuid(string), which checks only that it is non-empty and at
        /// least 32 characters long.
        /// </summary>
        public static bool IsValidGuidArray(string[] value)
        {
            if (value.Length >= 0)
            {
                if (!(Array.TrueForAll(value, IsValidGuid)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each element must be non-null and non-empty. Whitespace elements pass.
        /// </summary>
        public static bool IsValidStringArray(string[] value)
        {
            if (value.Length >= 0)
            {
                if (!(Array.TrueForAll(value, IsString)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The empty case returns true before the range test. Arrays with 1 to 10 elements pass
        /// when every element is non-empty, and arrays with 11 or more fail whatever their
        /// contents.
        /// </summary>
        public static bool IsValidStringArrayOfLengthTen(string[] value)
        {
            if (value.Length == 0)
            {
                return true;
            }
            if (value.Length >= 0 && value.Length <= 10)
            {
                return Array.TrueForAll(value, IsString);
            }
            return false;
        }

        /// <summary>
        /// Each element is turned into text and parsed back through IsValidDouble(double). An empty
        /// array passes.
        /// </summary>
        public static bool IsValidDoubleArray(double[] value)
        {
            if (value.Length >= 0)
            {
                if (Array.TrueForAll(value, IsValidDouble))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Despite its name, this overload takes decimals and checks each one with IsValidDecimal.
        /// </summary>
        public static bool IsValidDouble(decimal[] value)
        {
            if (value.Length >= 0)
            {
                if (Array.TrueForAll(value, IsValidDecimal))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each element must parse as a double, so "1.5" passes.
        /// </summary>
        public static bool IsValidDoubleArray(string[] value)
        {
            // The string element type selects IsValidDouble(string), which uses the current
            // culture, so "1,5" may or may not parse depending on the machine's settings.
            if (value.Length >= 0)
            {
                if (Array.TrueForAll(value, IsValidDouble))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsValidDouble(double value)
        {
            double val;
            // The value is formatted and parsed back under the same current culture, so the result
            // depends on whether that text form parses.
            if (double.TryParse(value.ToString(), out val))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null value turns into empty text, which does not parse, so null returns false.
        /// </summary>
        public static bool IsValidDouble(double? value)
        {
            double val;
            if (double.TryParse(value.ToString(), out val))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The decimal's text is parsed as a double. Every decimal lies inside the double range, so
        /// the size of the value does not decide the result.
        /// </summary>
        public static bool IsValidDecimal(decimal value)
        {
            double val;
            if (double.TryParse(value.ToString(), out val))
            {
                return true;
            }
            return false;
        }

        public static bool IsValidDouble(string value)
        {
            double val;
            if (double.TryParse(value, out val))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exact, case-sensitive comparison with two codes. "manual" fails, and so does null.
        /// </summary>
        public static bool IsValidAccountType(string value)
        {
            if (value == "Manual" || value == "FinAPI")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Exact, case-sensitive match against three codes.
        /// </summary>
        public static bool IsValidRetirementPlan(string value)
        {
            if (value == "PENSION_WITHOUT_INTEREST" || value == "PENSION_WITH_INTEREST" || value == "ONE_TYPE_INVESTMENT_WITH_INTEREST")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the exact runtime type, so only int[], double[], string[], bool[] and decimal[]
        /// pass. For example, long[] and List&lt;int&gt; fail.
        /// </summary>
        public static bool IsValidArray(object value)
        {
            if (value.GetType() == typeof(int[]) || value.GetType() == typeof(double[]) ||
                value.GetType() == typeof(string[]) || value.GetType() == typeof(bool[]) ||
                value.GetType() == typeof(decimal[]))
            {
                return true;
            }
            return false;
        }

        public static bool IsValidIntArray(int[] value)
        {
            if (value.Length >= 0)
            {
                if (Array.TrueForAll(value, IsValidInt))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The string element type selects IsValidInt(string), so "12" passes and "1.5" or text
        /// outside the int range fails.
        /// </summary>
        public static bool IsValidIntArray(string[] value)
        {
            if (value.Length >= 0)
            {
                if (Array.TrueForAll(value, IsValidInt))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsValidInt(int value)
        {
            int val;
            if (int.TryParse(value.ToString(), out val))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Null turns into empty text, which does not parse, so null returns false.
        /// </summary>
        public static bool IsValidInt(int? value)
        {
            int val;
            if (int.TryParse(value.ToString(), out val))
            {
                return true;
            }

            return false;
        }

        public static bool IsValidLong(long value)
        {
            long val;
            if (long.TryParse(value.ToString(), out val))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Null fails the same way as in IsValidInt(int?), through parsing empty text.
        /// </summary>
        public static bool IsValidLong(long? value)
        {
            long val;
            if (long.TryParse(value.ToString(), out val))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Negative values fail first, through the lifted comparison. Null is not below zero, so it
        /// reaches the parse of empty text and fails there. Zero passes.
        /// </summary>
        public static bool IsValidPositiveInt(int? value)
        {
            int val;
            if (value < 0)
                return false;
            if (int.TryParse(value.ToString(), out val))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The current culture applies. " 12 " parses with surrounding whitespace, and "12.0"
        /// fails.
        /// </summary>
        public static bool IsValidInt(string value)
        {
            int val;
            if (int.TryParse(value, out val))
            {
                return true;
            }

            return false;
        }

        public static bool IsString(string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                return true;
            }

            return false;
        }

        public static bool IsValidGuid(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return false;
            }

            // Only the length is checked, not hex digits or hyphens. Any text of 32 or more
            // characters passes.
            if (value.Length < 32)
            {
                return false;
            }

            return true;
        }

        public static bool IsValidGuid(Guid guid)
        {
            // Guid.ToString uses the hyphenated 36-character form, so the length test cannot fail
            // and every Guid, including Guid.Empty, passes.
            var value = guid.ToString();
            if (String.IsNullOrEmpty(value))
            {
                return false;
            }

            if (value.Length < 32)
            {
                return false;
            }

            return true;
        }

        public static bool IsValidSiteUrl(string value)
        {
            return Regex.Match(value, @"^(http:\/\/www\.|https:\/\/www\.|http:\/\/|https:\/\/|HTTP:\/\/WWW\.|HTTPS:\/\/WWW\.|HTTP:\/\/|HTTPS:\/\/)?[a-zA-Z0-9]+([\-\.]{1}[a-zA-Z0-9]+)*\.[a-zA-Z]{2,5}(:[0-9]{1,5})?(\/.*)?$").Success;
        }

        public static bool IsValidBoolean(bool value)
        {
            // A bool can hold only true or false, so every input passes.
            if ((value == true || value == false))
            {
                return true;
            }
            return false;
        }

        public static bool IsLengthMaxOneThousand(string value)
        {
            if (value != null && value.Length <= 1000)
            {
                return true;
            }
            return false;
        }

        public static bool isDouble<T>(T value)
        {
            // Compares the runtime type name. A boxed int? holding a value reports System.Int32,
            // so only values whose runtime type is double pass here.
            if (value.GetType().FullName == "System.Double") return true;
            return false;
        }

        public static bool isInteger<T>(T value)
        {
            // Accepts runtime types Int32 and Int64 only. Int16, byte and unsigned types return
            // false.
            if (value.GetType().FullName == "System.Int32" || value.GetType().FullName == "System.Int64") return true;
            return false;
        }

        public static bool isString<T>(T value)
        {
            if (value.GetType().FullName == "System.String") return true;
            return false;
        }

        #region Metadata
        /// <summary>
        /// The Metadata checks reject null and empty text, while the Seven-Series checks further
        /// down accept it.
        /// </summary>
        public static bool isValidTextLength40(string text)
        {
            if (string.IsNullOrEmpty(text)) return false;
            if (text.Length <= 40) return true;
            else return false;
        }

        #region Metadata ContentIndex
        public static bool isValidMaxTextLength1000(string text)
        {
            if (string.IsNullOrEmpty(text)) return false;
            if (text.Length <= 1000) return true;
            else return false;
        }
        #endregion

        #region Value Rank
        public static bool isValidTextLength200(string text)
        {
            if (string.IsNullOrEmpty(text)) return false;
            if (text.Length <= 200) return true;
            else return false;
        }
        #endregion

        #region AttributeValue
        public static bool isValidNumberOfDigit(double value)
        {
            // The range is 0 to 9,999,999,999 inclusive, so negative values and values of
            // 10,000,000,000 or more fail.
            if (value >= 0 && value <= 9999999999) return true;
            else return false;
        }

        public static bool isValidTextLength50(string text)
        {
            if (string.IsNullOrEmpty(text)) return false;
            if (text.Length <= 50) return true;
            else return false;
        }
        #endregion
        #endregion








        #region Seven-Series
        /// <summary>
        /// The Seven-Series checks accept null and empty text, unlike their Metadata counterparts
        /// with the same limits. Otherwise text passes when it is at most 40 characters long.
        /// </summary>
        public static bool IsTextLength40(string text)
        {
            if (string.IsNullOrEmpty(text)) return true;
            if (text.Length <= 40) return true;
            else return false;
        }

        public static bool IsTextLength50(string text)
        {
            if (string.IsNullOrEmpty(text)) return true;
            if (text.Length <= 50) return true;
            else return false;
        }

        public static bool IsTextLength100(string text)
        {
            if (string.IsNullOrEmpty(text)) return true;
            if (text.Length <= 100) return true;
            else return false;
        }

        public static bool IsTextLength200(string text)
        {
            if (string.IsNullOrEmpty(text)) return true;
            if (text.Length <= 200) return true;
            else return false;
        }

        /// <summary>
        /// Empty text passes. Otherwise up to 1000 characters pass, the same limit as
        /// IsLengthMaxOneThousand, which rejects null.
        /// </summary>
        public static bool IsTextLength1000(string text)
        {
            if (string.IsNullOrEmpty(text)) return true;
            if (text.Length <= 1000) return true;
            else return false;
        }
        #endregion
    }
}
