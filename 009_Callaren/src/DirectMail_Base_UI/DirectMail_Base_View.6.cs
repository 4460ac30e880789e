/*
 * Handles the compose form's patient and attachment work: binding a patient to the message being
 * composed, controlling which attachment grid cells can be edited, opening or picking an
 * attachment on double-click, and adding attachments from disk, from the patient's stored files or
 * from the summary-note menu entries. Every attachment-adding path appends to
 * composeTp_messageAttachmentList and then calls attachments_dgv_load, so the grid always redraws
 * from that shared list. Storage work is split by mode: DirectMail and Kno2 each use their own
 * message, attachment, data and log types, and a mode matching neither leaves updates unreported
 * as success and attachments uncreated. Dialogs and control updates for patient selection go
 * through UIHelper.UIThreadInvokeSync on the main page control, so composeTp_setPatient can be
 * called off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Kno2.ApiTestClient.Core.Resources;
using normeto.libs;
using Patient = normeto.libs.Patient;
using normeto.libs.DirectMail;
using normeto.libs.DirectMail_Base;
using normeto.libs.Kno2;
using normeto.opti.utilities;
using CCD_SDTC;
using System.Collections;
using System.Xml.Serialization;
using normeto.libs.AuditLog;
using VelteRix;
using NORMETO_Interface;
using CNI_Interface;

namespace Callaren.DirectMail_Base_UI {
	public partial class DirectMail_Base_View : Form, IDirectMail_Base_View {
		/// <summary>
		/// Loads the patient for acctid, puts it into patAcctidSortedList in place of any entry
		/// with the same acctid, and stores it as composeTp_selectedPatient. It then either copies
		/// the patient's details into a draft or writes the message row, fills the patient text
		/// boxes, and for drafts with acctid &gt; 0 rewrites the body. It returns false, after
		/// showing an error, when the lookup or the row update fails. Nothing is changed before the
		/// lookup succeeds, so a failed lookup leaves the previous patient in place.
		/// </summary>
		private bool composeTp_setPatient(int acctid) {
			Patient patient;
			List<AuditLog_RecordAction.AddWrapper> rsAwl;
			string patientStr;

			//get patient info
			patient = null;
			rsAwl = null;
			// The lookup fills patient and the audit wrapper list through out parameters. On
			// failure the error box is shown synchronously on the UI thread before returning
			// false.
			if(!NORMETOAdmin.Admin.patientSelectNameGenderDateOfBirth(out patient, acctid, out rsAwl)) {
				UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate {
					CustomMessageBox.ShowBox("Error", "Could not find patient", true);
				}));
				return false;
			}
			//add to patient list
			ValneVo.ReplaceMatching(ref patAcctidSortedList, patient, Patient.CompareAcctid());
			//save reference to patient for message compose
			composeTp_selectedPatient = patient;
			//set selected patient
			composeTp_message.acctid = acctid;
			//set message data from patient
			if(composeTp_message.isDraft) {
				//use stored patient information to set message's patient info
				//	this is stored information describing the patient that might change over time.
				//	this is used when generating reports that refer to patients using the time the 
				//	message is sent as a point of reference
				composeTp_message.patientFirstName = patient.patient_first_name;
				// A middle name may be null or empty; it is copied as is, and the text box below
				// shows whatever is stored.
				composeTp_message.patientMiddleName = patient.patient_middle_name;
				composeTp_message.patientLastName = patient.patient_last_name;
				//	if ucb patient.getSex() returns "F" or "M" then use it, otherwise use "UN"
				//		per CCD 1.1 spec. pg 63, "4" indicates undifferentiated
				if(!patient.patient_sex.Equals('M') && !patient.patient_sex.Equals('F'))
					composeTp_message.patientGender = "UN";
				//else use the sex provided by the patient
				else
					composeTp_message.patientGender = patient.patient_sex.ToString();
				// birthday is nullable; a null here later clears the date-of-birth check box
				// instead of showing a date.
				composeTp_message.patientBirthDate = patient.birthday;
			}
			else {
				//update existing message row with patient's acctid
				SqlColumn column;
				SqlQueryConditionCollection sqlWhere;
				SqlQueryConditionCollection sqlSet;

				//set conditions for where clause
				sqlWhere = new SqlQueryConditionCollection();
				sqlWhere.disableAutoColumn = true;
				column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"),
					DirectMail_Base_Message.SqlColumnListStatic, SqlColumn.CompareName());
				sqlWhere.setColumn(new SqlQueryCondition(new SqlColumnValue(column, composeTp_message.acctid)));

				sqlSet = new SqlQueryConditionCollection();
				sqlSet.disableAutoColumn = true;
				column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"),
					DirectMail_Base_Message.SqlColumnListStatic, SqlColumn.CompareName());
				sqlSet.setColumn(new SqlQueryCondition(new SqlColumnValue(column, composeTp_message.id.Value)));

				//do update
				bool rs = false;
				// The update is dispatched to the typed sqlUpdate for the current mode. If mode is
				// neither DirectMail nor Kno2, rs stays false and the failure branch below runs.
				if(mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) {
					rs = composeTp_message.sqlUpdate<DirectMail_Message>(sqlWhere, sqlSet, false, false);
				}
				else if(mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
					rs = composeTp_message.sqlUpdate<Kno2_Message>(sqlWhere, sqlSet, false, false);
				}

				// A failed update is logged with the calling type and method prefixed, shown to
				// the user, and makes the method return false before the form fields are
				// refreshed.
				if(!rs) {
					StringBuilder logSb = new StringBuilder();
					logSb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
						.Append("ERROR: failed to update Message row");
					NORMETOLog.printToLog(logSb.ToString());
					UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate {
						CustomMessageBox.ShowBox("Error", logSb.ToString(), true);
					}));
					return false;
				}
			}
			//get patient string
			patientStr = String.Empty;
			if(composeTp_selectedPatient != null) {
				AuditLog_RecordAction.AddWrapper rsAwl_2 = null;
				// The display string puts the account id in parentheses before the name, e.g.
				// acctid 1234 gives "(1234) " followed by what getName returns. The audit wrapper
				// from getName is not used further.
				patientStr = "(" + composeTp_message.acctid + ") " + composeTp_selectedPatient.getName(out rsAwl_2);
			}
			//display patient info
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate {
				patient_tb.Text = patientStr;
				patient_firstName_tb.Text = composeTp_message.patientFirstName;
				patient_middleName_tb.Text = composeTp_message.patientMiddleName;
				patient_lastName_tb.Text = composeTp_message.patientLastName;
				patient_gender_tb.Text = composeTp_message.patientGender;
				// The check box records whether a birth date exists. The picker still needs a
				// value, so it falls back to today's date when none is stored.
				patient_dateOfBirth_cb.Checked = composeTp_message.patientBirthDate.HasValue;
				patient_dateOfBirth_dtp.Value = composeTp_message.patientBirthDate.HasValue
					? composeTp_message.patientBirthDate.Value : DateTime.Now.Date;
			}));
			//populate patient data in email body for initial send
			if(composeTp_message.isDraft && composeTp_message.acctid > 0 && composeTp_selectedPatient != null) {
				// The body text is replaced, not appended to, so any text typed before choosing
				// the patient is lost. Missing names and birth date print as "BLANK". The birth
				// date uses MM/dd/yyyy, so 7 March 1980 prints as 03/07/1980. Sex is appended as
				// the raw stored character, not the "UN" mapping used for the message field.
				StringBuilder bodySb = new StringBuilder();
				//get Patient data
				//	get all data regardless of whether it's to be sent
				bodySb.Append("Patient:")
					.Append(Environment.NewLine)
					.Append("First Name: ")
					.Append(!String.IsNullOrEmpty(composeTp_selectedPatient.patient_first_name) ? composeTp_selectedPatient.patient_first_name : "BLANK")
					.Append(Environment.NewLine)
					.Append("Middle Name: ")
					.Append(!String.IsNullOrEmpty(composeTp_selectedPatient.patient_middle_name) ? composeTp_selectedPatient.patient_middle_name : "BLANK")
					.Append(Environment.NewLine)
					.Append("Last Name: ")
					.Append(!String.IsNullOrEmpty(composeTp_selectedPatient.patient_last_name) ? composeTp_selectedPatient.patient_last_name : "BLANK")
					.Append(Environment.NewLine)
					.Append("Date of Birth: ")
					.Append(composeTp_selectedPatient.birthday.HasValue ? composeTp_selectedPatient.birthday.Value.ToString("MM/dd/yyyy") : "BLANK")
					.Append(Environment.NewLine)
					.Append("Sex: ")
					.Append(composeTp_selectedPatient.patient_sex)
					.Append(Environment.NewLine)
					.Append(Environment.NewLine);
				//display selected patient in body
				UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate {
					body_rtb.Text = bodySb.ToString();
				}));
			}
			return true;
		}

		private void attachments_dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
			DataGridView dgv;

			if(!(sender is DataGridView)) {
				return;
			}
			dgv = (DataGridView)sender;

		}

		//This event was generated to allow for cell values to be read and change the effects of events from one cell value edit to the next
		private void attachments_dgv_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
			DataGridView dgv;

			if(!(sender is DataGridView)) {
				return;
			}
			dgv = (DataGridView)sender;

			//if cell value has been edited, but not committed to table (see DataGridViewDataErrorContexts help)
			if(dgv.IsCurrentCellDirty) {
				// Committing as soon as the cell turns dirty makes check box and combo box cells
				// raise CellValueChanged right away, instead of only when focus leaves the cell.
				dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);//yes, commit it
			}
		}

		/// <summary>
		/// Decides per cell whether an edit may start. The file name, date and size columns can
		/// never be edited. The document type and confidentiality columns can be edited only while
		/// composeTp_message is null or still a draft. For example, a confidentiality cell on a
		/// sent message is cancelled, while the same cell on a draft opens for editing.
		/// </summary>
		private void attachments_dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
			DataGridView dgv;
			DataGridViewColumn column;

			if(!(sender is DataGridView)) {
				return;
			}
			dgv = (DataGridView)sender;

			column = null;
			if(e.ColumnIndex > -1) {
				column = dgv.Columns[e.ColumnIndex];
			}
			//cancel edit if 1) cell is:
			//		filename
			//		date
			//		size
			//	OR	2) message is NOT draft
			//		AND cell is a document type
			//		or confidentiality
			if(!(dgv.Columns[e.ColumnIndex] != attachments_dgv_fileName_col
				&& dgv.Columns[e.ColumnIndex] != attachments_dgv_date_col
				&& dgv.Columns[e.ColumnIndex] != attachments_dgv_size_col)
				|| (composeTp_message != null && !composeTp_message.isDraft
					&& (dgv.Columns[e.ColumnIndex] == attachments_dgv_documentType_col 
					|| dgv.Columns[e.ColumnIndex] == attachments_dgv_confidentiality_col))) {
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Acts on the first selected row whose bound item is an attachment. An attachment with an
		/// id is treated as already stored, so its data rows are selected from the database for the
		/// current mode. A new attachment keeps its bytes in attachment.fileData. The user is then
		/// asked to view or select, or viewing is assumed.
		/// </summary>
		private void attachments_dgv_DoubleClick(object sender, EventArgs e) {
			DataGridViewRow row;
			DirectMail_Base_MessageAttachment attachment;
			NORMETOErrorTracker error;
			bool fileExists;
			List<DirectMail_Base_MessageAttachment_Data> fileDataList;

			POCD_MT000040ClinicalDocument doc;

			if(attachments_dgv.SelectedRows == null || attachments_dgv.SelectedRows.Count < 1) {
				return;
			}

			row = attachments_dgv.SelectedRows[0];
			if(row.DataBoundItem == null || !(row.DataBoundItem is DirectMail_Base_MessageAttachment)) {
				return;
			}
			attachment = (DirectMail_Base_MessageAttachment)row.DataBoundItem;
			error = null;

			//get fileData either from attachment
			//	if it's new, or from file if it exists and was selected
			fileExists = attachment.id.HasValue;
			fileDataList = null;
			// Stored data is selected through the mode's own list container and then cast to the
			// base data type, so the view and select branches below work the same way for both
			// modes.
			if(fileExists) {
				bool rs = false;
				if(mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) {
					DirectMail_MessageAttachment_Data.ListContainer container = new DirectMail_MessageAttachment_Data.ListContainer();
					rs = container.select(attachment.sourceTableNumber, attachment.id.Value);
					if(rs) fileDataList = ValneVo.CastToType<DirectMail_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>(NORMETOObjectListContainer_Base<DirectMail_MessageAttachment_Data>.getNewList(container));
				}
				else if(mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
					Kno2_MessageAttachment_Data.ListContainer container = new Kno2_MessageAttachment_Data.ListContainer();
					rs = container.select(attachment.sourceTableNumber, attachment.id.Value);
					if(rs) fileDataList = ValneVo.CastToType<Kno2_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>(NORMETOObjectListContainer_Base<Kno2_MessageAttachment_Data>.getNewList(container));
				}

				// A failed select, or a mode matching neither branch, ends the double-click after
				// logging and showing the error.
				if(!rs) {
					StringBuilder logSb_2 = new StringBuilder();
					logSb_2.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
							.Append("ERROR: failed to select Message Attachment Data");
					NORMETOLog.printToLog(logSb_2.ToString());
					CustomMessageBox.ShowBox("Error", logSb_2.ToString(), true);
					return;
				}
			}

			//view or select
			int actionIdx = 1;
			// Outside Selector mode actionIdx stays 1, so a double-click always views. In Selector
			// mode the answer decides: 1 views, 2 selects, and 3 or any value under 1 does
			// nothing.
			if(selectionMode.HasValue && selectionMode.Value
				.Equals(DirectMail_Base_Message.SelectionMode.Selector)) {
				actionIdx = CustomMessageBox.ShowBox("Question",
					"Would you like to just view the attachment or select it?",
					new string[] { "View", "Select", "Cancel" },
					3);
			}
			if(actionIdx < 1 || actionIdx == 3) {
				return;
			}
			switch(actionIdx) {
				#region case = 1 view
				case 1:
				{
					string tempDirPath;
					string filePath;

					// Attachments are written into a DirectMail_temp folder under the
					// application's base directory before opening. Any failure in this branch
					// breaks out of the switch after logging and showing it.
					tempDirPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DirectMail_temp");
					if(!RennoZa.createDirectory(tempDirPath, true, 30000L, ref error, null)) {
						StringBuilder logSb_2 = new StringBuilder();
						logSb_2.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
							.Append("ERROR: failed to create directory: " + tempDirPath);
						NORMETOLog.printToLog(logSb_2.ToString());
						CustomMessageBox.ShowBox("Error", logSb_2.ToString(), true);
						break;
					}

					// Only the last path segment of the stored name is kept. The combined path
					// must then resolve to a file directly inside the temp folder, compared
					// case-insensitively with trailing separators trimmed. For example, a stored
					// name of "..\\report.pdf" becomes "report.pdf" inside DirectMail_temp. An
					// empty name is rejected with an error.
					string attachmentFileName = Path.GetFileName(attachment.fileName);
					filePath = Path.Combine(tempDirPath, attachmentFileName ?? String.Empty);
					if(String.IsNullOrEmpty(attachmentFileName)
						|| !String.Equals(Path.GetDirectoryName(Path.GetFullPath(filePath)),
							Path.GetFullPath(tempDirPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
							StringComparison.OrdinalIgnoreCase)) {
						StringBuilder errorSb = new StringBuilder();
						errorSb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
							.Append("ERROR: invalid attachment file name: " + attachment.fileName);
						NORMETOLog.printToLog(errorSb.ToString());
						CustomMessageBox.ShowBox("Error", errorSb.ToString(), true);
						break;
					}
					//save file
					if(fileExists) {
						if(!DirectMail_Base_MessageAttachment_Data.saveFile<DirectMail_Base_MessageAttachment_Data>(fileDataList, filePath, ref error)) {
							StringBuilder errorSb = new StringBuilder();
							errorSb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
								.Append("ERROR: failed to save file: " + filePath);
							NORMETOLog.printToLog(errorSb.ToString());
							CustomMessageBox.ShowBox("Error", errorSb.ToString(), true);
							break;
						}
					}
					else {
						if(!RennoZa.saveFile(filePath, attachment.fileData, ref error, null, true)) {
							StringBuilder errorSb = new StringBuilder();
							errorSb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
								.Append("ERROR: failed to save file: " + filePath);
							NORMETOLog.printToLog(errorSb.ToString());
							CustomMessageBox.ShowBox("Error", errorSb.ToString(), true);
							break;
						}
					}
					//open file
					try {
						// Opening is left to Process.Start with the file path. Any exception is
						// logged and shown, and it also skips the view log entry below.
						Process.Start(filePath);
					}
					catch(Exception openProcessEx) {
						StringBuilder errorSb = new StringBuilder();
						errorSb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
							.Append("ERROR: failed to open file: " + filePath);
						NORMETOLog.printToLog(errorSb.ToString());
						CustomMessageBox.ShowBox("Error", errorSb.ToString(), true);
						break;
					}

					//log action
					if(composeTp_message != null && composeTp_message.id.HasValue) {
						string actionStr = "viewing " + attachment.fileName;

						if(mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) {
							DirectMail_Message_Log messageLog = new DirectMail_Message_Log(
								composeTp_message.sourceTableNumber, composeTp_message.id, NORMETOAdmin.Admin.getCurrentEmpid(),
								composeTp_message.acctid, actionStr);
							messageLog.sqlInsert<DirectMail_Message_Log>(true);
						}
						else if(mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
							Kno2_Message_Log messageLog = new Kno2_Message_Log(
								composeTp_message.sourceTableNumber, composeTp_message.id, NORMETOAdmin.Admin.getCurrentEmpid(),
								composeTp_message.acctid, actionStr);
							messageLog.sqlInsert<Kno2_Message_Log>(true);
						}
						if(log_gb.Visible) reload_log_lv();
					}
					break;
				}
				#endregion
				#region case = 2 select
				case 2:
				{
					//confirm selectable
					if(subSelectionMode_attachment.HasValue
						&& subSelectionMode_attachment.Value.Equals(DirectMail_Base_Message
						.SubSelectionMode_Attachment.CCD)) {

						//load file data
						//	byte[] of xml doc
						string xmlString;

						// The select branch acts only when attachments are being chosen as CCDs;
						// in any other sub-selection mode it falls through to break without doing
						// anything. The attachment's bytes are loaded into attachment.fileData
						// from the selected data rows.
						if(!DirectMail_Base_MessageAttachment_Data.getFileData<DirectMail_Base_MessageAttachment_Data>(fileDataList, out attachment.fileData, ref error)) {
							StringBuilder logStrSb = new StringBuilder();
							logStrSb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
								.Append("Failed to get file data for Message Attachment");
							NORMETOLog.printToLog(logStrSb.ToString());
							NORMETOErrorTracker.addStr(ref error, logStrSb.ToString(), true);
							CustomMessageBox.ShowBox("Error", logStrSb.ToString(), true);
							break;
						}
						//convert byte[] to string
						xmlString = BasicUtilities.ByteArrayToStr(attachment.fileData);
						//deserialize string to ccd
						//	continue as usual
						doc = NORMETOAdmin.Deserialize<POCD_MT000040ClinicalDocument>(xmlString, true);
						// A null result from Deserialize is taken to mean the XML is not a
						// clinical document, and the window stays open.
						if(doc == null) {
							CustomMessageBox.ShowBox("Warning", "Attachment is not a CCD.", true);
							break;
						}
						//check for ccd type
						if(subSelectionMode_attachment_ccd.HasValue
							&& subSelectionMode_attachment_ccd.Equals(DirectMail_Base_Message.SubSelectionMode_Attachment_CCD.Referral)) {
							//identify referral CCD
							bool isReferral = false;
							//	look for serviceEvents in documentationOf
							if(NORMETOArray.NotNullOrEmpty<POCD_MT000040DocumentationOf>(doc.documentationOf)) {
								// A document counts as a referral only when some documentationOf
								// has a serviceEvent whose code equals the referral code and that
								// also carries an id with a non-empty extension and the expected
								// root. A matching code alone is not enough.
								foreach(var documentationOf in doc.documentationOf) {
									//check for referral code
									if(documentationOf.serviceEvent != null
										&& documentationOf.serviceEvent.code != null
										&& String.Equals(documentationOf.serviceEvent.code.code, "3457005")
										//check for id
										&& NORMETOArray.NotNullOrEmpty<II>(documentationOf.serviceEvent.id)) {

										//look for id we created (also showing the match for referral code alone isn't enough)
										bool match = false;
										foreach(var id in documentationOf.serviceEvent.id) {
											if(String.IsNullOrEmpty(id.@extension) || !String.Equals(id.root, "1.2.840.114350.1.13.6289.1.7.3.698084.8")) {
												continue;
											}
											match = true;
											break;
										}
										// No qualifying id on this serviceEvent, so the search
										// moves on to the next documentationOf.
										if(!match) continue;
										//matching referral code and root id, it is a referral note
										isReferral = true;
										break;
									}
								}
							}
							// On a match the parsed document is kept in selectedCcd and the form
							// closes. If the CCD sub-mode is not Referral, nothing is selected and
							// the form stays open.
							if(!isReferral) {
								CustomMessageBox.ShowBox("Warning", "CCD can't be identified as a referral CCD", true);
								break;
							}

							//pass selected referral ccd
							selectedCcd = doc;
							//close window
							Close();
						}
					}
					break;
				}
				#endregion
			}
		}

		/// <summary>
		/// A new context menu is built on each click and shown at the mouse cursor. Each entry
		/// routes to its own add-attachment handler.
		/// </summary>
		private void addAttachment_btn_Click(object sender, EventArgs e) {
			ContextMenuStrip menu;
			menu = new ContextMenuStrip();
			//set context menu
			menu.Items.Add("File", null, addAttachment_cms_file_Click);
			menu.Items.Add("Patient File", null, addAttachment_cms_patientFile_Click);
			menu.Items.Add("Summary of Episode Note", null, addAttachment_cms_summaryOfCareCcd_Click);
			menu.Items.Add("Referral Note", null, addAttachment_cms_summaryOfCareCcd_referral_Click);
			menu.Items.Add("Consultation Note", null, addAttachment_cms_summaryOfCareCcd_consultationReport_Click);
			menu.Items.Add("PDF of Last Medrec", null, addAttachment_pdfOfLastMedrec_Click);
			menu.Items.Add("PDF of MedRec from date", null, addAttachment_pdfOfLastMedrecFromDate_Click);
			//launch context menu
			menu.Show(Cursor.Position);
		}

		/// <summary>
		/// Lets the user pick several files and turns each one into an attachment for the current
		/// mode. A missing, unreadable or empty file shows an error and returns. Files added before
		/// it stay in the list, and the return also skips the grid reload at the end.
		/// </summary>
		private void addAttachment_cms_file_Click(object sender, EventArgs e) {
			OpenFileDialog ofd;
			DialogResult diaResult;
			NORMETOErrorTracker error;

			//prompt user
			ofd = new OpenFileDialog();
			ofd.Title = "Select Files";
			ofd.Multiselect = true;
			ofd.CheckFileExists = true;
			ofd.CheckPathExists = true;
			ofd.ShowReadOnly = true;
			ofd.Filter = "All files (*.*)|*.*";
			diaResult = ofd.ShowDialog();
			// One error tracker is shared by every file read in this loop.
			error = new NORMETOErrorTracker();
			if(diaResult.Equals(DialogResult.OK) && ValneVo.NotNullOrEmpty((IList)ofd.FileNames)) {
				foreach(string filePath in ofd.FileNames) {
					//fileExists 
					if(!System.IO.File.Exists(filePath)) {
						StringBuilder sb = new StringBuilder();
						sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
							.Append("ERROR: file does not exist: " + filePath);
						NORMETOLog.printToLog(sb.ToString());
						CustomMessageBox.ShowBox("Error", sb.ToString(), true);
						return;
					}

					//get file name
					string fileName = Path.GetFileName(filePath);
					//get file data
					byte[] fileData = null;
					if(!RennoZa.getBytesFromFile(filePath, ref error, out fileData)) {
						StringBuilder sb = new StringBuilder();
						sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
							.Append("ERROR: failed to retrieve data from file: " + filePath);
						NORMETOLog.printToLog(sb.ToString());
						CustomMessageBox.ShowBox("Error", sb.ToString(), true);
						return;
					}
					//fileData not empty
					if(!NORMETOArray.NotNullOrEmpty<byte>(fileData)) {
						StringBuilder sb = new StringBuilder();
						sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
							.Append("ERROR: file is empty: " + filePath);
						NORMETOLog.printToLog(sb.ToString());
						CustomMessageBox.ShowBox("Error", sb.ToString(), true);
						return;
					}
					//get file's creation time
					DateTime fileCreationTime = System.IO.File.GetCreationTime(filePath);
					//create message attachment
					DirectMail_Base_MessageAttachment attachment = null;
					// Kno2 attachments added from disk get the "Provider Note" document type and
					// UNRESTRICTED confidentiality. For a mode matching neither branch, attachment
					// stays null and the file is skipped.
					if(mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) attachment = DirectMail_MessageAttachment.generateFrom(fileName, fileData, new DateTime?(fileCreationTime));
					else if(mode.Equals(DirectMail_Base_Message.Mode.Kno2)) attachment = Kno2_MessageAttachment.generateFrom(
						fileName, fileData, new DateTime?(fileCreationTime), "Provider Note",
						Confidentiality.UNRESTRICTED);
					//add message attachment to list
					if(attachment != null) composeTp_messageAttachmentList.Add(attachment);
				}
			}

			// The grid is reloaded even when the dialog was cancelled or returned no files.
			attachments_dgv_load();
		}

		/// <summary>
		/// Needs a message already bound to a patient (acctid of 1 or more), and shows an error or
		/// a warning otherwise. It passes addAttachment_cms_patientFile_selected to show_files as
		/// the callback that receives the chosen paths.
		/// </summary>
		private void addAttachment_cms_patientFile_Click(object sender, EventArgs e) {
			show_files sf;

			if(composeTp_message == null) {
				StringBuilder sb = new StringBuilder();
				sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
					.Append("ERROR: composeTp_message == null");
				NORMETOLog.printToLog(sb.ToString());
				CustomMessageBox.ShowBox("Error", sb.ToString(), true);
				return;
			}
			if(composeTp_message.acctid < 1) {
				CustomMessageBox.ShowBox("Warning", "This message is not assigned to a patient.", true);
				return;
			}
			sf = new show_files(NORMETOAdmin.Admin, composeTp_message.acctid, addAttachment_cms_patientFile_selected, true, true, null);
		}

		/// <summary>
		/// The callback receives the chosen paths through sender, either as a single string or as a
		/// List&lt;string&gt;. Both forms are turned into one list, and any other sender is
		/// rejected.
		/// </summary>
		private void addAttachment_cms_patientFile_selected(object sender, EventArgs e) {
			List<string> filePathList;

			if(sender == null || (!(sender is string) && !(sender is List<string>))) {
				StringBuilder sb = new StringBuilder();
				sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
					.Append("ERROR: sender is null or not string and not List<string>");
				NORMETOLog.printToLog(sb.ToString());
				CustomMessageBox.ShowBox("Error", sb.ToString(), true);
				return;
			}
			//get the file path
			filePathList = null;
			if(sender is string) ValneVo.Add(ref filePathList, (string)sender);
			else if(sender is List<string>) filePathList = (List<string>)sender;
			if(!ValneVo.NotNullOrEmpty(filePathList)) {
				StringBuilder sb = new StringBuilder();
				sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
					.Append("ERROR: no files selected");
				NORMETOLog.printToLog(sb.ToString());
				CustomMessageBox.ShowBox("Error", sb.ToString(), true);
				return;
			}
			//get the file data
			foreach(string filePath in filePathList) {
				// A fresh error tracker is created for each file. As in the disk handler, the
				// first unreadable or empty file returns and leaves earlier additions in the list
				// without reloading the grid.
				NORMETOErrorTracker error = new NORMETOErrorTracker();
				string fileName = Path.GetFileName(filePath);
				byte[] fileData = null;
				if(!RennoZa.getBytesFromFile(filePath, ref error, out fileData)) {
					StringBuilder sb = new StringBuilder();
					sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
					.Append("ERROR: failed to get data from file: " + filePath);
					NORMETOLog.printToLog(sb.ToString());
					CustomMessageBox.ShowBox("Error", sb.ToString(), true);
					return;
				}
				if(!NORMETOArray.NotNullOrEmpty<byte>(fileData)) {
					StringBuilder sb = new StringBuilder();
					sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true))
					.Append("ERROR: file is empty: " + filePath);
					NORMETOLog.printToLog(sb.ToString());
					CustomMessageBox.ShowBox("Error", sb.ToString(), true);
					return;
				}
				//create attachment and add to list
				DirectMail_Base_MessageAttachment attachment = null;
				// The creation time is read from disk for the attachment date. Kno2 patient files
				// get "Provider Note" with RESTRICTED_NORMAL confidentiality, unlike the
				// UNRESTRICTED used for files from the file dialog.
				if(mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
					attachment = DirectMail_MessageAttachment.generateFrom(fileName, fileData, new DateTime?(System.IO.File.GetCreationTime(filePath)));
				else if(mode.Equals(DirectMail_Base_Message.Mode.Kno2))
					attachment = Kno2_MessageAttachment.generateFrom(fileName, fileData,
						new DateTime?(System.IO.File.GetCreationTime(filePath)), "Provider Note",
						Confidentiality.RESTRICTED_NORMAL);
				if(attachment != null) composeTp_messageAttachmentList.Add(attachment);
			}

			attachments_dgv_load();
		}

		/// <summary>
		/// The three summary-note menu entries share addAttachment_summaryOfCareCcd and differ only
		/// in its two flags: the plain entry passes both false, the referral entry sets the first,
		/// and the consultation entry sets the second.
		/// </summary>
		private void addAttachment_cms_summaryOfCareCcd_Click(object sender, EventArgs e) {
			addAttachment_summaryOfCareCcd(false, false);
		}

		private void addAttachment_cms_summaryOfCareCcd_referral_Click(object sender, EventArgs e) {
			addAttachment_summaryOfCareCcd(true, false);
		}

		private void addAttachment_cms_summaryOfCareCcd_consultationReport_Click(object sender, EventArgs e) {
			addAttachment_summaryOfCareCcd(false, true);
		}
	}
}//end namespace
