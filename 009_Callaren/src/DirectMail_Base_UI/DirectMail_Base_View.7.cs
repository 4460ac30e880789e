/*
 * Adds patient-record attachments to the message being composed in this form, either as a
 * summary-of-care CCD (XML plus an HTML rendering made with an XSLT resource) or as a PDF of a
 * medical record, and builds the import menu for selected attachments. Each add path first checks
 * the employee's page permissions unless they are a master admin. It then requires
 * composeTp_message, an acctid of at least 1, and composeTp_selectedPatient. Attachments are built
 * for the current mode (DirectMail or Kno2), appended to composeTp_messageAttachmentList, and
 * shown by reloading the grid with attachments_dgv_load. Dialogs and control updates are run on
 * the main page control through UIHelper.UIThreadInvokeSync.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CCD_SDTC;
using normeto.libs;
using static normeto.libs.NORMETOAdmin;
using normeto.libs.DirectMail;
using normeto.libs.DirectMail_Base;
using normeto.libs.Kno2;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;
using CNI_Interface;
using VelteRix;
using Kno2.ApiTestClient.Core.Resources;

#endregion

namespace Callaren.DirectMail_Base_UI {
public partial class DirectMail_Base_View : Form, IDirectMail_Base_View {
	/// <summary>
	/// Generates a transition-of-care CCD for the message's patient and adds it as two attachments,
	/// ccd.xml and ccd.html, then overwrites the message body with a patient summary. With referral
	/// set, a transfer dialog first supplies provider, reason and optionally a new To address. With
	/// referenceOtherMessageCcd set, the user picks a referral CCD from another message, and the
	/// new CCD is linked to it through an inFulfillmentOf order.
	/// </summary>
	private void addAttachment_summaryOfCareCcd(bool referral = false, bool referenceOtherMessageCcd = false) {
		// The check is skipped when no employee is logged in or the employee is a master admin.
		// Both missing permissions are collected so one box lists every reason before the method
		// returns.
		if (Admin.currentEmp != null && !Admin.currentEmp.master_admin) {
			var sb = new StringBuilder();
			if (!Admin.currentEmp.getPatPage()) sb.Append("You don't have access to the Patient Page.").Append(Environment.NewLine);
			if (!Admin.currentEmp.getRecPage()) sb.Append("You don't have access to the Records Page.").Append(Environment.NewLine);
			if (sb.Length > 0) {
				sb.Insert(0, "You can't perform the following action because:" + Environment.NewLine);
				UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Warning", sb.ToString()); });
				return;
			}
		}

		// Only when all three checks pass does generation start. Missing message or patient is
		// logged and shown as an error, while an unassigned patient only shows a warning.
		if (composeTp_message == null) {
			var logSb = new StringBuilder();
			logSb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_message == null");
			NORMETOLog.printToLog(logSb.ToString());
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Error", logSb.ToString()); });
		}
		else if (composeTp_message.acctid < 1) {
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Warning", "This message is not assigned to a patient."); });
		}
		else if (composeTp_selectedPatient == null) {
			var logSb = new StringBuilder();
			logSb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_selectedPatient == null");
			NORMETOLog.printToLog(logSb.ToString());
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Error", logSb.ToString()); });
		}
		else {
			var shouldReturn = false;
			repPage_cr_referringXferDialog ccdCreationSetParam = null;
			// The dialog runs inside a lambda, so a plain return there would only leave the
			// lambda. shouldReturn carries the cancel out so the method can stop after the call.
			if (referral) {
				UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
					ccdCreationSetParam = new repPage_cr_referringXferDialog();
					if (!ccdCreationSetParam.ShowDialog().Equals(DialogResult.OK)) shouldReturn = true;
					else if (!string.IsNullOrEmpty(ccdCreationSetParam.DirectEmail)) {
						// The change handlers are detached so that clearing and refilling the To
						// table and refreshing the grids does not fire
						// addressDgv_CellValueChanged; they are reattached right after.
						from_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;
						to_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;

						// Every existing To address is replaced by the single address from the
						// dialog. When DirectEmail is empty, the recipients are left unchanged.
						to_dgv_dt.Rows.Clear();
						var row = to_dgv_dt.NewRow();
						row["Address"] = ccdCreationSetParam.DirectEmail;
						to_dgv_dt.Rows.Add(row);
						refresh_addressDgvs(false, false);

						from_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
						to_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
					}
				});
				if (shouldReturn) return;
			}

			POCD_MT000040InFulfillmentOf inFulfillmentOf = null;

			if (referenceOtherMessageCcd) {
				PopupNotifier.Popup(null, "Help", "Double-click a message in the list to view it, then double-click a referral CCD attachment in the attachment list to select it as the document that you're responding to.", null);
				// Opens a second, read-only instance of this form in single-selection mode,
				// limited to referral CCD attachments. ShowDialog blocks until it closes, and a
				// null SelectedCcd means nothing was chosen, so nothing is added.
				var selectExistingAttachment = new DirectMail_Base_View(mode, null, readOnly: true, selectionMode: DirectMail_Base_Message.SelectionMode.Single,
				                                                        subSelectionMode: DirectMail_Base_Message.SubSelectionMode_Attachment.Disabled, sub2SelectionMode: DirectMail_Base_Message.SubSelectionMode_Attachment_CCD.Referral);

				selectExistingAttachment.ShowDialog();

				if (selectExistingAttachment.SelectedCcd == null) return;

				var sourceCcd = selectExistingAttachment.SelectedCcd;

				var sourceCcdIsReferral = false;
				CE refCode = null;
				var refCodeId = (II) null;

				// The first documentationOf entry whose serviceEvent has the code value "3457005"
				// and an id with a non-empty extension under the root shown qualifies. That id and
				// the code are kept for the order built below.
				if (sourceCcd.documentationOf.NotNullOrEmpty())
					for (var j = 0; j < sourceCcd.documentationOf.Length; j++) {
						var docOf = sourceCcd.documentationOf[j];
						if (docOf.serviceEvent == null || docOf.serviceEvent.code == null || !string.Equals(docOf.serviceEvent.code.code, "3457005") || !docOf.serviceEvent.id.NotNullOrEmpty()) continue;

						var codeId = false;
						for (var k = 0; k < docOf.serviceEvent.id.Length; k++) {
							var reqCodeId = docOf.serviceEvent.id[k];
							if (string.IsNullOrEmpty(reqCodeId.extension) || !string.Equals(reqCodeId.root, "1.2.840.114350.1.13.6289.1.7.3.698084.8")) continue;

							codeId = true;
							refCodeId = reqCodeId;
							break;
						}

						if (!codeId) continue;

						refCode = docOf.serviceEvent.code;
						sourceCcdIsReferral = true;
						break;
					}

				// A CCD without such an entry is rejected with a warning, and no attachment is
				// produced.
				if (!sourceCcdIsReferral) {
					CustomMessageBox.ShowBox("Warning", "CCD can't be identified as a referral CCD");
					return;
				}

				// The order gets two ids: a newly created unique id first, then the id matched
				// from the source CCD. Its code is copied from the source serviceEvent.
				inFulfillmentOf = new POCD_MT000040InFulfillmentOf();
				inFulfillmentOf.order = new POCD_MT000040Order();
				inFulfillmentOf.order.classCode = "ACT";
				inFulfillmentOf.order.moodCode = "RQO";
				inFulfillmentOf.order.id = new II[2];
				inFulfillmentOf.order.id[0] = normeto.libs.ccdWrapper.createUniqueId();
				inFulfillmentOf.order.id[1] = refCodeId;
				inFulfillmentOf.order.code = refCode;
			}

			// The same variable receives the audit wrapper from both Load and
			// getCCDTransitionOfCare. The one from Load is recorded as a View action before
			// generation runs.
			var auditActionWrapper = (AuditLog_RecordAction.AddWrapper) null;

			var ccdWrapper = ccdWrapper_R21.Load(composeTp_message.acctid, Admin.getEmployee(composeTp_selectedPatient.getPrimaryDrEmpid()), out auditActionWrapper);
			AuditLog_RecordAction.convertAndAdd2(auditActionWrapper, DataActionType.View, "Copying", "in CCD to file");
			// Taken once so both attachments carry the same creation date.
			var ccdCreationDate = Admin.getCurrentDate();

			// Outside the referral flow ccdCreationSetParam is null, so null provider and reason
			// are passed.
			var ccd = ccdWrapper.getCCDTransitionOfCare(ccdCreationSetParam?.SendToProvider, ccdCreationSetParam?.Reason, out auditActionWrapper);
			if (ccd == null) {
				var logSb = new StringBuilder();
				logSb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to generate CCD (1) for patient (acctid: ").Append(composeTp_message.acctid).Append(")");
				UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Error", logSb.ToString()); });
				NORMETOLog.printToLog(logSb.ToString());
			}
			else {
				// The link is appended after any inFulfillmentOf entries the generated CCD already
				// has, and the array is rebuilt from the list.
				if (inFulfillmentOf != null) {
					var lb = (List<POCD_MT000040InFulfillmentOf>) null;
					if (ccd.inFulfillmentOf == null) lb = new List<POCD_MT000040InFulfillmentOf>();
					else lb = ccd.inFulfillmentOf.ToList(false);
					lb.Add(inFulfillmentOf);
					ccd.inFulfillmentOf = lb.ToArray();
				}

				// An empty serialization is treated as failure number 2; it is shown and logged,
				// and nothing is attached.
				var ccdString = Utilities.Serialize_Unsafe(ccd);
				if (String.IsNullOrEmpty(ccdString)) {
					var logSb = new StringBuilder();
					logSb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to generate CCD (2) for patient (acctid: ").Append(composeTp_message.acctid).Append(")");
					UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Error", logSb.ToString()); });
					NORMETOLog.printToLog(logSb.ToString());
				}
				else {
					// Renders the CCD XML to HTML with the embedded cda stylesheet. TrustedXslt
					// enables the document() function and embedded scripts, and XmlUrlResolver
					// resolves external references.
					var resourceXmlReader = new System.Xml.XmlTextReader(new StringReader(EHR_Import_Export.Properties.Resources.cda));
					var xslt = new System.Xml.Xsl.XslCompiledTransform(false);

					xslt.Load(resourceXmlReader, System.Xml.Xsl.XsltSettings.TrustedXslt, new System.Xml.XmlUrlResolver());
					var sw = new StringWriter();
					var sr = new StringReader(ccdString);
					var xr = System.Xml.XmlReader.Create(sr);
					// An XmlException during the transform is swallowed, so ccd.html still gets
					// whatever output was written before the failure, possibly nothing.
					try {
						xslt.Transform(xr, null, sw);
					}
					catch (System.Xml.XmlException) {
					}

					sw.Close();
					sr.Close();
					var ccdHtmlString = sw.ToString();

					// Only the first 45 characters, which normally hold the XML declaration, are
					// checked for the encoding name. For example, a 30-character serialization is
					// checked whole. UTF-16 is encoded with Encoding.Unicode, which is
					// little-endian. If neither name appears, attachmentBytes stays null when
					// passed on.
					var testStr = ccdString.Substring(0, ccdString.Length < 45 ? ccdString.Length : 45);
					byte[] attachmentBytes = null;
					var attachmentName = (string) null;

					attachmentName = "ccd.xml";

					if (testStr.ToUpperInvariant().Contains("UTF-8")) attachmentBytes = Encoding.UTF8.GetBytes(ccdString);
					else if (testStr.ToUpperInvariant().Contains("UTF-16")) attachmentBytes = Encoding.Unicode.GetBytes(ccdString);

					// Kno2 attachments also get the document type "CCD" and Normal
					// confidentiality. In any other mode no attachment is created and nothing is
					// added.
					DirectMail_Base_MessageAttachment attachment = null;
					if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) attachment = DirectMail_MessageAttachment.generateFrom(attachmentName, attachmentBytes, ccdCreationDate);
					else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) attachment = Kno2_MessageAttachment.generateFrom(attachmentName, attachmentBytes, ccdCreationDate, "CCD", Confidentiality.Normal);

					if (attachment != null) {
						// isSocCcd marks both the XML and the HTML attachment as summary-of-care
						// CCD output.
						attachment.isSocCcd = true;
						composeTp_messageAttachmentList.Add(attachment);
					}

					attachmentName = "ccd.html";

					// ASCII encoding turns every non-ASCII character of the rendered HTML into
					// '?'.
					attachmentBytes = Encoding.ASCII.GetBytes(ccdHtmlString);

					attachment = null;
					if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) attachment = DirectMail_MessageAttachment.generateFrom(attachmentName, attachmentBytes, ccdCreationDate);
					else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) attachment = Kno2_MessageAttachment.generateFrom(attachmentName, attachmentBytes, ccdCreationDate, "CCD", Confidentiality.Normal);

					if (attachment != null) {
						attachment.isSocCcd = true;
						composeTp_messageAttachmentList.Add(attachment);
					}

					// The grid is reloaded once, after both attachments are in the list.
					attachments_dgv_load();

					// The body text is replaced, not appended to. Empty names and a missing
					// birthday print BLANK, the birthday uses MM/dd/yyyy, and patient_sex is
					// appended as it is.
					var bodySb = new StringBuilder();
					bodySb.Append("Summary of Care CCD attached for the following patient:").Append(Environment.NewLine).Append("First Name: ")
						  .Append(!string.IsNullOrEmpty(composeTp_selectedPatient.patient_first_name) ? composeTp_selectedPatient.patient_first_name : "BLANK").Append(Environment.NewLine)
						  .Append("Middle Name: ").Append(!string.IsNullOrEmpty(composeTp_selectedPatient.patient_middle_name) ? composeTp_selectedPatient.patient_middle_name : "BLANK")
						  .Append(Environment.NewLine).Append("Last Name: ").Append(!string.IsNullOrEmpty(composeTp_selectedPatient.patient_last_name) ? composeTp_selectedPatient.patient_last_name : "BLANK")
						  .Append(Environment.NewLine).Append("Date of Birth: ").Append(composeTp_selectedPatient.birthday.HasValue ? composeTp_selectedPatient.birthday.Value.ToString("MM/dd/yyyy") : "BLANK")
						  .Append(Environment.NewLine).Append("Sex: ").Append(composeTp_selectedPatient.patient_sex).Append(Environment.NewLine).Append(Environment.NewLine);

					UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { body_rtb.Text = bodySb.ToString(); });
				}
			}
		}
	}

	/// <summary>
	/// Attaches a PDF of the latest medical record by calling addAttachment_pdfOfMedrec with no
	/// date, and that method repeats these checks. Only the Records Page permission is required
	/// here.
	/// </summary>
	private void addAttachment_pdfOfLastMedrec_Click(object sender, EventArgs e) {
		if (Admin.currentEmp != null && !Admin.currentEmp.master_admin) {
			var sb = new StringBuilder();
			if (!Admin.currentEmp.getRecPage()) sb.Append("You don't have access to the Records Page.").Append(Environment.NewLine);
			if (sb.Length > 0) {
				sb.Insert(0, "You can't perform the following action because:" + Environment.NewLine);
				UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Warning", sb.ToString()); });
				return;
			}
		}

		if (composeTp_message == null) {
			var logSb = new StringBuilder();
			logSb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_message == null");
			NORMETOLog.printToLog(logSb.ToString());
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Error", logSb.ToString()); });
		}
		else if (composeTp_message.acctid < 1) {
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Warning", "This message is not assigned to a patient."); });
		}
		else if (composeTp_selectedPatient == null) {
			var logSb = new StringBuilder();
			logSb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_selectedPatient == null");
			NORMETOLog.printToLog(logSb.ToString());
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Error", logSb.ToString()); });
		}
		else {
			addAttachment_pdfOfMedrec();
		}
	}

	/// <summary>
	/// Lets the user pick a medical record in MedCompSelectionWindow and attaches the PDF for its
	/// start date. If no start date was selected, for example because the window was closed,
	/// nothing happens.
	/// </summary>
	private void addAttachment_pdfOfLastMedrecFromDate_Click(object sender, EventArgs e) {
		if (Admin.currentEmp != null && !Admin.currentEmp.master_admin) {
			var sb = new StringBuilder();
			if (!Admin.currentEmp.getRecPage()) sb.Append("You don't have access to the Records Page.").Append(Environment.NewLine);
			if (sb.Length > 0) {
				sb.Insert(0, "You can't perform the following action because:" + Environment.NewLine);
				UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Warning", sb.ToString()); });
				return;
			}
		}

		if (composeTp_message == null) {
			var logSb = new StringBuilder();
			logSb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_message == null");
			NORMETOLog.printToLog(logSb.ToString());
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Error", logSb.ToString()); });
		}
		else if (composeTp_message.acctid < 1) {
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Warning", "This message is not assigned to a patient."); });
		}
		else if (composeTp_selectedPatient == null) {
			var logSb = new StringBuilder();
			logSb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_selectedPatient == null");
			NORMETOLog.printToLog(logSb.ToString());
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Error", logSb.ToString()); });
		}
		else {
			var medCompWind = new MedCompSelectionWindow(composeTp_message.acctid);
			medCompWind.ShowDialog();

			if (!medCompWind.Selected_medComp_startDateTime.HasValue) return;

			addAttachment_pdfOfMedrec(medCompWind.Selected_medComp_startDateTime);
		}
	}

	/// <summary>
	/// A null medRecDate is passed on to printRecPageToPath unchanged. The record is printed to a
	/// file whose path comes back as an out value.
	/// </summary>
	private void addAttachment_pdfOfMedrec(DateTime? medRecDate = null) {
		if (Admin.currentEmp != null && !Admin.currentEmp.master_admin) {
			var sb = new StringBuilder();
			if (!Admin.currentEmp.getRecPage()) sb.Append("You don't have access to the Records Page.").Append(Environment.NewLine);
			if (sb.Length > 0) {
				sb.Insert(0, "You can't perform the following action because:" + Environment.NewLine);
				UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Warning", sb.ToString()); });
				return;
			}
		}

		if (composeTp_message == null) {
			var logSb = new StringBuilder();
			logSb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_message == null");
			NORMETOLog.printToLog(logSb.ToString());
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Error", logSb.ToString()); });
		}
		else if (composeTp_message.acctid < 1) {
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Warning", "This message is not assigned to a patient."); });
		}
		else if (composeTp_selectedPatient == null) {
			var logSb = new StringBuilder();
			logSb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_selectedPatient == null");
			NORMETOLog.printToLog(logSb.ToString());
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => { CustomMessageBox.ShowBox("Error", logSb.ToString()); });
		}
		else {
			string pdfPath = null;
			printRecPageToPath(composeTp_message.acctid, medRecDate, null, out pdfPath);

			// An empty path means no PDF was produced, and the method returns without a message.
			if (string.IsNullOrEmpty(pdfPath)) return;

			var thisDate = Admin.getCurrentDate();

			// The attachment takes the PDF's file name, and the whole file is read into memory.
			// Unlike the CCD attachments, it is not flagged isSocCcd, and in Kno2 mode its
			// document type is null.
			var fileName = Path.GetFileName(pdfPath);
			var pdfBytes = System.IO.File.ReadAllBytes(pdfPath);
			DirectMail_Base_MessageAttachment attachment = null;
			if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) attachment = DirectMail_MessageAttachment.generateFrom(fileName, pdfBytes, thisDate);
			else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) attachment = Kno2_MessageAttachment.generateFrom(fileName, pdfBytes, thisDate, null, Confidentiality.Normal);

			if (attachment != null) composeTp_messageAttachmentList.Add(attachment);

			attachments_dgv_load();
		}
	}

	/// <summary>
	/// Builds a new context menu at the cursor on each click, and does nothing without a current
	/// message. "To Patient Files" and the summary-of-care confirmation need at least one selected
	/// attachment row, while CCD import needs exactly one. With no selection the menu opens empty.
	/// </summary>
	private void importAttachment_btn_Click(object sender, EventArgs e) {
		if (composeTp_message == null) return;

		var cms = new ContextMenuStrip();
		if (attachments_dgv.SelectedRows.Count > 0) cms.Items.Add("To Patient Files", null, importAttachment_cms_toPatientFiles_Click);
		if (attachments_dgv.SelectedRows.Count == 1) cms.Items.Add("As CCD (discrete patient data)", null, importAttachment_cms_asCcd_Click);
		if (attachments_dgv.SelectedRows.Count > 0) cms.Items.Add("Confirm Patient Summary of Care Available", null, confirmPatientSummaryOfCareAvailable);
		cms.Show(Cursor.Position);
	}
}
}
