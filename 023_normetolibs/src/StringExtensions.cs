/*
 * Takes a substring between two indices, end exclusive: "abcdef".DoSubString(1,4) gives "bcd".
 */
namespace normeto.libs
{
    public static class StringExtensions
    {
        public static string DoSubString(this string doSubStringArray, int start, int end)
        {
            return doSubStringArray.Substring(start, end - start);
        }
    }
}
