/*
 * Batches lines bound for a WinForms RichTextBox and writes them on the UI thread from a timer.
 * PrintString attaches one ControlTagWrapper per box through its Tag. The wrapper's addLine only
 * queues the line and, on first use, starts a 500 ms System.Timers.Timer. Each tick runs on a pool
 * thread, drains the queue into one string and invokes print on the UI thread through the box's
 * parent control. print appends the batch and clears the box once the counted lines reach the
 * limit (1000 when created here).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VelteRix;
using normeto.opti.utilities;
using Timer = System.Timers.Timer;

namespace ElteVel {
    /// <summary>
    /// Same as NORMETORtb, except lines are queued and printed in batches by a 500 ms timer instead
    /// of on each call.
    /// </summary>
    public static class NORMETORtb_Timed {
    #region StaticFuncts

        /// <summary>
        /// Defaults to the queued, timer-driven path.
        /// </summary>
        public static void PrintString(RichTextBox rtb, Color textColor, string eventText) {
            PrintString(rtb, textColor, eventText, false);
        }

        /// <summary>
        /// Exceptions are swallowed. With dontInvoke set, the line is appended immediately on the
        /// calling thread, bypassing the queue, so that thread must be the box's UI thread.
        /// </summary>
        public static void PrintString(RichTextBox rtb, Color textColor, string eventText, bool dontInvoke) {
            try {
                if ((rtb != null && !rtb.IsDisposed == true) && (string.IsNullOrEmpty(eventText) == false)) {
                    if (dontInvoke == false) {
                        ControlTagWrapper ctrlTagWrap = null;
                        lock (rtb) {
                            if ((rtb.Tag != null) && (rtb.Tag is ControlTagWrapper)) ctrlTagWrap = (ControlTagWrapper)rtb.Tag;
                            else { ctrlTagWrap = new ControlTagWrapper(rtb.Parent, rtb, 1000); rtb.Tag = ctrlTagWrap; }
                        }
                        ctrlTagWrap.addLine(eventText, textColor);
                    }
                    else print(rtb, eventText, textColor);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs on the UI thread once per tick. The limit check comes before the append, so a batch
        /// is never wiped in the same call that adds it. A tick with nothing queued passes null
        /// text and returns without touching the box.
        /// </summary>
        public static void print(ControlTagWrapper ctrlTagWrap, string text, int lineCount) {
            if ((ctrlTagWrap.rtb != null && !ctrlTagWrap.rtb.IsDisposed == true) && (String.IsNullOrEmpty(text) == false)) {
                if (!(ctrlTagWrap.printedLineCount < ctrlTagWrap.maxLineCount)) { ctrlTagWrap.rtb.Text = String.Empty; ctrlTagWrap.printedLineCount = 0; }
                ctrlTagWrap.rtb.AppendText(text); ctrlTagWrap.printedLineCount += lineCount;//print
                ctrlTagWrap.rtb.ScrollToCaret();
            }
        }

        public static void print(RichTextBox rtb, string text, Color textColor) {
            if (rtb == null || string.IsNullOrEmpty(text)) return;
            ControlTagWrapper ctrlTagWrap = null;
            lock (rtb) {
                if ((rtb.Tag != null) && (rtb.Tag is ControlTagWrapper)) ctrlTagWrap = (ControlTagWrapper)rtb.Tag;
                else { ctrlTagWrap = new ControlTagWrapper(rtb.Parent, rtb, 1000); rtb.Tag = ctrlTagWrap; }
            }
            rtb.AppendText(text + Environment.NewLine); ctrlTagWrap.printedLineCount++;//print
            if (!(ctrlTagWrap.printedLineCount < ctrlTagWrap.maxLineCount)) { ctrlTagWrap.rtb.Text = String.Empty; ctrlTagWrap.printedLineCount = 0; }
            ctrlTagWrap.rtb.ScrollToCaret();
        }

    #endregion

    #region Nested Classes/Structs
        public class Line {
            public string text; public Color textColor;

            public Line(string text, Color textColor) {
                this.text = text; this.textColor = textColor;
            }

            /// <summary>
            /// Joins the texts with a newline after each one; colors are not included. A null or
            /// empty list, as judged by ValneVo.NotNullOrEmpty, gives null.
            /// </summary>
            public static string generateStrFromList(List<Line> list) {
                if (!ValneVo.NotNullOrEmpty(list)) return null;
                var sb = new StringBuilder();
                foreach (var line in list) sb.Append(line.text).Append(Environment.NewLine);
                return sb.ToString();
            }
        }

        public class ControlTagWrapper: IDisposable {
            private Control invokeCtrl;
            public RichTextBox rtb;
            public long maxLineCount;
            public Queue_ThreadSafe<Line> lineQueue;//need this for new colored text ffs
            public long printedLineCount;
            public System.Timers.Timer printTimer;
            public readonly object lockObj = new object();

            public ControlTagWrapper() {
                lineQueue = new Queue_ThreadSafe<NORMETORtb_Timed.Line>();
            }

            public ControlTagWrapper(Control invokeCtrl, RichTextBox rtb, long maxLineCount): this() {
                this.invokeCtrl = invokeCtrl; this.rtb = rtb; this.maxLineCount = maxLineCount;
            }

            public void Dispose() {
                // printTimer stays null until the first addLine, so each step is guarded.
                // Unhooking the handler first stops further ticks from reaching
                // printTimer_elapsed.
                try { printTimer.Elapsed -= printTimer_elapsed; } catch (Exception) { }
                try { printTimer.Stop(); } catch (Exception) { }
                BasicUtilities.Dispose(printTimer);
            }

            public void addLine(string text, Color textColor) {
                if (string.IsNullOrEmpty(text)) return;
                lineQueue.Enqueue(new Line(text, textColor));
                // The lock keeps two threads that both see no timer from starting two timers. Once
                // created, the timer runs until Dispose.
                lock (lockObj) {
                    if (printTimer == null) {
                        printTimer = new System.Timers.Timer(500);
                        printTimer.Elapsed += printTimer_elapsed;
                        printTimer.Start();
                    }
                }
            }

            /// <summary>
            /// Fires every 500 ms whether or not lines are waiting. Draining happens before the
            /// invoke, so lines queued after that point wait for the next tick. For example, three
            /// lines added 100 ms apart all go out together on one tick.
            /// </summary>
            public void printTimer_elapsed(object sender, System.Timers.ElapsedEventArgs e) {
                List<Line> lineList = lineQueue.DequeueAll();
                string strToAdd = Line.generateStrFromList(lineList);
                UIHelper.UIThreadInvoke(invokeCtrl, () => {
                    print(this, strToAdd, ValneVo.getCount(lineList));
                });
            }
        }
    #endregion
    }
}
