/*
 * Writes text into a WPF RichTextBox through a ControlTagWrapper kept in the box's Tag. The
 * wrapper's queue, line count and 1000-line cap work as in the WinForms version. The dispatcher
 * callback calls print with the wrapper, which empties the whole document once the cap is reached,
 * then appends and scrolls to the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using normeto.opti.utilities;

using System.Windows.Documents;
using VelteRix;
using System.Timers;

using System.Windows.Threading;

namespace ElteVel.WPF_
{
    /// <summary>
    /// WPF counterpart of NORMETORtb_Timed. Here addLine prints right away through the main thread
    /// dispatcher, with no timer.
    /// </summary>
    public static class NORMETORtb
    {
        /// <summary>
        /// Only the direct path, dontInvoke true, uses dontInvoke_scrollToCaret. By default the
        /// text goes through the wrapper. Exceptions are swallowed.
        /// </summary>
        public static void PrintString(RichTextBox rtb, Color textColor, string eventText, bool dontInvoke = false, bool dontInvoke_scrollToCaret = true)
        {
            try
            {
                if (rtb == null || string.IsNullOrEmpty(eventText)) return;

                if (!dontInvoke)
                {
                    ControlTagWrapper ctrlTagWrap = null;

                    ///<see cref="NORMETORtb_Timed.print"/> --- <see cref="ControlTagWrapper"/>
                    lock (rtb)
                    {
                        // Locking on the box keeps one wrapper per box when several threads print.
                        if (rtb.Tag != null && rtb.Tag is ControlTagWrapper)
                            ctrlTagWrap = (ControlTagWrapper)rtb.Tag;    
                        else
                        {
                            ctrlTagWrap = new ControlTagWrapper(rtb, 1000);
                            rtb.Tag = ctrlTagWrap;
                        }
                    }
                    ctrlTagWrap.addLine(eventText, textColor);
                }
                else
                {
                    print(rtb, eventText, textColor, dontInvoke_scrollToCaret);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Runs on the dispatcher thread. The cap is checked before appending, so a batch can carry
        /// the count past 1000 before the next call clears it.
        /// </summary>
        public static void print(ControlTagWrapper ctrlTagWrap, String text, int lineCount)
        {
            if (ctrlTagWrap.rtb == null || string.IsNullOrEmpty(text))
                return;

            if (ctrlTagWrap.printedLineCount >= ctrlTagWrap.maxLineCount)
            {
                // A WPF RichTextBox has no Text property, so a TextRange from ContentStart to
                // ContentEnd with empty Text is used to remove the whole document.
                TextRange range = new TextRange(ctrlTagWrap.rtb.Document.ContentStart, ctrlTagWrap.rtb.Document.ContentEnd);
                range.Text = String.Empty;

                ctrlTagWrap.printedLineCount = 0;
            }

            ctrlTagWrap.rtb.AppendText(text);
            ctrlTagWrap.printedLineCount += lineCount;
            ctrlTagWrap.rtb.ScrollToEnd();
        }

        //deprecated method. instead, add new lines to the ControlTagWrapper's (Line) queue. they will be printed using <see cref="print"/> on a timer at an interval.
        public static void print(RichTextBox rtb, String text, Color textColor, bool scrollToCaret = true)
        {
            if (rtb == null || string.IsNullOrEmpty(text))
                return;

            ControlTagWrapper ctrlTagWrap = null;

            ///<see cref="NORMETORtb_Timed.print"/> --- <see cref="ControlTagWrapper"/>
            lock (rtb)
            {
                if (rtb.Tag != null && rtb.Tag is ControlTagWrapper)
                    ctrlTagWrap = (ControlTagWrapper)rtb.Tag;
                else
                {
                    ctrlTagWrap = new ControlTagWrapper(rtb, 1000);
                    rtb.Tag = ctrlTagWrap;
                }
            }

            // Runs on the calling thread, which must own the box.
            rtb.AppendText(text + Environment.NewLine);
            ctrlTagWrap.printedLineCount++;
            // The check follows the append, so the line that brings the count to 1000 is cleared
            // along with everything else.
            if (ctrlTagWrap.printedLineCount >= ctrlTagWrap.maxLineCount)
            {
                TextRange range = new TextRange(ctrlTagWrap.rtb.Document.ContentStart, ctrlTagWrap.rtb.Document.ContentEnd);
                range.Text = String.Empty;

                ctrlTagWrap.printedLineCount = 0;
            }

            if (scrollToCaret)
                ctrlTagWrap.rtb.ScrollToEnd();
        }

        public class Line
        {
            public string text;
            public Color textColor;

            public Line(string text, Color textColor)
            {
                this.text = text; this.textColor = textColor;
            }

            /// <summary>
            /// Returns null for a null or empty list, which print ignores. Each line ends with a
            /// newline.
            /// </summary>
            public static string generateStrFromList(List<Line> list)
            {
                if (!(ValneVo.NotNullOrEmpty(list))) return null;

                StringBuilder sb = new StringBuilder();

                foreach (Line line in list)
                    sb.Append(line.text).Append(Environment.NewLine);

                return sb.ToString();
            }
        }

        //class to wrap around the rtb's Tag property. message queue is tracked here along with other rtb related data.
        public class ControlTagWrapper : IDisposable
        {
            public readonly object lockObj = new object();

            public RichTextBox rtb;
            public long maxLineCount;

            public Queue_ThreadSafe<Line> lineQueue;
            public long printedLineCount;

            public System.Timers.Timer printTimer;

            public ControlTagWrapper()
            { lineQueue = new Queue_ThreadSafe<Line>(); }

            public ControlTagWrapper(RichTextBox rtb, long maxLineCount)
                : this()
            {
                this.rtb = rtb; this.maxLineCount = maxLineCount;
            }

            public void Dispose()
            {
                BasicUtilities.Dispose(printTimer);
            }

            public void addLine(string text, Color textColor)
            {
                if (string.IsNullOrEmpty(text)) return;

                lineQueue.Enqueue(new Line(text, textColor));

                // DequeueAll can also take lines enqueued by other threads at the same moment, so
                // one call may print several lines and another none. An empty drain yields null
                // text, which print skips.
                List<Line> lineList = lineQueue.DequeueAll();
                string printStr = Line.generateStrFromList(lineList);

                // The text and line count are fixed before dispatch, so the callback does not read
                // the queue again.
                UIHelper.UIThreadInvoke_WPF(UIHelper.MainThreadDispatcher, ()=>
                    {
                        NORMETORtb.print(this, printStr, ValneVo.getCount(lineList));
                    });
            }
        }
    }
}
