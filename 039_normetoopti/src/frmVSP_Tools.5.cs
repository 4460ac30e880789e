/*
 * Fills in and saves insurance and subscriber data on a patient record using member data fetched
 * for this form. It also picks the phone number used as the login for the web requests, keeps the
 * doctor and location pickers from both having a selection, opens saved reports, and updates the
 * tab selection. Each insurance slot's fields are read and written as XML values. Their keys are a
 * letter taken from insuranceIndex plus a suffix letter, so slot 0 uses "ab", "ac" and so on. Both
 * update paths take a copy of the patient before editing it. They then pass the edited patient and
 * that copy to admin.updatePatient, and call patientUpdated.
 */
namespace normeto.opti
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using NORMETO.VSP;
    using NORMETO.VSP.Interface;

    using normeto.libs;
    using normeto.opti.utilities;
    using System.Runtime.CompilerServices;

    public partial class frmVSP_Tools : System.Windows.Forms.Form,IForm
    {
        /// <summary>
        /// Leaves the method without changes when member or its Patients is null, the patient for
        /// acctid is not found, or insuranceIndex is negative. Otherwise it fills only blank fields
        /// and writes the record back once at the end.
        /// </summary>
        private void updateMemberDetails(Member member)
        {
            if (member != null && member.Patients != null)
            {

                AuditLog_RecordAction.AddWrapper alAddWrapPatient = null;
                Patient p = admin.getPatient(acctid, out alAddWrapPatient);
                if (p == null || insuranceIndex < 0)
                    return;
                // This copy is the before-state handed to admin.updatePatient, so it must be taken
                // before any edit to p.
                Patient temp = p.MakeCopy<Patient>();
                // The slot letter is 'a' plus insuranceIndex, so index 2 gives 'c' and keys such
                // as "cb" and "cl".
                Char c = (char)('a' + insuranceIndex);
                // The group ID is read once, before the loop, so the later checks use the value
                // the record had on entry.
                string grpID = p.getValue(c.ToString() + "c");
                // Today's date means "no member DOB found". The DOB write below is skipped while
                // patientDOB still equals today.
                DateTime? patientDOB = DateTime.Today;
                foreach (VSPPatient patient in member.Patients)
                {
                    // Make sure there is enough characters for the number we are going to chop off
                    string crystalName = txtLastName.Text.ToUpper() + ", " + txtFirstName.Text.ToUpper();
                    string vspName = patient.PatientName;
                    vspName = vspName.Trim();
                    if (debug)
                        Logger.MessageBoxShow("Crystal Name: " + crystalName + "\r\nVSP Name: " + vspName);
                    // If the first space follows a comma, the search moves to the next space. A
                    // last part of two characters or fewer after that space is cut off. For
                    // "SMITH, JOHN A", idx moves from 6 to 11, and 13 - 11 = 2, so the name
                    // becomes "SMITH, JOHN".
                    int idx = vspName.IndexOf(" ");
                    if (idx > 0 && vspName[idx - 1] == ',')
                        idx = vspName.IndexOf(" ", idx + 1);
                    if (idx != -1 && (vspName.Length - idx <= 2))
                        vspName = vspName.Substring(0, idx);

                    // patientDOB is set as the list is walked. If a matching dependent comes
                    // before the MEMBER entry, that dependent's DOB check still sees today.
                    if (patient.PatientRelation == "MEMBER")
                        patientDOB = patient.PatientDOB;

                    // Only the entry whose trimmed name equals the form's "LAST, FIRST" name
                    // changes any fields.
                    if (crystalName == vspName)
                    {
                        // For a dependent, the subscriber fields of this slot are filled from the
                        // member and from the linked primary patient. A field is written only when
                        // it is blank.
                        if (patient.PatientRelation != "MEMBER")
                        {
                            Pat[] pats = null;
                            // A family_id of 0 skips the linked-patient lookup, so pPrimary stays
                            // null and the address-to-SSN fields are not touched.
                            if (p.family_id != 0)
                            {
                                pats = admin.getLinkedPats(p.family_id, out alAddWrapPatient);
                            }

                            AuditLog_RecordAction.AddWrapper alAddWrapPrimaryp = null;
                            Patient pPrimary = null;
                            if (pats != null)
                            {
                                for (int i = 0; i < pats.Length; i++)
                                {
                                    // The linked patient's uppercased "LAST, FIRST" is compared
                                    // exactly with member.MemberName. The first match becomes
                                    // pPrimary.
                                    String lfName = pats[i].patient_last_name.ToUpper() + ", "
                                            + pats[i].patient_first_name.ToUpper();
                                    if (lfName == member.MemberName)
                                    {
                                        pPrimary = admin.getPatient(pats[i].acctid, out alAddWrapPrimaryp);
                                        break;
                                    }
                                }
                            }
                            // Dashes are removed before the blank test, so a value made only of
                            // dashes counts as blank. The fill keeps the last four characters of
                            // MemberId and pads them with 'X' to eight, so "123456789" becomes
                            // "XXXX6789".
                            string insFromCrystal = p.getValue(c.ToString() + "b");
                            insFromCrystal = insFromCrystal.Replace("-", "");

                            // grab the xml field for ins ID
                            if (insFromCrystal == "")
                                p.xml = CNIcomponent.updateXML(p.xml, new string[] { c.ToString() + "b", member.MemberId.Substring(member.MemberId.Length - 4).PadLeft(8, 'X') });
                            // update the insuranceid
                            if ((p.getValue(c + "a") == ""))
                                p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "a", vspInsurance.insid.ToString() });


                            if ((p.getValue(c + "c") == "") && member.Groups != null && member.Groups.Count > 0)
                                p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "c", member.Groups[0].GroupId });

                            String patRelation = p.getValue(c + "e");
                            // This overload writes a boolean true to the "e" key instead of a
                            // string pair.
                            if ((patRelation == ""))
                                p.xml = CNIcomponent.updateXML(p.xml, c + "e", true);

                            if ((p.getValue(c + "f") == ""))
                                p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "f", member.MemberName });
                            if (pPrimary != null)
                            {
                                if ((p.getValue(c + "g") == ""))
                                    p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "g", pPrimary.patient_address1 });

                                if ((p.getValue(c + "h") == ""))
                                    p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "h", pPrimary.patient_city });

                                if ((p.getValue(c + "i") == ""))
                                    p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "i", pPrimary.patient_state });

                                if ((p.getValue(c + "j") == ""))
                                    p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "j", pPrimary.patient_zip });

                                if ((p.getValue(c + "k") == ""))
                                    p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "k", pPrimary.patient_home_phone });

                                if ((p.getValue(c + "m") == ""))
                                    p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "m", pPrimary.patient_sex.ToString() });

                                if ((p.getValue(c + "n") == ""))
                                    p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "n", pPrimary.getEmployer() });

                                if ((p.getValue(c + "p") == ""))
                                    p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "p", pPrimary.getSig_On_File() });

                                if ((p.getValue(c + "q") == ""))
                                    p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "q", pPrimary.ssn });
                            }


                            string d = p.getValue(c + "l");

                            // The DOB is written only when the field is empty or holds "/  /", the
                            // text of an empty date mask, and a member DOB other than today was
                            // found.
                            if ((d == "" || d == "/  /") && patientDOB.HasValue && patientDOB.Value != DateTime.Today)
                                p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "l", patientDOB.Value.ToString("MM/dd/yyyy") });

                            if ((p.getValue(c + "o") == ""))
                            {
                                string rel;
                                // Relation codes: SPOUSE gives "1", CHILD gives "2", and any other
                                // value gives "3".
                                switch (patient.PatientRelation)
                                {
                                    case "SPOUSE": rel = "1"; break;
                                    case "CHILD": rel = "2"; break;
                                    default: rel = "3"; break;
                                }
                                p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "o", rel });
                            }
                        }
                        else if (grpID == "" && member.Groups != null && member.Groups.Count > 0)
                        {
                            p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "c", member.Groups[0].GroupId });
                        }
                    }



                }


                // The member ID is stored under "vspid_" plus the slot letter, even when no entry
                // in the list matched the form's name.
                p.xml = CNIcomponent.updateXML(p.xml, new string[] { "vspid_" + c, member.MemberId });

                // The blank check on the insurance ID is repeated after the loop. It trims as well
                // as removing dashes, so the record is covered when it matched as MEMBER or did
                // not match at all.
                string insID = p.getValue(c + "b");
                insID = insID.Replace("-", "").Trim();

                // grab the xml field for ins ID
                if ((insID == ""))
                    p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "b", member.MemberId.Substring(member.MemberId.Length - 4).PadLeft(8, 'X') });


                if ((grpID.Trim() == "") && member.Groups != null && member.Groups.Count > 0)
                {
                    p.xml = CNIcomponent.updateXML(p.xml, new string[] { c + "c", member.Groups[0].GroupId });
                }
                // The record is saved with the snapshot taken before editing, and the form is then
                // told about the update.
                admin.updatePatient(p, temp, true);
                this.patientUpdated(p);
            }
        }


        /// <summary>
        /// Returns the phone used as the login for the web requests, trying sources in this order.
        /// First is the selected Employee's vspPhone, which throws if empty. Next is the visible
        /// multi-location selection's phone, then the cached officePhoneID. Last is the first line
        /// of the company phone, which is cached. If none of these gives a value, it throws.
        /// </summary>
        private string getOfficePhoneID()
        {

            if (comboDoc.SelectedIndex >= 0 && comboDoc.SelectedItem is Employee)
            {
                var emp = (Employee)comboDoc.SelectedItem;
                if (string.IsNullOrEmpty(emp.vspPhone))
                    throw new ApplicationException("VSP Login credentials are missing for " + emp.getProName());
                else
                    return emp.vspPhone;
            }
            else if (admin.multiLocation && this.cmbLocation.Visible && this.cmbLocation.SelectedIndex >= 0)
            {
                var location = (NORMETOLocation)this.cmbLocation.SelectedItem;
                return location.PhoneNumber;
            }
            else if (!string.IsNullOrEmpty(this.officePhoneID))
            {
                return this.officePhoneID;
            }
            else
            {
                var lco = admin.getComp();
                if (!string.IsNullOrEmpty(lco.phone))
                {
                    // Splitting on CR, LF and NewLine with empty entries removed makes
                    // "555\r\n556" give "555" first, whatever the line-ending style.
                    var phones = lco.phone.Split(
                        new string[] { "\n", "\r", Environment.NewLine },
                        StringSplitOptions.RemoveEmptyEntries);

                    if (phones.Length > 0)
                    {
                        this.officePhoneID = phones[0];
                        return officePhoneID;
                    }
                }

                throw new ApplicationException("No VSP credentials found");
            }
        }


        /// <summary>
        /// Choosing a doctor clears the location. The cleared location raises
        /// cmbLocation_SelectedIndexChanged, whose else branch does nothing because this box still
        /// has a selection, so the two handlers do not loop.
        /// </summary>
        private void comboDoc_SelectedIndexChanged_1(object sender, EventArgs e) {
            if (comboDoc.SelectedItem is Employee)
                cmbLocation.SelectedIndex = -1;
            else if (cmbLocation.Items.Count > 0 && cmbLocation.SelectedIndex == -1) cmbLocation.SelectedIndex = 0;
        }

        /// <summary>
        /// The mirror of comboDoc_SelectedIndexChanged_1: a location choice clears the doctor, and
        /// with no location chosen the first doctor is selected.
        /// </summary>
        private void cmbLocation_SelectedIndexChanged(object sender, EventArgs e) {
            if (cmbLocation.SelectedItem is NORMETOLocation)
                comboDoc.SelectedIndex = -1;
            else if (comboDoc.Items.Count > 0 && comboDoc.SelectedIndex == -1) comboDoc.SelectedIndex = 0;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the second tab (index 1) triggers this.
            if (1 != tabControl1.SelectedIndex)
            {
                return;
            }

            string pr = string.Empty;

            if (null != chosenPatient)
                pr = chosenPatient.relationToSubscriber;
            else
            {
                // Without a chosen patient, the relation stored for this insurance slot is matched
                // case-insensitively against the item names. If several items match, the last one
                // stays selected.
                pr = patient.getPatientRelation(insuranceIndex);

                foreach (DownloadItem downloadItem in cdRelationAuth.Items)
                {
                    if (downloadItem.Name.ToUpper().Equals(pr.ToUpper()))
                        cdRelationAuth.SelectedItem = downloadItem;
                }
            }
        }

        public void normetoBringToFront() {
            // Activate runs through UIHelper so it takes place on the form's UI thread even when
            // called from another thread.
            UIHelper.UIThreadInvokeSync(this, delegate {
                this.Activate();
            });
        }

        /// <summary>
        /// Combo index to report: 0 is the patient record, 1 coverage, 2 history and 3 the savings
        /// report. The stored HTML is compressed and is unzipped before the browser is launched.
        /// </summary>
        private void buttonPreviousShowReport_Click(object sender, EventArgs e)
        {
            if (-1 == comboBoxPreviousReports.SelectedIndex)
            {
                return;
            }

            if (listViewSavedAuths.SelectedItems.Count < 1)
            {
                Logger.MessageBoxShow("Please select a claim from the list");
            }
            else
            {
                var serviceRequest = (VSP_ServiceRequest)listViewSavedAuths.SelectedItems[0].Tag;
                if (null != serviceRequest)
                {
                    if (1 == comboBoxPreviousReports.SelectedIndex)
                        Utils.launchBrowser(Utils.unzip(serviceRequest.patientCoverageReportHtml));
                    if (2 == comboBoxPreviousReports.SelectedIndex)
                        Utils.launchBrowser(Utils.unzip(serviceRequest.patientHistoryReportHtml));
                    if (0 == comboBoxPreviousReports.SelectedIndex)
                        Utils.launchBrowser(Utils.unzip(serviceRequest.patientRecordReportHtml));
                    if (3 == comboBoxPreviousReports.SelectedIndex)
                        Utils.launchBrowser(Utils.unzip(serviceRequest.wellVisionSavingsReportHtml));
                }
            }
        }

        private void buttonDownloadAuthMember_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                try
                {

                    // The service request found by the typed text supplies the client, division
                    // and subscriber IDs used to fetch the member.
                    VSP_ServiceRequest serviceRequest = NORMETOWebRequest.getVSPServiceRequest(this, this.getOfficePhoneID(), this.textBoxDownloadAuthMember.Text, false, false, false, false);
                    if (null != serviceRequest)
                    {
                        VSP_Member vspMember = NORMETOWebRequest.getVSPMember(this, this.getOfficePhoneID(), serviceRequest.patient.clientId, serviceRequest.patient.divisionId, serviceRequest.patient.subscriberConsumerId, serviceRequest.patient.subscriberConsumerId);
                        if (null != vspMember)
                        {
                            VSP_Membership subscriber = vspMember.getSubscriber();

                            // Snapshot for admin.updatePatient, taken before this.patient is
                            // edited in either branch.
                            Patient p = this.patient.MakeCopy<Patient>();
                            if (AuditLog_Status.auditLogIsEnabled())
                                AuditLog_RecordAction.convertAndAdd(this.alAddWrapPatient, NORMETOAdmin.DataActionType.View, "Copying Patient Demographics from Integration Partner", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.EntireRecord }, null);
                            // If this slot is primary, the patient's own name, birthday and slot
                            // ID are replaced, but only after the user answers Yes. After No or
                            // Cancel the record is still saved, unchanged. Otherwise only the
                            // slot's insured name, DOB, ID and employer are set.
                            if (this.patient.getIsPrimary(this.insuranceIndex))
                            {
                                if (DialogResult.Yes.Equals(MessageBox.Show(this, "Warning!! You are about to replace \n\n[" + this.patient.getName(false, true, out this.alAddWrapPatient) + "] " + Utilities.displayDate(this.patient.birthday, "yyyy-MM-dd") + "\n\nwith\n\n[" + subscriber.name.ToLastCommaFirstString() + "] " + subscriber.dateOfBirth, "Changing Patient record", MessageBoxButtons.YesNoCancel)))
                                {
                                    this.patient.patient_first_name = subscriber.name.firstName;
                                    this.patient.patient_last_name = subscriber.name.lastName;
                                    DateTime d = DateTime.MinValue;
                                    // A subscriber DOB that cannot be parsed clears the birthday
                                    // rather than keeping the old value.
                                    if(DateTime.TryParse(subscriber.dateOfBirth, out d))
                                        this.patient.birthday = d;
                                    else
                                        this.patient.birthday = null;
                                    this.patient.setInsId(this.insuranceIndex, subscriber.consumerId);
                                }
                            }
                            else
                            {
                                this.patient.setInsuredName(this.insuranceIndex, subscriber.name.ToLastCommaFirstString());
                                DateTime d = DateTime.MinValue;
                                if (DateTime.TryParse(subscriber.dateOfBirth, out d))
                                    this.patient.setInsuredDOB(this.insuranceIndex, NORMETOAdmin.displayDate(d));
                                else
                                    this.patient.setInsuredDOB(this.insuranceIndex, String.Empty);
                                this.patient.setInsId(this.insuranceIndex, subscriber.consumerId);
                                this.patient.setInsuredEmployer(this.insuranceIndex, vspMember.clientName);
                            }
                            this.admin.updatePatient(this.patient, p, true);
                            this.patientUpdated(this.patient);
                        }
                    }
                }
                catch (ApplicationException ae)
                {
                    // Exceptions with these two message texts end the action without a dialog. Any
                    // other exception is shown to the user.
                    if ("NoTokenByUser".Equals(ae.Message)) { }
                    else if ("NoShowMessage".Equals(ae.Message)) { }
                    else Logger.MessageBoxShow(ae);

                }
                catch (Exception ue)
                {
                    Logger.MessageBoxShow(ue);
                }
            }
            finally
            {
                // The cursor goes back to the arrow whether the download succeeds, fails or is
                // cancelled.
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
