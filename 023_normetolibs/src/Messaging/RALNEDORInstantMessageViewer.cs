/*
 * Shows one instant-message thread in a window, with at most one live window per thread id, held
 * in a static dictionary under a lock. show creates or reuses that window, refills it through
 * reloadMessages and puts the cursor in the writing box. reloadMessages reads every message of the
 * thread in SelThreadId mode, sorts them and writes one line per message. Sending saves a message
 * row and then one Unread action for each thread member other than the sender. It then clears the
 * box and reloads with the new message as the focus. The dictionary entry is dropped when the
 * window closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs.Messaging
{
    /// <summary>
    /// The window of one instant-message thread: the thread's messages, oldest first, and a box
    /// to write the next one. One window is kept open per thread.
    /// </summary>
    public class RALNEDORInstantMessageViewer : Form
    {
        private static readonly object viewers_lockObj = new object();
        private static readonly Dictionary<long, RALNEDORInstantMessageViewer> viewers = new Dictionary<long, RALNEDORInstantMessageViewer>();

        private readonly RALNEDORMessageThread thread;
        private readonly RichTextBox messagesRtb;
        private readonly TextBox newMessageTb;
        private readonly Button sendBtn;

        /// <summary>
        /// Shows the window of thread, opening it when none is open. focusMsg, when given, is
        /// scrolled to; newThread skips reading messages, since a new thread has none.
        /// </summary>
        public static void show(RALNEDORMessageThread thread, RALNEDORMessage focusMsg, bool newThread)
        {
            // Windows are keyed by thread id, and messages are read by it, so a thread without an
            // id shows nothing.
            if (thread == null || !thread.id.HasValue)
                return;
            RALNEDORInstantMessageViewer viewer;
            lock (viewers_lockObj)
            {
                // A disposed window can't be shown again, so a new one replaces it under the same
                // id.
                if (!viewers.TryGetValue(thread.id.Value, out viewer) || viewer.IsDisposed)
                {
                    viewer = new RALNEDORInstantMessageViewer(thread);
                    viewers[thread.id.Value] = viewer;
                }
            }
            // With newThread set, a reused window keeps the text it already shows.
            if (!newThread)
                viewer.reloadMessages(focusMsg);
            viewer.Show();
            viewer.BringToFront();
            viewer.newMessageTb.Focus();
        }

        private RALNEDORInstantMessageViewer(RALNEDORMessageThread thread)
        {
            this.thread = thread;
            // Falls back to a fixed title when the thread has no description.
            Text = string.IsNullOrEmpty(thread.description) ? "Instant Message" : thread.description;
            Size = new Size(420, 480);

            messagesRtb = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
            newMessageTb = new TextBox { Dock = DockStyle.Fill, Multiline = true };
            sendBtn = new Button { Dock = DockStyle.Right, Text = "Send", Width = 75 };
            sendBtn.Click += sendBtn_Click;
            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 70 };
            // Docked controls are laid out from the last added to the first. The button takes the
            // right edge first and the text box fills what is left.
            bottom.Controls.Add(newMessageTb);
            bottom.Controls.Add(sendBtn);
            // For the same reason, the bottom panel docks before the message box fills the rest of
            // the window.
            Controls.Add(messagesRtb);
            Controls.Add(bottom);
            // The writing box is multiline but does not accept Return, so Enter clicks Send.
            AcceptButton = sendBtn;
            // Dropping the entry on close makes the next show build a fresh window.
            FormClosed += (s, e) => { lock (viewers_lockObj) viewers.Remove(thread.id.Value); };
        }

        private void reloadMessages(RALNEDORMessage focusMsg)
        {
            RALNEDORMessageList msgList = new RALNEDORMessageList(RALNEDORMessageThread.ThreadType.InstantMessage);
            // When the read fails, the window keeps its previous text.
            if (!msgList.select(RALNEDORMessageList.MessageSearchMode.SelThreadId, thread.sourceTableNumber, thread.id, null, null, null, null, null, null, null, null, null, false, null, null, false))
                return;
            // A null list becomes empty, so the window is still cleared.
            List<RALNEDORMessage> list = msgList.getNewList() ?? new List<RALNEDORMessage>();
            ValneVo.Sort(ref list, RALNEDORMessage.CompareSentDateAndId());

            messagesRtb.Clear();
            int focusStart = -1;
            foreach (RALNEDORMessage msg in list)
            {
                // The offset is taken before the focused message's line is appended, so it marks
                // where that line starts.
                if (focusMsg != null && msg.id == focusMsg.id)
                    focusStart = messagesRtb.TextLength;
                StringBuilder sb = new StringBuilder();
                // An employee sender is written as "#" and the empid, otherwise the computer name,
                // e.g. "#12 (date): hello".
                sb.Append(msg.fromEntityType.Equals(RALNEDORMessageEntity.EntityType.Employee) ? ("#" + msg.fromEmpid) : msg.fromComputerName);
                if (msg.sentDate.HasValue)
                    sb.Append(" (").Append(msg.sentDate.Value.ToString("g")).Append(")");
                sb.Append(": ").Append(msg.notes).Append(Environment.NewLine);
                messagesRtb.AppendText(sb.ToString());
            }
            // The view scrolls to the focused line when it was found, otherwise to the end, where
            // the latest line stands.
            messagesRtb.SelectionStart = focusStart >= 0 ? focusStart : messagesRtb.TextLength;
            messagesRtb.ScrollToCaret();
        }

        /// <summary>
        /// Saves the written message from the current employee (or this machine when no one is
        /// signed in) and marks it unread for the thread's other members.
        /// </summary>
        private void sendBtn_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only text sends nothing.
            string text = newMessageTb.Text.Trim();
            if (text.Length == 0)
                return;

            // An empid above 0 is a signed-in employee; otherwise the message comes from this
            // machine.
            int empid = NORMETOAdmin.Admin.getCurrentEmpid();
            string compName = NORMETOAdmin.getHostName(true);
            RALNEDORMessage msg = new RALNEDORMessage(RALNEDORMessageThread.ThreadType.InstantMessage);
            msg.threadTableNumber = thread.sourceTableNumber;
            msg.threadId = thread.id;
            msg.creatingEmpid = empid > 0 ? (int?)empid : null;
            msg.creatingComputer = compName;
            msg.fromEntityType = empid > 0 ? RALNEDORMessageEntity.EntityType.Employee : RALNEDORMessageEntity.EntityType.Machine;
            msg.fromEmpid = empid > 0 ? empid : 0;
            msg.fromComputerName = empid > 0 ? null : compName;
            msg.notes = text;
            msg.sentDate = NORMETOClock.getNow();
            // Returning before Clear keeps the text in the box when the insert fails.
            if (!msg.sqlInsert<RALNEDORMessage>())
            {
                CustomMessageBox.ShowBox("Error", "The message could not be sent.");
                return;
            }

            // The list stays null until the first action is built.
            List<RALNEDORMessage_User_Action> unread = null;
            if (thread.MemberListCont.list != null)
            {
                foreach (RALNEDORMessage_Thread_Member member in thread.MemberListCont.list)
                {
                    bool success;
                    RALNEDORMessage_User_Action action;
                    if (member.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee))
                    {
                        // The sender gets no Unread mark for their own message.
                        if (member.empid == empid) continue;
                        action = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.InstantMessage, msg.sourceTableNumber, msg.id, member.empid, RALNEDORMessage_User_Action.ActionType.Unread, out success);
                    }
                    else
                    {
                        // Machine names are compared ignoring case and stored upper-cased.
                        if (string.Equals(member.computerName, compName, StringComparison.OrdinalIgnoreCase)) continue;
                        action = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.InstantMessage, msg.sourceTableNumber, msg.id, NORMETOString.ToUpper(member.computerName), RALNEDORMessage_User_Action.ActionType.Unread, out success);
                    }
                    // Only actions whose construction reported success are inserted.
                    if (success)
                        ValneVo.Add(ref unread, action);
                }
            }
            // All Unread actions go in with one multi-row insert.
            if (ValneVo.NotNullOrEmpty(unread))
                NORMETOObject.sqlInsertMultiple<RALNEDORMessage_User_Action>(unread.ToArray());

            newMessageTb.Clear();
            // The sent message is passed as the focus for the reload.
            reloadMessages(msg);
        }
    }
}
