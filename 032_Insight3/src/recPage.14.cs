/*
 * Runs protected actions on a patient's record page and reads values out of record XML for
 * display. getPermission stores the requested action in currentPermissionType and checks the
 * rights of either the company's regular employee or the logged-in employee. It then runs the
 * action, or it opens a password popup whose callback, getPermission2, reads that same field to
 * finish the job. getVal parses colon-separated descriptors, joins up to three referenced
 * descriptors with fixed separators, and passes path lookups to getXMLVal or getXMLValM, which
 * walk an XmlNode step by step. Other helpers score how complete a tab is from control status
 * values, build series lists from inventory, handle grid button clicks and copy an earlier SP
 * section into the form.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3 {
    public partial class recPage : Insight3.mainPage_win, normeto.libs.I_AuditLog_Control, CNI_Interface.IRecPage {
        #region Private Region...
        /// <summary>
        /// Entry point for each protected record action; ptype picks the action, and the action
        /// runs only once the caller's rights are confirmed. Under security access 0 the method may
        /// hand off to the password popup, in which case nothing runs here and getPermission2
        /// finishes the action later.
        /// </summary>
        private void getPermission(recPage.getpermission ptype) {
            // Nothing happens while Utilities.recPage_edit_mode is set or when secretSave(false)
            // returns false, so pending edits are settled before any protected action starts.
            if (!normeto.opti.utilities.Utilities.recPage_edit_mode && this.secretSave(false)) {
                // Stored so that getPermission2, called later from the popup, knows which action
                // was asked for.
                this.currentPermissionType = ptype;
                // Deleting is the only action that asks for confirmation first; any answer other
                // than Yes ends the call before rights are checked.
                if (ptype.Equals((object)recPage.getpermission.deleteMedRecs) && System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show("Are you sure?  Deleted medical records can not be restored.", "Delete Medical Record?", System.Windows.Forms.MessageBoxButtons.YesNo)) return;
                bool flag1 = false;
                // Access level 0: rights come from the company's regular employee record, not from
                // a login, and a master admin passes for every action.
                if (this.admin.getSecurityAccess() == 0) {
                    normeto.libs.Company comp = this.getComp();
                    normeto.libs.Employee employee = new normeto.libs.Employee(1, comp.regEmp, true);
                    if (employee.master_admin) {
                        flag1 = true;
                    } else if (ptype.Equals((object)recPage.getpermission.deleteAddednum) && employee.getEditMedRecords()) {
                        flag1 = true;
                    } else if (ptype.Equals((object)recPage.getpermission.deleteMedRecs) && employee.getDeleteMedRec()) {
                        flag1 = true;
                    } else if (ptype.Equals((object)recPage.getpermission.editMedRecTemplates) && employee.getEditMedRecsTemplates()) {
                        flag1 = true;
                    } else if ((ptype.Equals((object)recPage.getpermission.changeMedRecInfoDate) || ptype.Equals((object)recPage.getpermission.changeMedRecInfoAcctid)) && employee.getChangeMedRecInfo()) {
                        flag1 = true;
                    } else if (ptype.Equals((object)recPage.getpermission.editMedRec) && employee.getEditMedRecords()) {
                        flag1 = true;
                    } else {
                        // When no right matches, the password popup opens with getPermission2 as
                        // its callback; flag1 stays false, so this call ends at the check below.
                        normeto.libs.admin_pu.find_admin_pu(this.admin, "Only Administrators have access to this feature.", "Please enter the Administrator Password:", true, new EventHandler(this.getPermission2), false);
                    }
                } else if (this.admin.getSecurityAccess() == 1) {
                    // Access level 1: the logged-in employee's own rights decide, and with nobody
                    // logged in the request is refused. Removing an addendum is allowed by the
                    // edit-records right, as under level 0.
                    bool flag2;
                    if (this.admin.currentEmp != null) {
                        flag2 = ptype.Equals((object)recPage.getpermission.deleteMedRecs) && this.admin.currentEmp.getDeleteMedRec()
                            || ptype.Equals((object)recPage.getpermission.editMedRecTemplates) && this.admin.currentEmp.getEditMedRecsTemplates()
                            || (ptype.Equals((object)recPage.getpermission.changeMedRecInfoDate) || ptype.Equals((object)recPage.getpermission.changeMedRecInfoAcctid)) && this.admin.currentEmp.getChangeMedRecInfo()
                            || ptype.Equals((object)recPage.getpermission.editMedRec) && this.admin.currentEmp.getEditMedRecords()
                            || ptype.Equals((object)recPage.getpermission.deleteAddednum) && this.admin.currentEmp.getEditMedRecords();
                    }
                    else
                        flag2 = false;
                    if (flag2) {
                        flag1 = true;
                    } else {
                        // A refusal here shows a message and returns; no password popup is offered
                        // at this level.
                        System.Windows.Forms.MessageBox.Show("This user does not have access to this feature.", "User Access Restricted");
                        return;
                    }
                }
                // flag1 is false here on the popup path and for any access level other than 0 or
                // 1, and the method ends without a message.
                if (!flag1) return;
                if (ptype.Equals((object)recPage.getpermission.deleteMedRecs)) {
                    this.deleteMedRec();
                    normeto.libs.AuditLog_RecordAction.AddWrapper wrapper;
                    string patName = this.getPatName(out wrapper);
                    // The range covers the whole calendar day of editDate, from 00:00:00.000 to
                    // 23:59:59.999; an editDate at 14:30 on some day gives that day's midnight and
                    // its last millisecond.
                    DateTime t1startDT = new DateTime(this.editDate.Value.Year, this.editDate.Value.Month, this.editDate.Value.Day, 0, 0, 0, 0);
                    DateTime t1endDT = new DateTime(this.editDate.Value.Year, this.editDate.Value.Month, this.editDate.Value.Day, 23, 59, 59, 999);
                    normeto.libs.File.Task task = new normeto.libs.File.Task();
                    // The task gets the account, the patient name and that day range; data is read
                    // again after runTask, and its FileMigrationWrapList decides whether the
                    // migration dialog opens.
                    normeto.libs.File.Task.TaskData data = new normeto.libs.File.Task.TaskData(false, new Nullable<int>(this.acctid), patName, new Nullable<DateTime>(t1startDT), new Nullable<DateTime>(t1endDT), new Nullable<int>(), (string)null, new Nullable<DateTime>(), (List<object>)null);
                    ((NORMETOTask)task).runTask((NORMETOTaskData)data);
                    // The migration dialog opens modally only when that list holds at least one
                    // wrapper.
                    if (ValneVo.NotNullOrEmpty<normeto.libs.File_Migration_Wrapper>(data.FileMigrationWrapList)) {
                        new Callaren.recPage_ehrFile_migration(new Nullable<int>(this.acctid), new Nullable<int>(), this.editDate, new Nullable<DateTime>(), data.FileMigrationWrapList).ShowDialog();
                    }
                } else if (ptype.Equals((object)recPage.getpermission.deleteAddednum))
                    this.deleteAddendum();
                else if (ptype.Equals((object)recPage.getpermission.editMedRecTemplates)) {
                    this.switchToEditMode();
                } else if (ptype.Equals((object)recPage.getpermission.changeMedRecInfoDate)) {
                    this.changeMedRecDate();
                } else if (ptype.Equals((object)recPage.getpermission.changeMedRecInfoAcctid)) {
                    this.changeMedRecAcctid();
                } else {
                    // A ptype not handled above leaves here without doing anything.
                    if (!ptype.Equals((object)recPage.getpermission.editMedRec)) return;
                    this.editMedRecDay();
                }
            }
        }

        /// <summary>
        /// Clears one addendum entry from the ADD section of the component whose date matches
        /// getOldMedRecDate, passes the component to updateMC and empties the on-screen box.
        /// </summary>
        private void deleteAddendum() {
            // onTop being true means the addendum tab is not the one on view, so the user is told
            // to view it before deleting.
            if (this.onTop) {
                CustomMessageBox.ShowBox("You must be viewing the tab with the addendum", "You must view the addedum to delete prior to deleting.");
            } else {
                try {
                    // The addendum box is looked up by the name ot_-1 in the selected tab of
                    // tabControl2; if it is missing, the method does nothing.
                    Control textBox = normeto.libs.MedComp.findItem("ot_-1", (Control)this.tabControl2.SelectedTab);
                    if (textBox != null) {
                        // An empty box means there is no addendum to delete.
                        if (textBox.Text.Equals("")) {
                            CustomMessageBox.ShowBox("No Addendum", "No Addendum Found");
                        } else {
                            normeto.libs.MedComp medComp = (normeto.libs.MedComp)null;
                            Nullable<DateTime> medRecDateQuestion = this.getOldMedRecDate();
                            for (int index = 0; index < this.comps.Length; ++index) {
                                // Dates are compared as nullable values, so a null
                                // getOldMedRecDate matches only a component whose date is also
                                // null; the first match is used.
                                if (((normeto.libs.NORMETOObject)this.comps[index]).date == medRecDateQuestion) {
                                    medComp = this.comps[index];
                                    break;
                                }
                            }
                            if (medComp == null) {
                                CustomMessageBox.ShowBox("Possible Issue", "No Medical Record Found for " + normeto.libs.NORMETOAdmin.displayDate(medRecDateQuestion) + ".  No Medical Record Found to remove Addendum");
                            } else {
                                // The box's Tag names the entry inside ADD; that entry is set to
                                // an empty string, and the rewritten ADD section is put back into
                                // the component's xml.
                                string medRecXML = normeto.libs.CNIcomponent.getStrFromXML(((normeto.libs.NORMETOObject)medComp).xml, "ADD");
                                string strVal = textBox.Tag.ToString();
                                string str = normeto.libs.CNIcomponent.updateXML(medRecXML, strVal, "");
                                ((normeto.libs.NORMETOObject)medComp).xml = normeto.libs.CNIcomponent.updateXML(((normeto.libs.NORMETOObject)medComp).xml, "ADD", str);
                                // The user log entry carries the component's acctid and is written
                                // before updateMC is called; the box is cleared only after both
                                // calls return.
                                this.admin.addUserLog(11, 5, DateTime.Now.ToString(), (short)3, ((normeto.libs.NORMETOObject)medComp).acctid);
                                this.admin.updateMC(medComp);
                                textBox.Text = "";
                            }
                        }
                    }
                } catch (Exception ex) {
                    // Any failure, a null Tag included, is written to the log, and the user sees
                    // no message.
                    Logger.WriteError(ex);
                }
            }
        }

        /// <summary>
        /// Click handler for the password popup that getPermission opens; sender is a control whose
        /// Parent is that admin_pu form, and the typed password is read from its textBox1.
        /// </summary>
        private void getPermission2(object sender, EventArgs e) {
            string text = ((admin_pu)((Control)sender).Parent).textBox1.Text;
            normeto.libs.Company comp = this.getComp();
            bool flag1 = false;
            // The master password allows every action without further checks.
            if (string.Equals(text, comp.mpassword)) {
                flag1 = true;
            } else if (string.Equals(text, comp.password)) {
                // The regular company password maps to the company's limited employee record,
                // whose rights decide. flag2 true means a needed right is missing, and the popup
                // stays open with a message in label1.
                normeto.libs.Employee employee = new normeto.libs.Employee(2, comp.limitedEmp, true);
                bool flag2 = this.currentPermissionType.Equals((object)recPage.getpermission.deleteMedRecs) && !employee.getDeleteMedRec()
                    || (this.currentPermissionType.Equals((object)recPage.getpermission.editMedRecTemplates) || this.currentPermissionType.Equals((object)recPage.getpermission.deleteAddednum)) && !employee.getEditMedRecsTemplates()
                    || (this.currentPermissionType.Equals((object)recPage.getpermission.changeMedRecInfoAcctid) || this.currentPermissionType.Equals((object)recPage.getpermission.changeMedRecInfoDate)) && !employee.getDeleteMedRec()
                    || (this.currentPermissionType.Equals((object)recPage.getpermission.editMedRec) || this.currentPermissionType.Equals((object)recPage.getpermission.deleteAddednum)) && !employee.getEditMedRecords();
                if (flag2) {
                    ((admin_pu)((Control)sender).Parent).label1.Text = "This password does not have access to this feature.";
                    return;
                }
                flag1 = true;
            } else {
                ((admin_pu)((Control)sender).Parent).label1.Text = "This password does not have access to this feature";
                // A password that matches neither company password leaves the popup open with the
                // message set above.
                return;
            }
            if (!flag1) return;
            ((Form)((admin_pu)((Control)sender).Parent)).Close();
            // The popup is closed before the action runs; the action comes from
            // currentPermissionType as getPermission stored it, since the popup carries no action
            // type.
            if (this.currentPermissionType.Equals((object)recPage.getpermission.deleteMedRecs)) {
                this.deleteMedRec();
            } else if (this.currentPermissionType.Equals((object)recPage.getpermission.editMedRecTemplates)) {
                this.switchToEditMode();
            } else if (this.currentPermissionType.Equals((object)recPage.getpermission.changeMedRecInfoDate)) {
                this.changeMedRecDate();
            } else if (this.currentPermissionType.Equals((object)recPage.getpermission.changeMedRecInfoAcctid)) {
                this.changeMedRecAcctid();
            } else if (this.currentPermissionType.Equals((object)recPage.getpermission.editMedRec)) {
                this.editMedRecDay();
            } else if (this.currentPermissionType.Equals((object)recPage.getpermission.deleteAddednum)) {
                this.deleteAddendum();
            }
        }

        /// <summary>
        /// Returns the RecForProc entries of comboBox2 in list order; items of any other type are
        /// skipped, and an empty combo box gives an empty list.
        /// </summary>
        private List<RecForProc> getRecForProcs() {
            List<RecForProc> recForProcList = new List<RecForProc>();
            for (int index = 0; index < this.comboBox2.Items.Count; ++index) {
                if (this.comboBox2.Items[index] is RecForProc)
                    recForProcList.Add((RecForProc)this.comboBox2.Items[index]);
            }
            return recForProcList;
        }

        /// <summary>
        /// Returns the first NORMETOTextBox placed directly on tab page page whose status is 2 and
        /// whose text is empty, or null when there is none; controls nested inside other containers
        /// are not searched.
        /// </summary>
        private NORMETOTextBox getRequiredField(int page) {
            TabPage tabPage = this.tabControl1.TabPages[page];
            for (int index = 0; index < tabPage.Controls.Count; ++index) {
                Control c = tabPage.Controls[index];
                if (c is NORMETOTextBox) {
                    NORMETOTextBox cniTextBox = (NORMETOTextBox)c;
                    if (cniTextBox.status == 2 && string.Equals(((Control)cniTextBox).Text, ""))
                        return cniTextBox;
                }
            }
            return (NORMETOTextBox)null;
        }

        /// <summary>
        /// Finds the text box named cl_ plus textBoxNum in gbCLrx and uses its text as the
        /// manufacturer name; with no such box, the default clseries table is returned unchanged.
        /// </summary>
        private string[][] getSeriesFromManu(int textBoxNum) {
            NORMETOTextBox textBox = (NORMETOTextBox)normeto.libs.MedComp.findItem("cl_" + textBoxNum.ToString(), (Control)this.gbCLrx);
            return textBox == null ? this.clseries : this.getSeriesFromManu(((Control)textBox).Text);
        }

        /// <summary>
        /// Builds a one-row series list for manufacturer manu from inventory when
        /// useInventoryForF9s is set. Matching series B and A give A, B, a '-' separator, then
        /// every entry of clseries[0]. With the flag off, or with no matching non-empty series,
        /// clseries itself is returned.
        /// </summary>
        private string[][] getSeriesFromManu(string manu) {
            List<string> stringList = new List<string>();
            string[][] strArray1 = this.clseries;
            if (this.useInventoryForF9s) {
                // contacts is fetched from admin only while it is null, then kept on the page for
                // later calls.
                if (this.contacts == null)
                    this.contacts = this.admin.getAllContacts();
                for (int index = 0; index < this.contacts.Length; ++index) {
                    // Null manufacturer and series values are replaced with empty strings on the
                    // cached objects, so the string calls below work on them.
                    if (((InventoryClass)this.contacts[index]).manufacturer == null)
                        ((InventoryClass)this.contacts[index]).manufacturer = "";
                    // Manufacturer names are compared without regard to case by lowering both
                    // sides.
                    if (((InventoryClass)this.contacts[index]).manufacturer.ToLower().Equals(manu.ToLower())) {
                        if (this.contacts[index].series == null) {
                            this.contacts[index].series = "";
                        } else {
                            if (!this.contacts[index].series.Equals(""))
                                stringList.Add(this.contacts[index].series);
                        }
                    }
                }
                // Sorting happens before the separator and the defaults are added, so only the
                // inventory series are put in order.
                stringList.Sort();
            }
            if (stringList.Count <= 0)
                return strArray1;
            stringList.Add("-");
            for (int index = 0; index < this.clseries[0].Length; ++index)
                stringList.Add(this.clseries[0][index]);
            return new string[1][]{ stringList.ToArray() };
        }

        /// <summary>
        /// Scores the controls placed directly on tab page page: 2 as soon as one status-2 control
        /// is empty or unchecked, else 1 if any status-1 control is empty or unchecked, else 0.
        /// Text boxes and numeric boxes count as empty when their Text is empty, check boxes when
        /// they are unchecked.
        /// </summary>
        private int getTabStatus(int page) {
            TabPage tabPage = this.tabControl1.TabPages[page];
            int num = 0;
            // calcRFP runs on every call, before any control is read.
            this.calcRFP();
            for (int index = 0; index < tabPage.Controls.Count; ++index) {
                Control c = tabPage.Controls[index];
                if (c is NORMETOTextBox) {
                    NORMETOTextBox cniTextBox = (NORMETOTextBox)c;
                    if (cniTextBox.status == 2 && string.Equals(((Control)cniTextBox).Text, ""))
                        return 2;
                    if (cniTextBox.status == 1 && string.Equals(((Control)cniTextBox).Text, ""))
                        num = 1;
                } else if (c is NORMETOCheckBox) {
                    NORMETOCheckBox cniCheckBox = (NORMETOCheckBox)c;
                    if (cniCheckBox.status == 2 && !((CheckBox)cniCheckBox).Checked)
                        return 2;
                    if (cniCheckBox.status == 1 && !((CheckBox)cniCheckBox).Checked)
                        num = 1;
                } else if (c is NORMETONumericUpDown) {
                    NORMETONumericUpDown numericUpDown = (NORMETONumericUpDown)c;
                    if (numericUpDown.status == 2 && string.Equals(((Control)numericUpDown).Text, ""))
                        return 2;
                    if (numericUpDown.status == 1 && string.Equals(((Control)numericUpDown).Text, ""))
                        num = 1;
                }
            }
            return num;
        }

        /// <summary>
        /// Returns value num of SP tab tab, counted from 1, from the first compsRX entry whose xml
        /// contains SP followed by tab minus one and whose startDateTime text differs from
        /// DateTime.Today's text; tab 2 looks for SP1. It returns an empty string when tab exceeds
        /// the tab count, when there are no components, or when nothing matches.
        /// </summary>
        private string getTextSP(int tab, int num) {
            if (tab > this.tcSP.TabCount)
                return "";
            if (this.compsRX.Length == 0)
                return "";
            MedComp medComp = (MedComp)null;
            for (int tabid = 0; tabid < this.compsRX.Length; ++tabid) {
                if (!this.compsRX[tabid].startDateTime.ToString().Equals(DateTime.Today.ToString()) && ((normeto.libs.NORMETOObject)this.compsRX[tabid]).xml.IndexOf("SP" + (tab - 1).ToString()) != -1) {
                    medComp = this.compsRX[tabid];
                    break;
                }
            }
            return medComp != null ? medComp.getSPVal(tab - 1, num) : "";
        }

        /// <summary>
        /// Turns a flag into its stored text form: 1 for true and an empty string for false.
        /// </summary>
        private string getTrue(bool check) {
            string str;
            if (check) {
                str = "1";
            } else {
                str = "";
            }
            return str;
        }

        /// <summary>
        /// Returns the logged-in employee's userguid, or an empty string when no employee is logged
        /// in.
        /// </summary>
        private string getUserguid() {
            Employee empLoggedIn = this.getEmpLoggedIn();
            return empLoggedIn == null ? "" : empLoggedIn.userguid;
        }

        /// <summary>
        /// Resolves descriptor num of data, counted from 1, against the XML node de. It returns
        /// null when num exceeds data's length, and an empty string for a blank descriptor or one
        /// with fewer than two colon-separated parts. The second part selects a format code;
        /// unknown codes fall through to a plain path lookup by getXMLVal.
        /// </summary>
        private string getVal(string[] data, int num, XmlNode de) {
            if (num > data.Length)
                return (string)null;
            string str = data[num - 1];
            if (str == null || str.Equals(""))
                return "";
            // Splitting on ':' also breaks quoted parts that contain colons, so the loop below
            // joins them back together.
            string[] strArray1 = str.Split(new char[1]
            {
                ':'
            });
            List<string> stringList = new List<string>();
            if (strArray1.Length < 2)
                return "";
            for (int index2 = 0; index2 < strArray1.Length; ++index2) {
                // A part is kept as it is unless it opens a quote that it does not close. For
                // a:"x:y":b the split gives a, "x, y" and b; "x opens a quote, so it is joined
                // with y" into "x:y", the outer quotes are cut off, and the parts become a, x:y
                // and b.
                if (!strArray1[index2].StartsWith("\"") || strArray1[index2].StartsWith("\"") && strArray1[index2].EndsWith("\"") && !strArray1[index2].EndsWith("\\\"")) {
                    stringList.Add(strArray1[index2]);
                } else {
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(strArray1[index2]);
                    // Following parts are added, with the removed colon put back, until one ends
                    // in a quote that has no backslash before it.
                    while (index2 < strArray1.Length) {
                        ++index2;
                        stringBuilder.Append(":").Append(strArray1[index2]);
                        if (strArray1[index2].EndsWith("\"") && !strArray1[index2].EndsWith("\\\""))
                            break;
                    }
                    stringList.Add(stringBuilder.ToString().Substring(1, stringBuilder.Length - 2));
                }
            }
            string[] strArray2 = stringList.ToArray();
            // Code * joins three other descriptors, whose 1-based positions are in parts 2 to 4,
            // as the first value, the second, then 'x' and the third. Values 20, 30 and 5 give
            // 2030x5; when the third value is missing, the 'x' is dropped too.
            if (string.Equals(strArray2[1], "*")) {
                int num1 = int.Parse(strArray2[2]);
                int num2 = int.Parse(strArray2[3]);
                int num3 = int.Parse(strArray2[4]);
                char[] chArray = new char[1]
                {
                    ':'
                };
                // Referenced descriptors are split on ':' directly, without the quote joining
                // above, before they go to getXMLVal, and a null result counts as empty.
                string xmlVal1 = this.getXMLVal(data[num1 - 1].Split(chArray), de);
                if (xmlVal1 == null)
                    xmlVal1 = "";
                string xmlVal2 = this.getXMLVal(data[num2 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal2 == null)
                    xmlVal2 = "";
                string xmlVal3 = this.getXMLVal(data[num3 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal3 == null) {
                    xmlVal3 = "";
                } else {
                    xmlVal3 = new StringBuilder().Append('x').Append(xmlVal3).ToString();
                }
                return new StringBuilder().Append(xmlVal1).Append(xmlVal2).Append(xmlVal3).ToString();
            }
            // Code @ gives the first value, then the second in parentheses, then '@' and the
            // third, so A, B and C give A(B)@C; a missing second or third value drops its own
            // marks.
            if (string.Equals(strArray2[1], "@")) {
                int num1 = int.Parse(strArray2[2]);
                int num2 = int.Parse(strArray2[3]);
                int num3 = int.Parse(strArray2[4]);
                string xmlVal1 = this.getXMLVal(data[num1 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal1 == null)
                    xmlVal1 = "";
                string xmlVal2 = this.getXMLVal(data[num2 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal2 == null) {
                    xmlVal2 = "";
                } else {
                    xmlVal2 = new StringBuilder().Append('(').Append(xmlVal2).Append(')').ToString();
                }
                char[] chArray = new char[1]
                {
                    ':'
                };
                string xmlVal3 = this.getXMLVal(data[num3 - 1].Split(chArray), de);
                if (xmlVal3 == null) {
                    xmlVal3 = "";
                } else {
                    xmlVal3 = new StringBuilder().Append('@').Append(xmlVal3).ToString();
                }
                return new StringBuilder().Append(xmlVal1).Append(xmlVal2).Append(xmlVal3).ToString();
            }
            // Code % gives the first value, '/', the second, then '@' and the third, so A, B and C
            // give A/B@C. The '/' is written even when values are missing.
            if (string.Equals(strArray2[1], "%")) {
                int num1 = int.Parse(strArray2[2]);
                int num2 = int.Parse(strArray2[3]);
                int num3 = int.Parse(strArray2[4]);
                string xmlVal1 = this.getXMLVal(data[num1 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal1 == null)
                    xmlVal1 = "";
                string xmlVal2 = this.getXMLVal(data[num2 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal2 == null)
                    xmlVal2 = "";
                string xmlVal3 = this.getXMLVal(data[num3 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal3 == null) {
                    xmlVal3 = "";
                } else {
                    xmlVal3 = new StringBuilder().Append('@').Append(xmlVal3).ToString();
                }
                return new StringBuilder().Append(xmlVal1).Append('/').Append(xmlVal2).Append(xmlVal3).ToString();
            }
            // Code D joins the three values with '-', and code T below joins them with ':'. Both
            // separators stay even when values are empty, so three empty values under D give --.
            if (string.Equals(strArray2[1], "D")) {
                int num1 = int.Parse(strArray2[2]);
                int num2 = int.Parse(strArray2[3]);
                int num3 = int.Parse(strArray2[4]);
                string xmlVal1 = this.getXMLVal(data[num1 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal1 == null)
                    xmlVal1 = "";
                string xmlVal2 = this.getXMLVal(data[num2 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal2 == null)
                    xmlVal2 = "";
                string xmlVal3 = this.getXMLVal(data[num3 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal3 == null)
                    xmlVal3 = "";
                return new StringBuilder().Append(xmlVal1).Append("-").Append(xmlVal2).Append("-").Append(xmlVal3).ToString();
            }
            if (string.Equals(strArray2[1], "T")) {
                int num1 = int.Parse(strArray2[2]);
                int num2 = int.Parse(strArray2[3]);
                int num3 = int.Parse(strArray2[4]);
                string xmlVal1 = this.getXMLVal(data[num1 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal1 == null)
                    xmlVal1 = "";
                string xmlVal2 = this.getXMLVal(data[num2 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal2 == null)
                    xmlVal2 = "";
                string xmlVal3 = this.getXMLVal(data[num3 - 1].Split(new char[1]
                {
                    ':'
                }), de);
                if (xmlVal3 == null)
                    xmlVal3 = "";
                return new StringBuilder().Append(xmlVal1).Append(":").Append(xmlVal2).Append(":").Append(xmlVal3).ToString();
            }
            // Code M uses the filtered path lookup of getXMLValM on this descriptor's own parts.
            if (string.Equals(strArray2[1], "M"))
                return this.getXMLValM(strArray2, de);
            // Code P writes the looked-up value to a file named test, then num, then .jpg in the
            // temp folder under rootDir and returns that path; any failure returns an empty
            // string.
            if (string.Equals(strArray2[1], "P")) {
                try {
                    string xmlValM = this.getXMLValM(strArray2, de);
                    string path = new StringBuilder().Append(normeto.libs.NORMETOAdmin.rootDir).Append("/temp/test").Append(num).Append(".jpg").ToString();
                    normeto.libs.File.saveFile(path, xmlValM);
                    return path;
                } catch (Exception) {
                    return "";
                }
            } else if (strArray2[1].StartsWith("R")) {
                try {
                    int startIndex = int.Parse(strArray2[1].Substring(1));
                    string xmlValM = this.getXMLValM(strArray2, de);
                    if (xmlValM != null && !xmlValM.Equals("") && xmlValM.Contains(".")) {
                        int num1 = xmlValM.IndexOf('.');
                        // decimal.Round with no mode rounds a midpoint to the even neighbour, so
                        // 2.125 under R2 gives 2.12.
                        return startIndex != 0 ? decimal.Round(decimal.Parse(xmlValM), startIndex).ToString() : xmlValM.Substring(0, num1);
                    }
                    return xmlValM;
                } catch (Exception) {
                }
            }
            // A parse failure under an R code is caught and ends up here, as does any code not
            // handled above.
            return this.getXMLVal(strArray2, de);
        }

        /// <summary>
        /// Walks from de through the path steps held in part 2 up to the second-to-last part. It
        /// then reads the attribute named by the last part or, when that part is empty, the text of
        /// the node's first child. Parts p, q, a, b+1, c and an empty last part select child a,
        /// then its second b child, then c, and return c's text. Returns null when the path or the
        /// text is missing, and an empty string after a logged error.
        /// </summary>
        private string getXMLVal(string[] xmlpattern, System.Xml.XmlNode de) {
            try {
                XmlNode xmlNode = de;
                int startIndex = 2;
                while (startIndex < xmlpattern.Length - 1) {
                    if (!string.Equals(xmlpattern[startIndex], "") && xmlNode != null) {
                        int result1 = 0;
                        try {
                            string str1 = "";
                            if (xmlpattern[startIndex].Contains("+")) {
                                if (int.TryParse(xmlpattern[startIndex].Substring(xmlpattern[startIndex].IndexOf('+') + 1), out result1)) {
                                    // The caller's array is changed in place here: the +k suffix
                                    // is cut off, and for k above 0 the XPath index k+1 is added
                                    // to this step, while k of 0 adds no index.
                                    xmlpattern[startIndex] = xmlpattern[startIndex].Substring(0, xmlpattern[startIndex].IndexOf('+'));
                                    if (result1 != 0)
                                        str1 = "[" + (result1 + 1).ToString() + "]";
                                }
                            }
                            // A step that contains ':' is matched through name(), so the whole
                            // name is compared as plain text and not read as an XPath namespace
                            // prefix.
                            if (xmlpattern[startIndex].Contains(":")) {
                                xmlNode = xmlNode.SelectSingleNode("./*[name()='" + xmlpattern[startIndex] + "']" + str1);
                            } else
                                xmlNode = xmlNode.SelectSingleNode(xmlpattern[startIndex] + str1);
                        } catch (Exception) {
                            // When the XPath call throws, children whose names match the step
                            // exactly are scanned instead, skipping the first result1 of them; if
                            // none is chosen, the lookup ends with null.
                            bool flag = false;
                            int num = 0;
                            int index = 0;
                            while (index < xmlNode.ChildNodes.Count) {
                                if (string.Equals(xmlNode.ChildNodes[index].Name, xmlpattern[startIndex])) {
                                    if (num < result1) {
                                        ++num;
                                    } else {
                                        xmlNode = xmlNode.ChildNodes[index];
                                        flag = true;
                                    }
                                }
                                ++index;
                            }
                            if (!flag) {
                                xmlNode = (XmlNode)null;
                                break;
                            }
                        }
                    }
                    ++startIndex;
                }
                if (xmlNode == null)
                    return (string)null;
                // The named attribute's value is trimmed; a missing attribute throws and ends in
                // the logged-error path, which returns an empty string.
                if (!string.Equals(xmlpattern[xmlpattern.Length - 1], ""))
                    return xmlNode.Attributes.GetNamedItem(xmlpattern[xmlpattern.Length - 1]).Value.Trim();
                if (xmlNode.FirstChild == null || xmlNode.FirstChild.Value == null)
                    return (string)null;
                // Text that Utilities.isDouble accepts goes through removeSpace; other text is
                // returned as stored.
                if (normeto.opti.utilities.Utilities.isDouble(xmlNode.FirstChild.Value, true))
                    return this.removeSpace(xmlNode.FirstChild.Value);
                return xmlNode.FirstChild.Value;
            } catch (Exception ex) {
                Logger.WriteError(ex);
            }
            return "";
        }

        /// <summary>
        /// Works like getXMLVal, but the path starts at part 3 and a step may filter its
        /// candidates. The step *name*attr=v*attr2=w picks the first name child whose attributes
        /// attr and attr2 equal v and w. The step ^name^child=v picks the first one whose child
        /// elements named child all have inner text v. The attribute or text is returned without
        /// trimming.
        /// </summary>
        private string getXMLValM(string[] xmlpattern, System.Xml.XmlNode de) {
            try {
                XmlNode xmlNode = de;
                int result1 = 0;
                int startIndex = 3;
                while (startIndex < xmlpattern.Length - 1) {
                    if (!string.Equals(xmlpattern[startIndex], "") && xmlNode != null) {
                        string str1 = "";
                        if (xmlpattern[startIndex].Contains("+")) {
                            if (int.TryParse(xmlpattern[startIndex].Substring(xmlpattern[startIndex].IndexOf('+') + 1), out result1)) {
                                xmlpattern[startIndex] = xmlpattern[startIndex].Substring(0, xmlpattern[startIndex].IndexOf('+'));
                                if (result1 != 0)
                                    str1 = "[" + (result1 + 1).ToString() + "]";
                            }
                        }
                        if (xmlpattern[startIndex].StartsWith("*") || xmlpattern[startIndex].StartsWith("^")) {
                            char[] chArray = new char[1]
                            {
                                xmlpattern[startIndex][0]
                            };
                            // The step's first character is the separator; the rest of the step
                            // splits on it into the node name and then one name=value condition
                            // per piece.
                            string[] strArray1 = xmlpattern[startIndex].Substring(1).Split(chArray);
                            XmlNodeList xmlNodeList = (XmlNodeList)null;
                            if (strArray1[0].Contains(":")) {
                                xmlNodeList = xmlNode.SelectNodes("./*[name()='" + strArray1[0] + "']");
                            } else
                                xmlNodeList = xmlNode.SelectNodes(strArray1[0]);
                            XmlNode xmlNode1 = (XmlNode)null;
                            for (int index1 = 0; index1 < xmlNodeList.Count; ++index1) {
                                bool flag = true;
                                // Every condition must hold, and the first one that fails ends the
                                // checks for that candidate.
                                for (int index2 = 1; index2 < strArray1.Length; ++index2) {
                                    try {
                                        string[] strArray2 = strArray1[index2].Split(new char[1]
                                        {
                                            '='
                                        });
                                        if (chArray[0] == '*') {
                                            // Under '*', a missing attribute throws, which is
                                            // caught below and counts as a failed condition.
                                            if (!strArray2[1].Equals(xmlNodeList[index1].Attributes.GetNamedItem(strArray2[0]).Value)) {
                                                flag = false;
                                                break;
                                            }
                                        } else if (chArray[0] == '^') {
                                            // Under '^', every child with the condition's name
                                            // must carry the value, and at least one such child
                                            // must exist.
                                            bool found = false;
                                            foreach (XmlNode xmlChildNode in xmlNodeList[index1].ChildNodes)
                                            {

                                                if (xmlChildNode.Name == strArray2[0])
                                                {
                                                    found = true;
                                                    if (!strArray2[1].Equals(xmlChildNode.InnerText))
                                                    {
                                                        flag = false;
                                                        break;
                                                    }
                                                }
                                            }
                                            if (!found)
                                                flag=false;

                                        }
                                    } catch (Exception ex) {
                                        Logger.WriteError(ex);
                                        flag = false;
                                    }
                                }
                                if (flag) {
                                    xmlNode1 = xmlNodeList[index1];
                                    break;
                                }
                            }
                            // When no candidate matches, the node becomes null, which skips the
                            // remaining steps and makes the method return null.
                            xmlNode = xmlNode1;
                        } else if (xmlpattern[startIndex].Contains(":")) {
                            xmlNode = xmlNode.SelectSingleNode("./*[name()='" + xmlpattern[startIndex] + "']" + str1);
                        } else
                            xmlNode = xmlNode.SelectSingleNode(xmlpattern[startIndex] + str1);
                    }
                    ++startIndex;
                }
                if (xmlNode == null)
                    return (string)null;
                if (!string.Equals(xmlpattern[xmlpattern.Length - 1], ""))
                    return xmlNode.Attributes.GetNamedItem(xmlpattern[xmlpattern.Length - 1]).Value;
                if (xmlNode.FirstChild == null)
                    return (string)null;
                return xmlNode.FirstChild.Value;
            } catch (Exception ex) {
                Logger.WriteError(ex);
            }
            return "";
        }

        /// <summary>
        /// Cell click handler for a CLGridField. IOP grids pass every click to the grid's
        /// IOPButton; other grids react only to body cells, so header clicks with an index of -1
        /// are ignored.
        /// </summary>
        private void gridButtonsEH(object sender, DataGridViewCellEventArgs e) {
            normeto.libs.CLGridField clGridField = (normeto.libs.CLGridField)sender;
            if (clGridField.getGridType().Equals((object)normeto.libs.CLGridField.gridType.IOP)) {
                clGridField.IOPButton(this.mp.Icon, e);
            } else if (e.RowIndex >= 0 && e.ColumnIndex >= 0) {
                try {
                    // A null cell value is replaced with an empty string so the Equals calls below
                    // can run on it.
                    if (((DataGridView)clGridField).Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
                        ((DataGridView)clGridField).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = (object)"";
                    if (e.ColumnIndex == 0) {
                        // In column 0 the text X marks a delete button; only a Yes answer removes
                        // the row, and No or Cancel leave it in place.
                        if (((DataGridView)clGridField).Rows[e.RowIndex].Cells[0].Value.Equals((object)"X")) {
                            if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Are you sure you want to permanently delete this row?", "Delete Row", System.Windows.Forms.MessageBoxButtons.YesNoCancel))
                                clGridField.removeRow(e.RowIndex);
                        } else {
                            // Any other value in column 0 opens a product search. The column's Tag
                            // data gives the catalog and eye, and the search form's Tag carries
                            // the grid and its current row so fillContactGF knows where to put the
                            // chosen item.
                            string data = ((normeto.libs.serialDataGridViewColumn)((DataGridView)clGridField).Columns[0].Tag).Data;
                            CLProduct.ProductType catalog = normeto.libs.CLGridField.getCatalog(data);
                            searchEventArgs.eyeType eye = normeto.libs.CLGridField.getEye(data);
                            recPage.cltag tag = new recPage.cltag(clGridField, ((DataGridView)clGridField).CurrentRow);
                            new Callaren.searchCL(this.admin, new searchEventHandler(this.fillContactGF), normeto.libs.CNIcomponent.getStrFromXML(this.editCLxml, "CL" + this.currentCLtab.ToString()), catalog, eye, default(searchEventArgs.mode), this.previousfoundCL).Tag = (object)tag;
                        }
                    } else if (string.Equals(((DataGridView)clGridField).Columns[e.ColumnIndex].HeaderText, "Finalize")) {
                        // A click in the Finalize column passes the column 0 Tag data and the
                        // row's UPC value to setCLProductGrid before the row is marked final.
                        this.setCLProductGrid(((normeto.libs.serialDataGridViewColumn)((DataGridView)clGridField).Columns[0].Tag).Data, ((DataGridView)clGridField).Rows[e.RowIndex].Cells["UPC"].Value.ToString());
                        clGridField.setFinal(e.RowIndex);
                        ((Control)clGridField).Refresh();
                    } else if (((DataGridView)clGridField).Rows[e.RowIndex].Cells[e.ColumnIndex].Value.Equals((object)"Order")) {
                        // A cell reading Order marks the row, and saveEditCLRX(false) runs before
                        // printCLorder is created, so the order is built from the saved editCLxml.
                        clGridField.setOrder(e.RowIndex);
                        this.saveEditCLRX(false);
                        new printCLorder(this.admin, normeto.opti.utilities.Utilities.current_acctid, this.editCLxml, true, false, this.currentCLtab, this.getDoctorID(), this.getMedRecDate(), this.alAddWrapMcrx);
                        ((Control)clGridField).Refresh();
                    }
                } catch (Exception ex) {
                    // Failures are shown to the user in a message box with the exception text.
                    System.Windows.Forms.MessageBox.Show("error: " + ex);
                }
            }
        }

        private void hideBottom() {
            this.tabControl2.Visible = false;
            this.mrCmbBx.Visible = false;
        }

        /// <summary>
        /// Copies into gbSPrx the section for the selected tcSP tab, SP plus its 0-based index,
        /// from the first compsRX record where that section is not empty, and then stops. Each
        /// section named in MedComp.ExtraInfo is stripped from that text before it is shown; with
        /// no such record, nothing changes.
        /// </summary>
        private void Import_SP_Click(object sender, EventArgs e) {
            for (int index1 = 0; index1 < this.compsRX.Length; ++index1) {
                string str = normeto.libs.CNIcomponent.getStrFromXML(((normeto.libs.NORMETOObject)compsRX[index1]).xml, "SP" + this.tcSP.SelectedIndex.ToString());
                if (str != null && !string.Equals(str, "")) {
                    foreach (string name in Enum.GetNames(typeof(normeto.libs.MedComp.ExtraInfo)))
                        str = normeto.libs.CNIcomponent.removeXML(str, name);
                    normeto.libs.MedComp.displaySpecRX((Control)this.gbSPrx, str);
                    // Only the first names entry with pres set is marked to save, and only once a
                    // record has been shown.
                    for (int index2 = 0; index2 < this.names.Length; ++index2) {
                        if (this.names[index2].pres) {
                            this.names[index2].save = true;
                            break;
                        }
                    }
                    break;
                }
            }
        }
        #endregion
    }
}
