/*
 * Builds the medical-record component (MedComp) for the open record from the page's controls, and
 * holds helpers for related record actions. getMedComp can first rebuild and save the Rslip. It
 * then fills one XML string in a fixed order: flags, the caller's partial XML, prebuilt diagnosis
 * XML, and one element per visible form field taken from that field's first control. The other
 * helpers turn patient and field values into display strings, check the user's rights before
 * dispatching privileged record actions, remove an addendum from a viewed past record, and
 * summarise the contact lens prescription. They share page state such as acctid, editDate, onTop,
 * comps, fields and the cached pat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win, I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        // fields whose selected codes are saved beside their text
        private static readonly int[] codeListFieldIds =
        {
            -30, -29, -44, -31, -55, -138, -140, -180, -181, -142, -143, -144, -145, -146, -191,
            -147, -148, -152, -153, -151, -168, -35, -188, -183, -171, -189, -182, -179, -190,
            -186, -172, -173, -174, -175, -176, -177, -213, -214, -215, -217, -218
        };

        /// <summary>
        /// Generates the MedComp from the active tab using it's controls.
        /// </summary>
        /// <param name="sts">Partial MedComp_XML (<b>m1_1... m6_1. m1_2... m6_2</b>).</param>
        /// <param name="generateRslip">When true, the Rslip is generated and saved first.</param>
        /// <returns>returns (MedComp)</returns>
        private MedComp getMedComp(string sts, bool prompts, bool generateRslip)
        {
            // The doctor id is read once and used as the MedComp author and as the employee on a
            // reused Rslip; new Rslips call getDoctorID again.
            int docid = getDoctorID();

            if (generateRslip)
            {
                Utilities.closeRslip();
                AuditLog_RecordAction.AddWrapper alAddWrap1 = null;

                // alAddWrap1 is filled by getRslip but is not used after this call.
                Rslip rslip = admin.getRslip(acctid, out alAddWrap1);
                // With no Rslip for acctid, a new one dated today is started.
                if (rslip == null)
                {
                    rslip = new Rslip(acctid, 0, DateTime.Today, true, "", "", "", 0, getDoctorID(), 0);
                }
                else
                {
                    // In Optometry, an Rslip whose day differs from the record date is closed and
                    // replaced by one on the record date. Only the date parts are compared, so
                    // 03/02 09:00 and 03/02 15:00 match, while a record dated 03/02 replaces a
                    // slip dated 03/01. A null date becomes DateTime.MinValue through
                    // GetValueOrDefault.
                    if (CrystalGUI.currentVersion == CrystalGUI.Version.Optometry && !getMedRecDate().GetValueOrDefault().Date.Equals(rslip.Day.GetValueOrDefault().Date))
                    {
                        admin.closeRslip(rslip);
                        rslip = new Rslip(acctid, 0, getMedRecDate(), true, "", "", "", 0, getDoctorID(), 0);
                    }
                    // A reused Rslip is reassigned to the current doctor.
                    rslip.empid = docid;
                }
                // generateRSLIP fills the slip from the page. Only a slip that is not empty
                // afterwards is passed to createRslip, so a page that adds nothing creates no
                // slip.
                generateRSLIP(rslip);

                if (!rslip.isEmpty())
                {
                    admin.createRslip(rslip);
                }
            }

            // The body is a run of makexml elements, and the order of the appends below sets the
            // element order in the stored XML.
            var strB = new StringBuilder();

            strB.Append(CNIcomponent.makexml(ignorePqrsPrompts, nameof(ignorePqrsPrompts)));

            // The rfbc id and its rfbc_rslip marker are written only when current_rbc is set.
            if (current_rbc != null)
            {
                strB.Append(CNIcomponent.makexml(current_rbc.rfid.ToString(), "rfbc"));
                strB.Append(CNIcomponent.makexml("1", "rfbc_rslip"));
            }

            // The three already_added_to_rslip values are stored with the record under the
            // diag_rslip, bill_rslip and notes_rslip names.
            strB.Append(CNIcomponent.makexml(already_added_to_rslip_diag, "diag_rslip"));
            strB.Append(CNIcomponent.makexml(already_added_to_rslip_bill, "bill_rslip"));
            strB.Append(CNIcomponent.makexml(already_added_to_rslip_notes, "notes_rslip"));

            // sts is caller-built XML, inserted as is; a null value adds nothing.
            if (sts != null)
            {
                strB.Append(sts);
            }

            // The drug list is read from the control with field id -5 on tp_drug, and only when
            // the company uses the new drug Rx.
            if (getComp().useNewDrugRX)
            {
                var med_liststb = (Callaren.CNIMedList) findControl(-5, 0, null, tp_drug, null);
                if (med_liststb != null)
                {
                    strB.Append(CNIcomponent.makexml(med_liststb.Text, "drug_med_xml"));
                }
            }
            // The diagnosis status, type and SNOMED XML are built elsewhere and appended unchanged
            // when present.
            if (diagStatusXML != null)
                strB.Append(diagStatusXML);
            if (diagTypeXML != null)
                strB.Append(diagTypeXML);
            if (diagSnomedXML != null)
                strB.Append(diagSnomedXML);

            // If there is no expando container or list, this stays null and the loop below runs
            // over an empty sequence.
            IEnumerable<FieldContainer> FormFieldContainers = null;
            if (mcExpando != null && ((MedCompExpando) mcExpando).container != null)
            {
                lock (((MedCompExpando) mcExpando).container.LockObj)
                {
                    if (ValneVo.NotNullOrEmpty(((MedCompExpando) mcExpando).container.List))
                    {
                        // A field is kept only when it is visible, has a page index from 0 up to
                        // TabCount - 1, has at least one control, and has a type outside
                        // ignoreFieldTypes.
                        FormFieldContainers = ((MedCompExpando) mcExpando).container.List.Where(f => f != null
                            && f.field != null
                            && f.fieldControls != null
                            && f.field.visible
                            && f.field.default_page != -1
                            && f.field.default_page < TabControl1.TabCount
                            && f.fieldControls.Count > 0
                            && !ignoreFieldTypes.Contains(f.field.type));
                    }
                }
            }

            foreach (var container in FormFieldContainers ?? Enumerable.Empty<FieldContainer>())
            {
                try
                {
                    // Only the first entry of fieldControls is read, even when a field has several
                    // controls.
                    var control = container.fieldControls.First().Value;

                    // The family history picker panel is saved by serialising the FamilyHistory in
                    // its Tag. A failure here is swallowed, and the control still goes through the
                    // type checks below.
                    if (container.field.type == Field.FieldType.panel && container.field.fid == (int) Field_View.fields.fh_celpick_browser)
                    {
                        if (control != null)
                        {
                            if (control.Tag is FamilyHistory tag)
                            {
                                try
                                {
                                    strB.Append(CNIcomponent.makexml(tag.Serialize(), container.field.fid.ToString()));
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }

                    if (control != null)
                    {
                        // Disabled controls contribute nothing to the record. A control is not
                        // disabled because its window is (Mono disables the main window while a
                        // dialog, such as Find Patient choosing the next patient, runs).
                        if (!control.Enabled && (control.FindForm() == null || control.FindForm().Enabled))
                            continue;

                        // Each control type gives one value: a checkbox its Checked state, a
                        // picture box its image id, and grids, billing, participant and care team
                        // controls their Text.
                        if (control is CheckBox controlCheckBox)
                        {
                            strB.Append(CNIcomponent.makexml(controlCheckBox.Checked, container.field.fid.ToString()));
                        }
                        else if (control is PictureBox)
                        {
                            strB.Append(CNIcomponent.makexml(((CNIPictureBox) control).getImg_id(), container.field.fid.ToString()));
                        }
                        else if (control is NORMETONumericUpDown controlCNINumericUpDown)
                        {
                            // A numeric up-down always shows a number, so it is saved only after
                            // its MedCompControlHelp tag marks it edited.
                            if (control.Tag is MedCompControlHelp controlTag && controlTag.edited)
                            {
                                strB.Append(CNIcomponent.makexml(controlCNINumericUpDown.Value.ToString(), container.field.fid.ToString()));
                            }
                        }
                        else if (control is DataGridView)
                        {
                            strB.Append(CNIcomponent.makexml(control.Text, container.field.fid.ToString()));
                        }
                        else if (control is BillingGridControl
                             || control is Callaren.ParticipantCtrl
                             || control is Callaren.CareTeamCtrl)
                            strB.Append(CNIcomponent.makexml(control.Text, container.field.fid.ToString()));

                        // verify that it's the dropdown box for procedure and not the data grid view
                        else if (
                            control is Callaren.ProcedureCtrl ||
                            control is Callaren.InterventionCtrl ||
                            control is Callaren.DiagnosticStudyCtrl ||
                            control is Callaren.SmokingStatusCtrl ||
                            control is Callaren.ImplantableDeviceCtrl ||
                            control is Callaren.DeviceCtrl
                            )
                        {
                        }
                        else
                        {
                            // A TextBox that is not focused and is read-only is skipped, unless it
                            // appears in clod, clos, spod or spos. An editable or focused TextBox
                            // always falls through.
                            if (control is TextBox && !control.Focused
                                     && (((TextBox) control).ReadOnly
                                         && (clod == null || !clod.Contains((TextBox) control))
                                         && (clos == null || !clos.Contains((TextBox) control)))
                                         && (spod == null || !spod.Contains((TextBox) control))
                                           && (spos == null || !spos.Contains((TextBox) control)))
                            {
                                continue;
                            }
                            // Empty text writes no element, so a blank field leaves no trace in
                            // the XML.
                            if (!string.IsNullOrEmpty(control.Text))
                                strB.Append(CNIcomponent.makexml(control.Text, container.field.fid.ToString()));

                            // For listed fields the selected codes are also saved under the field
                            // id plus "r" (field -30 gives "-30r"), even when the text is empty.
                            // The control is cast to TextBox here.
                            if (codeListFieldIds.Contains(container.field.fid))
                            {
                                var codes = SelectableItem.getCodeArray((TextBox) control);

                                strB.Append(CNIcomponent.makexml(Utilities.toString(codes), container.field.fid + "r"));
                            }

                            // pl_lang
                            if (container.field.fid == (int) MedComp.FID_PREFERRED_LANGUAGE)
                            {
                                // The codes are converted in place with convertLang, then saved
                                // under the field id plus "r2", beside the plain "r" element.
                                var fields = SelectableItem.getCodeArray((TextBox) control);
                                for (int i = 0; i < fields.Length; i++) fields[i] = SelectableItem.convertLang(fields[i]);
                                strB.Append(
                                    CNIcomponent.makexml(Utilities.toString(fields), container.field.fid + "r2"));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failing field is logged and reported, and the loop moves on, so one bad
                    // control does not stop the save.
                    Logger.WriteError(e);
                    MessageBox.Show("GarteLix encountered an error saving a field.\n\n" + e);
                }
            }

            // The MedComp is built from the collected XML, the record date, the doctor and the
            // page's complete, endDateTime and mcFiColl state.
            var mc = new MedComp(
                acctid,
                getMedRecDate(),
                docid,
                strB.ToString(),
                complete,
                endDateTime,
                mcFiColl);

            mc.templateid = savetemplatid;
            // An addendum is added only when addendumData has text.
            if (!string.IsNullOrEmpty(addendumData)) mc.addAddendum(addendumData);

            // The template id is set on the object and also written into its XML as the "template"
            // element.
            mc.xml = CNIcomponent.updateXML(mc.xml, "template", savetemplatid);

            return mc;
        }

        private string getMedicationShortStr()
        {
            // Builds the short medications text from the medications field together with the
            // no-medications field.
            return getLVShortStr((int)MedComp.FID_MEDICATIONS, (int)MedComp.FID_NO_MEDICATIONS);
        }

        private string getMedicationsStr()
        {
            // Returns the medications field text when it is not empty; otherwise it returns "No
            // Medications Reported".
            var ret = getFieldVal((int) MedComp.FID_MEDICATIONS);

            if (!ret.Equals(""))
            {
                return ret;
            }
            if (getFieldVal((int) MedComp.FID_NO_MEDICATIONS).Equals("Yes"))
            {
                return "No Medications Reported";
            }
            return "No Medications Reported";
        }

        private DateTime? getMedRecDate()
        {
            // The record date is always editDate, so everything dated through this method follows
            // the date being edited.
            return editDate;
        }

        #region Patent Information
        private string getPatName(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // getPat returns the cached pat, so blanking the nickname changes the cached patient
            // for the rest of the page. The audit wrap from getPat is then replaced by the one
            // from getName.
            var p = getPat(out alAddWrap);
            if (NORMETOAdmin.Admin.hideNickname)
            {
                alAddWrap = null;
                p.patient_nickname = "";
            }
            return p.getName(out alAddWrap);
        }

        private Patient getPat(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The patient is loaded once per page and cached in pat. Later calls return the cached
            // object with a null audit wrap.
            alAddWrap = null;
            if (pat == null)
                pat = NORMETOAdmin.Admin.getPatient(acctid, out alAddWrap);

            return pat;
        }

        private string getPatientBloodPressure()
        {
            // Joins the two fields, for example "120 / 80"; empty fields give " / ".
            return this.getFieldVal((int)MedComp.FID_BLOOD_SYSTOLIC) + " / " + this.getFieldVal((int)MedComp.FID_BLOOD_DIASTOLIC);
        }

        private string getPatientHeight()
        {
            // Formats as, for example, "5 ft 10 in".
            return this.getFieldVal((int)MedComp.FID_HEIGHT) + " ft " + this.getFieldVal((int)MedComp.FID_HEIGHT2) + " in";
        }

        private string getPatientHeightCM()
        {
            // TryParse leaves 0 when a field is empty or not a number.
            int heightFT = 0;
            int.TryParse(this.getFieldVal((int)MedComp.FID_HEIGHT), out heightFT);
            int heightIN = 0;
            int.TryParse(this.getFieldVal((int)MedComp.FID_HEIGHT2), out heightIN);
            // Both parts zero or unreadable gives an empty string rather than "0".
            if (heightFT == 0 && heightIN == 0)
                return "";
            else
            {
                // Total inches times 2.54, rounded to one decimal: 5 ft 10 in is 70 in, which
                // gives 177.8.
                int heightInches = heightFT * 12 + heightIN;
                /*
                *1 inch = 2.54cm
                */
                return (Math.Round(heightInches * 2.54f, 1)).ToString();
            }
        }


        private string getPatientWeight()
        {
            // Appends " lbs" to the text from getWeightKG.
            return this.getWeightKG() + " lbs";
        }

       

        /// <summary>
        /// Get all the values form the patient and related tables.  We need to produce both with Labels (Name:Value)
        /// and without labels.
        /// </summary>
        private string[] getPatRecVals(bool useLabels, bool recursive, bool getportal, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // Audit wraps from each lookup are gathered into alAddWrapList through ValneVo.Add.
            alAddWrapList = null;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            var p = getPat(out alAddWrap);
            // The patient wrap is labelled as demographics before it is added to the list.
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Patient Demographics", new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics });
            ValneVo.Add(ref alAddWrapList, alAddWrap);

            var defaults = admin.readPatientDefaults();
            // The patient's six insurance slots, 0 to 5, are looked up by name with plan.
            var i1 = getInsurance(p.getInsuranceNameWithPlan(0));
            var i2 = getInsurance(p.getInsuranceNameWithPlan(1));
            var i3 = getInsurance(p.getInsuranceNameWithPlan(2));
            var i4 = getInsurance(p.getInsuranceNameWithPlan(3));
            var i5 = getInsurance(p.getInsuranceNameWithPlan(4));
            var i6 = getInsurance(p.getInsuranceNameWithPlan(5));
            var e = getEmp();

            // returns the values of the patient data and the recordfields
            var proRefInfo = LinkedFields.getProRefInfo(p.acctid, p.getReferral(), defaults, true, out alAddWrap);
            var toInfo = LinkedFields.getProRefInfo(p.acctid, p.getValue(Patient.pfields.Professional_Referral), defaults, false, out alAddWrap);
            var values = LinkedFields.getPatValues(p, e, null, i1, i2, i3, proRefInfo, admin, i4, i5, i6, toInfo, getportal, null, out alAddWrap);
            ValneVo.Add(ref alAddWrapList, alAddWrap);

            // The result is positional: the linked patient values first, then the record date,
            // then the employee text, then one entry per item in fields.
            var valueList = new List<string>();
            for (var i = 0; i < values.Length; i++)
            {
                valueList.Add(values[i]);
            }
            // The current record uses editDate. A past record parses mrStartDateTimeTB with the
            // "MM/dd/yyyy h:mm tt" format.
            var tdt = onTop ? getMedRecDate() : DateTimeHelpers.Parse(mrStartDateTimeTB.Text, "MM/dd/yyyy h:mm tt");
            valueList.Add(NORMETOAdmin.displayDate(tdt, "MM/dd/yyyy"));
            if (e != null)
            {
                valueList.Add(e.ToString(false, true, true));
            }
            else
            {
                valueList.Add("");
            }

            //MedComps
            for (var i = 0; i < fields.Length; i++)
            {
                string value;
                // The current record reads live controls; a past record reads the stored values of
                // the viewed record.
                if (onTop)
                { 
                    value = getFieldVal(fields[i].fid);
                }
                else
                {
                    value = getOldFieldVal(fields[i].fid);
                }

                // when recursive and empty, take the value from the first earlier record that has one
                if (recursive)
                {
                    // comps is scanned in array order, and only records that start on a day
                    // strictly before tdt are used. With tdt 03/05, a record of 03/05 is skipped,
                    // and the first earlier record with a value is taken.
                    if (string.IsNullOrEmpty(value))
                    {
                        for (var j = 0; j < comps.Length; j++)
                        {
                            if (DateTime.Compare(tdt.Value.Date, comps[j].startDateTime.Value.Date) == 1)
                            {
                                value = comps[j].getValue(fields[i].fid);
                                if (!string.IsNullOrEmpty(value))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(value))
                    value = value.Replace(" | ", ", "); //RFC or l/v
                // Empty values still add an empty entry so later positions stay aligned. With
                // labels an entry reads "text:value".
                if (string.IsNullOrEmpty(value))
                    valueList.Add(string.Empty);
                else if (useLabels)
                    valueList.Add(fields[i].text + ":" + value);
                else
                    valueList.Add(value);
            }
            return valueList.ToArray();
        }
        #endregion

        private void getPermission(getpermission ptype)
        {
            // its already unlocked we don't need to do it again
            if (Utilities.recPage_edit_mode)
                return;

            // A date change runs button9_Click before the save and the rights checks.
            if (ptype.Equals(getpermission.changeMedRecInfoDate))
                button9_Click("test", null);
            // The record must save through secretSave(false) first, or the whole action is
            // dropped.
            if (!secretSave(false))
                return;
            // Deletion is refused while a past record is viewed (onTop false).
            if (!onTop && ptype == getpermission.deleteMedRecs)
            {
                MessageBox.Show("You can not delete previous medical records, unless you edit them.", "You can only delete today's medical record.");
                return;
            }
            // The permission type is stored before the rights checks, including the path that
            // opens the administrator password prompt.
            currentPermissionType = ptype;
            if (ptype.Equals(getpermission.deleteMedRecs))
            {
                if (!DialogResult.Yes.Equals(MessageBox.Show("Are you sure?  Deleted medical records can not be restored.", "Delete Medical Record?", MessageBoxButtons.YesNo)))
                {
                    return;
                }
            }
            var b = false;
            // At access level 0, rights come from an Employee built from comp.regEmp. master_admin
            // allows every action; otherwise each action needs its matching right. If none
            // applies, the admin password prompt opens with getPermission2 as its callback, and
            // this call returns with b still false.
            if (admin.getSecurityAccess() == 0)
            {
                var comp = getComp();
                var regEmp = new Employee(1, comp.regEmp, true);

                if (regEmp.master_admin)
                {
                    b = true;
                }
                else if (ptype.Equals(getpermission.deleteAddednum) && regEmp.getEditMedRecords())
                {
                    b = true;
                }
                else if (ptype.Equals(getpermission.deleteMedRecs) && regEmp.getDeleteMedRec())
                {
                    b = true;
                }
                else if (ptype.Equals(getpermission.editMedRecTemplates) && regEmp.getEditMedRecsTemplates())
                {
                    b = true;
                }
                else if ((ptype.Equals(getpermission.changeMedRecInfoDate) || ptype.Equals(getpermission.changeMedRecInfoAcctid)) && regEmp.getChangeMedRecInfo())
                {
                    b = true;
                }
                else if (ptype.Equals(getpermission.editMedRec) && regEmp.getEditMedRecords())
                {
                    b = true;
                }
                else
                {
                    admin_pu.find_admin_pu(admin, "Only Administrators have access to this feature.", "Please enter the Administrator Password:", true, getPermission2, false);
                }
            }
            else if (admin.getSecurityAccess() == 1)
            {
                // At access level 1, the current employee's rights decide, and a null currentEmp
                // is refused. At any other level, b stays false and the method returns with no
                // message.
                if (admin.currentEmp != null && ((ptype.Equals(getpermission.deleteMedRecs) && admin.currentEmp.getDeleteMedRec())
                                                 || (ptype.Equals(getpermission.editMedRecTemplates) && admin.currentEmp.getEditMedRecsTemplates())
                                                 || ptype.Equals(getpermission.changeMedRecInfoDate) && admin.currentEmp.getChangeMedRecInfo()
                                                 || ptype.Equals(getpermission.changeMedRecInfoAcctid) && admin.currentEmp.getChangeMedRecInfo()
                                                 || (ptype.Equals(getpermission.editMedRec) && admin.currentEmp.getEditMedRecords())
                                                 || (ptype.Equals(getpermission.deleteAddednum) && admin.currentEmp.getEditMedRecords())))
                {
                    b = true;
                }
                else
                {
                    MessageBox.Show("This user does not have access to this feature.", "User Access Restricted");
                }
            }
            if (!b)
                return;

            if (ptype.Equals(getpermission.deleteMedRecs))
            {
                // After the delete, a file task runs for the patient over the whole edit day. This
                // needs editDate to have a value.
                deleteMedRec();

                AuditLog_RecordAction.AddWrapper alAddWrap;
                var tmpPatName = getPatName(out alAddWrap);
                // The range runs from 00:00:00.000 to 23:59:59.999 of that day.
                var tmpStartDate = new DateTime(editDate.Value.Year, editDate.Value.Month, editDate.Value.Day, 0, 0, 0, 0);
                var tmpEndDate = new DateTime(editDate.Value.Year, editDate.Value.Month, editDate.Value.Day, 23, 59, 59, 999);
                var task = new normeto.libs.File.Task();
                var taskData = new normeto.libs.File.Task.TaskData(false, acctid, tmpPatName, tmpStartDate, tmpEndDate, null, null, null, null);
                task.runTask(taskData);
                // The file migration dialog opens only when the task returned migration entries.
                if (ValneVo.NotNullOrEmpty(taskData.FileMigrationWrapList))
                {
                    var fromCore = new Callaren.recPage_ehrFile_migration(acctid, null, editDate, null, taskData.FileMigrationWrapList);
                    fromCore.ShowDialog();
                }
            }
            else if (ptype.Equals(getpermission.deleteAddednum))
            {
                deleteAddendum();
            }
            else if (ptype.Equals(getpermission.editMedRecTemplates))
            {
                switchToEditMode();
            }
            else if (ptype.Equals(getpermission.changeMedRecInfoDate))
            {
                changeMedRecDate();
            }
            else if (ptype.Equals(getpermission.changeMedRecInfoAcctid))
            {
                changeMedRecAcctid();
            }
            else if (ptype.Equals(getpermission.editMedRec))
            {
                editMedRecDay();
            }
            return;
        }

        #region deleteAddendum
        private void deleteAddendum()
        {
            // An addendum can be removed only while a past record is viewed.
            if (onTop)
            {
                CustomMessageBox.ShowBox("You must be viewing the tab with the addendum", "You must view the addedum to delete prior to deleting.");
                return;
            }
            try
            {
                // The addendum is shown in the "ot_-1" control of the selected tab, and that
                // control's Tag names the addendum entry.
                var addendumControl = MedComp.findItem("ot_-1", tabControl2.SelectedTab);
                if (addendumControl == null)
                    return;

                if (addendumControl.Text.Equals(""))
                {
                    CustomMessageBox.ShowBox("No Addendum", "No Addendum Found");
                    return;
                }

                MedComp mc = null;
                var oldDate = getOldMedRecDate();
                // The stored record is found by an exact date match with the viewed record's date;
                // the first match wins.
                for (var i = 0; i < comps.Length; i++)
                {
                    if (comps[i].date.Equals(oldDate))
                    {
                        mc = comps[i];
                        break;
                    }
                }
                if (mc == null)
                {
                    CustomMessageBox.ShowBox("Possible Issue", "No Medical Record Found for " + NORMETOAdmin.displayDate(oldDate) + ".  No Medical Record Found to remove Addendum");
                    return;
                }

                // The ADD section is read, the entry named by the Tag is set to empty, and the
                // section is written back into the record XML.
                var addendums = CNIcomponent.updateXML(CNIcomponent.getStrFromXML(mc.xml, "ADD"), addendumControl.Tag.ToString(), "");
                mc.xml = CNIcomponent.updateXML(mc.xml, "ADD", addendums);
                // A user log entry is written, the record is updated, and then the control is
                // cleared.
                admin.addUserLog(11, 9, DateTime.Now.ToString(), 3, mc.acctid);
                admin.updateMC(mc);
                addendumControl.Text = "";
            }
            catch (Exception ex)
            {
                // Errors are only logged; the user sees no message.
                Logger.WriteError(ex);
            }
        }
        #endregion

        #region Get Non Abbott CL Rx
        private string getNonABBclrx()
        {

            // Takes the contact lens XML of the current tab, so tab 2 reads "CL2".
            string curXML = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
            // abb is set to false before the summaries are built.
            string oldxml = CNIcomponent.updateXML(curXML, "abb", false);

            // Returns the OD summary and the OS summary joined by a space.
            return MedComp.getCLSummary(oldxml, MedComp.eyeType.OD) + " " + MedComp.getCLSummary(oldxml, MedComp.eyeType.OS);
        }
        #endregion
    }
}
