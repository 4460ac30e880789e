/*
 * Writes text into a WinForms RichTextBox either at once or in batches. PrintString finds or
 * creates a ControlTagWrapper kept in the box's Tag. The wrapper's thread-safe queue collects
 * lines, and on first use it starts a repeating 500 ms timer that drains the queue and marshals
 * one joined append onto the UI thread of the box's parent. The wrapper also counts printed lines
 * and empties the box at a cap of 1000. The file also holds UISettings, the root of a
 * ControlSettings tree whose subclasses add child nodes while it is being constructed.
 */
using VelteRix;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using normeto.opti.utilities;

using System.Timers;
using System.Drawing;

namespace ElteVel
{
    public static class NORMETORtb_Timed //for printing strings to rtb timed updates
    {
        #region Core

        public static void PrintString(RichTextBox rtb, Color textColor, string eventText)
        {
            PrintString(rtb, textColor, eventText, false);
        }

        /// <summary>
        /// With dontInvoke true the text is written at once on the calling thread; otherwise it is
        /// only queued for the timer. Any exception is swallowed, so a failed print gives no sign.
        /// </summary>
        public static void PrintString(RichTextBox rtb, Color textColor, string eventText, bool dontInvoke)
        {
            try
            {
                // A disposed box, or null or empty text, returns without creating a wrapper.
                if (!(rtb != null && !rtb.IsDisposed) || string.IsNullOrEmpty(eventText)) return;

                if (!dontInvoke)
                {
                    ControlTagWrapper ctrlTagWrap = null;

                    ///<see cref="NORMETORtb_Timed.print"/> --- <see cref="ControlTagWrapper"/>
                    lock (rtb)
                    {
                        // Locking on the box makes concurrent callers share one wrapper per box.
                        // Tag is overwritten only when it holds something other than a
                        // ControlTagWrapper.
                        if (rtb.Tag != null && rtb.Tag is ControlTagWrapper)
                            ctrlTagWrap = (ControlTagWrapper)rtb.Tag;
                        else
                        {
                            // The box's parent at this moment becomes the control used for
                            // UI-thread invokes, and it is not looked up again later.
                            ctrlTagWrap = new ControlTagWrapper(rtb.Parent, rtb, 1000);
                            rtb.Tag = ctrlTagWrap;
                        }
                    }

                    ctrlTagWrap.addLine(eventText, textColor);
                }
                else
                {
                    print(rtb, eventText, textColor);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Timer path, run on the UI thread. lineCount is the number of queued lines joined into
        /// text. The cap is checked before appending: with count 998 and a batch of 5, the batch is
        /// added and the count becomes 1003, so the next batch first clears the box and restarts
        /// the count at its own size.
        /// </summary>
        public static void print(ControlTagWrapper ctrlTagWrap, String text, int lineCount)
        {
            if (!(ctrlTagWrap.rtb != null && !ctrlTagWrap.rtb.IsDisposed) || string.IsNullOrEmpty(text))
                return;


            if (ctrlTagWrap.printedLineCount >= ctrlTagWrap.maxLineCount)
            {
                ctrlTagWrap.rtb.Text = String.Empty;
                ctrlTagWrap.printedLineCount = 0;
            }

            ctrlTagWrap.rtb.AppendText(text);
            ctrlTagWrap.printedLineCount += lineCount;
            ctrlTagWrap.rtb.ScrollToCaret();
        }

        //deprecated method. instead, add new lines to the ControlTagWrapper's (Line) queue. they will be printed using <see cref="print"/> on a timer at an interval.
        public static void print(RichTextBox rtb, String text, Color textColor)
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
                    ctrlTagWrap = new ControlTagWrapper(rtb.Parent, rtb, 1000);
                    rtb.Tag = ctrlTagWrap;
                }
            }

            // Appends on the calling thread, so the caller must already be on the box's UI thread.
            rtb.AppendText(text + Environment.NewLine);
            ctrlTagWrap.printedLineCount++;
            // This check follows the append, so when the count reaches 1000 the box is emptied
            // just after that line is written, and counting restarts at 0.
            if (ctrlTagWrap.printedLineCount >= ctrlTagWrap.maxLineCount)
            {
                ctrlTagWrap.rtb.Text = String.Empty;
                ctrlTagWrap.printedLineCount = 0;
            }
            ctrlTagWrap.rtb.ScrollToCaret();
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
            /// Returns null for a null or empty list, which print treats as nothing to write. Every
            /// line gets a trailing newline, so two lines give "a", newline, "b", newline.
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
        //note: this is same for WPF base apps... but for WPF, use WPF_.NORMETORtb.ControlTagWrapper.
        public class ControlTagWrapper : IDisposable
        {
            public readonly object lockObj = new object();

            /// <summary>
            /// Control whose UI thread the timer callback marshals onto.
            /// </summary>
            private Control invokeCtrl;

            public RichTextBox rtb;
            public long maxLineCount;

            public Queue_ThreadSafe<Line> lineQueue;
            /// <summary>
            /// Lines appended since the last clear. Only the print methods change it.
            /// </summary>
            public long printedLineCount;

            public System.Timers.Timer printTimer;

            public ControlTagWrapper()
            { lineQueue = new Queue_ThreadSafe<Line>(); }

            public ControlTagWrapper(Control invokeCtrl, RichTextBox rtb, long maxLineCount)
                : this()
            {
                this.invokeCtrl = invokeCtrl;
                this.rtb = rtb; this.maxLineCount = maxLineCount;
            }

            public void Dispose()
            {
                // Each teardown step is wrapped on its own, so a failure in one does not skip the
                // others.
                try { printTimer.Elapsed -= printTimer_elapsed; } catch (Exception) { }
                try { printTimer.Stop(); } catch (Exception) { }
                BasicUtilities.Dispose(printTimer);
            }

            public void addLine(string text, Color textColor)
            {
                if (string.IsNullOrEmpty(text)) return;

                // The line is queued before the timer check, so the first tick after the timer
                // starts picks it up.
                lineQueue.Enqueue(new Line(text, textColor));

                lock (lockObj)
                {
                    // lockObj allows only one timer per wrapper even when lines arrive from
                    // several threads. Once started, the timer keeps firing every 500 ms.
                    if (printTimer == null)
                    {
                        //print the lines every 500 ms.
                        printTimer = new System.Timers.Timer(500);
                        printTimer.Elapsed += new ElapsedEventHandler(printTimer_elapsed);
                        printTimer.Start();
                    }
                }
            }

            public void printTimer_elapsed(object sender, ElapsedEventArgs e)
            {
                // Runs on a thread-pool thread. DequeueAll empties the queue in one step, so each
                // line is printed once. On an empty tick the text is null and print does nothing.
                List<Line> lineList = lineQueue.DequeueAll();
                string text = Line.generateStrFromList(lineList);

                UIHelper.UIThreadInvoke(invokeCtrl, () =>
                    {
                        NORMETORtb_Timed.print(this, text, ValneVo.getCount(lineList));
                    });
            }
        }
        #endregion
    }



 /// <summary>
/// class to initialize and hold settings for an entire UI control structure, with nested structure including children (<see cref="ControlSettings"/>) that contain UI properties to access and update specific UI elements if desired.
/// </summary>
[Serializable]
public class UISettings : ControlSettings
{
    #region Data
    public int acctid;
    public string title;

    //for storing additional objects if needed.
    public List<object> objList;

    /// <summary>
    /// Every constructor chains here, so setControlNameList runs under the list lock and sort
    /// follows, both before acctid, title and objList are assigned and before any subclass
    /// constructor body runs. Overrides cannot rely on those fields.
    /// </summary>
    public UISettings()
    {
        setControlNameListMain();
    }

    public UISettings(List<object> objList)
        : this(0, null, objList)
    {
    }

    public UISettings(int acctid)
        : this(acctid, null)
    {
    }

    public UISettings(string title)
        : this(0, title)
    {
    }

    public UISettings(int acctid, string title)
        : this(acctid, title, null)
    {
    }

    public UISettings(int acctid, string title, List<object> objList)
        : this()
    {
        this.acctid = acctid; this.title = title; this.objList = objList;
    }
    #endregion

    #region Init

    protected void setControlNameListMain()
    {
        lock (ctrlStngsListLockObj)
        {
            setControlNameList();
        }

        sort();
    }

    //NOTE: override with appropriate sub classes. add child nodes where applicable.
    protected virtual void setControlNameList()
    {
    }

    /// <summary>
    /// Public entry to the protected tree copy. Only enabled and visible of child nodes whose names
    /// match in both trees are copied, at every depth.
    /// </summary>
    public void setFromOther(UISettings other)
    {
        if (other == null) return;

        base.setFromOther(other);
    }
    #endregion

    #region Update UI
    
    //set UI elements' enabled/disabled and visible statuses accordingly.
    public void updateUI()
    {
        // Walks the child nodes only; the root's own control and flags are not applied.
        baseUpdateUI();
    }
    #endregion
}
}
