/*
 * Keeps a process-wide rolling list of recent timestamped entries, each holding a caller label and
 * a description, with every access guarded by one static lock. addToList appends an entry and
 * evicts the oldest entries beyond the cap. getList returns what ValneVo.getNewList produces from
 * the list while the lock is held. getStrFromList formats such a list as comma-separated lines
 * under a header.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace normeto.libs
{
    public class TempLog
    {
        public DateTime date;
        public string typeAndMethodStr;
        public string description;

        private static readonly object tempLog_list_lockObj = new object();
        private static List<TempLog> tempLog_list = new List<TempLog>();
        /// <summary>
        /// This is the cap on retained entries; once it is passed, entries are removed from the
        /// front, oldest first.
        /// </summary>
        private static int tempLog_list_maxCount = 300;

        public static void addToList(TempLog tempLog)
        {
            try
            {
                if (tempLog == null) return;

                lock (tempLog_list_lockObj)
                {
                    tempLog_list.Add(tempLog);

                    // After a single Add at the cap, diff is 1: with 300 entries, adding a 301st
                    // gives 301 - 300 = 1, so index 0 is removed once.
                    int diff = tempLog_list.Count - tempLog_list_maxCount;
                    if (diff > 0)
                    {
                        for (int i = 0; i < diff; i++) tempLog_list.RemoveAt(0);
                    }
                }
            }
            catch (Exception) { }
        }

        public static List<TempLog> getList()
        {
            try
            {
                lock (tempLog_list_lockObj)
                {
                    return opti.utilities.ValneVo.getNewList(tempLog_list);
                }
            }
            catch (Exception) { }

            // Null is returned only when building the list throws.
            return null;
        }

        public TempLog(string typeAndMethodStr, string description)
        {
            this.typeAndMethodStr = typeAndMethodStr;
            this.description = description;
            // The timestamp is the local time at construction, not the time the entry is added to
            // the list.
            this.date = DateTime.Now;
        }

        public static string getStrFromList(List<TempLog> list)
        {
            try
            {
                // A null or empty list yields an empty string, with no header.
                if (!opti.utilities.ValneVo.NotNullOrEmpty(list)) return string.Empty;

                StringBuilder sb = new StringBuilder();
                sb.Append("Date, Type and Method, Description").Append(Environment.NewLine);
                sb.Append("---------------------------------------------------------").Append(Environment.NewLine);

                for (int i = 0; i < list.Count; i++)
                {
                    try
                    {
                        TempLog tempLog = list[i];
                        // Month/day/year on a 12-hour clock with the AM/PM designator taken from
                        // the current culture.
                        sb.Append(tempLog.date.ToString("MM/dd/yyyy h:mm:ss tt")).Append(", ");
                        sb.Append((tempLog.typeAndMethodStr != null)? tempLog.typeAndMethodStr : string.Empty).Append(", ");
                        sb.Append((tempLog.description != null) ? tempLog.description : string.Empty).Append(Environment.NewLine);
                    }
                    catch (Exception) { }
                }

                return sb.ToString();
            }
            catch (Exception) { }

            return string.Empty;
        }
    }
}
