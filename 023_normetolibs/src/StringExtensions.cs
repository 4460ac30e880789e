namespace normeto.libs
{
    public static class StringExtensions
    {
        public static string DoSubString(string doSubStringArray, int start, int end)
        {
            return doSubStringArray.Substring(start, end - start);
        }
    }
}
