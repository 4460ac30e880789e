/*
 * Checks three helpers with fixed inputs: phone numbers pulled out of free text, a full name split
 * into first, middle and last, and insertion into a list kept in sorted order.
 */
using System.Collections.Generic;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // The lowest layer: the string and list helpers that the rest of the program calls.
    public class UtilitiesTests
    {
        [Fact]
        public void PhoneNumbersAreFoundInFreeText()
        {
            var found = NORMETOString.getPhoneNumberList("call (555)123-4567 or 555 1234 now\nfax 12-34");
            // The spaced number comes back with its space removed and the short 12-34 is left out;
            // text with no number gives null, not an empty list.
            Assert.Equal(new List<string> { "(555)123-4567", "5551234" }, found);
            Assert.Null(NORMETOString.getPhoneNumberList("no number here"));
        }

        [Fact]
        public void NamesAreSplitWithAndWithoutComma()
        {
            NORMETOString.getNameParts("Doe, John Q", out string first, out string middle, out string last);
            Assert.Equal(new[] { "John", "Q", "Doe" }, new[] { first, middle, last });
            NORMETOString.getNameParts("John Quincy Adams", out first, out middle, out last);
            Assert.Equal(new[] { "John", "Quincy", "Adams" }, new[] { first, middle, last });
        }

        [Fact]
        public void SortedInsertKeepsOrderAndRefusesMatches()
        {
            var list = new List<string>();
            foreach (var s in new[] { "m", "c", "x", "a" })
                Assert.True(ValneVo.InsertIntoSortedList(ref list, s, System.StringComparer.Ordinal));
            Assert.Equal(new List<string> { "a", "c", "m", "x" }, list);
            // A value already present is refused and the list is left as it was, while true as the
            // last argument lets the duplicate in, making five items.
            Assert.False(ValneVo.InsertIntoSortedList(ref list, "c", System.StringComparer.Ordinal));
            Assert.True(ValneVo.InsertIntoSortedList(ref list, "c", System.StringComparer.Ordinal, true));
            Assert.Equal(5, list.Count);
        }
    }
}
