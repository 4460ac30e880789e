/*
 * Appends coloured lines to a RichTextBox from any thread, marshalling the call to the UI thread
 * when needed. A ControlTagWrapper kept in the box's Tag counts the lines and tells the caller
 * when to clear the box, so the text never grows past a cap.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace normeto.opti.utilities
{
    public class NORMETORtb
    {
        #region nested type: ControlTagWrapper

        /// <summary>
        /// Line counter stored in a control's Tag; its lock makes addLine atomic when several
        /// threads log to one box.
        /// </summary>
        public class ControlTagWrapper
        {
            public readonly object lockObj = new object();

            public ControlTagWrapper(long maxLineCount)
            {
                this.maxLineCount = maxLineCount;
            }

            public long maxLineCount;
            public List<string> logLines;
            public long lineCount;

            /// <summary>
            /// Example with maxLineCount 300: lines are added until lineCount is 299. The next call
            /// sees 299 + 1 &gt;= 300, sets shouldClear, drops the stored lines and restarts the
            /// count at 1 with the new text. Null text is ignored and never clears.
            /// </summary>
            public void addLine(string text, out bool shouldClear)
            {
                lock (lockObj)
                {
                    shouldClear = false;
                    if (text == null) return;
                    if (lineCount + 1 >= maxLineCount)
                    {
                        shouldClear = true;
                        logLines = null;
                        lineCount = 0;
                    }
                    ValneVo.Add(ref logLines, text);
                    lineCount++;
                }
            }
        }

        #endregion

        public static void PrintString(RichTextBox rtb, Color textColor, string eventText)
        {
            PrintString(rtb, textColor, eventText, false);
        }

        /// <summary>
        /// Null boxes and empty text are ignored. Off the UI thread, the call is re-posted with
        /// BeginInvoke and returns at once; dontInvoke skips that check when the caller is already
        /// on the UI thread.
        /// </summary>
        public static void PrintString(RichTextBox rtb, Color textColor, string eventText, bool dontInvoke)
        {
            if (rtb == null || string.IsNullOrEmpty(eventText)) return;
            lock (rtb)
            {
                if (!dontInvoke)
                {
                    if (rtb.InvokeRequired)
                    {
                        rtb.BeginInvoke(new MethodInvoker(() => { PrintString(rtb, textColor, eventText); }));
                        return;
                    }
                }
                //manage tag
                ControlTagWrapper tag = null;
                if (rtb.Tag != null && rtb.Tag is ControlTagWrapper) tag = (ControlTagWrapper)rtb.Tag;
                else
                {
                    // A box seen for the first time gets a tag capped at 300 lines, replacing any
                    // Tag of another type.
                    tag = new ControlTagWrapper(300);
                    rtb.Tag = tag;
                }
                bool shouldClear = false;
                tag.addLine(eventText, out shouldClear);
                if (shouldClear) rtb.Text = string.Empty;
                //print
                rtb.SelectionStart = rtb.Text.Length;
                rtb.SelectionColor = textColor;
                if (rtb.Lines.Length == 0)
                {
                    rtb.AppendText(eventText);
                    rtb.ScrollToCaret();
                    rtb.AppendText(Environment.NewLine);
                }
                else
                {
                    rtb.AppendText(eventText + Environment.NewLine);
                    rtb.ScrollToCaret();
                }
            }
        }
    }
}
