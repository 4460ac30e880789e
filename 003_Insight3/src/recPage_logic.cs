/*
 * Event handlers and helpers for the medical record page. They react to edits in drug, diagnosis,
 * manufacturer and contact lens fields, stop a save when a required field is blank, delete
 * records, export the record to PDF and pass imported machine data to a verification window. Most
 * handlers read and write shared page state: the fields and names arrays, the diagnosis list dc,
 * tabControl1, editCLxml and the noSave flag. Changes are reported back through fieldTextChanged
 * or setDaigCode. Past records are shown by displayOldTabPage, which copies each control of a live
 * tab into a read-only tab via createOldTabFromNewTab and then fills in the values and any
 * addendum. Handlers that close the page set noSave before calling admin.closeMP so the close does
 * not store the record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Media;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using normeto.opti.aims;
using normeto.libs;
using Callaren;
using normeto.opti;
using normeto.opti.cooldoc;
using normeto.opti.renlato;
using normeto.opti.allscript;
using Medication = normeto.libs.Medication;
using normeto.opti.utilities;
using NORMETO_Interface;
using NORMETOListView = normeto.libs.NORMETOListView;
namespace Insight3
{
    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
    {
		/// <summary>
		/// Returns true as soon as one of the four drug boxes on the same parent, other than the
		/// calling box, holds the same medication. A box with a stored Medication is compared with
		/// Equals(med2, false). A box with only typed text is matched through nameSearchMatches.
		/// Returns false when none match.
		/// </summary>
		bool hasDrugInOldDrugFields(Medication med, NORMETOTextBox text, drugInteractionWrapper wrap)
        {
            // Field ids of the four drug boxes. Each is parsed and looked up under text.Parent on
            // every call.
            var oldnums = new string[] { "43", "48", "53", "58" };
            foreach (string num in oldnums)
            {
                var med_text = (NORMETOTextBox)findControl(int.Parse(num), 0, null, text.Parent);
                if (med_text==text) continue; //don't check myself
                // A stored Medication takes precedence over the box's text. The text is only used
                // when getMed returns null.
                if (med_text.getMed() != null)
                {
                    var med2 = med_text.getMed();
                    if (med.Equals(med2, false)) return true;
                }
                else//not stored yet
                {
                    var val2 = med_text.Text;
                    if (med.nameSearchMatches(val2, true)) return true;
                }
            }
            return false;
        }
   
        /// <summary>
        /// Returns false only if the user answers No to a blank required field. Nothing is checked
        /// when current_rbc is null.
        /// </summary>
        public override bool checkReadyToSave()
        {
            if (current_rbc != null)
            {
                for (int i = 0; i < names.Length; i++)
                {
                    if (names[i].status == 2) // 2: a required field is empty
                    {
                        // A tab flagged with status 2 is skipped when getRequiredField finds no
                        // box for it.
                        NORMETOTextBox cntb = getRequiredField(i);
                        if(cntb!=null)
                        {
                            // The tab is selected and the blank box focused before the prompt, so
                            // the user sees which field is meant.
                            tabControl1.SelectedIndex = i;
                            
                            cntb.Focus();
                            // Answering Yes moves on to the next flagged tab, so the user can be
                            // asked once per tab.
                            if (DialogResult.No.Equals(MessageBox.Show("For this Procedure there is a required Field, which is still blank.  Would you like to Force a Leave, without updating this field?", "Required Field Blank", MessageBoxButtons.YesNo)))
                                return false;
                        }
                    }
                }
        
            }
            return true;
        }
		/// <summary>
        /// Updates the CL Table General Series when a manufacturer is selected.
        /// </summary>
        private void clManu_TextChanged(object sender, EventArgs e)
        {
            // Does nothing for read-only boxes or empty text, so clearing the manufacturer leaves
            // the series list unchanged.
            NORMETOTextBox tb = (NORMETOTextBox)sender;
            if (!tb.ReadOnly && !tb.Text.Equals(""))
            {
                int series = 0;//need to get the series
                int i = tb.Name.IndexOf("_");
                // The series control id is the number after the first underscore in this box's
                // name, plus 2. For example, a name ending in "_10" gives series control 12. A
                // name with no underscore leaves series at 0, and nothing is updated. A
                // non-numeric suffix makes int.Parse throw.
                if (!(i == -1)) series = int.Parse(tb.Name.Substring(i + 1)) + 2;

                if (series > 0)
                {
                    NORMETOListTextBox lc = (NORMETOListTextBox)findControl(series, 0, null, tb.Parent);

                    if (lc != null)
                    {
                        // The series list's f9s is replaced with the series returned by
                        // getSeriesFromManu for the typed manufacturer.
                        lc.f9s = getSeriesFromManu(tb.Text);

                    }
                }
            }
        }
		/// <summary>
		/// Builds a new object of the same runtime type and copies each writable public property
		/// value onto it. Values are assigned as they are, so reference-typed properties end up
		/// shared between the two objects.
		/// </summary>
		private Object CloneObject(Object o) 
        { 
           Type t = o.GetType(); 
           PropertyInfo[] properties = t.GetProperties(); 

           // Creating the instance with no arguments requires the type to have a public
           // parameterless constructor.
           Object p = t.InvokeMember("", BindingFlags.CreateInstance, null, o, null); 

           foreach (PropertyInfo pi in properties) 
           { 
              if (pi.CanWrite) 
                 pi.SetValue(p, pi.GetValue(o, null), null); 
           } 

           return p; 
        }
        private void close_NoSave(object sender, EventArgs e)
        {
            // noSave is set before closing so the close does not save. Only NORMETOException is caught
            // here.
            noSave = true;
            try
            {
                admin.closeMP();
            }
            catch (NORMETOException cni)
            {
                Logger.WriteError(cni);
            }
        }
		
        /// <summary>
        /// Any selection that is not a RecForProc, including no selection, generates bill codes
        /// with null.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox2.SelectedItem is RecForProc)
            {
                generateBillCode((RecForProc)comboBox2.SelectedItem);
            }
            else
            {
                generateBillCode(null);
            }
        }
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reuses the alpha size handler with null sender and arguments, so that handler's
            // refresh also runs when this combo box changes.
            alphaSize_ValueChanged(null, null);
        }
		
        /// <summary>
        /// Rebuilds copyFieldsList from editRecsSelectedFields, placing each field by its TabIndex.
        /// </summary>
        private void copyFields(object sender, EventArgs e)
        {
            // With nothing selected, the method returns before copyFieldsList is replaced, so a
            // previously copied list stays in place.
            if (!ValneVo.NotNullOrEmpty(editRecsSelectedFields))
            {
                MessageBox.Show("No fields selected");
                return;
            }
            copyFieldsList = new List<Control>();
            for (int i = 0; i < editRecsSelectedFields.Count; i++)
            {
                int ti_value = editRecsSelectedFields[i].TabIndex;
                bool isPutinline = false;
                // Scans the earlier selected fields. At the first one with a larger TabIndex, the
                // current field is inserted at that same index in copyFieldsList. If none is
                // larger, the field is appended.
                for (int j = 0; j < i; j++)
                {
                    if (editRecsSelectedFields[j].TabIndex > ti_value)
                    {
                        isPutinline = true;
                        copyFieldsList.Insert(j, editRecsSelectedFields[i]);
                        break;
                    }
                }
                if (!isPutinline)
                {
                    copyFieldsList.Add(editRecsSelectedFields[i]);
                }
            }  
        }

        /// <summary>
        /// Prints the tabs of tabControl1 to a PDF in the temp folder under NORMETOAdmin.rootDir.
        /// Returns the full path, or null after telling the user the file could not be written.
        /// </summary>
        private string createEHRPDF()
        {
            // The file name is built from the account id and today's displayed date. Slashes and
            // colons are replaced with underscores because Windows file names cannot contain them.
            string med_rec_pdf = "medrec_" + acctid.ToString() + "_" +
                NORMETOAdmin.displayDate(DateTime.Today).Replace("/", "_").Replace(":", "_") + ".pdf";
            try
            {
                string temprootdir = NORMETOAdmin.rootDir + "\\temp";
                // A plain file named temp would block creating the folder, so it is deleted first.
                // An older PDF with the same name is also removed so printing starts fresh.
                if (System.IO.File.Exists(temprootdir)) System.IO.File.Delete(temprootdir);
                if (!System.IO.Directory.Exists(temprootdir)) System.IO.Directory.CreateDirectory(temprootdir);
                med_rec_pdf = temprootdir + "\\" + med_rec_pdf;
                if (System.IO.File.Exists(med_rec_pdf)) System.IO.File.Delete(med_rec_pdf);
            }
            catch (Exception e)
            {
                // Errors while preparing the folder are only logged and printing is still
                // attempted. If the failure happens before the full path is built, the bare file
                // name is used.
                Logger.WriteError(e);
            }
            if (printToPDF(tabControl1, names, med_rec_pdf, false, false, false))
                return med_rec_pdf;
            else
            {
                MessageBox.Show("Unable to write file :" + med_rec_pdf);
                return null;
            }
        }

        /// <summary>
        /// Builds a read-only copy of every control on src inside dest, chosen by control type.
        /// Controls of unlisted types become a Label with the same text. Font, location, size,
        /// colours, name and tab index are then copied for each one. A Multiline read-only
        /// "Addendum" box is added below the lowest control.
        /// </summary>
        private static void createOldTabFromNewTab(NORMETOAdmin admin,TabPage src, TabPage dest,Point offset)
        {
            int bottom = 0;
            for (int i = 0; i < src.Controls.Count; i++)
            {
                Control add;
                Control c = src.Controls[i];

                // Text boxes are created empty here. displayOldTabPage fills in the stored values
                // afterwards through addTextValuesToOldPage.
                if (c is NORMETOTextBox)
                {
                    NORMETOScrollTextBox newctb = new NORMETOScrollTextBox(false);
                    newctb.ReadOnly = true;
                    newctb.Multiline = ((TextBox)c).Multiline;
                    if (newctb.Multiline) newctb.ScrollBars = ScrollBars.Vertical;
                    add = newctb;
                }
                else if (c is CheckBox)
                {
                    add = new CheckBox();
                    add.Enabled = false;
                    add.Text = c.Text;
                }
                else if (c is CNIPictureBox)
                {
                    CNIPictureBox tempCNIPictureBox = (c as CNIPictureBox);
                    add = new CNIPictureBox(tempCNIPictureBox.eh, tempCNIPictureBox.ctype, tempCNIPictureBox.createnew);
                    if(CrystalGUI.currentVersion == CrystalGUI.Version.Optometry || CrystalGUI.currentVersion == CrystalGUI.Version.Opthamology)
                    {
                        (add as PictureBox).SizeMode = PictureBoxSizeMode.StretchImage;
                        (add as PictureBox).BorderStyle = BorderStyle.None;
                    }
                    (add as CNIPictureBox).SizeMode = tempCNIPictureBox.SizeMode;
                }
                else if (c is Button)
                {
                    add = new Button();
                    add.Text = c.Text;
                    add.Enabled = false;
                }
                else if (c is NORMETONumericUpDown)
                {
                    add = ((NORMETONumericUpDown)c).Clone();
                    add.Text = c.Text;
                    add.Enabled = false;
                }
                else if (c is CNIMedList)
                {
                    add = new CNIMedList();
                    add.Name=c.Name;
                    ((CNIMedList)add).ReadOnly = true;
                }
                else if (c is NORMETOListView)
                {
                    add = ((NORMETOListView)c).Clone();
                }
                else if (c is GroupBox)
                {
                    add = new GroupBox();
                    add.Text = c.Text;
                }
                else if (c is CLGridField)
                {
                    // Grid controls either get a copy of the source data through
                    // setData(getData()) or, like the procedure, intervention, diagnostic, smoking
                    // and device controls, reload their own data by account id.
                    add = new CLGridField();
                    ((CLGridField)add).setData(((CLGridField)c).getData());
                    ((CLGridField)add).ReadOnly = true;
                }
                else if (c is ProblemGridField)
                {
                    add = new ProblemGridField(admin, null, true);
                    ((ProblemGridField)add).setData(((ProblemGridField)c).getData());
                    ((ProblemGridField)add).ReadOnly = true;
                }
                else if (c is ChiefComplaintGridField)
                {
                    add = new ChiefComplaintGridField(true);
                    ((ChiefComplaintGridField)add).setData(((ChiefComplaintGridField)c).getData());
                    ((ChiefComplaintGridField)add).ReadOnly = true;
                }
                else if (c is BillingGridControl)
                {
                    BillingGridControl source = (BillingGridControl)c;
                    add = new BillingGridControl(source.fieldWrap,source.eh,true);
                    BillingGridControl target = (BillingGridControl)add;
                    target.setData(source.BillGF.getData());
                    target.ReadOnly = true;
                }
                else if(c is CodeUserCtrl)
                {
                  CodeUserCtrl source = (CodeUserCtrl)c;
                  add = new CodeUserCtrl(source.FieldWrap);
                  CodeUserCtrl target = (CodeUserCtrl)add;
                  target.Text = source.Text;
                  target.ReadOnly = true;
                }
                else if (c is ParticipantCtrl)
                {
                    ParticipantCtrl source = (ParticipantCtrl)c;
                    add = new ParticipantCtrl(source.fieldWrap,true);
                    ParticipantCtrl target = (ParticipantCtrl)add;
                    target.setData(source.ParticipantGF.getData());
                    target.ReadOnly = true;
                }
                else if (c is CareTeamCtrl)
                {
                    CareTeamCtrl source = (CareTeamCtrl)c;
                    add = new CareTeamCtrl(source.fieldWrap, true);
                    CareTeamCtrl target = (CareTeamCtrl)add;
                    target.setData(source.CareTeamGF.getData());
                    target.ReadOnly = true;
                }
                else if (c is CarePlan)
                {
                    add = new CarePlan();
                    ((CarePlan)add).setData(((CarePlan)c).getData());
                    ((CarePlan)add).ReadOnly = true;
                }
                else if (c is ProcedureCtrl)
                {
                    ProcedureCtrl source = (ProcedureCtrl)c;
                    add = new ProcedureCtrl(source.fieldWrap,source.ProcedureGF.Acctid, true);
                    ProcedureCtrl target = (ProcedureCtrl)add;
                    target.ReadOnly = true;
                    target.ProcedureGF.reload();
                }
				else if (c is InterventionCtrl)
                {
                    InterventionCtrl source = (InterventionCtrl)c;
                    add = new InterventionCtrl(source.fieldWrap,source.InterventionGF.Acctid, true);
                    InterventionCtrl target = (InterventionCtrl)add;
                    target.ReadOnly = true;
                    target.InterventionGF.reload();
                }
                else if (c is DiagnosticStudyCtrl)
                {
                    DiagnosticStudyCtrl source = (DiagnosticStudyCtrl)c;
                    add = new DiagnosticStudyCtrl(source.fieldWrap,source.DiagnosticStudyGF.Acctid, true);
                    DiagnosticStudyCtrl target = (DiagnosticStudyCtrl)add;
                    target.ReadOnly = true;
                    target.DiagnosticStudyGF.reload();
                }
                else if (c is VitalSignCtrl)
                {
                    VitalSignCtrl source = (VitalSignCtrl)c;
                    add = new VitalSignCtrl(source.fieldWrap,source.VitalSignGF.Acctid, true);
                    VitalSignCtrl target = (VitalSignCtrl)add;
                    target.ReadOnly = true;
                    target.VitalSignGF.setData(source.VitalSignGF.getData());
                }
                else if (c is SmokingStatusCtrl)
                {
                    SmokingStatusCtrl source = (SmokingStatusCtrl)c;
                    add = new SmokingStatusCtrl(source.fieldWrap, source.SmokingStatusGF.Acctid, true);
                    SmokingStatusCtrl target = (SmokingStatusCtrl)add;
                    target.ReadOnly = true;
                    target.SmokingStatusGF.reload();
                }
                else if (c is ImplantableDeviceCtrl)
                {
                    ImplantableDeviceCtrl source = (ImplantableDeviceCtrl)c;
                    add = new ImplantableDeviceCtrl(source.fieldWrap, source.ImplantableDeviceGF.Acctid, true);
                    ImplantableDeviceCtrl target = (ImplantableDeviceCtrl)add;
                    target.ReadOnly = true;
                    target.ImplantableDeviceGF.reload(false);
                }
                else if (c is DeviceCtrl)
                {
                    DeviceCtrl source = (DeviceCtrl)c;
                    add = new DeviceCtrl(source.fieldWrap, source.DeviceGF.Acctid, true);
                    DeviceCtrl target = (DeviceCtrl)add;
                    target.ReadOnly = true;
                    target.DeviceGF.reload();
                }
                else
                {
                    // Fallback for any other control type: only its text is shown, as a Label.
                    add = new Label();
                    add.Text = c.Text;
                }
                add.Font = c.Font;
                // Controls with a created handle are used at their current location. Other
                // controls, except labels, have the scroll offset subtracted from their location
                // first; this also moves the source control. For example, an offset of (0, -200)
                // moves a control at Y 50 to Y 250.
                if (!c.IsHandleCreated && !(c is Label))
                {
                    Point x = new Point(c.Location.X - offset.X, c.Location.Y - offset.Y);
                    c.Location = x;
                }
                add.Location = c.Location;
                add.Size = c.Size;
                add.BackColor = c.BackColor;
                add.Name = c.Name;
                add.TabIndex = c.TabIndex;
                add.ForeColor = c.ForeColor;
                dest.Controls.Add(add);

                // Group boxes are sent to the back so the copied controls placed over them stay
                // visible.
                if (add is GroupBox)
                {
                    add.SendToBack();
                }
        
                // bottom tracks the lowest edge of any source control, which is where the addendum
                // section is placed.
                if ((c.Location.Y + c.Height) > bottom) bottom = (c.Location.Y + c.Height);
            }
            // The addendum label sits 8 pixels below the lowest control, and its text box 20
            // pixels below the label.
            bottom += 8;
            //add Addendum
            Label l = new Label();
            l.AutoSize = true;
            l.Text = "Addendum:";
            l.Location = new Point(10,bottom);
            dest.Controls.Add(l);

            NORMETOScrollTextBox ctb = new NORMETOScrollTextBox(false);
            ctb.Multiline = true;
            ctb.ReadOnly = true;
            ctb.Size = new Size(900, 100);
            ctb.ScrollBars = ScrollBars.Vertical;
            ctb.Location = new Point(10, bottom +20);
            // displayOldTabPage finds this box by the name "ot_-1" to put the addendum text in.
            // Tag keeps the source tab's title.
            ctb.Name = "ot_-1";
            ctb.Tag = src.Text;
            ctb.BackColor = Color.White;
            dest.Controls.Add(ctb);
           
        }

        /// <summary>
        /// Deletes the record and its RX rows for acctid at editDate, then closes the page. noSave
        /// is set first so the close does not write the deleted record back.
        /// </summary>
        private void deleteMedRec()
        {
            admin.deleteMedRec(acctid, editDate);
            admin.deleteMedRecRX(acctid, editDate);

            noSave = true;
            try
            {
                admin.closeMP();
            }
            catch (NORMETOException cni)
            {
                Logger.WriteError(cni);
            }
        }

        /// <summary>
        /// Only requests the delete permission through getPermission. This handler deletes nothing
        /// itself.
        /// </summary>
        private void deleteMedRec(object sender, EventArgs e)
        {
            getPermission(getpermission.deleteMedRecs);
        }
        /// <summary>
        /// Only requests the addendum delete permission through getPermission.
        /// </summary>
        private void deleteAddendum(object sender, EventArgs e)
        {
            getPermission(getpermission.deleteAddednum);
        }
        /// <summary>
        /// Handles edits to a diagnosis code or description box. It looks the text up in dc, fills
        /// the linked code and description fields through setDaigCode, and finally reports the edit
        /// through fieldTextChanged. It does nothing in edit mode, and while the page is loading it
        /// only reports the change.
        /// </summary>
        private void diag_changed(object sender, EventArgs e)
        {
            if (Utilities.recPage_edit_mode) return;
            if (loading)
            {
                fieldTextChanged(sender, e);
                return;
            }
            NORMETOTextBox cntb = (NORMETOTextBox)sender;
            // settingDiag is checked so that changes made by setDaigCode itself do not trigger
            // another lookup.
            if (!settingDiag)
            {
                int tab = tabControl1.SelectedIndex;
                // The selected tab is marked as needing a save.
                names[tab].save = true;
                // The field id is everything after the first three characters of the box name. For
                // example, a name with a three-character prefix and 12 gives field 12. The Field
                // found by that id supplies the link group and the row.
                int ident = int.Parse(cntb.Name.Substring(3));
                Field f = getField(fields, ident);
                string txt = cntb.Text;
                int link = f.link;
                bool found = false;
                // link_row 0 means this box holds the code and is compared with dc[i].code.
                // link_row 1 means it holds the description and is compared with dc[i].diag. The
                // first exact match wins.
                for (int i = 0; i < dc.Length; i++)
                {
                    if ((f.link_row == 0 && dc[i].code.Equals(txt))
                        || (f.link_row == 1 && dc[i].diag.Equals(txt)))
                    {
                        setDaigCode(dc[i], link);
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // Text with no exact match is split on ", ". With more than one part, each
                    // part is looked up in turn, and parts that match nothing are dropped.
                    string[] txts = txt.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                    if (txts.Length > 1)
                    {
                        bool first = false;
                        for (int j = 0; j < txts.Length;j++)
                        {
                            for (int i = 0; i < dc.Length; i++)
                            {
                                if ((f.link_row == 0 && dc[i].code.Equals(txts[j]))
                                    || (f.link_row == 1 && dc[i].diag.Equals(txts[j])))
                                {
                                    if (!first)
                                    {
                                        // The first matching part replaces this box's text, and
                                        // the handler runs again on it plus diag_leave, so it now
                                        // takes the exact-match path.
                                        cntb.Text = txts[j];
                                        diag_changed(cntb, null);
                                        diag_leave(cntb, null);
                                        first = true;
                                    }
                                    else
                                    {
                                        // Each later matching part goes into the first blank
                                        // diagnosis code field. It is dropped when
                                        // getFirstBlankField returns -1 because no field is blank.
                                        int blank = getFirstBlankField(Field.FieldType.diagCode);
                                        if (!(blank == -1))
                                        {
                                            setFieldVal(blank, dc[i].code);
                                            Control ctTemp = getMedCompControl(blank);
                                            diag_changed(ctTemp, null);
                                            diag_leave(ctTemp, null);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A single unmatched value is kept as a free-form DiagCode. This box
                        // supplies one half and the linked field in the same group supplies the
                        // other.
                        string code = (f.link_row == 0 ? cntb.Text : getDiagCodeText(link));
                        string description = (f.link_row == 0 ? getDiagCodeDescription(link) : cntb.Text);
                        setDaigCode(new DiagCode(code, description), link);
                    }
                }
            }

            fieldTextChanged(cntb, null);
        }
		
        /// <summary>
        /// Returns the value of the first placed diagnosis code field (default_page not -1) whose
        /// link_row is 0 and whose link matches. Returns "" when there is none.
        /// </summary>
        private string getDiagCodeText(int link)
        {
            for (int i = 0; i < fields.Length; i++)
                if (fields[i].type.Equals(Field.FieldType.diagCode) && fields[i].link_row == 0 && fields[i].link == link && !(fields[i].default_page == -1))
                    return getFieldVal(fields[i].fid);
            return "";
        }
		
        private void displayChangeLog(object sender, EventArgs e)
        { 
            //show changelog of this med rec
            DateTime? dt = getMedRecDate();
            try
            {
                // When the record is not on top, the date comes from the start date box in the
                // "MM/dd/yyyy h:mm tt" format. If parsing fails, the error is logged and neither
                // the close nor the log report happens.
                if (!onTop) dt = DateTimeHelpers.Parse(mrStartDateTimeTB.Text, "MM/dd/yyyy h:mm tt");
                // The page is closed before the change log report is opened.
                admin.closeMP();
                new repPage_MedRec_log(admin, acctid, dt);

            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Stores xml as the contact lens section "CL" plus currentCLtab in editCLxml, selects the
        /// product radio from its flags, and rebuilds the gbCLrx group before displayCLStatic draws
        /// the lens data.
        /// </summary>
        private void displayCL(string xml, bool transferFromField)
        {
            // A null xml is treated as empty, which leaves every flag unset and selects
            // useCrystalRX.
            if (xml == null) xml = "";
            editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + currentCLtab, xml);
            bool hasABB = "1".Equals(CNIcomponent.getStrFromXML(xml, "abb"));
            bool hasWIS = "1".Equals(CNIcomponent.getStrFromXML(xml, "wis"));
            bool hasOGP = "1".Equals(CNIcomponent.getStrFromXML(xml, "ogp"));
            bool hasDiv = "1".Equals(CNIcomponent.getStrFromXML(xml, "div"));
            bool hasEdr = "1".Equals(CNIcomponent.getStrFromXML(xml, "edr"));
            bool hasCLX = "1".Equals(CNIcomponent.getStrFromXML(xml, "clx"));
            CLProduct br = new CLProduct();
            CLProduct.ProductType pt = CLProduct.ProductType.ABB;
            // Flags are tested in a fixed order: abb, wis, ogp, div, edr, clx. Only the first one
            // set picks the radio and the product type. pt stays ABB when none is set.
            if (hasABB)
            {
                if (!useABBConcise.Checked) useABBConcise.Checked = true;
                pt = CLProduct.ProductType.ABB;
            }
            else if (hasWIS)
            {
                if (!useWIS.Checked) useWIS.Checked = true;
                pt = CLProduct.ProductType.WIS;
            }
            else if (hasOGP)
            {
                if (!useOGP.Checked) useOGP.Checked = true;
                pt = CLProduct.ProductType.OGP;
            }
            else if (hasDiv)
            {
                if (!useDiv.Checked) useDiv.Checked = true;
                pt = CLProduct.ProductType.DIV;
            }
            else if (hasEdr)
            {
                if (!useEdr.Checked) useEdr.Checked = true;
                pt = CLProduct.ProductType.EDR;
            }
            else if (hasCLX)
            {
                if (!useCLX.Checked) useCLX.Checked = true;
                pt = CLProduct.ProductType.CLX;
            }
            else if (!useCrystalRX.Checked) useCrystalRX.Checked = true;
            // br is passed as null whenever useCrystalRX is checked.
            if (useCrystalRX.Checked) br = null;
            int clradio1 = CNIcomponent.getIntFromXML(xml, "i1");
            int clradio2 = CNIcomponent.getIntFromXML(xml, "i2");

            
            setCLRadioButton1(clradio1);
            setCLRadioButton2(clradio2);
            // The last indexes keep the raw values from the xml, before the adjustment below.
            lastclindex1 = clradio1;
            lastclindex2 = clradio2;

            // Only the value passed to displayCLStatic is adjusted. For example, an i2 of 4
            // selects radio 4 but is drawn as 3, while values up to 2 pass unchanged.
            if (clradio2 > 2) clradio2--;
            // Clearing removes anything else previously placed in gbCLrx. Only this fixed set of
            // controls is put back before displayCLStatic runs.
            gbCLrx.Controls.Clear();
            gbCLrx.Controls.Add(tcCL);
            gbCLrx.Controls.Add(panel1);
            gbCLrx.Controls.Add(panel2);
            gbCLrx.Controls.Add(Import_CL);
            gbCLrx.Controls.Add(clOrderPanel1);
            gbCLrx.Controls.Add(ImportCLRX1);
            gbCLrx.Controls.Add(btnSearchInven);
            gbCLrx.Controls.Add(btnClRename);
            gbCLrx.Controls.Add(gbUseCLRX);
            gbCLrx.Controls.Add(btnVertexCalc);
            gbCLrx.Controls.Add(clOrder);
            gbCLrx.Controls.Add(btnClearCL);
            // The panels are raised so they stay on top of the re-added controls.
            panel1.BringToFront();
            panel2.BringToFront();
            clOrderPanel1.BringToFront();
            EventHandler eh2 = new EventHandler(fieldTextChanged);
            // Every edit inside the drawn contact lens fields is reported through
            // fieldTextChanged.
            Callaren.Utilities3.displayCLStatic(xml, clradio1, clradio2, br, eh2, gbCLrx, null, Utilities.recPage_hidebox, new EventHandler(equalsClick), clmans, clseries, clmats, clnotes, false, compsRX, tcCL.SelectedIndex, pt, new EventHandler(linkCLtoExternal));
        }

        /// <summary>
        /// Outside edit mode, shows one shared Add/Edit button at the right end of the drug box
        /// that raised the event. The button is created on first use in tp_drug and wired to
        /// addMedicationOrderToField.
        /// </summary>
        private void displayFormulary(object sender, EventArgs e)
        {
            if (!Utilities.recPage_edit_mode)
            {
                Control via = (Control)sender;
                if (displayForm == null)
                {
                    displayForm = new Button();
                    displayForm.Text = "Add";
                    displayForm.Size = new Size(80, 24);
                    displayForm.Click += new EventHandler(addMedicationOrderToField);
                    tp_drug.Controls.Add(displayForm);
                }
                // An empty box shows "Add" and a filled one shows "Edit".
                if (via.Text.Equals(""))
                {
                    displayForm.Text = "Add";
                }
                else
                {
                    displayForm.Text = "Edit";
                }
                // The drug index is taken from the box name after three characters: (id - 43) / 5.
                // For example, id 53 gives (53 - 43) / 5 = 2. It is stored in the button's Tag for
                // the click handler.
                drugnum = int.Parse(via.Name.Substring(3));
                drugnum = (drugnum - 43) / 5;
                displayForm.Tag = drugnum.ToString();
                // The button is placed 100 pixels left of the box's right edge, on the same row,
                // and raised above the box.
                displayForm.Location = new Point(via.Location.X + via.Size.Width - 100, via.Location.Y);
                displayForm.BringToFront();
            }
        }

        /// <summary>
        /// Builds the rows for recPage_machine_verify from imported values. Each field's desc is a
        /// comma-separated list of entries of the form "sender: tokens". Only entries whose sender
        /// matches id, ignoring case and surrounding spaces, are used.
        /// </summary>
        private void displayImportData(string[][] vals, string id,string defaultDir)
        {       
            //id is the computer that sent the request
            //vals is from rectext table viofields and viotext
            List<string[]> checkVals = new List<string[]>();
            id = id.ToLower().Trim();
            for (int i = 0; i < fields.Length; i++)
            {
                string[] ids = fields[i].desc.Split(',');
                for (int j = 0; j < ids.Length; j++)
                {
                    ids[j] = ids[j].ToLower().Trim();
                    // For example, with id "abc", an entry "abc: 12 space 15" joins the value of
                    // the vals row whose first item is "12", a space, and the value of the row for
                    // "15".
                    if (ids[j].StartsWith(id + ":"))
                    {
                        try{
                             StringBuilder tempstr = new StringBuilder();
                            string codes = ids[j].Substring(id.Length + 1).Trim();
                            string[] nums = codes.Split(' ');
                            for (int k = 0; k < nums.Length; k++)
                            {
                                if (!nums[k].Equals(""))
                                {
                                    // Numeric tokens look up the first vals row whose first item
                                    // equals the number. A number with no matching row adds
                                    // nothing.
                                    if (Utilities.isInt(nums[k]))
                                    {
                                        int vioId = int.Parse(nums[k]);
                                        for (int l = 0; l < vals.Length; l++)
                                        {
                                            if (vals[l][0].Equals(vioId.ToString()))
                                            {
                                                tempstr.Append(vals[l][1]);
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Other tokens are copied with the words space, enter and
                                        // comma replaced by a space, a line break and a comma.
                                        tempstr.Append(nums[k].Replace("space", " ").Replace("enter", "\r\n").Replace("comma", ","));
                                    }
                                }
                            }
                            string totalstr = tempstr.ToString();
                            // An entry that yields an empty string is ignored.
                            if(totalstr.Equals(""))
                            {
                                //invalid codes given for field
                            }
                            else
                            {
                                int defaultpage = fields[i].default_page;

                                // Fields with a default_page of -1 are skipped because they have
                                // no control on a page.
                                if (defaultpage != -1) 
                                {
                                    if (fields[i].type.Equals(Field.FieldType.picture))
                                    {
                                        if (findControl(fields[i].fid, defaultpage, null, null) != null) //make sure field exists
                                        {
                                            string sfid = fields[i].fid.ToString();
                                            bool foundField1 = false;
                                            // A picture field is added once per field id. Later
                                            // entries for the same field are ignored.
                                            for (int l = 0; l < checkVals.Count; l++)
                                            {
                                                string[] sCheck = checkVals[l];
                                                if (String.Equals(sfid, sCheck[0])) 
                                                {
                                                    foundField1 = true;
                                                    break;
                                                }
                                                
                                            }
                                            if (!foundField1)
                                            {
                                                string path = totalstr;
                                                // A value without a colon is taken as relative and
                                                // joined to defaultDir.
                                                if (!totalstr.Contains(":"))
                                                    path = defaultDir + "\\" + totalstr;
                                                // Picture rows hold five items: field id, label,
                                                // "IMAGE", path and "IMAGE". Text rows hold four:
                                                // field id, label, current text and imported value.
                                                string[] strTemp = { sfid, fields[i].text, "IMAGE", path, "IMAGE" };
                                                checkVals.Add(strTemp);
                                            }                       
                                        }
                                    }
                                    else
                                    {
                                        Control temp = findControl(fields[i].fid, defaultpage, null, null);
                                        // Only text box controls get a row. Any other control
                                        // type, or no control, is skipped.
                                        if (temp is NORMETOTextBox)
                                        {                                      
                                            NORMETOTextBox tempsCNITextBox = temp as NORMETOTextBox;
                                            string sfid = fields[i].fid.ToString();
                                            bool foundField = false;
                                            for (int k = 0; k < checkVals.Count; k++)
                                            {
                                               
                                                string[] sCheck = checkVals[k];
                                                if (String.Equals(sfid, sCheck[0]))
                                                {
                                                    // A repeated field id appends the new value to the
                                                    // existing row after a comma instead of adding a
                                                    // second row.
                                                    sCheck[3] = sCheck[3] + ',' + totalstr;
                                                    foundField = true;
                                                    break;
                                                }
                                            }
                                            if (!foundField)
                                            {
                                                string[] strTemp = { sfid, fields[i].text, tempsCNITextBox.Text, totalstr };                                         
                                                checkVals.Add(strTemp);
                                            }
                                        }
                                    }
                                }
                            }
                            
                        }catch(Exception e2)
                        {
                            // An error in one entry is logged, and the remaining entries and
                            // fields are still processed.
                            Logger.WriteError(e2);
                        }
                    }
                }
            }
            // When nothing matched, a modal message names the sender. The verification window
            // below is still opened, with no rows.
            if (checkVals.Count == 0)
            {
                viewCom vc = new viewCom(admin, new Comment(0, 0, null, "File found, but no matching criteria found.:\r\n" + id, 'F'), "Data not Imported", false, null, false, null);
                vc.button1.Text = "Close";
                vc.BringToFront();
                vc.ShowDialog();
            }
            new recPage_machine_verify(admin, (String[][])checkVals.ToArray(), new EventHandler(machine_verify),vals);
        }

        /// <summary>
        /// Adds a read-only snapshot of new_tp to tabControl2. It copies the controls, fills them
        /// with the values of mc, sets the doctor from mc.empid, and shows any addendum stored for
        /// this tab.
        /// </summary>
        private void displayOldTabPage(TabPage new_tp, string tag,string text,MedComp mc)
        {  
            TabPage old_tp = new TabPage(text);
            old_tp.Name = text;
            old_tp.Tag = tag;
            old_tp.AutoScroll = true;
            old_tp.BackColor = new_tp.BackColor;
            tabControl2.TabPages.Add(old_tp);
            // The current scroll position is saved, then the live tab is scrolled to the top. The
            // saved position is passed as the offset for controls without a handle. The live tab
            // is left scrolled to the top afterwards.
            Point p = new Point(new_tp.AutoScrollPosition.X, new_tp.AutoScrollPosition.Y);
            new_tp.AutoScrollPosition = new Point(0,0);
            createOldTabFromNewTab(admin,new_tp, old_tp,p);
            addTextValuesToOldPage(mc, old_tp, fields);
            setDoctor(mc.empid);
            //check if has ADDENDUM
            string addendum = CNIcomponent.getStrFromXML(CNIcomponent.getStrFromXML(mc.xml, "ADD"), new_tp.Text);
            Control temp =  MedComp.findItem("ot_-1", old_tp);
            if(!(temp==null) && !(addendum==null))
            {
                temp.Text = addendum;
                // An asterisk is added to the tab title to show that the tab has an addendum.
                old_tp.Text = old_tp.Text + "*";
            }
        }

        private void displaySlider(object sender, EventArgs e)
        {
        }
    }
}
