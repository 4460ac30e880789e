/*
 * Collects messages with severity levels into an error tracker, and writes text to a log and a
 * rich text box. NORMETOErrorTracker stores items under a lock, counts the Error_Fatal ones, and
 * prints each message followed by its own number of newlines. Its static overloads accept a null
 * tracker: the ref forms create one on demand, and the others do nothing. NORMETOLog sends text to
 * Logger and then to a RichTextBox through NORMETORtb_Timed, using the shared outputRtb and black
 * text by default.
 */
using ElteVel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    [Serializable()]
    public class NORMETOErrorTracker
    {
        private readonly object lockObj = new object();
        private List<Item> itemList = new List<Item>();
        /// <summary>
        /// Only items at level Error_Fatal (or an alias such as Major, Error or Fatal) are counted,
        /// so ErrorCount leaves out warnings and non-fatal errors.
        /// </summary>
        private int errorFatalCount = 0;

        public bool ContainsFatalError { get { return errorFatalCount > 0; } }
        public int ErrorCount { get { return errorFatalCount; } }
        public string ErrorMsg { get { return print(); } }

        public NORMETOErrorTracker() { }

        /// <summary>
        /// Each message is followed by its own newline count, so "A" with 2 and "B" with 1 print as
        /// "A", two newlines, "B", one newline.
        /// </summary>
        public string print()
        {
            if (itemList.Count < 1) return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach(Item item in itemList)
            {
                if (string.IsNullOrEmpty(item.msg)) continue;

                sb.Append(item.msg);
                for (int i = 0; i < item.numOfNewLines; i++) sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        public static bool containsFatalError(NORMETOErrorTracker errorTracker)
        {
            if (errorTracker == null) return false;
            return errorTracker.ContainsFatalError;
        }

        /// <summary>
        /// Because the tracker is passed by ref, a null tracker is replaced by a new one and the
        /// caller's variable holds it afterwards; the non-ref overloads drop the message when given
        /// null.
        /// </summary>
        public static void addStr(ref NORMETOErrorTracker errorTracker, string str, bool isError = true)
        {
            if (errorTracker == null) errorTracker = new NORMETOErrorTracker();
            addStr(errorTracker, str, isError);
        }
        public static void addStr(ref NORMETOErrorTracker errorTracker, string str, Item.Level lvl)
        {
            if (errorTracker == null) errorTracker = new NORMETOErrorTracker();
            addStr(errorTracker, str, lvl);
        }

        public static void addStr(NORMETOErrorTracker errorTracker, string str, bool isError = true)
        {
            if (errorTracker == null) return;
            errorTracker.addStr(str, isError);
        }

        public static void addStr(NORMETOErrorTracker errorTracker, string str, Item.Level lvl)
        {
            if (errorTracker == null) return;
            errorTracker.addStr(str, lvl);
        }

        public void addStr(string str, bool isError = true)
        {
            this.addStr(str, isError, 1);
        }
        public void addStr(string str, Item.Level level)
        {
            this.addStr(str, level, 1);
        }

        /// <summary>
        /// The bool maps only to Warning or Error_Fatal, so the bool overloads never record Message
        /// or Error_NonFatal.
        /// </summary>
        public void addStr(string str, bool isError, int numOfNewLines)
        {
            Item.Level lvl = Item.Level.Warning;
            if (isError) lvl = Item.Level.Error_Fatal;

            this.addStr(str, lvl, numOfNewLines);
        }

        public void addStr(string str, Item.Level level, int numOfNewLines)
        {
            if (string.IsNullOrEmpty(str)) return;

            // On this path, counts below 1 are raised to 1, so each message is followed by at
            // least one newline.
            if (numOfNewLines < 1) numOfNewLines = 1;
            Item item = new Item(str, level, numOfNewLines);

            lock (lockObj)
            {
                itemList.Add(item);
                // Equals compares the enum's underlying value, so aliases such as Error or
                // _3_Unsafe also increase the fatal count.
                if (level.Equals(Item.Level.Error_Fatal)) errorFatalCount++;
            }
        }

        /// <summary>
        /// The Item instance itself is stored and its newline count is not clamped. Because
        /// combineFromOther passes the same instances on, a later addLines on either tracker
        /// changes what both of them print.
        /// </summary>
        public void add(Item item)
        {
            if (item == null || string.IsNullOrEmpty(item.msg)) return;

            lock (lockObj)
            {
                itemList.Add(item);
                if (item.level.Equals(Item.Level.Error_Fatal)) errorFatalCount++;
            }
        }

        public static void addLines(NORMETOErrorTracker errorTracker, int numOfNewLines)
        {
            if (errorTracker == null) return;
            errorTracker.addLines(numOfNewLines);
        }

        /// <summary>
        /// Widens the gap after the most recent message only. It does nothing when there are no
        /// items, and values below 1 become 1.
        /// </summary>
        public void addLines(int numOfNewLines)
        {
            if (numOfNewLines < 1) numOfNewLines = 1;

            lock (lockObj)
            {
                if (itemList.Count < 1) return;

                Item item = itemList[itemList.Count - 1];
                item.numOfNewLines += numOfNewLines;
            }
        }

        public void combineFromOther(NORMETOErrorTracker other)
        {
            if (other == null) return;

            List<Item> otherItemList = null;
            // The other tracker's list is copied under its own lock, and the items are then added
            // under this tracker's lock, so the two locks are never held together. The fatal count
            // is rebuilt from each item's level as it is added.
            lock (other.lockObj)
            {
                otherItemList = ValneVo.getNewList(other.itemList);
            }

            if (!ValneVo.NotNullOrEmpty(otherItemList)) return;
            foreach (Item item in otherItemList) this.add(item);
        }

        public class Item
        {
            public string msg;
            public Level level;
            public int numOfNewLines;

            public Item(string msg, Level level, int numOfNewLines)
            {
                this.msg = msg;
                this.level = level;
                this.numOfNewLines = numOfNewLines;
            }

            /// <summary>
            /// The aliases share underlying values (Message 0, Warning 1, Error_NonFatal 2,
            /// Error_Fatal 3), so, for example, Major, Error, ERROR and Fatal are all 3, cannot be
            /// told apart at run time, and ToString may return any of their names.
            /// </summary>
            public enum Level
            {
                Message,
                Warning,
                Error_NonFatal,
                Error_Fatal,
                Minor = Error_NonFatal,
                Major = Error_Fatal,
                // Other names the callers use.
                _0_Notice = Message,
                _1_Safe = Warning,
                _2_Error = Error_NonFatal,
                _3_Unsafe = Error_Fatal,
                Normal = Message,
                Info = Message,
                NOTE = Message,
                Success = Message,
                WARNING = Warning,
                Nonfatal = Error_NonFatal,
                Error = Error_Fatal,
                ERROR = Error_Fatal,
                Fatal = Error_Fatal
            }
        }
    }

    public class NORMETOLog
    {
        /// <summary>
        /// This shared box is the one used by the printToLog overloads that take no box argument.
        /// </summary>
        public static RichTextBox outputRtb;

        public static bool printToLog(string text)
        {
            return printToLog(text, Color.Black);
        }

        public static bool printToLog(string text, Color textColor)
        {
            return printToLog(outputRtb, text, textColor);
        }

        /// <summary>
        /// Null or empty text is ignored. Text goes to Logger first, then to the box. An exception
        /// from either is swallowed, so a failed Logger write also skips the box. Returns whether
        /// the text was written.
        /// </summary>
        public static bool printToLog(RichTextBox outputRtb, string text, Color textColor)
        {
            try
            {
                if (string.IsNullOrEmpty(text)) return false;

                StringBuilder sb = new StringBuilder();
                sb.Append(text);

                Logger.Write(sb.ToString());
                NORMETORtb_Timed.PrintString(outputRtb, textColor, sb.ToString(), false);
                return true;
            }
            catch (Exception) { return false; }
        }
    }
}
