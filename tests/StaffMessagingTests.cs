/*
 * Sends a staff mail by writing its rows directly, then runs the inbox check as the recipient.
 * Send acts as the sender by setting the shared currentEmp and builds a mail with one To
 * recipient. It inserts a thread first, because the message needs the thread's id and table
 * number, and then inserts the message, its member rows and its Unread action rows. The test
 * switches currentEmp to the recipient for the check and restores the original employee in
 * finally, since Send does not restore it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.libs;
using normeto.libs.Messaging;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 023 staff messaging: a mail written on one employee's compose tab and sent as its Send button does
    // (saveRALNEDORMessage: thread, message, members, Unread actions) is found, unread, by the other employee's
    // message check (the message window's inbox reload: RALNEDORMessageCheck_Task.retrieve with the "to me" filter).
    public class StaffMessagingTests
    {
        // As the compose tab's Send button saves a mail (saveRALNEDORMessage): thread, message, members, Unread actions.
        internal static void Send(Employee from, Employee to, string body)
        {
            // Left set after Send returns; the caller restores the earlier employee.
            NORMETOAdmin.Admin.currentEmp = from;
            // newRALNEDORMessage, the To picker, the body, then Send.
            var msg = new RALNEDORMessage(RALNEDORMessageThread.ThreadType.Mail);
            msg.creatingEmpid = from.empid;
            msg.creatingComputer = NORMETOAdmin.getHostName(true);
            msg.fromEntityType = RALNEDORMessageEntity.EntityType.Employee;
            msg.fromEmpid = from.empid;
            msg.updateReceivingEntities(new List<Employee> { to }, null, RALNEDORMessageEntity.SendingType.To);
            msg.notes = body;
            msg.isDraft = false;
            msg.sentDate = NORMETOClock.getNow();
            var cond = new SqlQueryConditionCollection();
            // The sent_datetime column is picked by name from the mail column list, and the
            // condition built on it matches the message's sent date. That condition is passed to
            // sqlInsertUpdate.
            SqlColumn sentCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sent_datetime"), RALNEDORMessage.SqlColumnListStatic(RALNEDORMessageThread.ThreadType.Mail), SqlColumn.CompareName());
            cond.setColumn(new SqlQueryCondition(new SqlColumnValue(sentCol, msg.sentDate.Value)));
            var thread = new RALNEDORMessageThread(RALNEDORMessageThread.ThreadType.Mail);
            thread.creatingEmpid = from.empid;
            thread.threadType = RALNEDORMessageThread.ThreadType.Mail;
            thread.sqlInsert<RALNEDORMessageThread>();
            // id.Value throws if the insert left the thread without an id.
            msg.threadId = thread.id.Value;
            msg.threadTableNumber = thread.sourceTableNumber;
            Assert.True(msg.sqlInsertUpdate<RALNEDORMessage>(out bool userChanges, cond, true));
            // Member and action rows are generated from the saved message, so they are written
            // only after it.
            foreach (var m in RALNEDORMessage_Message_Member.generateMessageMembers_mail(msg))
                m.sqlInsert<RALNEDORMessage_Message_Member>(true);
            foreach (var a in RALNEDORMessage_User_Action.generateUserActions_mail(msg, RALNEDORMessage_User_Action.ActionType.Unread))
                a.sqlInsert<RALNEDORMessage_User_Action>(true);
        }

        [Fact]
        public void MailFromOneEmployeeIsInTheOthersInbox()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Employee before = admin.currentEmp;
            // Masking with 0xFFFFF keeps the stamp between 0 and 1048575, even when TickCount is
            // negative. A stamp of 1234 gives ids 801234 and 901234, and it also marks the body.
            int stamp = Environment.TickCount & 0xFFFFF;
            Employee from = new Employee { empid = 800000 + stamp, first = "Ann", last = "Sender" };
            Employee to = new Employee { empid = 900000 + stamp, first = "Bob", last = "Reader" };
            string body = "Room 2 is ready " + stamp;
            try
            {
                Send(from, to, body);

                admin.currentEmp = to;
                // The filter limits the check to unread mail for the recipient or this computer.
                var filter = new RALNEDORMessage_Filter { toEmpid = to.empid, toCompName = NORMETOAdmin.getHostName(true), unreadOnly = true };
                var check = new RALNEDORMessageCheck_TaskData(RALNEDORMessageCheck_Task.retrieve, RALNEDORMessageCheck_Task.taskCompleted,
                    RALNEDORMessageCheck_TaskData.TaskType.Retrieve, new List<RALNEDORMessageThread.ThreadType> { RALNEDORMessageThread.ThreadType.Mail }, filter, null);
                new RALNEDORMessageCheck_Task().runTask(check, null, false, null, true);
                Assert.False(NORMETOErrorTracker.containsFatalError(check.errorTracker), check.errorTracker?.ErrorMsg);
                // The stamped body picks out this run's message; Single fails if it is missing or
                // appears twice.
                RALNEDORMessage got = check.mailMsgList.list.Single(m => m.notes == body);
                Assert.Equal(from.empid, got.fromEmpid);
                // The Unread action rows written by Send are what mark the mail unread for the
                // recipient.
                Assert.True(got.unreadToMeOrMyMachine);
            }
            finally { admin.currentEmp = before; }
        }
    }
}
