/*
 * Shows one HL7 record in a form. The constructor builds both layout controls, takes them off the
 * form, and then calls load. load picks one control by record type and fills its panes.
 * Immunization records show the immunization message and its acknowledgement in the standard
 * control. Immunization_Query records show the query and its response in the query control. When
 * audit logging is enabled, a view action is logged before anything is displayed, and the result
 * message is parsed so that any fatal error text appears in the notes pane.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;

namespace Callaren
{
    public partial class hl7_record_viewer : Form
    {
        # region Member variables

        /// <summary>
        /// Record given to the constructor; load reads its type, account id, id and message list.
        /// </summary>
        private hl7_record hl7Rec;

        # endregion

        # region Member objects

        private hl7_record_standard_ctrl standardCtrl;
        private hl7_record_immunizationQuery_ctrl immzQueryCtrl;

        # endregion

        # region Constructor and destructor

        public hl7_record_viewer(hl7_record hl7Rec)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.hl7Rec = hl7Rec;

            this.InitializeComponent();
            // InitializeComponent adds both controls to the form; removing them here lets load add
            // back only the one that matches the record type.
            this.Controls.Remove(this.standardCtrl);
            this.Controls.Remove(this.immzQueryCtrl);

            // Must run after InitializeComponent, since load sets labels and text on the controls
            // it created.
            this.load();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        # endregion

        # region Private methods

        private void load()
        {
            // A null record or type None returns before auditing, so the form shows no content
            // control.
            if (hl7Rec == null || hl7Rec.type.Equals(hl7_record.hl7_record_type.None)) return;

            if(AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction rec_auditRec = new AuditLog_RecordAction(
                    hl7Rec.acctid, null, false, hl7Rec.id, null,
                    "hl7_record", 0,
                    null,
                    NORMETOAdmin.DataType.Hl7Record, NORMETOAdmin.DataViewType.Hl7Record, NORMETOAdmin.DataActionType.View, false, null, null, null
                );
                rec_auditRec.description = "Displaying HL7 Record";
                // For example, an Immunization record is logged as "Displaying HL7 Record
                // (Immunization)".
                if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Immunization)) rec_auditRec.description += " (Immunization)";
                else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Immunization_Query)) rec_auditRec.description += " (Immunization Query)";
                AuditLog_RecordAction.add(rec_auditRec);
            }

            hl7_message originalMsg = null;
            hl7_message resultMsg = null;

            hl7_message.hl7_message_type originalMsgType = hl7_message.hl7_message_type.None;
            hl7_message.hl7_message_type resultMsgType = hl7_message.hl7_message_type.None;

            hl7_record_viewer_interface rv_interface = null;

            // Both controls are used through hl7_record_viewer_interface, so the label and text
            // steps below are shared by the two record types.
            if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Immunization))
            {
                this.Controls.Add(this.standardCtrl);
                rv_interface = this.standardCtrl;
            }
            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Immunization_Query))
            {
                this.Controls.Add(this.immzQueryCtrl);
                rv_interface = this.immzQueryCtrl;
            }

            // The message types chosen here decide which entries of the message list the search
            // below keeps.
            if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Immunization))
            {
                originalMsgType = hl7_message.hl7_message_type.Immunization;
                resultMsgType = hl7_message.hl7_message_type.Acknowledgement;

                rv_interface.OriginalMsgCtrl.ViewTypeLbl.Text = "Immunization:";
                rv_interface.ResultViewerCtrl.MsgCtrl.ViewTypeLbl.Text = "Acknowledgement:";
            }
            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Immunization_Query))
            {
                originalMsgType = hl7_message.hl7_message_type.Immunization_Query;
                resultMsgType = hl7_message.hl7_message_type.Immunization_Query_Response;

                rv_interface.OriginalMsgCtrl.ViewTypeLbl.Text = "Immunization Query";
                rv_interface.ResultViewerCtrl.MsgCtrl.ViewTypeLbl.Text = "Response:";
            }

            rv_interface.ResultViewerCtrl.NotesCtrl.ViewTypeLbl.Text = "Errors:";

            if (ValneVo.NotNullOrEmpty(hl7Rec.msgList))
            {
                // Only the first message of each wanted type is kept, and later duplicates are
                // ignored. Because of the else, a message matching the original type is never
                // taken as the result. The loop stops as soon as both have been found.
                foreach (hl7_message msg in hl7Rec.msgList)
                {
                    if (msg.Type.Equals(originalMsgType) && originalMsg == null) originalMsg = msg;
                    else if (msg.Type.Equals(resultMsgType) && resultMsg == null) resultMsg = msg;

                    if (originalMsg != null && resultMsg != null) break;
                }
            }

            // "EMPTY" marks a record whose list had no message of the original type.
            if (originalMsg != null) rv_interface.OriginalMsgCtrl.TextRTB.Text = originalMsg.Message;
            else rv_interface.OriginalMsgCtrl.TextRTB.Text = "EMPTY";

            if (resultMsg != null)
            {
                rv_interface.ResultViewerCtrl.MsgCtrl.TextRTB.Text = resultMsg.Message;

                NORMETOErrorTracker errorTracker = new NORMETOErrorTracker();
                // read parses the message and records any problems in errorTracker, whose
                // fatal-error state picks the notes text below.
                resultMsg.read(errorTracker);

                // ContentCtrl may be null, in which case only the raw text and notes are shown.
                if (rv_interface.ResultViewerCtrl.ContentCtrl != null) rv_interface.ResultViewerCtrl.ContentCtrl.load(resultMsg);
                if (errorTracker.ContainsFatalError) rv_interface.ResultViewerCtrl.NotesCtrl.TextRTB.Text = errorTracker.ErrorMsg;
                else rv_interface.ResultViewerCtrl.NotesCtrl.TextRTB.Text = "None";
            }
            else
            {
                // With no result message, both the message and notes panes read "EMPTY" rather
                // than "None".
                rv_interface.ResultViewerCtrl.MsgCtrl.TextRTB.Text = "EMPTY";
                rv_interface.ResultViewerCtrl.NotesCtrl.TextRTB.Text = "EMPTY";
            }
        }

        # endregion
    }
}
