/*
 * Holds notices aimed at kinds of recipients, each with a title, message, dates and an optional
 * follow-up action, and shows them through a custom message box. One process-wide list is built
 * lazily on the first call to getNotificationList, under double-checked locking, and
 * createNotificationList fills it with hard-coded entries in ascending id order. Every caller gets
 * the same list instance, so a change made through one reference is seen by all later callers. A
 * cached comparer orders notifications by id.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.ComponentModel;

namespace WelneVex
{
    public class Notification
    {
        /// <summary>
        /// The id comparer sorts on this value; the built-in entries use 3, 4 and 5.
        /// </summary>
        public long id;
        /// <summary>
        /// Stays null when the id-only constructor is used.
        /// </summary>
        public List<RecipientType> recipientTypeList;
        public bool anyHieIntegrationEnabled;
        /// <summary>
        /// The built-in entries pass null here and false for anyHieIntegrationEnabled.
        /// </summary>
        public List<Int32> hieTypeEnabledList;

        public string title;
        public string message;
        public DateTime date;
        /// <summary>
        /// Stored as given and never checked against each other, so a start after the end is not
        /// rejected here.
        /// </summary>
        public DateTime? effectiveStartDate;
        public DateTime? effectiveEndDate;
        /// <summary>
        /// Null for notices that carry no follow-up action; of the built-in entries only id 5 sets
        /// one.
        /// </summary>
        public ActionType? actionType;

        /// <summary>
        /// Every other field keeps its default: both lists and both strings null, the flag false,
        /// date DateTime.MinValue, and the nullable fields null.
        /// </summary>
        public Notification(long id)
        {
            this.id = id;
        }

        /// <summary>
        /// Wraps the single recipientType in a new one-element list, so both multi-field
        /// constructors leave recipientTypeList non-null.
        /// </summary>
        public Notification(long id, RecipientType recipientType, bool anyHieIntegrationEnabled, List<Int32> enabledHieIntegrationTypeList, string title, string message, DateTime date, DateTime? effectiveStartDate, DateTime? effectiveEndDate, ActionType? actionType = null)
        {
            this.id = id;
            this.recipientTypeList = new List<RecipientType>() { recipientType };
            this.anyHieIntegrationEnabled = anyHieIntegrationEnabled;
            this.hieTypeEnabledList = enabledHieIntegrationTypeList;
            this.title = title;
            this.message = message;
            this.date = date;
            this.effectiveStartDate = effectiveStartDate;
            this.effectiveEndDate = effectiveEndDate;
            this.actionType = actionType;
        }

        /// <summary>
        /// Keeps a reference to the caller's list rather than a copy, so later edits to that list
        /// show up in this notice.
        /// </summary>
        public Notification(long id, List<RecipientType> recipientTypeList, bool anyHieIntegrationEnabled, List<Int32> enabledHieIntegrationTypeList, string title, string message, DateTime date, DateTime? effectiveStartDate, DateTime? effectiveEndDate, ActionType? actionType = null)
        {
            this.id = id;
            this.recipientTypeList = recipientTypeList;
            this.anyHieIntegrationEnabled = anyHieIntegrationEnabled;
            this.hieTypeEnabledList = enabledHieIntegrationTypeList;
            this.title = title;
            this.message = message;
            this.date = date;
            this.effectiveStartDate = effectiveStartDate;
            this.effectiveEndDate = effectiveEndDate;
            this.actionType = actionType;
        }

        /// <summary>
        /// Hands the stored title and message to CustomMessageBox.ShowBox, so whatever strings the
        /// fields hold at call time are displayed.
        /// </summary>
        public void show()
        {
            CustomMessageBox.ShowBox(title, message, true);
        }

        private static bool notificationList_isInit = false;
        private static readonly object notificationList_lockObj = new object();
        private static List<Notification> notificationList = null;

        /// <summary>
        /// The first call builds and fills the shared list; every later call skips the lock and
        /// returns that same instance.
        /// </summary>
        public static List<Notification> getNotificationList() //on first app load
        {
            if (!notificationList_isInit) //improve performance by doing a preliminary check outside the lock statement
            {
                lock (notificationList_lockObj) //placing a lock will prevent double execution from multithreading
                {
                    if (!notificationList_isInit)
                    {
                        // The flag is set only after creation returns, so if creation throws, the
                        // flag stays false and the next call runs creation again on the same list.
                        Notification.createNotificationList(ref Notification.notificationList);
                        Notification.notificationList_isInit = true;
                    }
                }
            }
            return Notification.notificationList;
        }

        /// <summary>
        /// Taking the list by ref lets this method create it when null; when it already exists,
        /// entries are appended to what is there.
        /// </summary>
        private static void createNotificationList(ref List<Notification> notificationList)
        {
            if (notificationList == null) notificationList = new List<Notification>();
            System.Text.StringBuilder titleBuilder = null, messageBuilder = null;

            // Each block always runs and replaces both builders with new ones, so no text carries
            // over from one entry to the next.
            if (true) //MIPS attestation - flagging test patients
            {
                titleBuilder = new System.Text.StringBuilder("URGENT - MIPS Attestation - QPP - Submission of Testing/Non Real-World Patient Data");
                messageBuilder = new System.Text.StringBuilder("If you're attesting for MIPS this year through the QPP site, expect to in the future, or are interested in flagging test/non-real world patients, ")
                    .Append("please continue reading.").Append(Environment.NewLine).Append(Environment.NewLine)

                    .Append("In GarteLix version 4.7.24 or higher, there's now a CheckBox labeled \"Test Patient\" on the top right of the Add Patient page and Patient page.").Append(Environment.NewLine).Append(Environment.NewLine)

                    .Append("Checking that CheckBox will flag a patient as a test patient, so that data is excluded by default from the MU Report and the new CQM Report.").Append(Environment.NewLine).Append(Environment.NewLine)

                    .Append("If you know there are test/non-real world patients in your Crystal database, and you're attesting for MIPS this year or have done so already, ")
                    .Append("it's recommended that you flag each test patient, re-run the MU Report and the CQM Report, and re-enter and re-upload that data on the QPP site.");
                // Addressed to doctors, with a start date but no end date.
                notificationList.Add(
                    new Notification(
                        id: 3,
                        recipientType: Notification.RecipientType.Doctor,
                        anyHieIntegrationEnabled: false,
                        enabledHieIntegrationTypeList: null,
                        title: titleBuilder.ToString(),
                        message: messageBuilder.ToString(),
                        date: new DateTime(2019, 2, 5),
                        effectiveStartDate: new DateTime(2019, 2, 5),
                        effectiveEndDate: default(DateTime?)
                    )
                );
            }

            if (true) //MIPS attestation - Meaningful Use Measures
            {
                titleBuilder = new System.Text.StringBuilder("URGENT - MIPS Attestation - QPP - Meaningful Use Measures");
                messageBuilder = new System.Text.StringBuilder("If you're attesting for MIPS this year through the QPP site or expect to in the future, please continue reading.")
                    .Append(Environment.NewLine).Append(Environment.NewLine)

                    .Append("The Meaningful Use Measures have changed dramatically for Meaningful Use Stage 3.").Append(Environment.NewLine).Append(Environment.NewLine)

                    .Append("Please read the new Meaningful Use Measures Tutorial document. It's linked under Help in the MenuBar.");
                // Addressed to doctors, with neither a start nor an end date set.
                notificationList.Add(
                    new Notification(
                        id: 4,
                        recipientType: Notification.RecipientType.Doctor,
                        anyHieIntegrationEnabled: false,
                        enabledHieIntegrationTypeList: null,
                        title: titleBuilder.ToString(),
                        message: messageBuilder.ToString(),
                        date: new DateTime(2019, 3, 13),
                        effectiveStartDate: default(DateTime?),
                        effectiveEndDate: default(DateTime?)
                    )
                );
            }

            if (true) //audit log - offer master admins to disable it
            {
                titleBuilder = new System.Text.StringBuilder("Audit Log - MIPS Attestation - QPP - Meaningful Use");
                messageBuilder = new System.Text.StringBuilder("The Audit Log, which inherently increases database traffic and can negatively affect GarteLix's performance, is currently enabled.")
                    .Append(Environment.NewLine).Append(Environment.NewLine)

                    .Append("You're required to keep the Audit Log enabled if you're going to be attesting for MIPS.").Append(Environment.NewLine).Append(Environment.NewLine)

                    .Append("Since you're a master admin, you have the permissions to disable the Audit Log. Would you like to disable it?");
                // The only built-in entry addressed to master admins and the only one with an
                // action type, here DisableAuditLog.
                notificationList.Add(
                    new Notification(
                        id: 5,
                        recipientType: Notification.RecipientType.MasterAdmin,
                        anyHieIntegrationEnabled: false,
                        enabledHieIntegrationTypeList: null,
                        title: titleBuilder.ToString(),
                        message: messageBuilder.ToString(),
                        date: new DateTime(2020, 10, 7),
                        effectiveStartDate: default(DateTime?),
                        effectiveEndDate: default(DateTime?),
                        actionType: Notification.ActionType.DisableAuditLog
                    )
                );
            }
        }

        /// <summary>
        /// The Description attribute carries the human-readable label for each value.
        /// </summary>
        public enum ActionType
        {
            [Description("Disable Audit Log")]
            DisableAuditLog,
        }

        /// <summary>
        /// Besides the two specific roles, Any is available as a recipient value; none of the
        /// built-in entries uses it.
        /// </summary>
        public enum RecipientType
        {
            [Description("Master Admin")]
            MasterAdmin,
            [Description("Doctor")]
            Doctor,
            [Description("Any")]
            Any,
        }

        [NonSerialized]
        private static IComparer<Notification> IdComparer = null;
        /// <summary>
        /// Creates the comparer on first request and then returns the cached instance.
        /// </summary>
        public static IComparer<Notification> CompareId()
        {
            if (Notification.IdComparer == null) Notification.IdComparer = new Notification.ComparerClasses.CompareId();
            return Notification.IdComparer;
        }

        public class ComparerClasses
        {
            public class CompareId : IComparer<Notification>
            {
                /// <summary>
                /// Forwards to CompareStatic, so the IComparer path and direct static calls use the
                /// same ordering rule.
                /// </summary>
                public int Compare(Notification x, Notification y)
                {
                    return CompareStatic(x, y);
                }

                /// <summary>
                /// Orders by id alone through the long comparer, so two notices with equal ids
                /// compare as equal; a null argument throws when its id is read.
                /// </summary>
                public static int CompareStatic(Notification x, Notification y)
                {
                    return NORMETOLong.CompareNormal().Compare(x.id, y.id);
                }
            }

        }
    }
}
