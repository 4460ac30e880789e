/*
 * Writes text into a WinForms RichTextBox from any thread, and saves or loads the box's content as
 * RTF bytes. Each box gets one ControlTagWrapper stored in its Tag, created on first use under a
 * lock on the box. The wrapper holds the line count, the line limit (1000 when created here) and
 * the parent control used to reach the UI thread. PrintString normally hands text to the wrapper's
 * addLine, which batches queued lines and prints them through a UI-thread invoke; dontInvoke
 * prints directly on the calling thread instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VelteRix;
using normeto.opti.utilities;
using Timer = System.Timers.Timer;

namespace ElteVel {
    public static class NORMETORtb {
    #region StaticFuncts

        /// <summary>
        /// All exceptions are swallowed, so logging never throws into the caller. With dontInvoke
        /// set, the caller must already be on the box's UI thread, as WinForms requires for direct
        /// control access.
        /// </summary>
        public static void PrintString(RichTextBox rtb, Color textColor, string eventText, bool dontInvoke = false, bool dontInvoke_scrollToCaret = true) {
            try {
                if ((rtb != null && !rtb.IsDisposed == true) && (string.IsNullOrEmpty(eventText) == false)) {
                    if (dontInvoke == false) {
                        ControlTagWrapper ctrlTagWrap = null;
                        // The lock makes concurrent first calls share one wrapper; a Tag holding
                        // anything other than a ControlTagWrapper is replaced.
                        lock (rtb) {
                            if ((rtb.Tag != null) && (rtb.Tag is ControlTagWrapper)) ctrlTagWrap = (ControlTagWrapper)rtb.Tag;
                            else { ctrlTagWrap = new ControlTagWrapper(rtb.Parent, rtb, 1000); rtb.Tag = ctrlTagWrap; }
                        }
                        ctrlTagWrap.addLine(eventText, textColor);
                    }
                    else print(rtb, eventText, textColor, dontInvoke_scrollToCaret);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The limit is tested before appending, so a batch lands in a freshly cleared box. For
        /// example, 998 counted lines plus a batch of 5 gives 1003, and the next batch clears the
        /// box first.
        /// </summary>
        public static void print(ControlTagWrapper ctrlTagWrap, string text, int lineCount) {
            if ((ctrlTagWrap.rtb != null && !ctrlTagWrap.rtb.IsDisposed == true) && (String.IsNullOrEmpty(text) == false)) {
                if (!(ctrlTagWrap.printedLineCount < ctrlTagWrap.maxLineCount)) { ctrlTagWrap.rtb.Text = String.Empty; ctrlTagWrap.printedLineCount = 0; }
                ctrlTagWrap.rtb.AppendText(text); ctrlTagWrap.printedLineCount += lineCount;//print
                ctrlTagWrap.rtb.ScrollToCaret();
            }
        }

        public static void print(RichTextBox rtb, string text, Color textColor, bool scrollToCaret = true) {
            if (rtb == null || string.IsNullOrEmpty(text)) return;
            ControlTagWrapper ctrlTagWrap = null;
            lock (rtb) {
                if ((rtb.Tag != null) && (rtb.Tag is ControlTagWrapper)) ctrlTagWrap = (ControlTagWrapper)rtb.Tag;
                else { ctrlTagWrap = new ControlTagWrapper(rtb.Parent, rtb, 1000); rtb.Tag = ctrlTagWrap; }
            }
            // This path counts after appending, so the line that brings the count to maxLineCount
            // is cleared along with the rest.
            rtb.AppendText(text + Environment.NewLine); ctrlTagWrap.printedLineCount++;//print
            if (!(ctrlTagWrap.printedLineCount < ctrlTagWrap.maxLineCount)) { ctrlTagWrap.rtb.Text = String.Empty; ctrlTagWrap.printedLineCount = 0; }
            if (scrollToCaret) ctrlTagWrap.rtb.ScrollToCaret();
        }

        /// <summary>
        /// An empty box or any failure returns null.
        /// </summary>
        public static byte[] serializeContent(RichTextBox rtb) {
            if (rtb == null || rtb.Text == null || rtb.Text.Length < 1) return null;
            try {
                using (var fileStream = new MemoryStream()) {
                    rtb.SaveFile(fileStream, RichTextBoxStreamType.RichText);
                    return BasicUtilities.convertStreamToByteArr(fileStream);
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Null or empty input leaves the box untouched, and unreadable RTF fails silently.
        /// </summary>
        public static void deserializeAndSetContent(RichTextBox rtb, byte[] byteArr) {
            if (rtb == null || !NORMETOArray.NotNullOrEmpty(byteArr)) return;
            try {
                using (var ms = BasicUtilities.convertByteArrToStream(byteArr)) {
                    rtb.LoadFile(ms, RichTextBoxStreamType.RichText);
                }
            }
            catch (Exception) { }
        }

    #endregion

    #region Nested Classes/Structs
        public class Line {
            public string text; public Color textColor;

            public Line(string text, Color textColor) {
                this.text = text; this.textColor = textColor;
            }

            /// <summary>
            /// Only the text goes into the result, each entry followed by Environment.NewLine;
            /// colors stay on the Line objects. A list rejected by ValneVo.NotNullOrEmpty yields
            /// null, which print ignores.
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
                lineQueue = new Queue_ThreadSafe<NORMETORtb.Line>();
            }

            public ControlTagWrapper(Control invokeCtrl, RichTextBox rtb, long maxLineCount): this() {
                this.invokeCtrl = invokeCtrl; this.rtb = rtb; this.maxLineCount = maxLineCount;
            }

            public void Dispose() {
                BasicUtilities.Dispose(printTimer);
            }

            /// <summary>
            /// Enqueues the line, then drains the queue with DequeueAll, so a batch can include
            /// lines other threads enqueued meanwhile. The joined text and the drained count go to
            /// print on the UI thread through invokeCtrl.
            /// </summary>
            public void addLine(string text, Color textColor) {
                if (string.IsNullOrEmpty(text)) return;
                lineQueue.Enqueue(new Line(text, textColor));
                List<Line> lineList = lineQueue.DequeueAll();
                string strToAdd = Line.generateStrFromList(lineList);
                ((Action)(() => {
                    UIHelper.UIThreadInvoke(invokeCtrl, () => {
                        print(this, strToAdd, ValneVo.getCount(lineList));
                    });
                }))();
            }
        }
    #endregion
    }
}
