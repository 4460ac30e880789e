/*
 * Opens a window showing a record's data before and after one audit-log change. The constructor
 * builds two read-only text boxes that show Loading... and starts a rebuild task. That task
 * receives this form in its data list and two delegates from AbeoLibsExtend.AuditLog.Process.
 * load3 then copies the before and after strings into the boxes. Closing the window stops the
 * task. load3 ignores results that arrive after the task is cancelled or the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using U = normeto.opti.utilities;

namespace Insight3
{
    /// <summary>
    /// Shows what one logged change did: the record's data before and after it, rebuilt from the
    /// audit log by AuditLog_RecordAction.Task.rebuild, which calls load3 when done.
    /// </summary>
    public class AuditLog_ChangesViewer : Form
    {
        private AuditLog_RecordAction log;
        private AuditLog_RecordAction.Task task;
        private TextBox beforeTB, afterTB;

        public AuditLog_ChangesViewer(AuditLog_RecordAction _log)
        {
            log = _log;
            this.Text = "Audit Log Changes";
            this.Size = new Size(900, 600);
            this.StartPosition = FormStartPosition.CenterParent;

            Label descLabel = new Label();
            descLabel.Dock = DockStyle.Top;
            descLabel.Height = 40;
            // With a null log, the description label stays empty.
            descLabel.Text = log != null ? log.ToString() : "";
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.SplitterDistance = 440;
            beforeTB = newBox("Loading...");
            afterTB = newBox("Loading...");
            // Each Fill box is added before its Top label, so the label is docked first and the
            // box takes the remaining space. The same order holds for split and descLabel below.
            split.Panel1.Controls.Add(beforeTB);
            split.Panel1.Controls.Add(newLabel("Before"));
            split.Panel2.Controls.Add(afterTB);
            split.Panel2.Controls.Add(newLabel("After"));
            this.Controls.Add(split);
            this.Controls.Add(descLabel);

            // The task is kept in a field so OnFormClosed can stop it.
            task = new AuditLog_RecordAction.Task();
            AuditLog_RecordAction.Task.TaskData data = new AuditLog_RecordAction.Task.TaskData(AuditLog_RecordAction.Task.rebuild, null, false, true, false,
                AuditLog_RecordAction.Task.TaskData.TaskType.Rebuild, log, null, new List<object>() { this });
            data.rebuildCheckProcWrapDelegate = AbeoLibsExtend.AuditLog.Process.rebuildCheckProcWrap;
            data.auditLogChangesViewer_load3 = AbeoLibsExtend.AuditLog.Process.auditLogChangesViewer_load3;
            task.runTask(data, true);
        }

        private static TextBox newBox(string text)
        {
            TextBox tb = new TextBox();
            tb.Multiline = true;
            tb.ReadOnly = true;
            tb.ScrollBars = ScrollBars.Both;
            tb.WordWrap = false;
            tb.Dock = DockStyle.Fill;
            tb.Text = text;
            return tb;
        }

        private static Label newLabel(string text)
        {
            Label l = new Label();
            l.Text = text;
            l.Dock = DockStyle.Top;
            l.Height = 20;
            return l;
        }

        /// <summary>Shows the rebuilt before and after data; called back from the rebuild task.</summary>
        public void load3(AuditLog_RecordAction.Task.TaskData procWrap)
        {
            // Results for a cancelled task or a disposed form are dropped, so a late callback
            // never writes to closed controls.
            if (procWrap == null || U.ThreadWrapper.cancelled(procWrap.threadWrap) || this.IsDisposed)
                return;
            // The text is set through UIThreadInvoke so the boxes are changed on the form's
            // thread, whichever thread calls load3. Null strings show as empty.
            U.UIHelper.UIThreadInvoke(this, new MethodInvoker(() =>
            {
                beforeTB.Text = procWrap.preDataStr ?? "";
                afterTB.Text = procWrap.postDataStr ?? "";
            }));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stopping the task on close ends the rebuild once the window is gone.
            if (task != null) task.stop();
            base.OnFormClosed(e);
        }
    }
}
