/*
 * Runs an HL7 v2 integration with one external health-information exchange. A TCP listener
 * receives ADT, ZMS and SIU messages; handleMessage turns each into an hl7_record, and a
 * queue-based Task stores it and builds the ACK reply. A timer calls import_timer_Elapsed, which
 * runs Task.importAndExport synchronously: stored records become patients and insurance rows, and
 * queued invoice messages are sent. submitInvoice builds a DFT^P03 financial message from an
 * invoice through SubHL7MessageGenerator, sends it, and either marks the invoice submitted or
 * queues it for the next export run. The listener, export, submit and acknowledge paths each read
 * the remote and local endpoints from Settings, which are deserialized from INI XML.
 */
using normeto.libs.Import;
using normeto.libs.UI;
using normeto.opti.utilities;
using VelteRix;
using NHapi.Base.Model;
using NHapi.Base.Parser;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;
using WordsMatching;
using static VelteRix.NORMETOStackTrace;
using static normeto.libs.NORMETOAdmin;
using static normeto.libs.HIESystem;

namespace normeto.libs
{
    /// <summary>
    /// One shared instance, reached through SystemProp, owns the listener, the import timer and two
    /// lazily computed enable flags. The nested Task class holds the static work methods the
    /// listener and timer schedule. Dispose releases the listener and timer, so code that starts
    /// them must call Dispose at shutdown.
    /// </summary>
    public class EyecareLeadersSystem : HIESystem, IDisposable
    {
        #region Singleton

        /// <summary>
        /// Passes no task data to the HIESystem base. SystemProp creates the shared instance
        /// through this constructor. Because the constructor is public, nothing stops other code
        /// from creating separate instances that would not share the cached settings or flags.
        /// </summary>
        public EyecareLeadersSystem() : base((NORMETOTaskData)null) { }

        /// <summary>
        /// Once this flag is true, SystemProp skips the lock and returns the stored instance. It is
        /// only set after the assignment to system, so a reader that sees true also finds a
        /// non-null instance.
        /// </summary>
        private static bool system_isInit = false;
        /// <summary>
        /// A private lock object, so outside code cannot take the same monitor and block creation
        /// of the shared instance.
        /// </summary>
        private static readonly object system_lockObj = new object();
        private static EyecareLeadersSystem system;
        public static EyecareLeadersSystem SystemProp
        {
            get
            {
                // Double-checked creation: the outer test avoids locking on every call once the
                // instance exists. The inner test, made under the lock, stops a second thread that
                // waited on the lock from building another instance.
                if (!system_isInit)
                {
                    lock (system_lockObj)
                    {
                        if (!system_isInit)
                        {
                            system = new EyecareLeadersSystem();
                            system_isInit = true;
                        }
                    }
                }

                return system;
            }
        }

        #endregion Singleton

        /// <summary>
        /// Returned by ServiceName. It is static, so it is available before any instance exists.
        /// </summary>
        public static readonly string serviceName = "Eyecare Leaders";

        /// <summary>
        /// A relative folder name. Export and submitInvoice join it to
        /// AppDomain.CurrentDomain.BaseDirectory and write outgoing DFT messages there as text
        /// files before sending.
        /// </summary>
        private static string temp_directory_name = "EyecareLeaders_temp";

        /// <summary>
        /// Cached by attemptStartListener the first time the INI XML deserializes, and passed into
        /// the TaskData that handleMessage creates. It is only loaded while null, so later INI
        /// edits do not reach the listener through this field. importAndExport and submitInvoice
        /// read their own fresh copy each run.
        /// </summary>
        private EyecareLeadersSystem.Settings settings;

        public sealed override string ServiceName
        {
            get { return serviceName; }
        }

        /// <summary>
        /// Called by the HIESystem base to record which HIE enum value this class represents. The
        /// same value tags the hl7_record rows created and selected in this file.
        /// </summary>
        protected override void setHie()
        {
            hie = HIE.EyecareLeaders;
        }

        public override bool AlwaysUpload
        {
            get { return true; }
        }

        #region integrationActive

        /// <summary>
        /// Public so other code can read or reset it. While false, the next IntegrationActive read
        /// consults the INI data. Once true, the stored result is reused and the INI data is not
        /// read again.
        /// </summary>
        public bool integrationActive_isInit = false;
        private readonly object integrationActive_lockObj = new object();
        /// <summary>
        /// Null means "not read yet". Both the normal path and the exception path give it a value
        /// before the init flag is set.
        /// </summary>
        private bool? integrationActive = null;
        public bool IntegrationActive
        {
            get
            {
                // Same double-checked pattern as SystemProp: the unlocked test serves repeat calls
                // cheaply, and the locked re-test stops two threads from both reading the INI
                // data.
                if (!this.integrationActive_isInit)
                {
                    lock (this.integrationActive_lockObj)
                    {
                        if (!this.integrationActive_isInit)
                        {
                            if (!this.integrationActive.HasValue)
                            {
                                try
                                {
                                    // Reads the "enabled" element from the INI entry holding the
                                    // integration's enable XML. Any exception, such as a missing
                                    // entry or an unparsable value, is treated as disabled. The
                                    // finally block marks the value initialised even on failure,
                                    // so a broken entry is not retried on every call.
                                    this.integrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(INI_FID_Types.EyecareLeadersIntegrationEnabled), "enabled");
                                }
                                catch (Exception)
                                {
                                    this.integrationActive = false;
                                }
                                finally
                                {
                                    this.integrationActive_isInit = true;
                                }
                            }
                        }
                    }
                }

                // Falls back to false if the nullable somehow has no value. The empty catch only
                // guards the read of the already computed field.
                bool booleanToReturn = false;

                try
                {
                    if (integrationActive.HasValue)
                        booleanToReturn = integrationActive.Value;
                }
                catch (Exception) { }

                return booleanToReturn;
            }
        }

        #endregion integrationActive

        #region integrationActiveForCurrentUser

        /// <summary>
        /// Same caching scheme as integrationActive_isInit, but it depends on the current employee,
        /// which is why the setter below can clear it.
        /// </summary>
        public bool integrationActiveForCurrentUser_isInit = false;
        private readonly object integrationActiveForCurrentUser_lockObj = new object();
        private bool? integrationActiveForCurrentUser = null;

        public bool? IntegrationActiveForCurrentUser
        {
            get
            {
                if (!this.integrationActiveForCurrentUser_isInit)
                {
                    lock (this.integrationActiveForCurrentUser_lockObj)
                    {
                        if (!this.integrationActiveForCurrentUser_isInit)
                        {
                            if (!this.integrationActiveForCurrentUser.HasValue)
                            {
                                try
                                {
                                    // All four conditions must hold: an admin object exists, a
                                    // current employee exists, that employee's per-user
                                    // integration flag is set, and the global IntegrationActive is
                                    // true. The && chain short-circuits, so a null Admin or
                                    // currentEmp yields false instead of throwing.
                                    this.integrationActiveForCurrentUser = NORMETOAdmin.Admin != null
                                            && NORMETOAdmin.Admin.currentEmp != null
                                            && NORMETOAdmin.Admin.currentEmp.eclImwEnabledForUser
                                            && EyecareLeadersSystem.SystemProp.IntegrationActive;
                                }
                                catch (Exception)
                                {
                                    this.integrationActiveForCurrentUser = false;
                                }
                                finally
                                {
                                    this.integrationActiveForCurrentUser_isInit = true;
                                }
                            }
                        }
                    }
                }

                bool booleanToReturn = false;

                try
                {
                    if (integrationActiveForCurrentUser.HasValue)
                        booleanToReturn = integrationActiveForCurrentUser.Value;
                }
                catch (Exception) { }

                return booleanToReturn;
            }
            // Assigning null clears the init flag and the stored value, so the next read
            // recomputes the result for whoever is now the current employee. Assigning true or
            // false stores that value. The getter only computes while the field is null, so a
            // stored non-null value is returned as it is.
            set
            {
                if (!value.HasValue)
                    integrationActiveForCurrentUser_isInit = false;

                lock (integrationActiveForCurrentUser_lockObj)
                {
                    integrationActiveForCurrentUser = value;
                }
            }
        }

        #endregion integrationActiveForCurrentUser

        #region listener

        /// <summary>
        /// Guards creation and start of the listener, so concurrent calls to attemptStartListener
        /// share one Subscriber2.
        /// </summary>
        private readonly object listener_lockObj = new object();
        private HL7Listener.Subscriber2 listener = null;

        /// <summary>
        /// Guards the lazy creation of the queue task and its TaskData in handleMessage, which the
        /// listener can call from several connections.
        /// </summary>
        private readonly object listener_handleReceivedMsg_task_lockObj = new object();
        /// <summary>
        /// Created on the first received message. It drains HandleReceivedMessage_QueueItem objects
        /// through Task.handleReceivedMessage one at a time in enqueue order.
        /// </summary>
        private Task listener_handleReceivedMsg_task = null;
        private Task.TaskData listener_handleReceivedMsg_taskData = null;

        /// <summary>
        /// Releases the listener socket and the import timer. BasicUtilities.Dispose is handed
        /// fields that may still be null if attemptStartListener never got far enough to create
        /// them.
        /// </summary>
        public void Dispose()
        {
            BasicUtilities.Dispose(listener);
            BasicUtilities.Dispose(import_timer);
        }

        /// <summary>
        /// Starting point for the integration. It returns early, logging why, if the integration is
        /// disabled, the settings XML is missing, fails to deserialize or is incomplete, or if
        /// either endpoint cannot be resolved. Otherwise it starts the HL7 listener on the local
        /// endpoint and, if no import timer exists yet, launches the first import run, which then
        /// keeps itself scheduled.
        /// </summary>
        public void attemptStartListener()
        {
            NORMETOLog.printToLog(getTypeAndMethodStr(true) + "START");

            StringBuilder sb = null;

            if (!IntegrationActive)
            {
                NORMETOLog.printToLog(getTypeAndMethodStr(true) + "END, iMedicware Integration not active");

                return;
            }

            // Settings are loaded only on the first successful call. Later calls reuse the cached
            // object even if the INI entry has changed.
            if (this.settings == null)
            {
                string str = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(INI_FID_Types.EyecareLeadersIntegrationData), "settings");
                if (string.IsNullOrEmpty(str))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("END, failed to retrieve settings XML from INI Files->EyecareLeadersIntegrationData");
                    NORMETOLog.printToLog(sb.ToString());

                    return;
                }

                this.settings = NORMETOAdmin.XmlDeserializeFromString<EyecareLeadersSystem.Settings>(str);
            }

            // XmlDeserializeFromString is expected to return null on bad XML, which this check
            // turns into a logged early exit.
            if (this.settings == null)
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("END, failed to deserialize settings XML");
                NORMETOLog.printToLog(sb.ToString());

                return;
            }

            // ready() requires both IP strings to be non-empty and both ports to have values. That
            // is what lets the .Value reads of the ports below proceed without a null check.
            if (!this.settings.ready())
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("END, settings are invalid");
                NORMETOLog.printToLog(sb.ToString());

                return;
            }

            IPAddress remotelip = null;
            bool remoteipSuccess = IPAddress.TryParse(this.settings.RemoteListenerIp, out remotelip);
            if (!remoteipSuccess)
            {
                IPAddress[] ipArr = BasicUtilities.getIpAddressesForHostName(this.settings.RemoteListenerIp);
                remotelip = NORMETOArray.getItemAtIndex(ipArr, 0);
                remoteipSuccess = remotelip != null;
            }
            int remoteport = this.settings.RemoteListenerPort.Value;

            IPAddress locallip = null;
            bool locallipSuccess = IPAddress.TryParse(this.settings.LocalListenerIp, out locallip);
            if (!locallipSuccess)
            {
                IPAddress[] ipArr = BasicUtilities.getIpAddressesForHostName(this.settings.LocalListenerIp);
                locallip = NORMETOArray.getItemAtIndex(ipArr, 0);
                locallipSuccess = locallip != null;
            }
            int localport = this.settings.LocalListenerPort.Value;

            // Both addresses must resolve, even though only the local one is used to bind the
            // listener here. A bad remote setting also stops the listener from starting.
            if (!remoteipSuccess || !locallipSuccess)
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("END, settings are invalid - remote and/or local IP address is invalid");
                NORMETOLog.printToLog(sb.ToString());

                return;
            }
            else
            {
                NORMETOLog.printToLog(getTypeAndMethodStr(true) + "starting listener");

                lock (this.listener_lockObj)
                {
                    // The Subscriber2 object is built only once and receives handleMessage as its
                    // callback. start() still runs on every call, so a second attemptStartListener
                    // restarts the existing listener object instead of binding a new one.
                    if (this.listener == null)
                        this.listener = new HL7Listener.Subscriber2(new IPEndPoint(locallip, localport), handleMessage, new object());
                    this.listener.start();
                }

                lock (this.import_lockObj)
                {
                    // If no timer exists yet, the first import runs as a background NORMETOTask.
                    // That call to import_timer_Elapsed creates the timer and subscribes it, so
                    // later calls to attemptStartListener find the timer and do not start another
                    // chain.
                    if (this.import_timer == null)
                        new NORMETOTask().runTask(new NORMETOTaskData((NORMETOTaskData data) => { import_timer_Elapsed(null, null); }, null, true, false));
                }

                NORMETOLog.printToLog(getTypeAndMethodStr(true) + "END");
            }
        }

        #endregion listener

        #region import_timer

        /// <summary>
        /// Guards every read and write of import_timer, including the stop, unsubscribe,
        /// resubscribe and start steps in import_timer_Elapsed and the null check in
        /// attemptStartListener.
        /// </summary>
        private readonly object import_lockObj = new object();
        private System.Timers.Timer import_timer = null;

        /// <summary>
        /// Runs one import-and-export pass and reschedules itself. The timer is stopped and its
        /// handler removed before the work, and re-added and started after it, so a long pass never
        /// overlaps the next tick. The interval counts from the end of one pass, not from its
        /// start.
        /// </summary>
        public void import_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            NORMETOLog.printToLog(getTypeAndMethodStr(true) + "START");

            StringBuilder sb = null;

            lock (this.import_lockObj)
            {
                // Removing the handler here, before adding it again below, keeps exactly one
                // subscription. Without the removal, every pass would add another handler and
                // ticks would multiply.
                if (this.import_timer != null)
                {
                    import_timer.Stop();
                    import_timer.Elapsed -= new ElapsedEventHandler(import_timer_Elapsed);
                }

                else
                {
                    // The first call, made by attemptStartListener, reaches this branch. It
                    // creates the timer without a handler, so nothing fires until the handler is
                    // attached after the first pass. The interval is 5000 ms when the HL7 sync
                    // debug flag is on and 10000 ms otherwise.
                    import_timer = new System.Timers.Timer();
                    if (RensaFen.getAppInfo().Hl7SyncDebug)
                        import_timer.Interval = 5000;
                    else
                        import_timer.Interval = 10000;
                }
            }

            try
            {
                // async = false makes runTask run importAndExport on this thread. The lock is not
                // held during the pass, and the code after it only continues once the pass has
                // returned. Task.taskCompleted is the completion callback, and no TaskComplete
                // delegate is supplied.
                var taskCompleted = new NORMETOTaskData.TaskCompleted(Task.taskCompleted);
                var taskData = new Task.TaskData(Task.importAndExport, taskCompleted, Task.TaskType.Import, null);
                taskData.async = false;
                Task integrationTask = new Task(false);
                integrationTask.runTask(taskData);
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("ERROR: running import task threw an exception").Append(NORMETO_System_Exception.printMessage(ex, false));
                NORMETOLog.printToLog(sb.ToString());

                return;
            }

            lock (this.import_lockObj)
            {
                // Re-attaching the handler and starting the timer under the lock pairs with the
                // stop and unsubscribe at the top, so the timer runs with exactly one handler
                // attached.
                import_timer.Elapsed += new ElapsedEventHandler(import_timer_Elapsed);
                import_timer.Start();
            }

            NORMETOLog.printToLog(getTypeAndMethodStr(true) + "END");
        }

        #endregion import_timer

        /// <summary>
        /// Listener callback for each inbound HL7 text. It parses the text and validates it: a
        /// message type of ADT, ZMS or SIU, a non-empty PID-3 and a known sub-type. Every outcome,
        /// success or rejection, becomes a queue item for Task.handleReceivedMessage, which stores
        /// accepted records and writes the ACK into the item. After enqueueing, the item's response
        /// is copied to the out parameter for the listener to send back.
        /// </summary>
        public void handleMessage(string message, object arg, out string response)
        {
            lock (this.listener_handleReceivedMsg_task_lockObj)
            {
                // The TaskData captures this.settings when it is first created. If
                // attemptStartListener had not loaded settings by then, handleReceivedMessage
                // finds null SettingsProp and answers every message with AR.
                if (this.listener_handleReceivedMsg_taskData == null)
                    this.listener_handleReceivedMsg_taskData = new Task.TaskData(Task.handleReceivedMessage, Task.TaskType.HandleReceivedMessage, this.settings);

                // The queue task is started once and reused for every later message, so records
                // are stored in the order they arrive. The task field is checked inside the same
                // lock that created it.
                if (this.listener_handleReceivedMsg_task == null)
                {
                    listener_handleReceivedMsg_task = new Task(false);
                    listener_handleReceivedMsg_task.runTask_queueBased(this.listener_handleReceivedMsg_taskData, 0, null, 1);
                }
            }

            Task.HandleReceivedMessage_QueueItem queueItem = null;

            response = null;

            NORMETOErrorTracker errorTracker = null;
            // The listener may pass an object[] whose first element is an error tracker. Any other
            // argument shape leaves errorTracker null, and the warnings below are then only
            // logged.
            if (arg != null && arg is object[])
            {
                var args = (object[])arg;
                var firstArg = NORMETOArray.getItemAtIndex(args, 0);
                if (firstArg != null && firstArg is NORMETOErrorTracker)
                    errorTracker = (NORMETOErrorTracker)firstArg;
            }

            StringBuilder sb = null;

            CYDERO.Parser parser = new CYDERO.Parser();
            // A null result means the text could not be parsed as HL7. The item is queued with
            // importSuccess false, so handleReceivedMessage answers AR with this text. No control
            // id is known, so the ACK has no original id to echo.
            CYDERO.HL7Message hl7Msg = parser.run(message);
            if (hl7Msg == null)
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("failed to parse HL7 msg file");
                NORMETOLog.printToLog(sb.ToString());

                if (errorTracker != null)
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                queueItem = new Task.HandleReceivedMessage_QueueItem(null, null, false, "failed to parse message");
                listener_handleReceivedMsg_task.enqueueTask_queueBased(this.listener_handleReceivedMsg_taskData, queueItem, true);
                // The response is read straight after enqueueing. It holds the ACK only if
                // handleReceivedMessage has already filled queueItem.response by this point.
                // Otherwise the listener receives null.
                response = queueItem.response;

                return;
            }

            // MSH-10 is the sender's message control id. It is carried in every queue item after
            // this point so the ACK's MSA segment can echo it back.
            string msgCtrlId = hl7Msg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.MSH, null, new int?[] { 10 }, null);
            // Only ADT (patient administration), ZMS and SIU (scheduling) are accepted. Other
            // valid HL7 types are rejected with AR instead of being stored.
            if (!hl7Msg.msgType.Equals(CYDERO.HL7Message.MessageType.ADT)
                    && !hl7Msg.msgType.Equals(CYDERO.HL7Message.MessageType.ZMS)
                    && !hl7Msg.msgType.Equals(CYDERO.HL7Message.MessageType.SIU))
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("msg is not ADT, ZMS, or SIU");
                NORMETOLog.printToLog(sb.ToString());

                if (errorTracker != null)
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                queueItem = new Task.HandleReceivedMessage_QueueItem(null, msgCtrlId, false, "msg not ADT, ZMS, or SIU");
                listener_handleReceivedMsg_task.enqueueTask_queueBased(this.listener_handleReceivedMsg_taskData, queueItem, true);
                response = queueItem.response;

                return;
            }

            // PID-3 is the patient identifier list. Its value becomes hl7_record.patientId, the
            // key the import groups records by and matches to the patient table, so a message
            // without it cannot be processed.
            string patientId = hl7Msg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.PID, null, new int?[] { 3 }, null);
            if (string.IsNullOrEmpty(patientId))
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("failed to parse patientId from HL7 msg file");
                NORMETOLog.printToLog(sb.ToString());

                if (errorTracker != null)
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                queueItem = new Task.HandleReceivedMessage_QueueItem(null, msgCtrlId, false, "msg not contains patient ID");
                listener_handleReceivedMsg_task.enqueueTask_queueBased(this.listener_handleReceivedMsg_taskData, queueItem, true);
                response = queueItem.response;

                return;
            }

            string dateStr = hl7Msg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.MSH, null, new int?[] { 7 }, null);
            // MSH-7, the message timestamp, is parsed with a 14-digit year-to-second pattern. The
            // nullable result becomes the record date that the import later sorts a patient's
            // messages by.
            DateTime? dateTime = DateTimeHelpers.Parse(dateStr, "yyyyMMddHHmmss");

            // Register_Patient is only a placeholder default: every listed sub-type sets both the
            // message type and the record type to the same-named pair, and any other sub-type
            // returns through the else branch.
            hl7_message.hl7_message_type hl7msg_type = hl7_message.hl7_message_type.Register_Patient;
            hl7_record.hl7_record_type hl7rec_type = hl7_record.hl7_record_type.Register_Patient;
            if (hl7Msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.Register_New_Patient))
            {
                hl7msg_type = hl7_message.hl7_message_type.Register_Patient;
                hl7rec_type = hl7_record.hl7_record_type.Register_Patient;
            }
            else if (hl7Msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.Update_Patient_Data))
            {
                hl7msg_type = hl7_message.hl7_message_type.Update_Patient_Data;
                hl7rec_type = hl7_record.hl7_record_type.Update_Patient_Data;
            }
            else if (hl7Msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.New_Prescription))
            {
                hl7msg_type = hl7_message.hl7_message_type.Rx_New;
                hl7rec_type = hl7_record.hl7_record_type.Rx_New;
            }
            else if (hl7Msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.Update_Prescription))
            {
                hl7msg_type = hl7_message.hl7_message_type.Rx_Update;
                hl7rec_type = hl7_record.hl7_record_type.Rx_Update;
            }
            else if (hl7Msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.Appt_Booking))
            {
                hl7msg_type = hl7_message.hl7_message_type.Appointment_Booking;
                hl7rec_type = hl7_record.hl7_record_type.Appointment_Booking;
            }
            else if (hl7Msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.Appt_Rescheduling))
            {
                hl7msg_type = hl7_message.hl7_message_type.Appointment_Rescheduling;
                hl7rec_type = hl7_record.hl7_record_type.Appointment_Rescheduling;
            }
            else if (hl7Msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.Appt_Modification))
            {
                hl7msg_type = hl7_message.hl7_message_type.Appointment_Modification;
                hl7rec_type = hl7_record.hl7_record_type.Appointment_Modification;
            }
            else if (hl7Msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.Appt_Cancellation))
            {
                hl7msg_type = hl7_message.hl7_message_type.Appointment_Cancellation;
                hl7rec_type = hl7_record.hl7_record_type.Appointment_Cancellation;
            }
            else if (hl7Msg.subMsgType.Equals(CYDERO.HL7Message.SubMessageType.Appointment_Deletion))
            {
                hl7msg_type = hl7_message.hl7_message_type.Appointment_Deletion;
                hl7rec_type = hl7_record.hl7_record_type.Appointment_Deletion;
            }
            else
            {
                // A sub-type outside the nine handled ones is rejected. The AR text names the
                // sub-type so the sender can see what was refused.
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("sub message type was not expected: " + hl7Msg.subMsgType.ToString());
                NORMETOLog.printToLog(sb.ToString());

                if (errorTracker != null)
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                queueItem = new Task.HandleReceivedMessage_QueueItem(null, msgCtrlId, false, "sub msg type not expected: " + hl7Msg.subMsgType.ToString());
                listener_handleReceivedMsg_task.enqueueTask_queueBased(this.listener_handleReceivedMsg_taskData, queueItem, true);
                response = queueItem.response;

                return;
            }

            // Id 0 marks both objects as new and unsaved. The record gets a database row only when
            // handleReceivedMessage calls sqlInsert, and only for items whose importSuccess is
            // true.
            var hl7Message = new hl7_message(0, hl7msg_type, dateTime, msgCtrlId, message);
            var hl7Rec = new hl7_record(0, dateTime, hl7rec_type, HIESystem.HIE.EyecareLeaders, patientId, hl7Message);

            // importSuccess true with no error text leads handleReceivedMessage to insert the
            // record and reply AA. If the insert fails, it replies AR.
            queueItem = new Task.HandleReceivedMessage_QueueItem(hl7Rec, msgCtrlId, true, null);
            listener_handleReceivedMsg_task.enqueueTask_queueBased(this.listener_handleReceivedMsg_taskData, queueItem, true);
            response = queueItem.response;
        }

        /// <summary>
        /// Sends one HL7 text to ipAddress:port through a Publisher and reports whether the
        /// exchange succeeded. The handleResult callback is given to the Publisher. Both callers in
        /// this file pass submitInvoice_sendMessage_handleResponse, which sets success only when
        /// the reply's MSA-1 is "AA".
        /// </summary>
        public static bool sendMessage(byte[] ipAddress, int port, string message, HL7Listener.Publisher.HandleResult handleResult)
        {
            bool success = false;

            try
            {
                HL7Listener.Publisher publisher = new HL7Listener.Publisher(ipAddress, port, handleResult);
                // success is filled through ref by Send. The new object() is a placeholder
                // argument that nothing else in this file reads.
                publisher.Send(NORMETOAdmin.StrToByteArray(message), new object(), ref success);
            }
            catch (Exception ex)
            {
                // Any exception from building or sending is logged and swallowed, leaving success
                // false, so callers only need to test the return value.
                NORMETOLog.printToLog(getTypeAndMethodStr(true) + "Error: " + NORMETO_System_Exception.printMessage(ex, false));
            }

            return success;
        }

        /// <summary>
        /// Finds appointments an invoice can be linked to and tells the caller whether to show a
        /// message or a picker. Only appointments marked Arrived, Booked, Complete or Rescheduled
        /// qualify. The search widens in three steps: the invoice day, then five days either side,
        /// then any date. It stops at the first step that finds something.
        /// </summary>
        public static void pre_submitInvoice_selectAppointment(int acctid, DateTime invoiceDate, out bool promptUser_showMsg, out bool promptUser_userSelect, out string promptUser_msg, out List<Schedule> apptList)
        {
            promptUser_showMsg = false;
            promptUser_userSelect = false;
            promptUser_msg = null;
            apptList = null;

            //  0 = day of the invoice, 1 = 5 days around the invoice, 2 = any date.
            int searchRange = 0;

            Schedule.ListContainer apptListCont = new Schedule.ListContainer();
            // Step 0: appointments on the invoice date only. If exactly one is found, the caller
            // gets it without any prompt.
            apptListCont.select(acctid, invoiceDate, new List<AppointmentAction> { AppointmentAction.Arrived, AppointmentAction.Booked, AppointmentAction.Complete, AppointmentAction.Rescheduled }, null);

            if (!NORMETOObjectListContainer_Base<Schedule>.NotNullOrEmpty(apptListCont))
            {
                // Step 1: runs only when the same-day search was empty. It covers the invoice date
                // minus 5 to plus 5 days. For example, an invoice dated the 10th searches the 5th
                // through the 15th.
                apptListCont.select(acctid, invoiceDate.AddDays(-5), invoiceDate.AddDays(5), new List<AppointmentAction> { AppointmentAction.Arrived, AppointmentAction.Booked, AppointmentAction.Complete, AppointmentAction.Rescheduled }, null);
                searchRange = 1;
            }

            if (!NORMETOObjectListContainer_Base<Schedule>.NotNullOrEmpty(apptListCont))
            {
                // Step 2: null dates drop the date filter, so any qualifying appointment of the
                // account matches.
                apptListCont.select(acctid, null, null, new List<AppointmentAction> { AppointmentAction.Arrived, AppointmentAction.Booked, AppointmentAction.Complete, AppointmentAction.Rescheduled }, null);
                searchRange = 2;
            }

            // All three searches empty: only a message is shown, and apptList stays null.
            if (!NORMETOObjectListContainer_Base<Schedule>.NotNullOrEmpty(apptListCont))
            {
                promptUser_showMsg = true;
                promptUser_msg = "No qualifying appointments were found to assign to the invoice.";

                return;
            }

            apptList = apptListCont.list;

            // The silent case: exactly one appointment found on the invoice day. Two appointments
            // that day, or any result from the wider searches, set promptUser_userSelect so the
            // user must choose.
            if (searchRange == 0 && NORMETOObjectListContainer_Base<Schedule>.getCount(apptListCont) == 1)
                return;

            promptUser_userSelect = true;

            // The message names the step that produced the list. Every variant then gets "Please
            // select one." appended on a new line.
            if (searchRange == 0)
                promptUser_msg = "Multiple imported appointments were found on this day.";
            else if (searchRange == 1)
                promptUser_msg = "We had to expand the search for imported appointments by 5 days in the past and future from the invoice.";
            else if (searchRange == 2)
                promptUser_msg = "There were no imported appointments on the day of the invoice or 5 days in the past or future from the invoice, but there were outside of that range.";

            promptUser_msg = promptUser_msg + "\r\nPlease select one.";
        }

        #region task

        /// <summary>
        /// Holds the static work methods for each TaskType plus their shared TaskData. The methods
        /// are handed to NORMETOTask as delegates, and each one starts by checking that the data
        /// really is a Task.TaskData, throwing if not.
        /// </summary>
        public class Task : NORMETOTask
        {
            /// <summary>
            /// Tags a TaskData with the work it carries. taskCompleted uses the tag to suppress the
            /// callback for RetrieveHl7ServiceAndCheckPatient when the integration is off.
            /// </summary>
            public enum TaskType
            {
                RetrieveHl7ServiceAndCheckPatient,
                Import,
                SubmitInvoice,
                RetrieveHl7Records,
                HandleReceivedMessage,
            }

            public Task(bool willWaitOn) : base(willWaitOn) { }

            #region task_retrieveHl7ServiceAndCheckPatient

            /// <summary>
            /// Fills procWrap.IntegrationActive from the INI data and, when it is active, looks up
            /// the patient's HL7 patient id for procWrap.Acctid. EclPatientId is left untouched if
            /// no patient row is found or the stored id is empty, so the callback sees null in that
            /// case.
            /// </summary>
            public static void retrieveHl7ServiceAndCheckPatient(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                TaskData procWrap = (TaskData)data;
                procWrap.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(INI_FID_Types.EyecareLeadersIntegrationEnabled), "enabled");

                if (!procWrap.IntegrationActive)
                    return;

                SqlColumnCollection patientSelect_colColl = new SqlColumnCollection();

                patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.EyecareLeadersHl7PatientId.GetEnumDescription(), 46, SqlColumn.DataType.String));

                SqlQueryConditionCollection patientSelect_qryCondColl = new SqlQueryConditionCollection();
                SqlColumn patAcctidSqlCol = new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(), 0, SqlColumn.DataType.Int32);
                patientSelect_qryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(patAcctidSqlCol, procWrap.Acctid), SqlQueryCondition.Operator.EqualTo));

                List<Patient> patOutList = null;
                List<AuditLog_RecordAction.AddWrapper> alAddWrap_patReturnList = null;
                NORMETOAdmin.Admin.patientSelect(patientSelect_colColl, patientSelect_qryCondColl, out patOutList, out alAddWrap_patReturnList);
                // getValueAtIndex returns null for a null or empty list, so a missing patient
                // falls through quietly without an exception.
                var pat = ValneVo.getValueAtIndex(patOutList, 0);
                if (pat != null && !string.IsNullOrEmpty(pat.EyecareLeadersHl7PatientId))
                    procWrap.EclPatientId = pat.EyecareLeadersHl7PatientId;
            }

            #endregion task_retrieveHl7ServiceAndCheckPatient

            #region task_importAndExport

            /// <summary>
            /// Imports and exports (after / in lieu of import).
            /// </summary>
            public static void importAndExport(NORMETOTaskData data)
            {
                // Entry point for each timer tick. It re-reads the enable flag and settings,
                // selects the stored records for this HIE, and splits them by type.
                // PostDetailFinancialTransaction records, which are outgoing invoices, go to
                // export. All other types go to import. The two phases run in separate try blocks,
                // so an exception in import still lets export run.
                NORMETOLog.printToLog(getTypeAndMethodStr(true) + "START");

                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                TaskData procWrap = (TaskData)data;

                StringBuilder sb = null;

                // Read fresh from the INI data on every pass instead of from the cached
                // IntegrationActive property, so disabling the integration stops the next pass
                // without a restart.
                procWrap.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(INI_FID_Types.EyecareLeadersIntegrationEnabled), "enabled");
                if (!procWrap.IntegrationActive)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Eyecare Leaders Integrations is not enabled");
                    NORMETOLog.printToLog(sb.ToString());

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                    return;
                }

                string str = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(INI_FID_Types.EyecareLeadersIntegrationData), "settings");
                if (string.IsNullOrEmpty(str))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("failed to retrieve settings XML from INI Files->EyecareLeadersIntegrationData");
                    NORMETOLog.printToLog(sb.ToString());

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                    return;
                }

                // Settings are deserialized again on every pass. Endpoint changes in the INI data
                // therefore reach export without a restart, unlike the copy the listener cached in
                // attemptStartListener.
                Settings settings = NORMETOAdmin.XmlDeserializeFromString<EyecareLeadersSystem.Settings>(str);
                if (settings == null)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("failed to deserialize settings XML");
                    NORMETOLog.printToLog(sb.ToString());

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                    return;
                }

                if (!settings.ready())
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("settings are invalid");
                    NORMETOLog.printToLog(sb.ToString());

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                    return;
                }

                var hl7rec_listcont = new hl7_record.ListContainer();
                // Selects records of the listed ten types tagged with this HIE. The nine inbound
                // types feed import. PostDetailFinancialTransaction is the type submitInvoice
                // stores for queued invoices.
                hl7rec_listcont.select(null, null, null, null, new List<hl7_record.hl7_record_type> { hl7_record.hl7_record_type.Register_Patient,
                                                hl7_record.hl7_record_type.Update_Patient_Data,
                                                hl7_record.hl7_record_type.Rx_New,
                                                    hl7_record.hl7_record_type.Rx_Update,
                                                    hl7_record.hl7_record_type.Appointment_Booking,
                                                    hl7_record.hl7_record_type.Appointment_Rescheduling,
                                                    hl7_record.hl7_record_type.Appointment_Modification,
                                                    hl7_record.hl7_record_type.Appointment_Cancellation,
                                                    hl7_record.hl7_record_type.Appointment_Deletion,
                                                    hl7_record.hl7_record_type.PostDetailFinancialTransaction}, HIESystem.HIE.EyecareLeaders,
                                                    false, null, null, null, null, null, false);

                List<hl7_record> hl7rec_import_list = null;
                List<hl7_record> hl7rec_export_list = null;
                if (NORMETOObjectListContainer_Base<hl7_record>.NotNullOrEmpty(hl7rec_listcont))
                {
                    foreach (hl7_record hl7Rec in hl7rec_listcont.list)
                    {
                        // Both lists are kept sorted by patient id and then type through
                        // InsertIntoSortedList, which creates each list on first use. A list stays
                        // null when no record of its kind exists, and both phase methods return at
                        // once on null.
                        if (!hl7Rec.type.Equals(hl7_record.hl7_record_type.PostDetailFinancialTransaction))
                            ValneVo.InsertIntoSortedList(ref hl7rec_import_list, hl7Rec, hl7_record.ComparePatientIdAndType(), true);
                        else
                            ValneVo.InsertIntoSortedList(ref hl7rec_export_list, hl7Rec, hl7_record.ComparePatientIdAndType(), true);
                    }
                }

                // Import and export are isolated from each other. An exception in one is logged,
                // and the other phase still runs on the same pass.
                try
                { 
                    importAndExport_import(data, hl7rec_import_list);
                }
                catch (Exception ex)
                {
                    NORMETOLog.printToLog(getTypeAndMethodStr(true) + "Error: importAndExport_import(...) threw exception" + NORMETO_System_Exception.printMessage(ex, false));
                }

                try
                {
                    importAndExport_export(data, hl7rec_export_list, settings);
                }
                catch (Exception ex)
                {
                    NORMETOLog.printToLog(getTypeAndMethodStr(true) + "Error: importAndExport_export(...) threw exception" + NORMETO_System_Exception.printMessage(ex, false));
                }

                NORMETOLog.printToLog(getTypeAndMethodStr(true) + "END");
            }

            /// <summary>
            /// Turns stored inbound records into database rows in phases. Insurance is first
            /// resolved by ids, then placeholders are saved, then insurance is imported for real.
            /// Then each distinct patient id is handled: its records are sorted by date, the
            /// patient is found or created from the earliest usable record, and every record from
            /// there on has its patient data imported, is saved and marked processed. The patients
            /// touched and the records that succeeded are handed back through procWrap.
            /// </summary>
            public static void importAndExport_import(NORMETOTaskData data, List<hl7_record> hl7rec_import_list)
            {
                if (!ValneVo.NotNullOrEmpty(hl7rec_import_list))
                    return;

                StringBuilder sb = null;

                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                TaskData procWrap = (TaskData)data;

                hl7_record.ObjSqlHandler hl7rec_objSqlHandler = null;

                // Builds the sorted set of distinct patient ids (NORMETOString.CompareNormal
                // order) that drives the per-patient loop further down. A record with a null
                // patient id stops the collection at that point, so ids of later records in the
                // list are not gathered.
                List<string> patIdSortedList = null;
                foreach (hl7_record hl7Rec in hl7rec_import_list)
                {
                    if (hl7Rec.patientId == null)
                    {
                        sb = new StringBuilder();
                        sb.Append(getTypeAndMethodStr(true)).Append("patientId is missing in hl7_record (" + hl7Rec.ToString() + ")");
                        NORMETOLog.printToLog(sb.ToString());
                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                        break;
                    }
                    ValneVo.InsertIntoSortedList(ref patIdSortedList, hl7Rec.patientId, NORMETOString.CompareNormal());
                }

                // GetIds mode with the two match callbacks below: the first pass only gathers
                // insurance and plan identifiers from the messages and links them to existing
                // rows. No patient data is written yet.
                normeto.libs.Import.InsuranceDataWrapperCollection insDataWrapColl = new InsuranceDataWrapperCollection(normeto.libs.Import.Import.Mode.GetIds, import_matchInsToExisting, import_matchInsPlanToExisting, null);
                normeto.libs.HL7.Hl7ImportDataWrapper hl7ImpDataWrap = new normeto.libs.HL7.Hl7ImportDataWrapper(normeto.libs.Import.Import.ImportMethod.EyecareLeadersXiMedicalWare);
                CYDERO.Parser hl7Parser = null;
                // Pass one over all records, insurance only. A fresh parser is used per record.
                // The first failing record logs a warning and ends the pass, so later records add
                // no identifiers.
                foreach (hl7_record hl7Rec in hl7rec_import_list)
                {
                    hl7Parser = new CYDERO.Parser();
                    CYDERO.HL7Message hl7Msg = hl7Parser.run(hl7Rec.msgList[0].Message);

                    DateTime dateNow = NORMETOClock.getNow();
                    NORMETOErrorTracker errorTracker_dummy = null;
                    if (!hl7ImpDataWrap.importFromHl7Msg(insDataWrapColl, new List<Import.Import.DataType> { Import.Import.DataType.Insurance }, hl7Msg, dateNow, ref errorTracker_dummy))
                    {
                        sb = new StringBuilder();
                        sb.Append(getTypeAndMethodStr(true)).Append("failed to import patient data from from hl7_record (" + hl7Rec.ToString() + ")");
                        NORMETOLog.printToLog(sb.ToString());
                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                        break;
                    }
                }

                // Resolves the gathered identifiers. Matches found by the callbacks are reused.
                // The rest are presumably saved as placeholders, judging by the method name.
                // Failure aborts the whole import, since patient data would have no insurance rows
                // to reference.
                if (!insDataWrapColl.matchToExistingAndSavePlaceholders(ref procWrap.errorTracker))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("ERROR: ").Append("failed");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);
                    return;
                }

                // Pass two runs the same messages again in Import mode, now that every insurance
                // identifier has a row, so the collection can fill in full details.
                insDataWrapColl.mode = Import.Import.Mode.Import;
                foreach (hl7_record hl7Rec in hl7rec_import_list)
                {
                    hl7Parser = new CYDERO.Parser();
                    CYDERO.HL7Message hl7Msg = hl7Parser.run(hl7Rec.msgList[0].Message);

                    DateTime dateNow = NORMETOClock.getNow();
                    NORMETOErrorTracker errorTracker_dummy = null;
                    if (!hl7ImpDataWrap.importFromHl7Msg(insDataWrapColl, new List<Import.Import.DataType> { Import.Import.DataType.Insurance }, hl7Msg, dateNow, ref errorTracker_dummy))
                    {
                        sb = new StringBuilder();
                        sb.Append(getTypeAndMethodStr(true)).Append("failed to import patient data from from hl7_record (" + hl7Rec.ToString() + ")");
                        NORMETOLog.printToLog(sb.ToString());
                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                        break;
                    }
                }


                // Saves the detailed insurance data before any patient is processed. The patient
                // wrappers created below share this collection through
                // patDataWrap.insDataWrapColl.
                if (!insDataWrapColl.save(ref data.errorTracker))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("failed to save detailed insurance data");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                    return;
                }

                List<Patient> patSortedList = null;
                int num_processed = 0;
                List<hl7_record> hl7rec_importSuccessful_list = null;

                if (ValneVo.NotNullOrEmpty(patIdSortedList))
                {
                    bool stopProcessing = false;
                    // One iteration per distinct patient id. stopProcessing is set when a record
                    // cannot be marked processed, and it ends this loop at the next patient.
                    for (int i = 0; i < patIdSortedList.Count; i++)
                    {
                        if (stopProcessing)
                            break;

                        string patId = patIdSortedList[i];

                        hl7_record hl7RecToSearch = new hl7_record();
                        hl7RecToSearch.patientId = patId;
                        // Collects every import record for this patient id and orders them by
                        // date, so the earliest record is the one tried first to establish or find
                        // the patient.
                        List<hl7_record> searchRes = ValneVo.SearchList_GetAllMatching(hl7RecToSearch, hl7rec_import_list, hl7_record.ComparePatientId());
                        if (!ValneVo.NotNullOrEmpty(searchRes))
                        {
                            sb = new StringBuilder();
                            sb.Append(getTypeAndMethodStr(true)).Append("no matching hl7_record(s) for EyecareLeadersHl7PatientId: " + patId);
                            NORMETOLog.printToLog(sb.ToString());
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                            break;
                        }

                        ValneVo.Sort(ref searchRes, NORMETOObject.CompareDate());


                        // Asks only for the acctid of any patient whose stored HL7 patient id
                        // equals patId. The first row with an acctid above 0 decides whether the
                        // patient already exists.
                        SqlColumnCollection patientSelect_colColl = new SqlColumnCollection();

                        patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(), 0, SqlColumn.DataType.Int32));

                        SqlQueryConditionCollection patientSelect_qryCondColl = new SqlQueryConditionCollection();
                        SqlColumn patEclHl7PatIdSqlCol = new SqlColumn(Patient.SqlTableFields.EyecareLeadersHl7PatientId.GetEnumDescription(), 46, SqlColumn.DataType.String);
                        patientSelect_qryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(patEclHl7PatIdSqlCol, patId), SqlQueryCondition.Operator.EqualTo));

                        List<Patient> patOutList = null;
                        List<AuditLog_RecordAction.AddWrapper> alAddWrap_patReturnList = null;
                        NORMETOAdmin.Admin.patientSelect(patientSelect_colColl, patientSelect_qryCondColl, out patOutList, out alAddWrap_patReturnList);

                        int? acctidBasedOnEclPatId = null;
                        if (ValneVo.NotNullOrEmpty(patOutList) && patOutList[0].acctid > 0)
                            acctidBasedOnEclPatId = patOutList[0].acctid;
                        // Creates the shared error tracker if needed before the wrapper captures
                        // it, so the wrapper's warnings end up in procWrap.errorTracker.
                        if (procWrap.errorTracker == null)
                            procWrap.errorTracker = new NORMETOErrorTracker();
                        var patDataWrap = new PatientDataWrapper(procWrap.errorTracker);
                        patDataWrap.insDataWrapColl = insDataWrapColl;
                        hl7ImpDataWrap = new normeto.libs.HL7.Hl7ImportDataWrapper(normeto.libs.Import.Import.ImportMethod.EyecareLeadersXiMedicalWare);

                        DateTime dateNow = NORMETOClock.getNow();
                        int? startingPos = null;
                        // Finds the first record, in date order, that can anchor the patient. Each
                        // failure marks that record with a processing error and moves on to the
                        // next one. On success, startingPos records the index and the loop stops.
                        for (int j = 0; j < searchRes.Count; j++)
                        {
                            var hl7Rec = searchRes[j];

                            if (!acctidBasedOnEclPatId.HasValue)
                            {
                                // No patient exists yet: the message's patient data is imported
                                // into a blank active Patient that already carries patId, and the
                                // patient is then created in the database.
                                Patient pat = new Patient();
                                pat.active = true;
                                patDataWrap.pat = pat;
                                pat.EyecareLeadersHl7PatientId = patId;

                                hl7Parser = new CYDERO.Parser();
                                CYDERO.HL7Message hl7Msg = hl7Parser.run(hl7Rec.msgList[0].Message);
                                NORMETOErrorTracker errorTracker_dummy = null;
                                if (!hl7ImpDataWrap.importFromHl7Msg(patDataWrap, new List<Import.Import.DataType> { Import.Import.DataType.Patient }, hl7Msg, dateNow, ref errorTracker_dummy))
                                {
                                    sb = new StringBuilder();
                                    sb.Append(getTypeAndMethodStr(true)).Append("failed to import patient data from from hl7_record (" + hl7Rec.ToString() + ")");
                                    NORMETOLog.printToLog(sb.ToString());
                                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                                    if (hl7rec_objSqlHandler == null)
                                        hl7rec_objSqlHandler = new hl7_record.ObjSqlHandler();
                                    hl7rec_objSqlHandler.update_processingError(hl7Rec, true, sb.ToString());
                                    continue;
                                }

                                // createPatient returns the new acctid. A value below 1 is treated
                                // as failure, and the record is flagged with the error.
                                acctidBasedOnEclPatId = NORMETOAdmin.Admin.createPatient(pat);
                                if (acctidBasedOnEclPatId < 1)
                                {
                                    sb = new StringBuilder();
                                    sb.Append(getTypeAndMethodStr(true)).Append("failed to create patient from data imported from hl7_record (" + hl7Rec.ToString() + ")");
                                    NORMETOLog.printToLog(sb.ToString());
                                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                                    if (hl7rec_objSqlHandler == null)
                                        hl7rec_objSqlHandler = new hl7_record.ObjSqlHandler();
                                    hl7rec_objSqlHandler.update_processingError(hl7Rec, true, sb.ToString());
                                    continue;
                                }

                                patDataWrap.acctid = pat.acctid;

                                // disableAutoColumn with a single column makes this an update of
                                // only the HL7 patient-id column on the new row, with the WHERE
                                // clause built from acctid by the second collection. Later runs
                                // find the patient through this column.
                                SqlQueryConditionCollection patientUpdate_qryCondColl = new SqlQueryConditionCollection();
                                patientUpdate_qryCondColl.disableAutoColumn = true;
                                patEclHl7PatIdSqlCol = new SqlColumn(Patient.SqlTableFields.EyecareLeadersHl7PatientId.GetEnumDescription(), 46, SqlColumn.DataType.String);
                                patientUpdate_qryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(patEclHl7PatIdSqlCol, patId)));

                                SqlQueryConditionCollection patientUpdateWhere_qryCondColl = new SqlQueryConditionCollection();
                                patientUpdateWhere_qryCondColl.disableAutoColumn = true;
                                SqlColumn patAcctidSqlCol = new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(), 0, SqlColumn.DataType.Int32);
                                patientUpdateWhere_qryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(patAcctidSqlCol, pat.acctid)));

                                if (!pat.sqlUpdate<Patient>(patientUpdate_qryCondColl, patientUpdateWhere_qryCondColl, false, false))
                                {
                                    sb = new StringBuilder();
                                    sb.Append(getTypeAndMethodStr(true)).Append("failed to update patient with EyecareLeadersHl7PatientId with acctid: " + pat.acctid);
                                    NORMETOLog.printToLog(sb.ToString());
                                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                                    if (hl7rec_objSqlHandler == null)
                                        hl7rec_objSqlHandler = new hl7_record.ObjSqlHandler();
                                    hl7rec_objSqlHandler.update_processingError(hl7Rec, true, sb.ToString());
                                    continue;
                                }
                            }
                            else
                            {
                                // The patient already exists. It is loaded, and the record is
                                // test-imported as Appointment data only, which decides whether
                                // this record can serve as the starting point.
                                AuditLog_RecordAction.AddWrapper patAlAddWrap = null;
                                Patient pat = NORMETOAdmin.Admin.getPatient(acctidBasedOnEclPatId.Value, out patAlAddWrap);

                                if (pat == null)
                                {
                                    sb = new StringBuilder();
                                    sb.Append(getTypeAndMethodStr(true)).Append("failed to retrieve patient with acctid: " + acctidBasedOnEclPatId.Value);
                                    NORMETOLog.printToLog(sb.ToString());
                                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                                    if (hl7rec_objSqlHandler == null)
                                        hl7rec_objSqlHandler = new hl7_record.ObjSqlHandler();
                                    hl7rec_objSqlHandler.update_processingError(hl7Rec, true, sb.ToString());
                                    continue;
                                }

                                patDataWrap.acctid = acctidBasedOnEclPatId.Value;
                                patDataWrap.pat = pat;

                                CYDERO.Parser hl7Parser_inner = new CYDERO.Parser();
                                CYDERO.HL7Message hl7Msg_inner = hl7Parser_inner.run(hl7Rec.msgList[0].Message);

                                NORMETOErrorTracker errorTracker_dummy = null;
                                if (!hl7ImpDataWrap.importFromHl7Msg(patDataWrap, new List<Import.Import.DataType> { Import.Import.DataType.Appointment }, hl7Msg_inner, dateNow, ref errorTracker_dummy))
                                {
                                    sb = new StringBuilder();
                                    sb.Append(getTypeAndMethodStr(true)).Append("failed to import patient data from from hl7_record (" + hl7Rec.ToString() + ")");
                                    NORMETOLog.printToLog(sb.ToString());
                                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                                    if (hl7rec_objSqlHandler == null)
                                        hl7rec_objSqlHandler = new hl7_record.ObjSqlHandler();
                                    hl7rec_objSqlHandler.update_processingError(hl7Rec, true, sb.ToString());
                                    continue;
                                }
                            }

                            startingPos = j;
                            break;
                        }

                        // No record could create or find the patient, so this id is skipped. Its
                        // records keep their processing-error marks and are not set processed.
                        if (!startingPos.HasValue)
                            continue;

                        GridField authUserGF_toClone = null;
                        string authUserDataStr = null;
                        // Builds a temporary authorized-user grid for the account only to copy its
                        // table and data string into the wrapper. The grid control and its
                        // sub-controls are disposed straight after the copy.
                        AuthorizedUserGridField.setupAuthUserGF(patDataWrap.acctid, ref authUserGF_toClone, ref authUserDataStr);
                        patDataWrap.authUser_data = authUserDataStr;
                        patDataWrap.authUser_dt = authUserGF_toClone.MyTable.Copy();
                        BasicUtilities.Dispose_Control_DisposeSubControls(authUserGF_toClone);
                        BasicUtilities.Dispose(authUserGF_toClone);

                        int numHl7Rec_successful = 0;
                        // Starts at startingPos, so the record that anchored the patient is
                        // imported again here, this time as Patient data, together with every
                        // later record.
                        for (int j = startingPos.Value; j < searchRes.Count; j++)
                        {
                            hl7_record hl7Rec = searchRes[j];

                            hl7Parser = new CYDERO.Parser();
                            CYDERO.HL7Message hl7Msg = hl7Parser.run(hl7Rec.msgList[0].Message);

                            // Clears the wrapper's per-message state so data from the previous
                            // message does not carry into this one.
                            patDataWrap.reset();

                            NORMETOErrorTracker errorTracker_dummy = null;
                            if (!hl7ImpDataWrap.importFromHl7Msg(patDataWrap, new List<Import.Import.DataType> { Import.Import.DataType.Patient }, hl7Msg, dateNow, ref errorTracker_dummy))
                            {
                                sb = new StringBuilder();
                                sb.Append(getTypeAndMethodStr(true)).Append("failed import patient data from HL7 message in hl7_record (" + hl7Rec.ToString() + ")");
                                NORMETOLog.printToLog(sb.ToString());
                                NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                                if (hl7rec_objSqlHandler == null)
                                    hl7rec_objSqlHandler = new hl7_record.ObjSqlHandler();
                                hl7rec_objSqlHandler.update_processingError(hl7Rec, true, sb.ToString());
                                continue;
                            }

                            // Saves the imported data. The record's crystalDataIdentList is passed
                            // by ref for the save to fill with identifiers of what was written. A
                            // failure flags only this record, and the loop moves on.
                            if (!patDataWrap.save(null, null, ref hl7Rec.crystalDataIdentList, ref data.errorTracker))
                            {
                                sb = new StringBuilder();
                                sb.Append(getTypeAndMethodStr(true)).Append("failed to save patient data post-import in PatientDataWrapper for hl7_record (" + hl7Rec.ToString() + ")");
                                NORMETOLog.printToLog(sb.ToString());
                                NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                                if (hl7rec_objSqlHandler == null)
                                    hl7rec_objSqlHandler = new hl7_record.ObjSqlHandler();
                                hl7rec_objSqlHandler.update_processingError(hl7Rec, true, sb.ToString());
                                continue;
                            }

                            // Setting processed and updating the row keeps the record out of later
                            // passes. If that update fails, processing stops for this patient and,
                            // through stopProcessing, for all remaining patients.
                            hl7Rec.processed = true;
                            if (!hl7Rec.sqlUpdate<hl7_record>(false))
                            {
                                sb = new StringBuilder();
                                sb.Append(getTypeAndMethodStr(true)).Append("failed to update hl7_record (" + hl7Rec.ToString() + ") as processed");
                                NORMETOLog.printToLog(sb.ToString());
                                NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                                stopProcessing = true;
                                break;
                            }

                            numHl7Rec_successful++;
                            num_processed++;

                            ValneVo.InsertIntoSortedList(ref hl7rec_importSuccessful_list, hl7Rec, NORMETOObject.CompareDate());
                        }

                        // Only patients with at least one successful record are re-read, with id
                        // and name columns, into patSortedList, which is kept sorted by HL7
                        // patient id for the caller.
                        if (numHl7Rec_successful > 0)
                        {
                            patientSelect_colColl = new SqlColumnCollection();
                            patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.EyecareLeadersHl7PatientId.GetEnumDescription(), 46, SqlColumn.DataType.String));
                            patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(), 0, SqlColumn.DataType.Int32));
                            patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.FirstName.GetEnumDescription(), 3, SqlColumn.DataType.String));
                            patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.LastName.GetEnumDescription(), 2, SqlColumn.DataType.String));
                            patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.MiddleName.GetEnumDescription(), 4, SqlColumn.DataType.String));
                            patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.Suffix.GetEnumDescription(), 11, SqlColumn.DataType.String));
                            patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.Nickname.GetEnumDescription(), 15, SqlColumn.DataType.String));

                            patientSelect_qryCondColl = new SqlQueryConditionCollection();
                            patEclHl7PatIdSqlCol = new SqlColumn(Patient.SqlTableFields.EyecareLeadersHl7PatientId.GetEnumDescription(), 46, SqlColumn.DataType.String);
                            patientSelect_qryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(patEclHl7PatIdSqlCol, patId), SqlQueryCondition.Operator.EqualTo));

                            patOutList = null;
                            alAddWrap_patReturnList = null;
                            NORMETOAdmin.Admin.patientSelect(patientSelect_colColl, patientSelect_qryCondColl, out patOutList, out alAddWrap_patReturnList);
                            ValneVo.InsertListIntoSortedList(ref patSortedList, patOutList, Patient.CompareEyecareLeadersHl7PatientId(), false);
                        }
                    }
                }

                // Hands back the records that succeeded, sorted by date, and the patient list.
                // Both may be null when nothing succeeded.
                procWrap.Hl7RecList = hl7rec_importSuccessful_list;
                procWrap.PatIdSortedList = patSortedList;

                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append(num_processed).Append(" HL7 messages successfully imported");
                NORMETOLog.printToLog(sb.ToString());
                // The final count is reported even when it is 0, as a Warning-level tracker entry,
                // so every pass leaves a summary line.
                NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
            }

            /// <summary>
            /// Sends each queued invoice message to the remote endpoint. Each export record must
            /// carry, as its first identifier, an Invoice with id 1 or more. Its stored message is
            /// written to the temp folder, sent, the invoice's submitted flag is set, and the
            /// record is marked processed. A send failure stops the loop, so the remaining records
            /// stay unprocessed and are tried again on the next pass.
            /// </summary>
            public static void importAndExport_export(NORMETOTaskData data, List<hl7_record> hl7rec_export_list, Settings settings)
            {
                if (!ValneVo.NotNullOrEmpty(hl7rec_export_list))
                    return;

                StringBuilder sb = null;

                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                TaskData procWrap = (TaskData)data;

                IPAddress remotelip = null;
                // Same literal-or-lookup address resolution as attemptStartListener. Only the
                // remote address and port are used to send.
                bool remoteipSuccess = IPAddress.TryParse(settings.RemoteListenerIp, out remotelip);
                if (!remoteipSuccess)
                {
                    IPAddress[] ipArr = BasicUtilities.getIpAddressesForHostName(settings.RemoteListenerIp);
                    remotelip = NORMETOArray.getItemAtIndex(ipArr, 0);
                    remoteipSuccess = remotelip != null;
                }
                int remoteport = settings.RemoteListenerPort.Value;

                IPAddress locallip = null;
                bool locallipSuccess = IPAddress.TryParse(settings.LocalListenerIp, out locallip);
                if (!locallipSuccess)
                {
                    IPAddress[] ipArr = BasicUtilities.getIpAddressesForHostName(settings.LocalListenerIp);
                    locallip = NORMETOArray.getItemAtIndex(ipArr, 0);
                    locallipSuccess = locallip != null;
                }
                int localport = settings.LocalListenerPort.Value;

                if (!remoteipSuccess || !locallipSuccess)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("settings are invalid - remote and/or local IP address is invalid");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                    return;
                }

                #region temporary Folder

                //  Create a temporary folder to store the generated messages while the data is saved.
                //  This to ensure we don't lost data in case of failure to save.

                string tempDirPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, temp_directory_name);
                // Makes sure the temp folder exists. The result is not checked here, so a failing
                // create shows up only when WriteAllText fails below.
                RennoZa.createDirectory(tempDirPath, true, 60000, ref procWrap.errorTracker, procWrap.threadWrap);

                #endregion temporary Folder

                foreach (hl7_record hl7Rec in hl7rec_export_list)
                {
                    DateTime dateNow;

                    long invoiceId = 0;
                    // Only the first identifier is looked at. It must be an Invoice with a value
                    // of 1 or more, otherwise the record goes to the else branch and stays
                    // unprocessed.
                    if (ValneVo.NotNullOrEmpty(hl7Rec.crystalDataIdentList) && hl7Rec.crystalDataIdentList[0].DataType.Equals(Import.Import.CrystalDataType.Invoice) && hl7Rec.crystalDataIdentList[0].Id.HasValue && hl7Rec.crystalDataIdentList[0].Id.Value >= 1)
                    {
                        invoiceId = hl7Rec.crystalDataIdentList[0].Id.Value;

                        //  Create (write) a message file so if saving fails, we can return to the file.

                        string dftP03Msg_FileNameStr = "dftP03Msg_" + hl7Rec.acctid.ToString() + "_" + invoiceId.ToString() + ".txt";
                        // The file name combines the record's acctid and the invoice id. For
                        // example, acctid 57 and invoice 1203 give dftP03Msg_57_1203.txt, so a
                        // second attempt for the same invoice overwrites the same file.
                        string dftP03Msg_FilePathStr = Path.Combine(tempDirPath, dftP03Msg_FileNameStr);

                        try
                        {
                            // The message is written before sending, so a copy exists on disk if a
                            // later step fails. A write failure skips this record, and it stays
                            // unprocessed for the next pass.
                            System.IO.File.WriteAllText(dftP03Msg_FilePathStr, hl7Rec.msgList[0].Message);
                        }
                        catch (Exception ex)
                        {
                            sb = new StringBuilder();
                            sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to write HL7 DFT message based on invoice to file." + NORMETO_System_Exception.printMessage(ex, false));
                            NORMETOLog.printToLog(sb.ToString());
                            NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                            continue;
                        }

                        dateNow = NORMETOClock.getNow();
                        // A false result covers both a transport failure and a reply whose MSA-1
                        // is not "AA". The loop breaks instead of continuing, so nothing else is
                        // sent until the next timer pass.
                        if (!sendMessage(remotelip.GetAddressBytes(), remoteport, hl7Rec.msgList[0].Message, submitInvoice_sendMessage_handleResponse))
                        {
                            sb = new StringBuilder();
                            sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to send message to invoice message to Eyecare Leaders / iMedicWare.");
                            NORMETOLog.printToLog(sb.ToString());
                            NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                            break;
                        }

                        SqlQueryConditionCollection qryCondCol_update_submitted = null;

                        //  Update the invoice indicating it was submitted to Eyecare Leaders / iMedicWare.
                        qryCondCol_update_submitted = new SqlQueryConditionCollection();
                        qryCondCol_update_submitted.disableAutoColumn = true;
                        // An update of only the invoice's submitted-flag column, set to true, with
                        // invoiceid in the WHERE clause. The invoice object is built just to carry
                        // the id. If the update fails, the record is not marked processed, so the
                        // next pass sends the message again.
                        qryCondCol_update_submitted.setColumn(new SqlQueryCondition(
                                new SqlColumnValue(new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool), true)));

                        var invUpdate_qryCondCol = new SqlQueryConditionCollection();
                        invUpdate_qryCondCol.disableAutoColumn = true;
                        invUpdate_qryCondCol.setColumn(new SqlQueryCondition(
                                new SqlColumnValue(new SqlColumn("invoiceid", SqlColumn.DataType.Int32), (int)invoiceId)));

                        Invoice inv = new Invoice();
                        inv.invoice = (int)invoiceId;
                        if (!inv.sqlUpdate<Invoice>(qryCondCol_update_submitted, invUpdate_qryCondCol, false, false))
                        {
                            sb = new StringBuilder();
                            sb.Append(getTypeAndMethodStr(true)).Append("Failed to update invoice as submitted");
                            NORMETOLog.printToLog(sb.ToString());
                            NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                            continue;
                        }

                        NORMETOErrorTracker.addStr(procWrap.errorTracker, "Successfully submitted HL7 DFT message to Eyecare Leaders / iMedicWare.", NORMETOErrorTracker.Item.Level.Success);

                        dateNow = NORMETOClock.getNow();

                        hl7Rec.processed = true;

                        SqlQueryConditionCollection qryCondCol_update_crystalDataIdent = null;
                        qryCondCol_update_crystalDataIdent = new SqlQueryConditionCollection();
                        qryCondCol_update_crystalDataIdent.disableAutoColumn = true;
                        qryCondCol_update_crystalDataIdent.setColumn(new SqlQueryCondition(
                                new SqlColumnValue(new SqlColumn("processed", SqlColumn.DataType.Bool), true)));
                        // Marks only the processed column of this record. On failure the message
                        // has been sent and the invoice flagged, but the record stays unprocessed
                        // and is picked up again on the next pass.
                        if (!hl7Rec.sqlUpdate<hl7_record>(qryCondCol_update_crystalDataIdent, null, false, false))
                        {
                            sb = new StringBuilder();
                            sb.Append(getTypeAndMethodStr(true)).Append("Failed to save submitted message to local database for logging.");
                            NORMETOLog.printToLog(sb.ToString());
                            NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                            continue;
                        }
                    }
                    else
                    {
                        // A record without a usable Invoice identifier logs an error and is left
                        // unprocessed, so it is selected and reported again on each pass.
                        dateNow = NORMETOClock.getNow();

                        sb = new StringBuilder();
                        sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to write HL7 DFT message based on invoice to file.");
                        NORMETOLog.printToLog(sb.ToString());
                        NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);
                    }
                }
            }

            /// <summary>
            /// Match callback for GetIds mode. An insurance whose idStr matches an existing row is
            /// attached, and shouldSave is set false so no duplicate is written. No match still
            /// returns true, leaving shouldSave unchanged. Only a null wrapper or a missing idStr
            /// returns false.
            /// </summary>
            public static bool import_matchInsToExisting(InsuranceDataWrapper insDataWrap, ref NORMETOErrorTracker errorTracker)
            {
                StringBuilder sb = null;
                if (insDataWrap == null)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("ERROR: ").Append("insDataWrap is null");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);
                    return false;
                }
                if (string.IsNullOrEmpty(insDataWrap.idStr))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("ERROR: ").Append("insDataWrap.idStr is null or empty");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);
                    return false;
                }

                var ins = NORMETOAdmin.Admin.getIns_eclImwIds(insDataWrap.idStr, null);
                if (ins != null)
                {
                    insDataWrap.ins = ins;
                    insDataWrap.shouldSave = false;
                }

                return true;
            }

            /// <summary>
            /// Same as the insurance callback, but the plan is looked up by the parent insurance
            /// idStr together with its own idStr. Both ids must be present, otherwise false is
            /// returned.
            /// </summary>
            public static bool import_matchInsPlanToExisting(InsurancePlanDataWrapper insPlanDataWrap, ref NORMETOErrorTracker errorTracker)
            {
                StringBuilder sb = null;
                if (insPlanDataWrap == null)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("ERROR: ").Append("insPlanDataWrap is null");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);
                    return false;
                }
                if (insPlanDataWrap.parentInsDataWrap == null)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("ERROR: ").Append("insPlanDataWrap.parentInsDataWrap is null");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);
                    return false;
                }
                if (string.IsNullOrEmpty(insPlanDataWrap.parentInsDataWrap.idStr))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("ERROR: ").Append("insPlanDataWrap.parentInsDataWrap.idStr is null or empty");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);
                    return false;
                }
                if (string.IsNullOrEmpty(insPlanDataWrap.idStr))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("ERROR: ").Append("insPlanDataWrap.idStr is null or empty");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);
                    return false;
                }

                var ins = NORMETOAdmin.Admin.getIns_eclImwIds(insPlanDataWrap.parentInsDataWrap.idStr, insPlanDataWrap.idStr);
                if (ins != null)
                {
                    insPlanDataWrap.insPlan = ins;
                    insPlanDataWrap.shouldSave = false;
                }

                return true;
            }

            #endregion task_importAndExport

            #region task_submitInvoice

            /// <summary>
            /// Sends one invoice as a DFT^P03 message. It validates the integration, settings,
            /// account, invoice and the patient's HL7 id, generates the message, and then loops.
            /// Each round re-checks the invoice's submitted flag, writes the file and sends. A
            /// failed write or send asks the user to Retry, Queue or Cancel. Queue stores the
            /// message as an unprocessed record for the export pass and marks the invoice
            /// submitted. A successful send marks the invoice submitted and logs the message as a
            /// processed record.
            /// </summary>
            public static void submitInvoice(NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData))
                    throw new Exception();

                TaskData procWrap = (TaskData)data;

                StringBuilder sb = null;

                procWrap.IntegrationActive = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(INI_FID_Types.EyecareLeadersIntegrationEnabled), "enabled");
                if (!procWrap.IntegrationActive)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Eyecare Leaders Integrations is not enabled");
                    NORMETOLog.printToLog(sb.ToString());

                    // A disabled integration is logged at Success level instead of as an error, so
                    // calling submitInvoice with the integration off is not reported to the
                    // tracker as a failure.
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Success);

                    return;
                }

                string str = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(INI_FID_Types.EyecareLeadersIntegrationData), "settings");
                if (string.IsNullOrEmpty(str))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("failed to retrieve settings XML from INI Files->EyecareLeadersIntegrationData");
                    NORMETOLog.printToLog(sb.ToString());

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                    return;
                }

                Settings settings = NORMETOAdmin.XmlDeserializeFromString<EyecareLeadersSystem.Settings>(str);
                if (settings == null)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("failed to deserialize settings XML");
                    NORMETOLog.printToLog(sb.ToString());

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                    return;
                }

                if (!settings.ready())
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("settings are invalid");
                    NORMETOLog.printToLog(sb.ToString());

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                    return;
                }

                IPAddress remotelip = null;
                bool remoteipSuccess = IPAddress.TryParse(settings.RemoteListenerIp, out remotelip);
                if (!remoteipSuccess)
                {
                    IPAddress[] ipArr = BasicUtilities.getIpAddressesForHostName(settings.RemoteListenerIp);
                    remotelip = NORMETOArray.getItemAtIndex(ipArr, 0);
                    remoteipSuccess = remotelip != null;
                }
                int remoteport = settings.RemoteListenerPort.Value;

                IPAddress locallip = null;
                bool locallipSuccess = IPAddress.TryParse(settings.LocalListenerIp, out locallip);
                if (!locallipSuccess)
                {
                    IPAddress[] ipArr = BasicUtilities.getIpAddressesForHostName(settings.LocalListenerIp);
                    locallip = NORMETOArray.getItemAtIndex(ipArr, 0);
                    locallipSuccess = locallip != null;
                }
                int localport = settings.LocalListenerPort.Value;

                if (!remoteipSuccess || !locallipSuccess)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("settings are invalid - remote and/or local IP address is invalid");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                    return;
                }

                bool returnResult = false;
                // The account and invoice checks all run before returning, so one pass can add
                // several warnings, for example both "acctid is invalid" and "invoice has not been
                // saved", followed by one "Parameter is invalid."
                if (procWrap.Acctid < 1)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Patient acctid is invalid.");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                    returnResult = true;
                }

                if (procWrap.InvoiceProp == null)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Patient invoice is empty.");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                    returnResult = true;
                }
                else if (procWrap.InvoiceProp.invoice < 1)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Patient invoice has not been saved.");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                    returnResult = true;
                }

                if (returnResult == true)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Parameter is invalid.");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                    return;
                }

                // An invoice needs at least one transaction or payment. The generator checks the
                // same rule again and would otherwise report an error for a message with nothing
                // to put in FT1 segments.
                if (!ValneVo.NotNullOrEmpty(procWrap.InvoiceProp.trans) &&
                        !ValneVo.NotNullOrEmpty(procWrap.InvoiceProp.pays))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Patient invoice is missing transactions and payments.");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Info);

                    return;
                }

                //  Retrieve Eyecare Leaders unique patient ID from the acctid.

                //  This hl7 service integration is likely not the only one that uses its own unique patient IDs,
                //   so no simple way to write additional logic to retrieve, in a very abstracted way, what
                //   the integration wants and what we have.

                SqlColumnCollection patientSelect_colColl = new SqlColumnCollection();
                patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.EyecareLeadersHl7PatientId.GetEnumDescription(), 46, SqlColumn.DataType.String));
                SqlQueryConditionCollection patientSelect_qryCondColl = new SqlQueryConditionCollection();
                SqlColumn patAcctidSqlCol = new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(), 0, SqlColumn.DataType.Int32);
                patientSelect_qryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(patAcctidSqlCol, procWrap.Acctid), SqlQueryCondition.Operator.EqualTo));

                List<Patient> patOutList = null;
                List<AuditLog_RecordAction.AddWrapper> alAddWrap_patReturnList = null;
                NORMETOAdmin.Admin.patientSelect(patientSelect_colColl, patientSelect_qryCondColl, out patOutList, out alAddWrap_patReturnList);
                // The patient's HL7 id is required because it becomes PID-2 and PID-3 of the
                // outgoing message. A patient created by the import always has one, since
                // importAndExport_import writes it on creation.
                Patient pat = ValneVo.getValueAtIndex(patOutList, 0);
                string eclPatId = null;
                if (pat != null && !string.IsNullOrEmpty(pat.EyecareLeadersHl7PatientId))
                {
                    eclPatId = pat.EyecareLeadersHl7PatientId;
                }
                else
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("This patient doesn't have an associated Eyecare Leaders unique patient ID.");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Info);

                    return;
                }

                List<string> userRolesTablenames = new List<string>();
                ValneVo.InsertIntoSortedList<string>(ref userRolesTablenames, "Patient", NORMETOString.CompareNormal());
                // Loads the patient with a role list holding only "Patient". The HL7 id is copied
                // onto the loaded Patient because the generator reads it from patWithInfo.pat.
                var patWithInfo = new PatientWithInfo(procWrap.Acctid, true, userRolesTablenames);
                patWithInfo.pat.EyecareLeadersHl7PatientId = eclPatId;

                var hl7MsgGen = new SubHL7MessageGenerator(HL7MessageGenerator.GeneratorType.Nhapi, null, NORMETOAdmin.Admin.getComp(), procWrap.errorTracker);

                // The DFT overload of set stores settings, appointment and invoice for
                // generateHL72xMessage. procWrap.Appt may be null, in which case PV1 carries no
                // visit number.
                hl7MsgGen.set(HL7Action.ActionType.Create, settings, patWithInfo, procWrap.Appt, procWrap.InvoiceProp, HL72xMessageType.DFT);
                HL7MessageGenerator.Output nhapiOutput = null;
                if (!hl7MsgGen.createHL72xMessage(out nhapiOutput))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Failed to generate HL7 DFT message based on invoice.");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);
                    return;
                }


                #region temporary Folder

                //  Create a temporary folder to store the generated messages while the data is saved.
                //  This to ensure we don't lost data in case of failure to save.

                string tempDirPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, temp_directory_name);
                // Unlike export, failure to create the temp folder aborts here, before anything is
                // written or sent.
                if (!RennoZa.createDirectory(tempDirPath, true, 60000, ref procWrap.errorTracker, procWrap.threadWrap))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Failed to create temporary folder to store generated messages.");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);
                    return;
                }

                #endregion temporary Folder

                // Same naming as export, for example acctid 57 and invoice 1203 give
                // dftP03Msg_57_1203.txt. A queued message later exported for the same invoice
                // rewrites the same file.
                string dftP03Msg_FileNameStr = "dftP03Msg_" + procWrap.Acctid.ToString() + "_" + procWrap.InvoiceProp.invoice.ToString() + ".txt";
                string dftP03Msg_FilePathStr = Path.Combine(tempDirPath, dftP03Msg_FileNameStr);

                hl7_message hl7Message_sent = null;
                hl7_record hl7Rec_sent = null;
                normeto.libs.Import.CrystalDataIdentifier crysDataIdent_inv = null;
                SqlQueryConditionCollection qryCondCol_update_submitted = null;

                // Each Retry goes back to the top of this loop through continue, which also tests
                // RensaFen.ApplicationEnding. The submitted-flag check at the top then runs again
                // before another write or send.
                do
                {
                    SqlColumnCollection sqlCol_col = null;

                    //  Check that the invoice hasn't been submitted to Eyecare Leaders / iMedicWare.
                    sqlCol_col = new SqlColumnCollection();
                    sqlCol_col.disableAutoColumn = true;
                    sqlCol_col.setColumn(new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool));
                    SqlQueryConditionCollection select_qryCondCol = new SqlQueryConditionCollection();
                    select_qryCondCol.disableAutoColumn = true;
                    select_qryCondCol.setColumn(new SqlQueryCondition(
                            new SqlColumnValue(new SqlColumn("invoiceid", SqlColumn.DataType.Int32), procWrap.InvoiceProp.invoice)));

                    // Reloads the submitted-flag column into the invoice object. A failed read or
                    // an already submitted invoice stops with a dialog, so the same invoice is not
                    // sent twice.
                    if (!procWrap.InvoiceProp.sqlSelect<Invoice>(sqlCol_col, select_qryCondCol))
                    {
                        CustomMessageBox.ShowBox("Warning", "Failed to check if the currently selected invoice has already been submitted to Eyecare Leaders / iMedicWare.", true);
                        return;
                    }

                    if (procWrap.InvoiceProp.eclImwSubmitted)
                    {
                        CustomMessageBox.ShowBox("Warning", "The currently selected invoice has already been submitted to Eyecare Leaders / iMedicWare.", true);
                        return;
                    }

                    //  Create (write) a message file so if saving fails, we can return to the file.

                    try
                    {
                        System.IO.File.WriteAllText(dftP03Msg_FilePathStr, nhapiOutput.msg);
                    }
                    catch (Exception ex)
                    {
                        sb = new StringBuilder();
                        sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to write HL7 DFT message based on invoice to file." + NORMETO_System_Exception.printMessage(ex, false));
                        NORMETOLog.printToLog(sb.ToString());
                        // The button list is Retry, Queue, Cancel. The code treats result 1 as
                        // Retry and 2 as Queue; any other value falls to the Cancel branch, which
                        // records the error and returns.
                        int result = CustomMessageBox.ShowBox("Error: Eyecare Leaders / iMedicWare", "Failed to write HL7 DFT message based on invoice to file." + NORMETO_System_Exception.printMessage(ex, false),
                                        new string[] { "Retry", "Queue", "Cancel" }, 3);
                        if (result == 1)
                            continue;
                        else if (result == 2)
                        {
                            //  Update the invoice indicating it was submitted to Eyecare Leaders / iMedicWare.
                            sqlCol_col = new SqlColumnCollection();
                            sqlCol_col.disableAutoColumn = true;
                            sqlCol_col.setColumn(new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool));
                            select_qryCondCol = new SqlQueryConditionCollection();
                            select_qryCondCol.disableAutoColumn = true;
                            select_qryCondCol.setColumn(new SqlQueryCondition(
                                    new SqlColumnValue(new SqlColumn("invoiceid", SqlColumn.DataType.Int32), procWrap.InvoiceProp.invoice)));

                            // Queue path: the flag is checked again because time has passed while
                            // the dialog was open and another submission may have flagged the
                            // invoice.
                            if (!procWrap.InvoiceProp.sqlSelect<Invoice>(sqlCol_col, select_qryCondCol))
                            {
                                CustomMessageBox.ShowBox("Warning", "Failed to check if the currently selected invoice has already been submitted to Eyecare Leaders / iMedicWare.", true);
                                return;
                            }

                            if (procWrap.InvoiceProp.eclImwSubmitted)
                            {
                                CustomMessageBox.ShowBox("Warning", "The currently selected invoice has already been submitted to Eyecare Leaders / iMedicWare.", true);
                                return;
                            }

                            // The queued record's date is taken now, after the checks, and becomes
                            // the hl7_record date.
                            DateTime dateNow2 = NORMETOClock.getNow();

                            //  Custom data hl7 message for this integration to log the message.
                            hl7Message_sent = new hl7_message(procWrap.Acctid, hl7_message.hl7_message_type.PostDetailFinancialTransaction, dateNow2, nhapiOutput.msgCtrlId, nhapiOutput.msg);

                            //  Custom data hl7 record for this integration to log the message.
                            hl7Rec_sent = new hl7_record(procWrap.Acctid, dateNow2, hl7_record.hl7_record_type.PostDetailFinancialTransaction, HIESystem.HIE.EyecareLeaders, eclPatId, hl7Message_sent);

                            //  Generic data hl7 record to track the invoice as submitted, which (likely) other HIE systems (e.g., CrystalMessenger, Etc) use.
                            crysDataIdent_inv = new normeto.libs.Import.CrystalDataIdentifier(Import.Import.CrystalDataType.Invoice, null, procWrap.Acctid, null, procWrap.InvoiceProp.invoice, null);
                            // The Invoice identifier added here is what importAndExport_export
                            // reads from crystalDataIdentList[0] to decide the record is an
                            // invoice and which id to flag.
                            ValneVo.Add(ref hl7Rec_sent.crystalDataIdentList, crysDataIdent_inv);
                            // processed = false plus the PostDetailFinancialTransaction type is
                            // what puts the record into importAndExport's export list on a later
                            // pass.
                            hl7Rec_sent.processed = false;
                            if (!hl7Rec_sent.sqlInsert<hl7_record>(true))
                            {
                                sb = new StringBuilder();
                                sb.Append(getTypeAndMethodStr(true)).Append("Failed to queue message to be processed later.");
                                NORMETOLog.printToLog(sb.ToString());
                                NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                                return;
                            }

                            // The invoice is flagged as submitted once the message is queued, so a
                            // second submitInvoice for it stops at the flag check while the queued
                            // copy waits for export.
                            procWrap.InvoiceProp.eclImwSubmitted = true;

                            //  Update the invoice indicating it was submitted to Eyecare Leaders / iMedicWare.
                            qryCondCol_update_submitted = new SqlQueryConditionCollection();
                            qryCondCol_update_submitted.disableAutoColumn = true;
                            qryCondCol_update_submitted.setColumn(
                                    new SqlQueryCondition(new SqlColumnValue(new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool), procWrap.InvoiceProp.eclImwSubmitted)));

                            select_qryCondCol = new SqlQueryConditionCollection();
                            select_qryCondCol.disableAutoColumn = true;
                            select_qryCondCol.setColumn(new SqlQueryCondition(
                                    new SqlColumnValue(new SqlColumn("invoiceid", SqlColumn.DataType.Int32), procWrap.InvoiceProp.invoice)));

                            if (!procWrap.InvoiceProp.sqlUpdate<Invoice>(qryCondCol_update_submitted, select_qryCondCol, false, false))
                            {
                                sb = new StringBuilder();
                                sb.Append(getTypeAndMethodStr(true)).Append("Failed to update invoice as submitted");
                                NORMETOLog.printToLog(sb.ToString());
                                NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                                return;
                            }

                            return;
                        }
                        else
                            NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                        // Cancel, or any result other than 1 or 2: nothing is queued or flagged,
                        // and the invoice can be submitted again later.
                        return;
                    }

                    DateTime dateNow = NORMETOClock.getNow();

                    // Send happens only after the file is written. A false result means no
                    // connection, an exception, or a reply whose MSA-1 is not "AA".
                    if (!sendMessage(remotelip.GetAddressBytes(), remoteport, nhapiOutput.msg, submitInvoice_sendMessage_handleResponse))
                    {
                        sb = new StringBuilder();
                        sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to send message to invoice message to Eyecare Leaders / iMedicWare.");
                        NORMETOLog.printToLog(sb.ToString());
                        int result = CustomMessageBox.ShowBox("Error: Eyecare Leaders / iMedicWare", "Failed to send message to invoice message to Eyecare Leaders / iMedicWare.", new string[] { "Retry", "Queue", "Cancel" }, 3);
                        if (result == 1)
                            continue;
                        else if (result == 2)
                        {
                            //  Update the invoice indicating it was submitted to Eyecare Leaders / iMedicWare.
                            sqlCol_col = new SqlColumnCollection();
                            sqlCol_col.disableAutoColumn = true;
                            sqlCol_col.setColumn(new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool));
                            select_qryCondCol = new SqlQueryConditionCollection();
                            select_qryCondCol.disableAutoColumn = true;
                            select_qryCondCol.setColumn(new SqlQueryCondition(
                                    new SqlColumnValue(new SqlColumn("invoiceid", SqlColumn.DataType.Int32), procWrap.InvoiceProp.invoice)));

                            // Queue path after a failed send, the same as the write-failure path:
                            // the flag is checked again, an unprocessed record carrying the
                            // invoice identifier is stored, and the invoice is flagged.
                            if (!procWrap.InvoiceProp.sqlSelect<Invoice>(sqlCol_col, select_qryCondCol))
                            {
                                CustomMessageBox.ShowBox("Warning", "Failed to check if the currently selected invoice has already been submitted to Eyecare Leaders / iMedicWare.", true);
                                return;
                            }

                            if (procWrap.InvoiceProp.eclImwSubmitted)
                            {
                                CustomMessageBox.ShowBox("Warning", "The currently selected invoice has already been submitted to Eyecare Leaders / iMedicWare.", true);
                                return;
                            }

                            //  Custom data hl7 message for this integration to log the message.
                            hl7Message_sent = new hl7_message(procWrap.Acctid, hl7_message.hl7_message_type.PostDetailFinancialTransaction, dateNow, nhapiOutput.msgCtrlId, nhapiOutput.msg);

                            //  Custom data hl7 record for this integration to log the message.
                            hl7Rec_sent = new hl7_record(procWrap.Acctid, dateNow, hl7_record.hl7_record_type.PostDetailFinancialTransaction, HIESystem.HIE.EyecareLeaders, eclPatId, hl7Message_sent);

                            //  Generic data hl7 record to track the invoice as submitted, which (likely) other HIE systems (e.g., CrystalMessenger, Etc) use.
                            crysDataIdent_inv = new normeto.libs.Import.CrystalDataIdentifier(normeto.libs.Import.Import.CrystalDataType.Invoice, null, procWrap.Acctid, null, procWrap.InvoiceProp.invoice, null);
                            ValneVo.Add(ref hl7Rec_sent.crystalDataIdentList, crysDataIdent_inv);
                            hl7Rec_sent.processed = false;
                            if (!hl7Rec_sent.sqlInsert<hl7_record>(true))
                            {
                                sb = new StringBuilder();
                                sb.Append(getTypeAndMethodStr(true)).Append("Failed to queue message to be processed later");
                                NORMETOLog.printToLog(sb.ToString());
                                NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                                return;
                            }

                            procWrap.InvoiceProp.eclImwSubmitted = true;

                            //  Update the invoice indicating it was submitted to Eyecare Leaders / iMedicWare.
                            qryCondCol_update_submitted = new SqlQueryConditionCollection();
                            qryCondCol_update_submitted.disableAutoColumn = true;
                            qryCondCol_update_submitted.setColumn(
                                    new SqlQueryCondition(new SqlColumnValue(new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool), procWrap.InvoiceProp.eclImwSubmitted)));

                            select_qryCondCol = new SqlQueryConditionCollection();
                            select_qryCondCol.disableAutoColumn = true;
                            select_qryCondCol.setColumn(new SqlQueryCondition(
                                    new SqlColumnValue(new SqlColumn("invoiceid", SqlColumn.DataType.Int32), procWrap.InvoiceProp.invoice)));

                            if (!procWrap.InvoiceProp.sqlUpdate<Invoice>(qryCondCol_update_submitted, select_qryCondCol, false, false))
                            {
                                sb = new StringBuilder();
                                sb.Append(getTypeAndMethodStr(true)).Append("Failed to update invoice as submitted");
                                NORMETOLog.printToLog(sb.ToString());
                                NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                                return;
                            }

                            return;
                        }
                        else
                            NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                        // Cancel after a failed send leaves the written file in the temp folder,
                        // but no record is queued and the invoice stays unflagged.
                        return;
                    }

                    // Leaving the loop here is the only route to the success steps below: the
                    // write and the send both succeeded.
                    break;
                }
                while (!RensaFen.ApplicationEnding);

                //  Update the invoice indicating it was submitted to Eyecare Leaders / iMedicWare.
                procWrap.InvoiceProp.eclImwSubmitted = true;
                // The flag was set on the object just above, and this update writes that value to
                // the invoice's submitted-flag column with invoiceid in the WHERE clause.
                qryCondCol_update_submitted = new SqlQueryConditionCollection();
                qryCondCol_update_submitted.disableAutoColumn = true;
                qryCondCol_update_submitted.setColumn(
                        new SqlQueryCondition(new SqlColumnValue(new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool), procWrap.InvoiceProp.eclImwSubmitted)));

                SqlQueryConditionCollection invUpdate_qryCondCol = new SqlQueryConditionCollection();
                invUpdate_qryCondCol.disableAutoColumn = true;
                invUpdate_qryCondCol.setColumn(new SqlQueryCondition(
                        new SqlColumnValue(new SqlColumn("invoiceid", SqlColumn.DataType.Int32), procWrap.InvoiceProp.invoice)));

                if (!procWrap.InvoiceProp.sqlUpdate<Invoice>(qryCondCol_update_submitted, invUpdate_qryCondCol, false, false))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Failed to update invoice as submitted");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                    return;
                }

                // Success is reported once the invoice is flagged, even if logging the record
                // below then fails.
                NORMETOErrorTracker.addStr(procWrap.errorTracker, "Successfully submitted HL7 DFT message to Eyecare Leaders / iMedicWare.", NORMETOErrorTracker.Item.Level.Success);

                DateTime dateNow3 = NORMETOClock.getNow();

                //  Custom data hl7 message for this integration to log the message.
                hl7Message_sent = new hl7_message(procWrap.Acctid, hl7_message.hl7_message_type.PostDetailFinancialTransaction, dateNow3, nhapiOutput.msgCtrlId, nhapiOutput.msg);

                //  Custom data hl7 record for this integration to log the message.
                hl7Rec_sent = new hl7_record(procWrap.Acctid, dateNow3, hl7_record.hl7_record_type.PostDetailFinancialTransaction, HIESystem.HIE.EyecareLeaders, eclPatId, hl7Message_sent);

                //  Generic data hl7 record to track the invoice as submitted, which (likely) other HIE systems (e.g., CrystalMessenger, Etc) use.
                crysDataIdent_inv = new normeto.libs.Import.CrystalDataIdentifier(Import.Import.CrystalDataType.Invoice, null, procWrap.Acctid, null, procWrap.InvoiceProp.invoice, null);
                ValneVo.Add(ref hl7Rec_sent.crystalDataIdentList, crysDataIdent_inv);
                // processed = true records the sent message for history only. The export pass
                // excludes it, so the invoice is not sent again.
                hl7Rec_sent.processed = true;
                if (!hl7Rec_sent.sqlInsert<hl7_record>(true))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Failed to save submitted message to local database for logging.");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                    return;
                }
            }

            /// <summary>
            /// Publisher callback for the invoice send. success becomes true only when a reply
            /// arrived without exception, parses as HL7, and its MSA-1 acknowledgment code is
            /// exactly "AA" (application accept). "AE", "AR" or an unparsable reply all count as
            /// failure.
            /// </summary>
            public static void submitInvoice_sendMessage_handleResponse(string message, Exception ex, object arg, out bool success)
            {
                success = false;

                if (string.IsNullOrEmpty(message) || ex != null)
                    return;

                var parser = new CYDERO.Parser();
                var hl7Msg = parser.run(message);
                if (hl7Msg == null)
                    return;

                string ackCode = hl7Msg.getFieldValue(CYDERO.HL7SegmentType.SegmentType.MSA, null, new int?[] { 1 }, null);

                if (string.Equals(ackCode, "AA"))
                    success = true;
            }

            #endregion task_submitInvoice

            #region task_retrieveHl7Records

            /// <summary>
            /// Fills caller-owned containers for a record browser. It loads this HIE's records of
            /// the requested types and dates, parses their demographics, gathers the distinct
            /// patient ids, and loads the patients not already cached in procWrap.PatIdSortedList.
            /// It then orders the records by name similarity to SearchText, or by newest date when
            /// there is no search text.
            /// </summary>
            public static void retrieveHl7Records(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                TaskData procWrap = (TaskData)data;

                StringBuilder sb = null;

                // The containers belong to the caller and are filled in place, so all three must
                // already exist. Null lists are reported as an invalid parameter instead of being
                // created here.
                if (procWrap.Hl7RecListCont == null || procWrap.UniquePatientIdList == null || procWrap.PatIdSortedList == null
                        || !ValneVo.NotNullOrEmpty(procWrap.Hl7RecordTypeList))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("invalid parameter");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Error);

                    return;
                }

                hl7_record.ListContainer hl7RecListCont = procWrap.Hl7RecListCont;
                // The caller's list container is cleared and refilled, so the caller must not rely
                // on its previous contents.
                hl7RecListCont.clear();

                SqlColumnCollection hl7RecSelect_colColl = new SqlColumnCollection();
                // The 13 column names are resolved to full column definitions from
                // hl7_record.SqlColumnListStatic by name, so the select returns only these fields.
                string[] hl7RecColumnNames = new string[] { "id", "created_datetime", "last_modified_datetime", "acctid", "date", "type", "hie_type",
                        "processed", "processing_error", "processing_error_msg", "patient_id", "hl7_message_xml", "xml" };
                foreach (string columnName in hl7RecColumnNames)
                {
                    SqlColumn sqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn(columnName), hl7_record.SqlColumnListStatic, SqlColumn.CompareName());
                    hl7RecSelect_colColl.setColumn(sqlCol);
                }

                hl7RecListCont.select(hl7RecSelect_colColl, null, null, null, procWrap.Hl7RecordTypeList, HIESystem.HIE.EyecareLeaders, true, true, null, null, procWrap.StartDate, procWrap.EndDate, false);

                if (NORMETOObjectListContainer_Base<hl7_record>.NotNullOrEmpty(hl7RecListCont))
                {
                    // parsePatientDemographics fills the patient name fields on each record, which
                    // the similarity search below reads.
                    foreach (hl7_record hl7Rec in hl7RecListCont.list)
                        hl7Rec.parsePatientDemographics();
                }

                List<Patient> patSortedList = procWrap.PatIdSortedList;
                List<string> uniquePatIdList = procWrap.UniquePatientIdList;
                // The unique-id list is also cleared and rebuilt in place, so it reflects only the
                // records just loaded.
                ValneVo.Clear(uniquePatIdList);

                if (NORMETOObjectListContainer_Base<hl7_record>.NotNullOrEmpty(hl7RecListCont))
                {
                    foreach (hl7_record hl7Rec in hl7RecListCont.list)
                    {
                        if (hl7Rec.patientId != null)
                            ValneVo.InsertIntoSortedList(ref uniquePatIdList, hl7Rec.patientId, NORMETOString.CompareNormal());
                    }
                }

                if (ValneVo.NotNullOrEmpty(uniquePatIdList))
                {
                    //  Only select the patients that haven't already been retrieved.
                    List<string> patIdsToSelect = ValneVo.getNewList(uniquePatIdList);
                    // Walks backwards so RemoveAt does not shift the indexes still to be visited.
                    // It drops ids whose patient is already in patSortedList, so repeat searches
                    // do not reload them.
                    for (int i = patIdsToSelect.Count - 1; i >= 0; i--)
                    {
                        Patient patToSearch = new Patient();
                        patToSearch.EyecareLeadersHl7PatientId = patIdsToSelect[i];
                        if (ValneVo.SearchList_GetFirstMatching(patToSearch, patSortedList, Patient.CompareEyecareLeadersHl7PatientId()) != null)
                            ValneVo.RemoveAt(patIdsToSelect, i);
                    }

                    while (ValneVo.NotNullOrEmpty(patIdsToSelect))
                    {
                        // Ids are taken from the front in blocks of 100 and removed straight
                        // after, so each IN condition covers one block, and the loop ends once
                        // every id has been queried.
                        List<string> patIdBatch = ValneVo.GetRange(patIdsToSelect, 0, 100);
                        ValneVo.RemoveRange(patIdsToSelect, 0, 100);

                        SqlColumnCollection patientSelect_colColl = new SqlColumnCollection();
                        patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.EyecareLeadersHl7PatientId.GetEnumDescription(), 46, SqlColumn.DataType.String));
                        patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(), 0, SqlColumn.DataType.Int32));
                        patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.FirstName.GetEnumDescription(), 3, SqlColumn.DataType.String));
                        patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.LastName.GetEnumDescription(), 2, SqlColumn.DataType.String));
                        patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.MiddleName.GetEnumDescription(), 4, SqlColumn.DataType.String));
                        patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.Suffix.GetEnumDescription(), 11, SqlColumn.DataType.String));
                        patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.Nickname.GetEnumDescription(), 15, SqlColumn.DataType.String));
                        patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.Sex.GetEnumDescription(), 10, SqlColumn.DataType.Char));
                        patientSelect_colColl.setColumn(new SqlColumn(Patient.SqlTableFields.Birthday.GetEnumDescription(), 17, SqlColumn.DataType.DateTime));

                        SqlQueryConditionCollection patientSelect_qryCondColl = new SqlQueryConditionCollection();
                        SqlColumn patEclHl7PatIdSqlCol = new SqlColumn(Patient.SqlTableFields.EyecareLeadersHl7PatientId.GetEnumDescription(), 46, SqlColumn.DataType.String);
                        List<object> patIdBatchObjList = ListUtil.convertListToListOfObject<object>(patIdBatch);
                        // The Operator.In condition matches any of the block's ids in one query.
                        // The id strings are converted to object values for SqlColumnValue.
                        patientSelect_qryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(patEclHl7PatIdSqlCol, patIdBatchObjList), SqlQueryCondition.Operator.In));

                        List<Patient> patOutList = null;
                        List<AuditLog_RecordAction.AddWrapper> alAddWrap_patReturnList = null;
                        NORMETOAdmin.Admin.patientSelect(patientSelect_colColl, patientSelect_qryCondColl, out patOutList, out alAddWrap_patReturnList);
                        // Merges the rows into patSortedList by HL7 patient id. The caller's list
                        // object is used, so its contents persist across calls.
                        ValneVo.InsertListIntoSortedList(ref patSortedList, patOutList, Patient.CompareEyecareLeadersHl7PatientId(), false);
                    }
                }

                if (!string.IsNullOrEmpty(procWrap.SearchText) && NORMETOObjectListContainer_Base<hl7_record>.NotNullOrEmpty(hl7RecListCont))
                {
                    // Sorting by id first matches the CompareId comparer handed to
                    // getScoreSortedList below.
                    hl7RecListCont.sort(NORMETOObject.CompareId(), true);

                    // Turns a key back into a record: the text before the dash is the source table
                    // number and the text after it is the id. For example, "3-1024" gives
                    // sourceTableNumber 3 and id 1024. Any key without exactly two numeric parts
                    // returns null.
                    var getCriteriaValue = new SimilarityUtility.GetCriteriaValue((SimilarityUtility.SimilarityScoreValuePair arg) =>
                    {
                        if (arg == null || string.IsNullOrEmpty(arg.key))
                            return null;

                        List<string> keyParts = NORMETOString.Split(arg.key, new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                        if (ValneVo.getCount(keyParts) != 2)
                            return null;

                        long sourceTableNumber = -1;
                        if (!long.TryParse(keyParts[0], out sourceTableNumber))
                            return null;

                        long id = -1;
                        if (!long.TryParse(keyParts[1], out id))
                            return null;

                        hl7_record hl7Rec = new hl7_record();
                        hl7Rec.sourceTableNumber = sourceTableNumber;
                        hl7Rec.id = id;
                        return hl7Rec;
                    });

                    // Builds the key that getCriteriaValue parses, for example sourceTableNumber 3
                    // and id 1024 give "3-1024". id.Value is read without a check, so every record
                    // here must have an id.
                    var getUniqueId = new SimilarityUtility.GetUniqueId((object arg) =>
                    {
                        if (arg == null || !(arg is hl7_record))
                            return null;

                        hl7_record hl7Rec = (hl7_record)arg;
                        return hl7Rec.sourceTableNumber.ToString() + "-" + hl7Rec.id.Value.ToString();
                    });

                    // The text compared for similarity is "Last, First Middle", for example last
                    // "Ray", first "Ann", middle "B" give "Ray, Ann B". The comma appears only
                    // when both last and first names exist, and a middle name is added only after
                    // a first name.
                    var getString = new SimilarityUtility.GetString((object arg) =>
                    {
                        if (arg == null || !(arg is hl7_record))
                            return null;

                        hl7_record hl7Rec = (hl7_record)arg;
                        StringBuilder nameSb = new StringBuilder();
                        if (!string.IsNullOrEmpty(hl7Rec.patientLastName))
                            nameSb.Append(hl7Rec.patientLastName);
                        if (!string.IsNullOrEmpty(hl7Rec.patientFirstName))
                        {
                            if (nameSb.Length > 0)
                                nameSb.Append(", ");
                            nameSb.Append(hl7Rec.patientFirstName);
                            if (!string.IsNullOrEmpty(hl7Rec.patientMiddleName))
                                nameSb.Append(" ").Append(hl7Rec.patientMiddleName);
                        }
                        return nameSb.ToString();
                    });

                    hl7_record searchCriteria = new hl7_record();
                    // The whole search text goes into the last-name field of the criteria. Through
                    // getString it is then compared against each record's full "Last, First
                    // Middle" string.
                    searchCriteria.patientLastName = procWrap.SearchText;

                    var similarityColl = SimilarityUtility.calculateSimilarity<hl7_record>(getCriteriaValue, getUniqueId, getString, searchCriteria, hl7RecListCont.list);
                    // A null similarity result leaves the list in id order instead of score order.
                    if (similarityColl != null)
                        hl7RecListCont.list = similarityColl.getScoreSortedList(hl7RecListCont.list, NORMETOObject.CompareId());
                }
                else
                {
                    // Without search text, the newest records come first.
                    hl7RecListCont.sort(NORMETOObject.CompareDateDesc(), true);
                }
            }

            #endregion task_retrieveHl7Records

            #region task_handleReceivedMessage

            /// <summary>
            /// Queue worker for listener messages. Missing settings, a missing record, or
            /// unresolvable endpoints produce an AR. A record marked importSuccess is inserted, and
            /// a failed insert is also AR. Otherwise the reply is AA on success and AR for items
            /// that handleMessage already rejected. Every path stores the ACK text in the item's
            /// response field.
            /// </summary>
            public static void handleReceivedMessage(NORMETOTaskData data, QueueItem queueItem)
            {
                if (data == null || !(data is Task.TaskData) || queueItem == null || !(queueItem is HandleReceivedMessage_QueueItem))
                    throw new Exception();
                TaskData procWrap = (TaskData)data;
                HandleReceivedMessage_QueueItem receivedMsgItem = (HandleReceivedMessage_QueueItem)queueItem;

                StringBuilder sb = null;

                // No settings XML and no company are passed, because this generator only builds
                // ACK messages, which need neither.
                var hl7MsgGen = new SubHL7MessageGenerator(HL7MessageGenerator.GeneratorType.Nhapi, null, null, procWrap.errorTracker);

                if (procWrap.SettingsProp == null)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("settings is null");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                    handleReceivedMessage_createAckResponse(procWrap, receivedMsgItem, hl7MsgGen, "AR");

                    return;
                }

                if (receivedMsgItem.hl7Rec == null)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("hl7Rec is null");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                    handleReceivedMessage_createAckResponse(procWrap, receivedMsgItem, hl7MsgGen, "AR");

                    return;
                }

                // The endpoints are only resolved to validate the settings. Nothing in this method
                // sends to them, since the ACK goes back as the listener's response.
                IPAddress remotelip = null;
                bool remoteipSuccess = IPAddress.TryParse(procWrap.SettingsProp.RemoteListenerIp, out remotelip);
                if (!remoteipSuccess)
                {
                    IPAddress[] ipArr = BasicUtilities.getIpAddressesForHostName(procWrap.SettingsProp.RemoteListenerIp);
                    remotelip = NORMETOArray.getItemAtIndex(ipArr, 0);
                    remoteipSuccess = remotelip != null;
                }
                int remoteport = procWrap.SettingsProp.RemoteListenerPort.Value;

                IPAddress locallip = null;
                bool locallipSuccess = IPAddress.TryParse(procWrap.SettingsProp.LocalListenerIp, out locallip);
                if (!locallipSuccess)
                {
                    IPAddress[] ipArr = BasicUtilities.getIpAddressesForHostName(procWrap.SettingsProp.LocalListenerIp);
                    locallip = NORMETOArray.getItemAtIndex(ipArr, 0);
                    locallipSuccess = locallip != null;
                }
                int localport = procWrap.SettingsProp.LocalListenerPort.Value;

                if (!remoteipSuccess || !locallipSuccess)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("settings are invalid - remote and/or local IP address is invalid");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                    handleReceivedMessage_createAckResponse(procWrap, receivedMsgItem, hl7MsgGen, "AR");

                    return;
                }

                // Only accepted items are stored. Rejected items reach the ACK below with
                // importSuccess false, which picks AR and carries their importErrorMessage as MSA
                // text.
                if (receivedMsgItem.importSuccess && !receivedMsgItem.hl7Rec.sqlInsert<hl7_record>(true))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("failed to insert hl7_record (" + receivedMsgItem.hl7Rec.ToString() + ")");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                    handleReceivedMessage_createAckResponse(procWrap, receivedMsgItem, hl7MsgGen, "AR");

                    return;
                }

                handleReceivedMessage_createAckResponse(procWrap, receivedMsgItem, hl7MsgGen, receivedMsgItem.importSuccess ? "AA" : "AR");
            }

            /// <summary>
            /// Builds the ACK for the original control id, with the given code and the item's error
            /// text. If generation fails, the response stays null and only a warning is recorded.
            /// </summary>
            private static void handleReceivedMessage_createAckResponse(TaskData procWrap, HandleReceivedMessage_QueueItem receivedMsgItem, SubHL7MessageGenerator hl7MsgGen, string ackCode)
            {
                hl7MsgGen.set(HL72xMessageType.ACK, receivedMsgItem.originalMessageControlId, ackCode, receivedMsgItem.importErrorMessage);

                HL7MessageGenerator.Output nhapiOutput = null;
                if (!hl7MsgGen.createHL72xMessage(out nhapiOutput))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("ERROR: ").Append("failed to create ACK response message");
                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Warning);

                    return;
                }

                receivedMsgItem.response = nhapiOutput.msg;
            }

            /// <summary>
            /// Reports success whenever the send raised no exception, ignoring the reply's content,
            /// unlike submitInvoice_sendMessage_handleResponse.
            /// </summary>
            public static void handleReceivedMessage_sendMessage_handleResponse(string message, Exception ex, object arg, out bool success)
            {
                success = false;

                if (ex == null)
                    success = true;
            }

            /// <summary>
            /// Carries one message from handleMessage to handleReceivedMessage and the ACK text
            /// back. hl7Rec is null for rejected messages, and importErrorMessage then becomes the
            /// MSA text.
            /// </summary>
            public class HandleReceivedMessage_QueueItem : QueueItem
            {
                public hl7_record hl7Rec;
                public string originalMessageControlId;
                public bool importSuccess;
                public string importErrorMessage;
                public string response;

                public HandleReceivedMessage_QueueItem(hl7_record hl7Rec, string originalMessageControlId, bool importSuccess, string importErrorMessage) : base(false)
                {
                    this.hl7Rec = hl7Rec;
                    this.originalMessageControlId = originalMessageControlId;
                    this.importSuccess = importSuccess;
                    this.importErrorMessage = importErrorMessage;
                }
            }

            #endregion task_handleReceivedMessage

            #region task_TaskData

            /// <summary>
            /// Completion hook given to NORMETOTask. It forwards to the caller's TaskComplete
            /// delegate, except for RetrieveHl7ServiceAndCheckPatient runs that found the
            /// integration disabled, where the callback is skipped.
            /// </summary>
            public static void taskCompleted(NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData))
                    return;

                TaskData procWrap = (TaskData)data;

                if (procWrap.TaskCompleteProp != null)
                {
                    if (!(procWrap.TaskProp.Equals(Task.TaskType.RetrieveHl7ServiceAndCheckPatient) && !procWrap.IntegrationActive))
                        procWrap.TaskCompleteProp(procWrap);
                }
            }

            /// <summary>
            /// Shared input and output bag for every task type. Each constructor fills only the
            /// fields its task reads. Outputs such as Hl7RecList, PatIdSortedList, EclPatientId and
            /// IntegrationActive are written by the work methods and read back by the completion
            /// callback.
            /// </summary>
            public class TaskData : NORMETOTaskData_ValvaRel
            {
                public delegate void TaskComplete(TaskData procWrap);

                //  ----*----
                //  <VARIABLES>
                //  ----*----

                private Task.TaskType task;

                //  Integration

                private Settings settings;

                /// <summary>
                /// Filter inputs used only by retrieveHl7Records. An empty type list is rejected
                /// there as an invalid parameter.
                /// </summary>
                private List<hl7_record.hl7_record_type> hl7RecordTypeList;
                private DateTime? startDate;
                private DateTime? endDate;
                private string searchText;

                //  procInvoice

                private int acctid;

                /// <summary>
                /// Inputs for submitInvoice. appt may be null and only feeds the PV1 visit number.
                /// invoice must be saved (id 1 or more) and is updated in place with the submitted
                /// flag.
                /// </summary>
                private Schedule appt;
                private Invoice invoice;

                //  other ---------------------

                private hl7_record.ListContainer hl7RecListCont;

                /// <summary>
                /// Output of the import: records that were saved and marked processed, ordered by
                /// date.
                /// </summary>
                private List<hl7_record> hl7RecList = null;
                public List<hl7_record> Hl7RecList
                {
                    get { return this.hl7RecList; }
                    set { this.hl7RecList = value; }
                }
                private List<string> uniquePatientIdList = null;
                /// <summary>
                /// Input and output: retrieveHl7Records merges into the caller's list, while the
                /// import assigns a new list here.
                /// </summary>
                private List<Patient> patIdSortedList = null;
                public List<Patient> PatIdSortedList
                {
                    get { return this.patIdSortedList; }
                    set { this.patIdSortedList = value; }
                }

                //  ! responsePackage

                private string eclPatientId;
                public string EclPatientId
                {
                    get { return this.eclPatientId; }
                    set { this.eclPatientId = value; }
                }

                private int adtFileSftpCount;
                public int AdtFileSftpCount
                {
                    get { return this.adtFileSftpCount; }
                    set { this.adtFileSftpCount = value; }
                }

                private int zmsFileSftpCount;
                public int ZmsFileSftpCount
                {
                    get { return this.zmsFileSftpCount; }
                    set { this.zmsFileSftpCount = value; }
                }

                private int adtFileHl7RecCount;
                public int AdtFileHl7RecCount
                {
                    get { return this.adtFileHl7RecCount; }
                    set { this.adtFileHl7RecCount = value; }
                }

                private int zmsFileHl7RecCount;
                public int ZmsFileHl7RecCount
                {
                    get { return this.zmsFileHl7RecCount; }
                    set { this.zmsFileHl7RecCount = value; }
                }

                /// <summary>
                /// Written by every work method that reads the enable flag from the INI data.
                /// taskCompleted reads it to decide whether to call back after
                /// RetrieveHl7ServiceAndCheckPatient.
                /// </summary>
                private bool integrationActive;
                public bool IntegrationActive
                {
                    get { return integrationActive; }
                    set { this.integrationActive = value; }
                }

                /// <summary>
                /// Only the constructor that takes updateUi sets it, so every other TaskData
                /// reports false.
                /// </summary>
                private bool updateUi;
                public bool UpdateUi
                {
                    get { return this.updateUi; }
                }

                private TaskData.TaskComplete taskComplete;

                //  ----*-----
                //  </VARIABLES>
                //  ----*-----

                public Task.TaskType TaskProp
                {
                    get { return task; }
                }

                public Settings SettingsProp
                {
                    get { return settings; }
                }

                public List<hl7_record.hl7_record_type> Hl7RecordTypeList
                {
                    get { return hl7RecordTypeList; }
                }

                public DateTime? StartDate
                {
                    get { return startDate; }
                }

                public DateTime? EndDate
                {
                    get { return endDate; }
                }

                public string SearchText
                {
                    get { return searchText; }
                }

                public int Acctid
                {
                    get { return acctid; }
                }

                public Schedule Appt
                {
                    get { return appt; }
                }

                public Invoice InvoiceProp
                {
                    get { return invoice; }
                }

                public hl7_record.ListContainer Hl7RecListCont
                {
                    get { return hl7RecListCont; }
                }

                public List<string> UniquePatientIdList
                {
                    get { return uniquePatientIdList; }
                }

                public TaskData.TaskComplete TaskCompleteProp
                {
                    get { return taskComplete; }
                }

                /// <summary>
                /// Used by the timer import, with taskComplete null, and by callers that need no
                /// account or filter data.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task.TaskType task, TaskComplete taskComplete) :
                        base(taskAction, taskCompleted, null, false, true, false, null)
                {
                    this.task = task;
                    this.taskComplete = taskComplete;
                }

                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task.TaskType task, bool updateUi, TaskComplete taskComplete) :
                        base(taskAction, taskCompleted, null, false, true, false, null)
                {
                    this.task = task;
                    this.updateUi = updateUi;
                    this.taskComplete = taskComplete;
                }

                /// <summary>
                /// For RetrieveHl7ServiceAndCheckPatient: the acctid whose HL7 patient id is looked
                /// up.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task.TaskType task, int acctid, TaskComplete taskComplete) :
                        base(taskAction, taskCompleted, null, false, true, false, null)
                {
                    this.task = task;
                    this.acctid = acctid;
                    this.taskComplete = taskComplete;
                }

                /// <summary>
                /// For SubmitInvoice: account, optional appointment and the saved invoice to send.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task.TaskType task, int acctid, Schedule appt, Invoice invoice, TaskComplete taskComplete) :
                        base(taskAction, taskCompleted, null, false, true, false, null)
                {
                    this.task = task;
                    this.acctid = acctid;
                    this.appt = appt;
                    this.invoice = invoice;
                    this.taskComplete = taskComplete;
                }

                /// <summary>
                /// For RetrieveHl7Records. The three containers must be non-null because the method
                /// fills them in place. ctrlList goes to the base class.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Task.TaskType task, hl7_record.ListContainer hl7RecListCont, List<string> uniquePatientIdList, List<Patient> patIdSortedList,
                        List<hl7_record.hl7_record_type> hl7RecordTypeList, DateTime? startDate, DateTime? endDate, string searchText, TaskComplete taskComplete, List<object> ctrlList) :
                        base(taskAction, taskCompleted, null, false, true, false, ctrlList)
                {
                    this.task = task;
                    this.hl7RecListCont = hl7RecListCont;
                    this.uniquePatientIdList = uniquePatientIdList;
                    this.patIdSortedList = patIdSortedList;
                    this.hl7RecordTypeList = hl7RecordTypeList;
                    this.startDate = startDate;
                    this.endDate = endDate;
                    this.searchText = searchText;
                    this.taskComplete = taskComplete;
                }

                /// <summary>
                /// Queue-based form used by handleMessage. It carries the settings captured when
                /// the queue task was created.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction_QueueBased taskAction_queueBased, Task.TaskType task, Settings settings) :
                        base(taskAction_queueBased)
                {
                    this.task = task;
                    this.settings = settings;
                }
            }

            #endregion task_TaskData
        }

        #endregion task

        #region SubHL7MessageGenerator

        /// <summary>
        /// Builds the two NHapi v2.3.1 messages this integration sends: DFT^P03, from a patient and
        /// an invoice, and ACK, from an original control id and a code. One set overload must be
        /// called first to choose the type and supply the data. createHL72xMessage (in the base)
        /// then runs generateHL72xMessage and returns the encoded text and the control id.
        /// </summary>
        public class SubHL7MessageGenerator : HL7MessageGenerator
        {
            private Settings settings;
            private Schedule appt;
            private Invoice inv;
            private string origMsgCtrlId;
            private string ackCode;
            private string ackTextMsg;

            public SubHL7MessageGenerator(HL7MessageGenerator.GeneratorType generatorType, string serviceSettingsXml, Company comp, NORMETOErrorTracker errorTracker)
                    : base(generatorType, serviceSettingsXml, comp, errorTracker)
            { }

            /// <summary>
            /// The base set stores action, patient and type. The extra settings, appointment and
            /// invoice are kept here for the DFT branch.
            /// </summary>
            public void set(HL7Action.ActionType action, Settings settings, PatientWithInfo patW, Schedule appt, Invoice inv, HL72xMessageType msgType)
            {
                set(action, patW, msgType);
                this.settings = settings;
                this.appt = appt;
                this.inv = inv;
            }

            /// <summary>
            /// Sets only the fields the ACK branch reads. Patient and invoice stay unset, so the
            /// DFT checks are never reached for this type.
            /// </summary>
            public void set(HL72xMessageType msgType, string origMsgCtrlId, string ackCode, string ackTextMsg)
            {
                this.msgType = msgType;
                this.origMsgCtrlId = origMsgCtrlId;
                this.ackCode = ackCode;
                this.ackTextMsg = ackTextMsg;
            }

            /// <summary>
            /// Fills msgWrap errors and returns without setting nhapiMsg when the inputs are
            /// invalid. The DFT branch needs a patient, and an invoice with id 1 or more that has
            /// transactions or payments. It also returns when no FT1 segment ends up being
            /// produced. For ACK, it writes MSH plus an MSA that echoes the original control id.
            /// </summary>
            protected override void generateHL72xMessage()
            {
                bool msgInvalid = false;
                if (msgType.Equals(HL72xMessageType.DFT))
                {
                    if (patW == null)
                    {
                        msgWrap.addError("patW is null", HL7MessageWrapper.ErrorType.Error);
                        msgInvalid = true;
                    }
                    else if (patW.pat == null)
                    {
                        msgWrap.addError("patW.pat is null", HL7MessageWrapper.ErrorType.Error);
                        msgInvalid = true;
                    }

                    if (inv == null)
                    {
                        msgWrap.addError("inv is null", HL7MessageWrapper.ErrorType.Error);
                        msgInvalid = true;
                    }
                    else
                    {
                        if (inv.invoice < 1)
                        {
                            msgWrap.addError("inv.invoice is invalid", HL7MessageWrapper.ErrorType.Error);
                            msgInvalid = true;
                        }

                        if (!ValneVo.NotNullOrEmpty(inv.trans) && !ValneVo.NotNullOrEmpty(inv.pays))
                        {
                            msgWrap.addError("inv.trans and inv.pays are null or empty", HL7MessageWrapper.ErrorType.Error);
                            msgInvalid = true;
                        }
                    }

                    // All input checks run before returning, so one call can record several
                    // errors, for example both "patW is null" and "inv is null".
                    if (msgInvalid)
                        return;
                    
                    var dateNow = NORMETOClock.getNow();
                    var dftP03 = new NHapi.Model.V231.Message.DFT_P03();

                    // These are the standard HL7 encoding characters: component, repetition,
                    // escape and subcomponent separators.
                    dftP03.MSH.EncodingCharacters.Value = "^~\\&";
                    dftP03.MSH.SendingApplication.NamespaceID.Value = "GARTELIX";
                    // The company name reduced to letters and digits, so spaces or separators such
                    // as | or ^ cannot break the MSH field.
                    dftP03.MSH.SendingFacility.NamespaceID.Value = NORMETOString.getAlphaNumericStr(comp.name, true, false);
                    dftP03.MSH.ReceivingApplication.NamespaceID.Value = "IMW";
                    dftP03.MSH.ReceivingFacility.NamespaceID.Value = "IMW";
                    dftP03.MSH.DateTimeOfMessage.TimeOfAnEvent.Set(dateNow, "yyyyMMddHHmmss");
                    dftP03.MSH.MessageType.MessageType.Value = "DFT";
                    dftP03.MSH.MessageType.TriggerEvent.Value = "P03";
                    // Each generated message takes the next value from the admin HL7 message
                    // counter. The same id goes into msgWrap so callers can store it with the sent
                    // message.
                    msgWrap.msgCtrlId = NORMETOAdmin.Admin.updateMessageCountHL7().ToString();
                    dftP03.MSH.MessageControlID.Value = msgWrap.msgCtrlId;
                    dftP03.MSH.ProcessingID.ProcessingID.Value = "P";
                    dftP03.MSH.VersionID.VersionID.Value = "2.3.1";
                    dftP03.MSH.GetCharacterSet(0).Value = "ASCII";
                    dftP03.EVN.EventTypeCode.Value = "P03";
                    // inv.date.Value is read without a null check here and in every FT1 segment,
                    // so an invoice must carry a date before a DFT can be built.
                    dftP03.EVN.RecordedDateTime.TimeOfAnEvent.Set(inv.date.Value, "yyyyMMddHHmmss");
                    dftP03.EVN.GetOperatorID(0).IDNumber.Value = "ADMIN";



                    #region alAddWrap_pat

                    // Adds an audit entry for copying the patient's demographics into the message
                    // before the PID fields are filled.
                    AuditLog_RecordAction.convertAndAdd(patW.alAddWrapPat,
                            NORMETOAdmin.DataActionType.Copy, "Copying Patient Demographics to HL7 2.x Message",
                            new List<SubDataType> { SubDataType.Demographics }, null);

                    dftP03.PID.SetIDPID.Value = "1";
                    // The HL7 patient id fills both PID-2 and PID-3, and the local acctid goes
                    // into PID-4 as the alternate id, so the receiver can match on either.
                    dftP03.PID.PatientID.ID.Value = patW.pat.EyecareLeadersHl7PatientId;
                    dftP03.PID.GetPatientIdentifierList(0).ID.Value = patW.pat.EyecareLeadersHl7PatientId;
                    dftP03.PID.GetAlternatePatientIDPID(0).ID.Value = patW.pat.acctid.ToString();
                    if (!string.IsNullOrEmpty(patW.pat.patient_last_name))
                        dftP03.PID.GetPatientName(0).FamilyLastName.FamilyName.Value = patW.pat.patient_last_name;
                    if (!string.IsNullOrEmpty(patW.pat.patient_first_name))
                        dftP03.PID.GetPatientName(0).GivenName.Value = patW.pat.patient_first_name;
                    if (!string.IsNullOrEmpty(patW.pat.patient_middle_name))
                        dftP03.PID.GetPatientName(0).MiddleInitialOrName.Value = patW.pat.patient_middle_name;
                    if (!string.IsNullOrEmpty(patW.pat.mothersMaidenName))
                        dftP03.PID.GetMotherSMaidenName(0).FamilyLastName.FamilyName.Value = patW.pat.mothersMaidenName;
                    // birthday is checked against null before .Value, so a missing birthday leaves
                    // PID-7 empty.
                    if (patW.pat.birthday != null)
                        dftP03.PID.DateTimeOfBirth.TimeOfAnEvent.Set(patW.pat.birthday.Value, "yyyyMMdd");
                    // Sex is always written, as the text form of patient_sex, even when it is
                    // unset.
                    dftP03.PID.Sex.Value = patW.pat.patient_sex.ToString();
                    if (!string.IsNullOrEmpty(patW.pat.patient_address1))
                        dftP03.PID.GetPatientAddress(0).StreetAddress.Value = patW.pat.patient_address1;
                    if (!string.IsNullOrEmpty(patW.pat.patient_address2))
                        dftP03.PID.GetPatientAddress(0).OtherDesignation.Value = patW.pat.patient_address2;
                    if (!string.IsNullOrEmpty(patW.pat.patient_city))
                        dftP03.PID.GetPatientAddress(0).City.Value = patW.pat.patient_city;
                    if (!string.IsNullOrEmpty(patW.pat.patient_state))
                        dftP03.PID.GetPatientAddress(0).StateOrProvince.Value = patW.pat.patient_state;
                    if (!string.IsNullOrEmpty(patW.pat.patient_zip))
                        dftP03.PID.GetPatientAddress(0).ZipOrPostalCode.Value = patW.pat.patient_zip;
                    if (!Patient.phoneIsBlank(patW.pat.patient_home_phone))
                    {
                        // Home and work phones are written as area code plus local number with no
                        // separators. The email address goes into the home phone's email
                        // component.
                        dftP03.PID.GetPhoneNumberHome(0).Get9999999X99999CAnyText.Value = Patient.getAreaCode(patW.pat.patient_home_phone)
                                + Patient.getLocalPhoneNumber(patW.pat.patient_home_phone);
                    }
                    if (!string.IsNullOrEmpty(patW.pat.getEmailAddress()))
                        dftP03.PID.GetPhoneNumberHome(0).EmailAddress.Value = patW.pat.getEmailAddress();
                    if (!Patient.phoneIsBlank(patW.pat.patient_work_phone))
                    {
                        dftP03.PID.GetPhoneNumberBusiness(0).Get9999999X99999CAnyText.Value = Patient.getAreaCode(patW.pat.patient_work_phone)
                                + Patient.getLocalPhoneNumber(patW.pat.patient_work_phone);
                    }

                    #endregion alAddWrap_pat

                    dftP03.PV1.SetIDPV1.Value = "1";

                    // The invoice location id becomes the PV1 point of care.
                    dftP03.PV1.AssignedPatientLocation.PointOfCare.Value = inv.locid.ToString();

                    #region inv

                    Employee emp = null;
                    if (inv.empid > 0)
                    {
                        var empCol = NORMETOAdmin.Admin.AppDataCont.getEmployees(false, false);
                        emp = ValneVo.SearchList_GetFirstMatching(new Employee() { empid = inv.empid }, empCol, Employee.CompareEmpid());
                    }

                    // The attending doctor is filled only when the invoice employee is found among
                    // the loaded employees and is flagged as a doctor. validNpi supplies the id
                    // number through its out parameter.
                    if (emp != null && emp.doctor)
                    {
                        string npiStr = null;
                        emp.validNpi(out npiStr);

                        dftP03.PV1.GetAttendingDoctor(0).IDNumber.Value = npiStr;
                        dftP03.PV1.GetAttendingDoctor(0).FamilyLastName.FamilyName.Value = emp.last;
                        dftP03.PV1.GetAttendingDoctor(0).GivenName.Value = emp.first;
                        dftP03.PV1.GetAttendingDoctor(0).MiddleInitialOrName.Value = emp.middle;
                    }

                    // The visit id comes from the appointment the user linked to the invoice.
                    // Without an appointment, PV1-19 is left empty.
                    if (appt != null)
                        dftP03.PV1.VisitNumber.ID.Value = appt.eclImwVisitId;

                    // Running state across all FT1 segments. ft1SegCount is the next FINANCIAL
                    // repetition index. addedQuantity sums the charge quantities.
                    // addedTrans_transIdSorted_list holds the emitted non-return charges with
                    // their remaining balances, which payments are later allocated against.
                    int ft1SegCount = 0;
                    int addedQuantity = 0;
                    long nextLineItemId = 1;
                    List<TransWrapper> addedTrans_transIdSorted_list = null;

                    if (ValneVo.NotNullOrEmpty(inv.trans))
                    {
                        Trans firstFindLessThan20_anytime_tax = null;
                        int? index_firstFindLessThan20_anytime_tax = null;
                        Trans firstFindGreatThan20_anytime_tax2 = null;
                        int? index_firstFindGreatThan20_anytime_tax2 = null;

                        int? posVarFoundInThatOrder = null;
                        int? posVarFoundGreaterThanIndexVar_notIndexVar = null;

                        // Finds the first tax and the first tax2 transaction that are not returns
                        // and have no negative balance, stopping once both are found.
                        // posVarFoundInThatOrder keeps the smallest index seen and
                        // posVarFoundGreaterThanIndexVar_notIndexVar the second smallest.
                        for (int i = 0; i < inv.trans.Count; i++)
                        {
                            if (firstFindLessThan20_anytime_tax != null && firstFindGreatThan20_anytime_tax2 != null)
                                break;

                            Trans trans = inv.trans[i];

                            if ((trans.isReturn()) || trans.pat_bal < 0 || trans.ins_bal < 0)
                                continue;

                            if (trans.isTax() && firstFindLessThan20_anytime_tax == null)
                            {
                                firstFindLessThan20_anytime_tax = trans;
                                index_firstFindLessThan20_anytime_tax = i;

                                if (posVarFoundInThatOrder == null || i < posVarFoundInThatOrder.Value)
                                {
                                    if (posVarFoundInThatOrder != null)
                                        posVarFoundGreaterThanIndexVar_notIndexVar = posVarFoundInThatOrder.Value;

                                    posVarFoundInThatOrder = i;
                                }
                                else if (posVarFoundGreaterThanIndexVar_notIndexVar == null || i < posVarFoundGreaterThanIndexVar_notIndexVar.Value)
                                    posVarFoundGreaterThanIndexVar_notIndexVar = i;
                            }
                            else if (trans.isTax2() && firstFindGreatThan20_anytime_tax2 == null)
                            {
                                firstFindGreatThan20_anytime_tax2 = trans;
                                index_firstFindGreatThan20_anytime_tax2 = i;

                                if (posVarFoundInThatOrder == null || i < posVarFoundInThatOrder.Value)
                                {
                                    if (posVarFoundInThatOrder != null)
                                        posVarFoundGreaterThanIndexVar_notIndexVar = posVarFoundInThatOrder.Value;

                                    posVarFoundInThatOrder = i;
                                }
                                else if (posVarFoundGreaterThanIndexVar_notIndexVar == null || i < posVarFoundGreaterThanIndexVar_notIndexVar.Value)
                                    posVarFoundGreaterThanIndexVar_notIndexVar = i;
                            }
                        }

                        // Every other tax or tax2 transaction is pointed at the first one of its
                        // kind through OriginalTransTableNumber and OriginalTransId, so their FT1
                        // lines share that transaction's id. Their indexes also update the
                        // smallest and second-smallest slots.
                        if (firstFindLessThan20_anytime_tax != null || firstFindGreatThan20_anytime_tax2 != null)
                        {
                            for (int i = 0; i < inv.trans.Count; i++)
                            {
                                Trans trans = inv.trans[i];

                                if (object.ReferenceEquals(trans, firstFindLessThan20_anytime_tax) || object.ReferenceEquals(trans, firstFindGreatThan20_anytime_tax2))
                                    continue;

                                Trans transIsTaxCorrespondingWithRelevantReturnOrDirectAssociation = null;
                                if (firstFindLessThan20_anytime_tax != null && trans.isTax())
                                {
                                    transIsTaxCorrespondingWithRelevantReturnOrDirectAssociation = firstFindLessThan20_anytime_tax;
                                }

                                if (firstFindGreatThan20_anytime_tax2 != null && trans.isTax2())
                                {
                                    transIsTaxCorrespondingWithRelevantReturnOrDirectAssociation = firstFindGreatThan20_anytime_tax2;
                                }

                                if (transIsTaxCorrespondingWithRelevantReturnOrDirectAssociation != null)
                                {
                                    trans.OriginalTransTableNumber = transIsTaxCorrespondingWithRelevantReturnOrDirectAssociation.sourceTableNumber;
                                    trans.OriginalTransId = transIsTaxCorrespondingWithRelevantReturnOrDirectAssociation.transid;

                                    if (posVarFoundInThatOrder == null || i < posVarFoundInThatOrder.Value)
                                    {
                                        if (posVarFoundInThatOrder != null)
                                            posVarFoundGreaterThanIndexVar_notIndexVar = posVarFoundInThatOrder.Value;

                                        posVarFoundInThatOrder = i;
                                    }
                                    else if (posVarFoundGreaterThanIndexVar_notIndexVar == null || i < posVarFoundGreaterThanIndexVar_notIndexVar.Value)
                                        posVarFoundGreaterThanIndexVar_notIndexVar = i;
                                }
                            }
                        }

                        // Moves the first tax into the second-smallest slot. Example: trans
                        // [charge, tax, tax2] gives slots 1 and 2. The tax at index 1 is swapped
                        // to index 2, giving [charge, tax2, tax].
                        if (firstFindLessThan20_anytime_tax != null
                                && index_firstFindLessThan20_anytime_tax != null
                                && object.ReferenceEquals(inv.trans[index_firstFindLessThan20_anytime_tax.Value], firstFindLessThan20_anytime_tax)
                                && posVarFoundGreaterThanIndexVar_notIndexVar != null
                                && !object.ReferenceEquals(inv.trans[posVarFoundGreaterThanIndexVar_notIndexVar.Value], firstFindLessThan20_anytime_tax))
                        {
                            Trans temp_transObj = inv.trans[posVarFoundGreaterThanIndexVar_notIndexVar.Value];
                            inv.trans[posVarFoundGreaterThanIndexVar_notIndexVar.Value] = firstFindLessThan20_anytime_tax;
                            inv.trans[index_firstFindLessThan20_anytime_tax.Value] = temp_transObj;
                        }

                        // Without a tax, the second-smallest slot becomes the target position for
                        // tax2 in the next step.
                        if (firstFindLessThan20_anytime_tax == null && posVarFoundGreaterThanIndexVar_notIndexVar != null)
                            posVarFoundInThatOrder = posVarFoundGreaterThanIndexVar_notIndexVar.Value;

                        // Moves tax2 into the target slot, but only if it still sits at its
                        // original index. In the example above, index 2 now holds the tax, so this
                        // step is skipped and the order stays [charge, tax2, tax].
                        if (firstFindGreatThan20_anytime_tax2 != null
                                && index_firstFindGreatThan20_anytime_tax2 != null
                                && object.ReferenceEquals(inv.trans[index_firstFindGreatThan20_anytime_tax2.Value], firstFindGreatThan20_anytime_tax2)
                                && posVarFoundInThatOrder != null
                                && !object.ReferenceEquals(inv.trans[posVarFoundInThatOrder.Value], firstFindGreatThan20_anytime_tax2))
                        {
                            Trans temp_transObj = inv.trans[posVarFoundInThatOrder.Value];
                            inv.trans[posVarFoundInThatOrder.Value] = firstFindGreatThan20_anytime_tax2;
                            inv.trans[index_firstFindGreatThan20_anytime_tax2.Value] = temp_transObj;
                        }

                        // Charges, returns and taxes are emitted in the final order of inv.trans.
                        // The reordering above changes the invoice's own list, since the swaps
                        // write into inv.trans.
                        for (int i = 0; i < inv.trans.Count; i++)
                        {
                            Trans trans = inv.trans[i];
                            generateFt1SegmentFromTrans(dftP03, ref ft1SegCount, inv, trans, ref addedTrans_transIdSorted_list, ref addedQuantity, ref nextLineItemId);
                        }
                    }

                    if (ValneVo.NotNullOrEmpty(inv.pays))
                    {
                        // Payments tied to a specific charge (with OriginalTransId) are emitted
                        // first, so they take from that charge's remaining balance before the
                        // unassigned payments below spread over what is left.
                        for (int i = 0; i < inv.pays.Count; i++)
                        {
                            TransP transP = inv.pays[i];

                            if (!transP.OriginalTransId.HasValue)
                                continue;

                            generateFt1SegmentFromTransP(dftP03, ref ft1SegCount, inv, transP, addedTrans_transIdSorted_list, addedQuantity, ref nextLineItemId);
                        }

                        // Payments without OriginalTransId are spread, in transid order, over
                        // charges that still have remaining balance.
                        for (int i = 0; i < inv.pays.Count; i++)
                        {
                            TransP transP = inv.pays[i];

                            if (transP.OriginalTransId.HasValue)
                                continue;

                            generateFt1SegmentFromTransP(dftP03, ref ft1SegCount, inv, transP, addedTrans_transIdSorted_list, addedQuantity, ref nextLineItemId);
                        }
                    }

                    // A DFT without FT1 segments is refused. That happens when every line was
                    // void, had no valid code, or came to zero for both patient and insurance.
                    if (ft1SegCount < 1)
                    {
                        msgWrap.addError("no FT1 segments added, meaning no valid transactions or payments were included in the invoice");
                        return;
                    }

                    #endregion inv

                    nhapiMsg = dftP03;
                }
                else if (msgType.Equals(HL72xMessageType.ACK))
                {
                    // ACK branch: no patient or invoice data. MSA-1 carries the code (AA or AR
                    // from handleReceivedMessage), MSA-2 the sender's original control id, and
                    // MSA-3 the optional error text.
                    var dateNow = NORMETOClock.getNow();
                    var ackMsg = new NHapi.Model.V231.Message.ACK();

                    ackMsg.MSH.EncodingCharacters.Value = "^~\\&";
                    ackMsg.MSH.SendingApplication.NamespaceID.Value = "GARTELIX";
                    ackMsg.MSH.ReceivingApplication.NamespaceID.Value = "IMW";
                    ackMsg.MSH.ReceivingFacility.NamespaceID.Value = "IMW";
                    ackMsg.MSH.DateTimeOfMessage.TimeOfAnEvent.Set(dateNow, "yyyyMMddHHmmss");
                    ackMsg.MSH.MessageType.MessageType.Value = "ACK";
                    msgWrap.msgCtrlId = NORMETOAdmin.Admin.updateMessageCountHL7().ToString();
                    ackMsg.MSH.MessageControlID.Value = msgWrap.msgCtrlId;
                    ackMsg.MSH.ProcessingID.ProcessingID.Value = "P";
                    ackMsg.MSH.VersionID.VersionID.Value = "2.3.1";
                    ackMsg.MSH.GetCharacterSet(0).Value = "ASCII";

                    ackMsg.MSA.AcknowledgementCode.Value = ackCode;
                    ackMsg.MSA.MessageControlID.Value = origMsgCtrlId;
                    ackMsg.MSA.TextMessage.Value = ackTextMsg;

                    nhapiMsg = ackMsg;
                }
            }

            /// <summary>
            /// Emits the FT1 segments for one transaction. A charge (CG), or an adjustment (AJ) for
            /// returns and negative taxes, carries the per-unit patient and insurance amounts
            /// including discounts. A non-return charge is then recorded in the allocation list and
            /// followed by an AJ line that reverses its two discounts. A return instead reduces the
            /// remaining balance of the charge it refers to.
            /// </summary>
            protected void generateFt1SegmentFromTrans(NHapi.Model.V231.Message.DFT_P03 dftMsg, ref int ft1SegCount, Invoice inv, Trans trans, ref List<TransWrapper> addedTrans_transIdSorted_list, ref int addedQuantity, ref long nextLineItemId)
            {
                // Void transactions produce no segment and are not added to the allocation list,
                // so payments cannot be allocated to them.
                if (trans.isVoid())
                    return;

                Code transCode = null;
                // Charges and returns need a billing code with text. Without one, the transaction
                // is skipped entirely. Taxes skip the lookup and use the code "TAX".
                if (!trans.isTax() && !trans.isTax2())
                {
                    transCode = Trans.getValidCodeForTrans(trans, BillingCollection.BillColl.BillIdSortedList, BillingCollection.BillColl.BillProcidSortedList);
                    if (transCode == null || string.IsNullOrEmpty(transCode.CodeStr))
                        return;
                }

                // Quantity is the charge's own count when it is above 0, and that count also adds
                // to addedQuantity. A return counts as 1, a charge with count 0 or less stays 0,
                // and taxes are set to 1 further down.
                int quant = 0;
                if (!trans.isTax() && !trans.isTax2())
                {
                    if (!trans.isReturn())
                    {
                        if (trans.getQuant() > 0)
                        {
                            quant = trans.getQuant();
                            addedQuantity += quant;
                        }
                    }
                    else
                        quant = 1;
                }

                if (quant < 0)
                    quant = 0;

                // Taxes redirected earlier carry the first tax's id in OriginalTransId, so they
                // report that id as their line item.
                long _transId = trans.transid;
                if (trans.OriginalTransId.HasValue)
                    _transId = trans.OriginalTransId.Value;

                string transactionCode = "CG";
                if (trans.isReturn() || ((trans.isTax() || trans.isTax2()) && (trans.pat_bal < 0 || trans.ins_bal < 0)))
                    transactionCode = "AJ";

                // Amounts are converted to decimal and divided per unit. For example, a patient
                // balance of 30.00 with an overage discount of -6.00 and quantity 3 gives 24.00 /
                // 3 = 8.00. Quantity 0 or 1 leaves the total unchanged.
                decimal patBal = normeto.opti.utilities.Utilities.moneyLongToDecimal(trans.pat_bal) + normeto.opti.utilities.Utilities.moneyLongToDecimal(trans.OverageDiscount);
                if (quant > 1)
                    patBal /= quant;

                decimal insBal = normeto.opti.utilities.Utilities.moneyLongToDecimal(trans.ins_bal) + normeto.opti.utilities.Utilities.moneyLongToDecimal(trans.InsuranceDiscount);
                if (quant > 1)
                    insBal /= quant;

                string codeStr = string.Empty;
                if (!trans.isTax() && !trans.isTax2())
                    codeStr = transCode.CodeStr;
                else
                    codeStr = "TAX";

                if (trans.isTax() || trans.isTax2())
                    quant = 1;

                // Decimal amounts select the overload that formats with displayMoneyFractional.
                // The segment is skipped inside when both amounts are zero.
                generateFt1Segment(dftMsg, transactionCode, ref ft1SegCount, inv, codeStr, trans.getDiagCodes(inv), _transId.ToString(), quant, patBal, insBal);
                if (_transId >= nextLineItemId)
                    nextLineItemId = _transId + 1;

                // Every non-return transaction, taxes included, enters the allocation list sorted
                // by transid. The payment allocators skip taxes when choosing a target.
                if (!trans.isReturn())
                {
                    var item = new TransWrapper(trans);
                    ValneVo.InsertIntoSortedList(ref addedTrans_transIdSorted_list, item, TransWrapper.CompareTransId());
                }
                else if (trans.isReturn() && trans.OriginalTransId.HasValue)
                {
                    //  Trans corresponding to this return.
                    var tempTransObj_txnId = new Trans();
                    tempTransObj_txnId.transid = (int)trans.OriginalTransId.Value;
                    var tempTransWrapObj_txnId = new TransWrapper(tempTransObj_txnId);
                    var corrTransWrap = ValneVo.SearchList_GetFirstMatching(tempTransWrapObj_txnId, addedTrans_transIdSorted_list, TransWrapper.CompareTransId());

                    if (corrTransWrap != null)
                    {
                        // A return reduces the matching charge's remaining balance by its own
                        // negative amount, floored at zero. For example, remaining 50 and return
                        // -20 leave 30, while remaining 50 and return -70 leave 0.
                        if (corrTransWrap.remaining_patBal > 0 && trans.pat_bal < 0)
                        {
                            if (corrTransWrap.remaining_patBal >= (trans.pat_bal * -1))
                                corrTransWrap.remaining_patBal += trans.pat_bal;
                            else
                                corrTransWrap.remaining_patBal = 0;
                        }

                        if (corrTransWrap.remaining_insBal > 0 && trans.ins_bal < 0)
                        {
                            if (corrTransWrap.remaining_insBal >= (trans.ins_bal * -1))
                                corrTransWrap.remaining_insBal += trans.ins_bal;
                            else
                                corrTransWrap.remaining_insBal = 0;
                        }
                    }
                }

                if (!trans.isReturn() && !trans.isTax() && !trans.isTax2())
                {
                    _transId = trans.transid;
                    if (trans.OriginalTransId.HasValue)
                        _transId = trans.OriginalTransId.Value;
                    // The AJ line reverses the two discounts with quantity 1. The raw discount
                    // values select the overload formatted with displayMoney, and the segment is
                    // skipped when both discounts are zero.
                    generateFt1Segment(dftMsg, "AJ", ref ft1SegCount, inv, transCode.CodeStr, trans.getDiagCodes(inv), _transId.ToString(), 1, trans.OverageDiscount * -1, trans.InsuranceDiscount * -1);
                    if (_transId >= nextLineItemId)
                        nextLineItemId = _transId + 1;
                }
            }

            /// <summary>
            /// Emits AJ segments for one payment or adjustment. Voids, transfers, zero adjustments
            /// and payments with both balances zero are skipped. A payment tied to a charge adjusts
            /// only that charge, capped at its remaining balance. An unassigned payment is spread
            /// over the listed charges in order until it is used up.
            /// </summary>
            protected void generateFt1SegmentFromTransP(NHapi.Model.V231.Message.DFT_P03 dftMsg, ref int ft1SegCount, Invoice inv, TransP transP, List<TransWrapper> addedTrans_transIdSorted_list, int addedQuantity, ref long nextLineItemId)
            {
                if (!transP.isVoided() && !transP.isTransfer() && !transP.isTransferInsToPat() && transP.getAdjustment() != 0 && (transP.pat_bal != 0 || transP.ins_bal != 0))
                {
                    if (transP.OriginalTransId.HasValue)
                    {
                        //  Trans corresponding to this payment.
                        var tempTransObj_txnId = new Trans();
                        tempTransObj_txnId.transid = (int)transP.OriginalTransId.Value;
                        var tempTransWrapObj_txnId = new TransWrapper(tempTransObj_txnId);
                        var corrTransWrap = ValneVo.SearchList_GetFirstMatching(tempTransWrapObj_txnId, addedTrans_transIdSorted_list, TransWrapper.CompareTransId());

                        // The referenced charge must already be in the list and be a normal charge
                        // with quantity 1 or more. Otherwise the payment is dropped from the
                        // message.
                        if (corrTransWrap == null || corrTransWrap.trans.isTax() || corrTransWrap.trans.isTax2() || corrTransWrap.trans.isReturn() || corrTransWrap.trans.getQuant() < 1)
                            return;

                        Code transCode = Trans.getValidCodeForTrans(corrTransWrap.trans, BillingCollection.BillColl.BillIdSortedList, BillingCollection.BillColl.BillProcidSortedList);
                        if (transCode == null || string.IsNullOrEmpty(transCode.CodeStr))
                            return;

                        long transPPatBal = 0;
                        long transPInsBal = 0;

                        // A negative payment is capped at what remains. For example, remaining 40
                        // and payment -60 give a line of -40 and leave 0. A positive amount is
                        // passed through whole and raises the remaining balance.
                        if (corrTransWrap.remaining_patBal > 0 && transP.pat_bal < 0)
                        {
                            if (corrTransWrap.remaining_patBal >= (transP.pat_bal * -1))
                            {
                                transPPatBal = transP.pat_bal;
                                corrTransWrap.remaining_patBal += transP.pat_bal;
                            }
                            else
                            {
                                transPPatBal = (corrTransWrap.remaining_patBal * -1);
                                corrTransWrap.remaining_patBal = 0;
                            }
                        }
                        else if (transP.pat_bal > 0)
                        {
                            transPPatBal = transP.pat_bal;
                            corrTransWrap.remaining_patBal += transP.pat_bal;
                        }

                        if (corrTransWrap.remaining_insBal > 0 && transP.ins_bal < 0)
                        {
                            if (corrTransWrap.remaining_insBal >= (transP.ins_bal * -1))
                            {
                                transPInsBal = transP.ins_bal;
                                corrTransWrap.remaining_insBal += transP.ins_bal;
                            }
                            else
                            {
                                transPInsBal = (corrTransWrap.remaining_insBal * -1);
                                corrTransWrap.remaining_insBal = 0;
                            }
                        }
                        else if (transP.ins_bal > 0)
                        {
                            transPInsBal = transP.ins_bal;
                            corrTransWrap.remaining_insBal += transP.ins_bal;
                        }

                        generateFt1Segment(dftMsg, "AJ", ref ft1SegCount, inv, transCode.CodeStr, corrTransWrap.trans.getDiagCodes(inv), corrTransWrap.trans.transid.ToString(), 1, transPPatBal, transPInsBal);
                    }
                    else if (ValneVo.NotNullOrEmpty(addedTrans_transIdSorted_list) && addedQuantity > 0)
                    {
                        // The unassigned payment starts whole and shrinks as each charge absorbs
                        // part of it. The loop stops once both parts reach zero.
                        long remainingPatBal = transP.pat_bal;
                        long remainingInsBal = transP.ins_bal;

                        foreach (TransWrapper addedTransWrap in addedTrans_transIdSorted_list)
                        {
                            if (remainingPatBal == 0 && remainingInsBal == 0)
                                break;

                            int quant = addedTransWrap.trans.getQuant();
                            if (addedTransWrap.trans.isTax() || addedTransWrap.trans.isTax2() || addedTransWrap.trans.isReturn() || quant < 1)
                                continue;

                            Code transCode = Trans.getValidCodeForTrans(addedTransWrap.trans, BillingCollection.BillColl.BillIdSortedList, BillingCollection.BillColl.BillProcidSortedList);
                            // A listed charge without a valid code ends the allocation for this
                            // whole payment, not just for that charge.
                            if (transCode == null || string.IsNullOrEmpty(transCode.CodeStr))
                                return;

                            long transPPatBal = 0;
                            long transPInsBal = 0;

                            // Example with charges of 30 and 50 remaining and a payment of -60.
                            // The first line takes -30 and leaves -30 to spread. The second line
                            // takes -30, leaving that charge at 20 and the payment at 0.
                            if (addedTransWrap.remaining_patBal > 0 && remainingPatBal < 0)
                            {
                                if (addedTransWrap.remaining_patBal >= (remainingPatBal * -1))
                                {
                                    transPPatBal = remainingPatBal;
                                    addedTransWrap.remaining_patBal += remainingPatBal;
                                    remainingPatBal = 0;
                                }
                                else
                                {
                                    transPPatBal = (addedTransWrap.remaining_patBal * -1);
                                    remainingPatBal += addedTransWrap.remaining_patBal;
                                    addedTransWrap.remaining_patBal = 0;
                                }
                            }
                            else if (remainingPatBal > 0)
                            {
                                transPPatBal = remainingPatBal;
                                addedTransWrap.remaining_patBal += remainingPatBal;
                                remainingPatBal = 0;
                            }

                            if (addedTransWrap.remaining_insBal > 0 && remainingInsBal < 0)
                            {
                                if (addedTransWrap.remaining_insBal >= (remainingInsBal * -1))
                                {
                                    transPInsBal = remainingInsBal;
                                    addedTransWrap.remaining_insBal += remainingInsBal;
                                    remainingInsBal = 0;
                                }
                                else
                                {
                                    transPInsBal = (addedTransWrap.remaining_insBal * -1);
                                    remainingInsBal += addedTransWrap.remaining_insBal;
                                    addedTransWrap.remaining_insBal = 0;
                                }
                            }
                            else if (remainingInsBal > 0)
                            {
                                transPInsBal = remainingInsBal;
                                addedTransWrap.remaining_insBal += remainingInsBal;
                                remainingInsBal = 0;
                            }

                            // A charge that absorbed nothing gets zero amounts, and
                            // generateFt1Segment then skips it.
                            generateFt1Segment(dftMsg, "AJ", ref ft1SegCount, inv, transCode.CodeStr, addedTransWrap.trans.getDiagCodes(inv), addedTransWrap.trans.transid.ToString(), 1, transPPatBal, transPInsBal);
                        }
                    }
                }
            }

            protected bool generateFt1Segment(NHapi.Model.V231.Message.DFT_P03 dftMsg, string transactionType, ref int ft1SegCount, Invoice inv, string billCodeStr, string[] diagCodes, string lineItemId, int quantity, long patBal, long insBal)
            {
                if (patBal == 0 && insBal == 0)
                    return false;

                var ft1 = dftMsg.GetFINANCIAL(ft1SegCount);
                if (!string.IsNullOrEmpty(billCodeStr))
                {
                    ft1.FT1.TransactionCode.Identifier.Value = billCodeStr;
                    ft1.FT1.ProcedureCode.Identifier.Value = billCodeStr;
                }
                if (NORMETOArray.NotNullOrEmpty(diagCodes))
                {
                    for (int i = 0; i < diagCodes.Length; i++)
                    {
                        var diagCode = diagCodes[i];
                        ft1.FT1.GetDiagnosisCodeFT1(i).Identifier.Value = diagCode;
                    }
                }
                // Every FT1 gets set id "1" instead of a running number. Lines are told apart by
                // the batch id.
                ft1.FT1.SetIDFT1.Value = "1";
                if (inv != null && !string.IsNullOrEmpty(lineItemId))
                    ft1.FT1.TransactionBatchID.Value = inv.invoice + "-" + lineItemId;
                ft1.FT1.TransactionQuantity.Value = quantity.ToString();
                ft1.FT1.TransactionDate.TimeOfAnEvent.Set(inv.date.Value, "yyyyMMddHHmmss");
                ft1.FT1.TransactionPostingDate.TimeOfAnEvent.Set(inv.date.Value, "yyyyMMddHHmmss");
                ft1.FT1.TransactionType.Value = transactionType;
                // This overload takes raw long amounts and formats them with displayMoney. The
                // decimal overload below uses displayMoneyFractional for the per-unit values.
                ft1.FT1.TransactionAmountExtended.Price.Quantity.Value = normeto.opti.utilities.Utilities.displayMoney(patBal, true);
                ft1.FT1.InsuranceAmount.Price.Quantity.Value = normeto.opti.utilities.Utilities.displayMoney(insBal, true);
                ft1.FT1.PatientType.Value = "O";
                ft1SegCount++;

                return true;
            }
            /// <summary>
            /// Same segment layout as the long overload, for decimal amounts that may carry
            /// fractions after the per-unit division, for example 10.00 split over 3 units.
            /// </summary>
            protected bool generateFt1Segment(NHapi.Model.V231.Message.DFT_P03 dftMsg, string transactionType, ref int ft1SegCount, Invoice inv, string billCodeStr, string[] diagCodes, string lineItemId, int quantity, decimal patBal, decimal insBal)
            {
                if (patBal == decimal.Zero && insBal == decimal.Zero)
                    return false;

                var ft1 = dftMsg.GetFINANCIAL(ft1SegCount);
                if (!string.IsNullOrEmpty(billCodeStr))
                {
                    ft1.FT1.TransactionCode.Identifier.Value = billCodeStr;
                    ft1.FT1.ProcedureCode.Identifier.Value = billCodeStr;
                }
                if (NORMETOArray.NotNullOrEmpty(diagCodes))
                {
                    for (int i = 0; i < diagCodes.Length; i++)
                    {
                        var diagCode = diagCodes[i];
                        ft1.FT1.GetDiagnosisCodeFT1(i).Identifier.Value = diagCode;
                    }
                }
                ft1.FT1.SetIDFT1.Value = "1";
                if (inv != null && !string.IsNullOrEmpty(lineItemId))
                    ft1.FT1.TransactionBatchID.Value = inv.invoice + "-" + lineItemId;
                ft1.FT1.TransactionQuantity.Value = quantity.ToString();
                ft1.FT1.TransactionDate.TimeOfAnEvent.Set(inv.date.Value, "yyyyMMddHHmmss");
                ft1.FT1.TransactionPostingDate.TimeOfAnEvent.Set(inv.date.Value, "yyyyMMddHHmmss");
                ft1.FT1.TransactionType.Value = transactionType;
                ft1.FT1.TransactionAmountExtended.Price.Quantity.Value = normeto.opti.utilities.Utilities.displayMoneyFractional(patBal, false);
                ft1.FT1.InsuranceAmount.Price.Quantity.Value = normeto.opti.utilities.Utilities.displayMoneyFractional(insBal, false);
                ft1.FT1.PatientType.Value = "O";
                ft1SegCount++;

                return true;
            }

            /// <summary>
            /// Segments are built directly on the NHapi objects in generateHL72xMessage, so this
            /// step adds nothing.
            /// </summary>
            protected override void getHL72xSegments()
            { }

            protected override void getMsgTypeStr(out string msgTypeStr)
            {
                msgTypeStr = "ORM^O01";
            }
        }

        #endregion SubHL7MessageGenerator

        #region data

        /// <summary>
        /// Endpoint settings stored as XML in the INI data under the EclSettings root, with short
        /// element names. For example, rlip and rlp hold the remote address and port, and llip and
        /// llp the local ones. Ports are nullable so a missing element can be detected.
        /// </summary>
        [Serializable()]
        [XmlType("EclSettings")]
        [XmlRoot("EclSettings")]
        public class Settings
        {
            private string remoteListenerIp;
            [XmlElement(ElementName = "rlip")]
            public string RemoteListenerIp
            {
                get { return remoteListenerIp; }
                set { this.remoteListenerIp = value; }
            }

            private int? remoteListenerPort;
            [XmlElement(ElementName = "rlp")]
            public int? RemoteListenerPort
            {
                get { return remoteListenerPort; }
                set { this.remoteListenerPort = value; }
            }

            private string localListenerIp;
            [XmlElement(ElementName = "llip")]
            public string LocalListenerIp
            {
                get { return localListenerIp; }
                set { this.localListenerIp = value; }
            }

            private int? localListenerPort;
            [XmlElement(ElementName = "llp")]
            public int? LocalListenerPort
            {
                get { return localListenerPort; }
                set { this.localListenerPort = value; }
            }

            public Settings()
            { }

            /// <summary>
            /// True only when both addresses are non-empty and both ports are present. The port
            /// values themselves are not range-checked. Every caller tests this before reading
            /// .Value on the ports.
            /// </summary>
            public bool ready()
            {
                return (!string.IsNullOrEmpty(remoteListenerIp)
                        && remoteListenerPort.HasValue
                        && !string.IsNullOrEmpty(localListenerIp)
                        && localListenerPort.HasValue);
            }
        }

        /// <summary>
        /// Appointment states with fixed numeric values. pre_submitInvoice_selectAppointment
        /// accepts only Arrived, Booked, Complete and Rescheduled, leaving out None, Cancelled and
        /// Deleted.
        /// </summary>
        public enum AppointmentAction
        {
            None = 0,
            Booked = 1,
            Cancelled = 2,
            Rescheduled = 3,
            Deleted = 4,
            Arrived = 5,
            Complete = 6
        }

        /// <summary>
        /// XML-serializable bundle of appointment details: location, three providers and a reason
        /// code. IEquatable lets two instances be compared member by member.
        /// </summary>
        [Serializable()]
        [XmlType("EclApptData")]
        [XmlRoot("EclApptData")]
        public class AppointmentData : IEquatable<AppointmentData>
        {
            private LocationData assignedPatientLocation;
            [XmlElement(ElementName = "assgnPatLoc")]
            public LocationData AssignedPatientLocation
            {
                get { return assignedPatientLocation; }
                set { this.assignedPatientLocation = value; }
            }

            private ProviderData attendingDoctor;
            [XmlElement(ElementName = "attndDoc")]
            public ProviderData AttendingDoctor
            {
                get { return attendingDoctor; }
                set { this.attendingDoctor = value; }
            }

            private ProviderData referringDoctor;
            [XmlElement(ElementName = "refrDoc")]
            public ProviderData ReferringDoctor
            {
                get { return referringDoctor; }
                set { this.referringDoctor = value; }
            }

            private ProviderData admittingDoctor;
            [XmlElement(ElementName = "admitDoc")]
            public ProviderData AdmittingDoctor
            {
                get { return admittingDoctor; }
                set { this.admittingDoctor = value; }
            }

            private EclCode apptReason;
            [XmlElement(ElementName = "apptRsn")]
            public EclCode ApptReason
            {
                get { return apptReason; }
                set { this.apptReason = value; }
            }

            /// <summary>
            /// Every member starts as an empty object instead of null, so code reading nested
            /// fields of a new or deserialized instance does not need null checks.
            /// </summary>
            public AppointmentData() 
            {
                assignedPatientLocation = new LocationData();
                attendingDoctor = new ProviderData();
                referringDoctor = new ProviderData();
                admittingDoctor = new ProviderData();
                apptReason = new EclCode();
            }

            public bool Equals(AppointmentData other)
            {
                if (other == null)
                    return false;

                return Equals(this, other);
            }

            /// <summary>
            /// Two nulls are equal, and exactly one null is unequal. Otherwise the five members are
            /// compared in turn with object.Equals, and the first difference returns false.
            /// </summary>
            public static bool Equals(AppointmentData a, AppointmentData b)
            {
                if (a == null && b == null)
                    return true;
                else if ((a == null && b != null) || (a != null && b == null))
                    return false;
                else if (!object.Equals(a.assignedPatientLocation, b.assignedPatientLocation))
                    return false;
                else if (!object.Equals(a.attendingDoctor, b.attendingDoctor))
                    return false;
                else if (!object.Equals(a.referringDoctor, b.referringDoctor))
                    return false;
                else if (!object.Equals(a.admittingDoctor, b.admittingDoctor))
                    return false;
                else if (!object.Equals(a.apptReason, b.apptReason))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Facility external id and name, serialized under EclLocData. Equality compares both
        /// strings exactly, including case.
        /// </summary>
        [Serializable()]
        [XmlType("EclLocData")]
        [XmlRoot("EclLocData")]
        public class LocationData : IEquatable<LocationData>
        {
            private string facilityExternalId;
            [XmlElement(ElementName = "fclExtId")]
            public string FacilityExternalId
            {
                get { return facilityExternalId; }
                set { this.facilityExternalId = value; }
            }

            private string facilityName;
            [XmlElement(ElementName = "fclNm")]
            public string FacilityName
            {
                get { return facilityName; }
                set { this.facilityName = value; }
            }

            public LocationData() { }

            public bool Equals(LocationData other)
            {
                if (other == null)
                    return false;

                return Equals(this, other);
            }

            /// <summary>
            /// Two nulls are equal, and exactly one null is unequal. Otherwise both strings must
            /// match with ordinal string.Equals.
            /// </summary>
            public static bool Equals(LocationData a, LocationData b)
            {
                if (a == null && b == null)
                    return true;
                else if ((a == null && b != null) || (a != null && b == null))
                    return false;
                else if (!string.Equals(a.facilityExternalId, b.facilityExternalId))
                    return false;
                else if (!string.Equals(a.facilityName, b.facilityName))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Provider id and name parts, serialized under EclProvData. The static Equals compares all
        /// four strings exactly, so any difference in case or spacing makes two providers unequal.
        /// </summary>
        [Serializable()]
        [XmlType("EclProvData")]
        [XmlRoot("EclProvData")]
        public class ProviderData : IEquatable<ProviderData>
        {
            private string uniqueIdentifier;
            [XmlElement(ElementName = "unqId")]
            public string UniqueIdentifier
            {
                get { return uniqueIdentifier; }
                set { this.uniqueIdentifier = value; }
            }

            private string lastName;
            [XmlElement(ElementName = "lstNm")]
            public string LastName
            {
                get { return lastName; }
                set { this.lastName = value; }
            }

            private string firstName;
            [XmlElement(ElementName = "fstNm")]
            public string FirstName
            {
                get { return firstName; }
                set { this.firstName = value; }
            }

            private string middleName;
            [XmlElement(ElementName = "mdlNm")]
            public string MiddleName
            {
                get { return middleName; }
                set { this.middleName = value; }
            }

            public ProviderData() { }

            public bool Equals(ProviderData other)
            {
                if (other == null)
                    return false;

                return Equals(this, other);
            }

            public static bool Equals(ProviderData a, ProviderData b)
            {
                if (a == null && b == null)
                    return true;
                else if ((a == null && b != null) || (a != null && b == null))
                    return false;
                else if (!string.Equals(a.uniqueIdentifier, b.uniqueIdentifier))
                    return false;
                else if (!string.Equals(a.lastName, b.lastName))
                    return false;
                else if (!string.Equals(a.firstName, b.firstName))
                    return false;
                else if (!string.Equals(a.middleName, b.middleName))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// A code with its display text, serialized under EclCode. Two instances are equal only
        /// when both strings match exactly or are both null.
        /// </summary>
        [Serializable()]
        [XmlType("EclCode")]
        [XmlRoot("EclCode")]
        public class EclCode : IEquatable<EclCode>
        {
            private string codeStr;
            [XmlElement(ElementName = "cStr")]
            public string CodeStr
            {
                get { return codeStr; }
                set { this.codeStr = value; }
            }

            private string text;
            [XmlElement(ElementName = "txt")]
            public string Text
            {
                get { return text; }
                set { this.text = value; }
            }

            public EclCode() { }

            public bool Equals(EclCode other)
            {
                if (other == null)
                    return false;

                return Equals(this, other);
            }

            public static bool Equals(EclCode a, EclCode b)
            {
                if (a == null && b == null)
                    return true;
                else if ((a == null && b != null) || (a != null && b == null))
                    return false;
                else if (!string.Equals(a.codeStr, b.codeStr))
                    return false;
                else if (!string.Equals(a.text, b.text))
                    return false;

                return true;
            }
        }

        #endregion data
    }
}
