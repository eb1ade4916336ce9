/*
 * Calls the static checks of ValidatorHelpers directly, with no validator, store or user. The
 * tests are grouped into dates, numbers, phone numbers, email addresses and lengths, and each
 * assertion pins one accepted or rejected input at the edge of a helper.
 */
using Xunit;
using static TagValidators.ValidatorHelpers;

namespace TagValidators.Tests
{
    public class ValidatorHelpersTests
    {
        [Fact]
        public void Dates()
        {
            // Built from today's day so it sits exactly on the lower edge of IsValidDateTime: this
            // value passes and one day earlier fails.
            var limit = new DateTime(1900, 12, DateTime.Today.Day);
            Assert.True(IsValidDateTime(limit));
            Assert.False(IsValidDateTime(limit.AddDays(-1)));
            Assert.False(IsValidDateTime((DateTime?)null));
            Assert.False(IsValidDateTime("not a date"));
            // IsValidDate accepts a null DateTime and yesterday but rejects today. The string
            // overload rejects null and an impossible month 13.
            Assert.True(IsValidDate((DateTime?)null));
            Assert.False(IsValidDate(DateTime.Today));
            Assert.True(IsValidDate(DateTime.Today.AddDays(-1)));
            Assert.True(IsDateOfBirthGreaterToday(DateTime.Today));
            Assert.False(IsValidDateOfBirth(DateTime.Today));
            Assert.False(IsValidDate((string)null));
            Assert.False(IsValidDate("1970-13-45"));
            // isValidDoB lets a FormatException escape on unparsable text instead of returning
            // false.
            Assert.Throws<FormatException>(() => isValidDoB("not a date"));
            // Exactly eighteen years before today's UTC date passes; one day later fails.
            Assert.True(IsMCGValidDoB(DateTime.UtcNow.Date.AddYears(-18)));
            Assert.False(IsMCGValidDoB(DateTime.UtcNow.Date.AddYears(-18).AddDays(1)));
        }

        [Fact]
        public void Numbers()
        {
            Assert.True(IsPercentValue("100"));
            Assert.False(IsPercentValue("100.5"));
            Assert.False(IsPercentValue("abc"));
            // Zero counts as positive for IsPositiveValue, while negative or non-numeric text
            // fails.
            Assert.True(IsPositiveValue("0"));
            Assert.False(IsPositiveValue("-1"));
            Assert.False(IsPositiveValue("x"));
            // 2147483648 is one above int.MaxValue, so it fails the positive-int check.
            Assert.False(IsPositiveIntValue("2147483648"));
            Assert.False(IsPositiveIntValue((int?)null));
            Assert.False(IsPositiveValue(double.NaN as double?));
            // Infinity passes the double IsValid while NaN fails.
            Assert.True(IsValid(double.PositiveInfinity));
            Assert.False(IsValid(double.NaN));
            Assert.False(IsValid(new[] { "one" }));
            // An empty bool array passes but an empty long array fails, so the result depends on
            // the overload.
            Assert.True(IsValidArray(new bool[0]));
            Assert.False(IsValidArray(new long[0]));
            Assert.True(IsValidDoubleArray(new[] { "1.5", "2" }));
            Assert.False(IsValidDoubleArray(new[] { "1.5", "x" }));
        }

        [Fact]
        public void PhoneNumbers()
        {
            Assert.True(IsValidTelephoneNumber("+49 (30) 123456"));
            Assert.False(IsValidTelephoneNumber("12345"));
            Assert.True(IsValidPhoneNumber("+123-4567"));
            Assert.False(IsValidPhoneNumber("12 34"));
            Assert.False(IsValidPhoneNumber("1"));
            // Commas are accepted in a plain-text phone list, but 51 digits exceed its length
            // limit.
            Assert.True(isValidPhoneNumPlainText("1,,2"));
            Assert.False(isValidPhoneNumPlainText(new string('1', 51)));
            Assert.True(isValidFax("+1 (555) 123/4"));
            Assert.False(isValidFax("fax: 1"));
        }

        [Fact]
        public void EmailAddresses()
        {
            Assert.True(IsValidEmail("first.last@example.com"));
            Assert.True(IsValidEmail("a@mail.my-site.com"));
            Assert.False(IsValidEmail("a@b"));
            // isValidEmail accepts a display name followed by the address in angle brackets.
            Assert.True(isValidEmail("Name <a@b.c>"));
            Assert.False(isValidEmail(" "));
            // A list holding only a comma and spaces passes. One bad entry fails the whole list,
            // and so does a single long address.
            Assert.True(isValidEmailPlainText(" , "));
            Assert.True(isValidEmailPlainText("a@b.c, d@e.f"));
            Assert.False(isValidEmailPlainText("a@b.c, nope"));
            Assert.False(isValidEmailPlainText(new string('a', 45) + "@b.com"));
        }

        [Fact]
        public void Lengths()
        {
            // IsTextLengthValid accepts null and rejects 251 characters. IsLengthMaxFifty rejects
            // null.
            Assert.True(IsTextLengthValid(null));
            Assert.False(IsTextLengthValid(new string('a', 251)));
            Assert.True(IsLengthValid(new string('a', 50)));
            Assert.False(IsLengthMaxFifty(null));
            Assert.False(IsIntLengthValid("1234567890"));
            Assert.True(IsValid(" "));
            Assert.False(IsValid(""));
            // 32 characters pass IsValidGuid and 31 fail, with no hex check on the 32 x's.
            Assert.True(IsValidGuid(new string('x', 32)));
            Assert.False(IsValidGuid(new string('x', 31)));
            // A site URL with no scheme but with a port and a path passes; the capitalised "Http"
            // scheme fails.
            Assert.True(IsValidSiteUrl("example.com:8080/a"));
            Assert.False(IsValidSiteUrl("Http://example.com"));
        }
    }
}
