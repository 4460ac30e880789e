/*
 * Holds one diff input: its int codes, their count, and one modified flag per item, with the flag
 * array sized two larger than the data.
 */
namespace normeto.libs.StringDifference
{
    internal class DiffData
    {
        internal int Length;
        internal int[] data;
        internal bool[] modified;

        internal DiffData(int[] initData)
        {
            data = initData;
            Length = initData.Length;
            modified = new bool[Length + 2];
        }
    }
}
