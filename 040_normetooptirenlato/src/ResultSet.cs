/*
 * Holds paging figures for a response: item count, offset and limit.
 */
namespace normeto.opti.renlato
{
    public class ResultSet
    {
        public int count;
        public int offset;
        public int limit;
    }
}
