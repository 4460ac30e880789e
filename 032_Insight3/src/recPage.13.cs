/*
 * Provides lookup and assembly helpers for the record page. They find the first empty on-screen
 * field of a given type or series, read values from configured import machines, resolve insurance
 * and patient data, and build the MedComp XML snapshot from the page's field controls. Several
 * lazily filled fields are shared across calls: `pat`, `ins` and the last machine `old`.
 * `ignoreErrors` stays set once the user cancels an import error prompt. getMedComp can first
 * regenerate and save the account's Rslip, then joins XML fragments from page state and from each
 * enabled control. getPatRecVals combines demographics, the start date, the provider and per-field
 * values, and can fall back to earlier comps.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
namespace Insight3
{
    using NORMETO_WPF_UI;
    using normeto.libs;
    using normeto.opti.utilities;
    using Callaren;
    using Microsoft.CSharp.RuntimeBinder;
    using System;
    using System.Linq;
    using System.Dynamic;

    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
    {
        /// <summary>
        /// Scans every field and keeps the one with the smallest link that meets all of these: it
        /// matches the type, lies on the target link row, has a link above minFieldTypeNum, sits on
        /// a page, and has an existing control with empty text. Returns that fid, or -1 when none
        /// qualifies. resultLink is set only when a match is found. Example: blank fields with
        /// links 3, 1, 2 and a minimum of 0 return the fid whose link is 1, and resultLink becomes
        /// 1.
        /// </summary>
        private int getFirstBlankField(Field.FieldType type, int? targetLinkRow, ref int? resultLink, int minFieldTypeNum)
        {
            int result = -1;
            int lowestLink = -1;
            int targetLinkRow2 = 0;

            // A null target row is treated as row 0.
            if (targetLinkRow != null)
                targetLinkRow2 = (int)targetLinkRow;

            for (int i = 0; i < fields.Length; i++)
            {
                // A default_page of -1 means the field is not placed on a page. The strict "less
                // than lowestLink" test keeps the first field seen when two share the same link.
                if (fields[i].default_page != -1 && fields[i].type.Equals(type) &&
                    fields[i].link_row == targetLinkRow2 &&
                    (lowestLink == -1 || fields[i].link < lowestLink) && fields[i].link > minFieldTypeNum)
                {
                    Control c = findControl(fields[i].fid, fields[i].default_page);

                    // A field counts as blank only if its control is found and its Text is empty.
                    // Fields without a control are skipped.
                    if (c != null && c.Text.Equals(""))
                    {
                        lowestLink = fields[i].link;
                        resultLink = lowestLink;
                        result = fields[i].fid;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Needs an exact link and row match. Returns the fid of the first blank control in the
        /// order of the fields array, or null when there is none.
        /// </summary>
        private int? getBlankSubField(Field.FieldType type, int targetLink, int targetLinkRow)
        {
            int? result = null;
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].default_page != -1 && fields[i].type.Equals(type) &&
                    fields[i].link_row == targetLinkRow && fields[i].link == targetLink)
                {
                    Control c = findControl(fields[i].fid, fields[i].default_page);
                    if (c != null && c.Text.Equals(""))
                    {
                        result = fields[i].fid;
                        break;
                    }
                }
            }

            return result;
        }

        public int getFirstBlankField(string series)
        {
            // Resolves the series into an ordered list of field ids; the series string is passed
            // by ref to the resolver.
            List<int> fids = recPage_edit.getFieldIdListFromSeries(ref series, false, false);
            // Blankness here is judged by getFieldVal, not by control text. Returns -1 for an
            // empty list or when every field has a value.
            for (int i = 0; i < fids.Count; i++)
                if (string.IsNullOrEmpty(getFieldVal(fids[i])))
                    return fids[i];

            return -1;
        }

        private void getFocusForMouseScroll(object sender, MouseEventArgs e)
        {
            // A middle-button click sends a Tab keystroke, which moves focus to the next control.
            // Flush processes the queued messages before returning. Other buttons do nothing.
            if (MouseButtons.Middle.Equals(e.Button))
            {
                SendKeys.Send("{TAB}");
                SendKeys.Flush();
            }
            else if (sender != null && sender is Control)
            {


            }
        }

        private Image getImage(int id, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Returns null when no file exists or when storeLocationOnly is 1. alAddWrap is always
            // taken from the admin call.
            File f = admin.getMedRecImage(acctid, id, out alAddWrap);
            if (f == null || f.storeLocationOnly == 1)
            {
                return null;
            }
            else
            {
                // GDI+ images built from a stream need that stream to stay open for the image's
                // lifetime, so the MemoryStream is not disposed here.
                return Image.FromStream(new MemoryStream(f.data));
            }
        }

        /// <summary>
        /// Dispatches on the reader code in type[0]. type[2] is parsed as the int argument for the
        /// XML and CSV readers, type[3] is the section delimiter, type[4] the right-justify flag
        /// and type[5] the old-format flag. An unknown code shows a message and returns null. Any
        /// exception, including a bad int or a short type array, is logged and returns null.
        /// </summary>
        private string[][] getImportMachine(string xmlfile, Machine man,
            string[] type, TextReader tr, string defaultFile = null)
        {
            string[][] vals;
            try
            {
                if (string.Equals(type[0], "0"))
                    // use xml file
                    vals = readFileXML(xmlfile, int.Parse(type[2]),
                        tr);
                else if (type[0].Equals("1"))
                {
                    //csv
                    bool isRightJustified = true;
                    // The flag is read only when type has at least five entries; otherwise
                    // right-justified is assumed.
                    if (type.Length > 4)
                        isRightJustified = type[4].Equals("1");

                    vals = readFileCSV(xmlfile, int.Parse(type[2]), tr,
                        isRightJustified);
                }
                else if (type[0].Equals("2"))
                {
                    //section
                    bool isRightJustified = true;
                    if (type.Length > 4)
                    {
                        isRightJustified = "1".Equals(type[4]);
                    }
                    bool isOldFormat = false;
                    if (type.Length > 5)
                    {
                        isOldFormat = "1".Equals(type[5]);
                    }
                    // Maps type[3] to a delimiter. "enter", "return" and "comma" become '\n', '\r'
                    // and ','. A "*" prefix is followed by a decimal character code, for example
                    // "*9" gives a tab. Any other value uses its first character.
                    char deli = ',';
                    if (type[3].Equals("enter"))
                    {
                        deli = '\n';
                    }
                    else if (type[3].Equals("return"))
                    {
                        deli = '\r';
                    }
                    else if (type[3].Equals("comma"))
                    {
                        deli = ',';
                    }
                    else if (type[3].StartsWith("*"))
                    {
                        deli = (char)int.Parse(type[3].Substring(1));
                    }
                    else
                    {
                        deli = type[3][0];
                    }

                    vals = readFileSection(xmlfile, deli, tr, isRightJustified, isOldFormat);
                }
                else if (type[0].Equals("3"))
                {
                    vals = readFileCSVMixed(xmlfile, int.Parse(type[2]), tr, false);
                }
                else if (type[0].Equals("4"))
                {
                    // The Access reader receives the "c" element of the machine's XML.
                    vals = readAccess(xmlfile, CNIcomponent.getStrFromXML(man.xml, "c"), tr);
                }
                else if (type[0].Equals("5"))
                {
                    // Files ending in ".ralnedor" pass false as the third argument, all others true.
                    vals = readFileCSVMixedPattern(xmlfile, tr, !(xmlfile.EndsWith(".ralnedor")));
                }
                else if(type[0].Equals("6"))//xml usd for folders
                {
                    // xmlfile is used as a location for the newest file. The pattern defaults to
                    // *.xml, but a name ending in a dot plus three characters supplies its own, so
                    // "out.txt" gives "*.txt".
                    string ext = "*.xml";
                    int lastDot = xmlfile.LastIndexOf('.');
                    if(lastDot!=-1 && xmlfile.Length - lastDot ==4)
                        ext="*" + xmlfile.Substring(lastDot);

                    // A caller-supplied defaultFile skips the search for the latest file.
                    if (defaultFile == null)
                        defaultFile = getLatestFile(xmlfile, ext);
                    vals = readFileXML(defaultFile, int.Parse(type[2]), tr);
                }
                else
                {
                    MessageBox.Show("This version of Crystal is not configured for this machine.  Please call customer support for more information.");
                    vals = null;
                }
            }
            catch (Exception exc2)
            {
                normeto.opti.utilities.Logger.WriteError(exc2);
                // After the user presses Cancel once, later import failures are only logged.
                if (!ignoreErrors)
                    if (DialogResult.Cancel == MessageBox.Show("A problem occurred while importing. " + exc2 + "\r\nPress Cancel to Avoid Future Machine Error Prompts.", "Unable to import from machine", MessageBoxButtons.OKCancel))
                        ignoreErrors = true;

                vals = null;
            }

            return vals;
        }

        private string getInsName(int insid)
        {
            // Returns "" for an id of 0 or an unknown id.
            normeto.libs.Insurance ins2 = getInsurance(insid);
            if (ins2 == null) return "";
            return ins2.ToString();
        }

        private normeto.libs.Insurance getInsurance(int insid)
        {
            // An id of 0 returns null without loading anything.
            if (insid != 0)
            {
                // The full insurance list is loaded once into `ins` and reused by all later
                // lookups, which search it linearly by insid.
                if (ins == null)
                {
                    ins = admin.getInsurances();
                }

                for (int i = 0; i < ins.Length; i++)
                {
                    if (insid == ins[i].insid)
                    {
                        return ins[i];
                    }
                }
            }
            return null;
        }

        public string getLatestFile(string filename, string ext)
        {
            return normeto.libs.File.getLatestFile(filename, ext);
        }

        /// <summary>
        /// Returns the license number of the selected Employee. It returns "" when the selection is
        /// not an Employee or when reading it throws.
        /// </summary>
        public string getLiscNum()
        {
            try
            {
                if (providerCmbBx.SelectedItem is Employee)
                    return ((Employee)providerCmbBx.SelectedItem).liscnum;
            }
            catch (Exception exc)
            {
                normeto.opti.utilities.Logger.WriteError(exc);
            }

            return "";
        }

        /// <summary>
        /// Joins the second column of each list-view row with commas, for example rows "A" and "B"
        /// give "A,B". When the list is empty or its first cell is blank, it returns "None" if the
        /// no-entries field reads "Yes", and "" otherwise. It also returns "" when the field is
        /// missing, not on a page, or has no control.
        /// </summary>
        private string getLVShortStr(int listviewID, int nocheckboxID)
        {
            Field f = getField(fields, listviewID);
            if (f != null)
            {
                int pagenum = f.default_page;

                if (pagenum == -1)
                {
                    return "";
                }

                Control c = findControl(f.fid, pagenum);
                if (c == null)
                {
                    return "";
                }

                ListView lv = (ListView)c;
                // A first row with an empty first cell is treated as an empty list.
                if (lv.Items.Count != 0 && !(lv.Items[0].SubItems[0].Text.Equals("")))
                {
                    StringBuilder list = new StringBuilder();
                    for (int i = 0; i < lv.Items.Count; i++)
                    {
                        if (i > 0)
                        {
                            list.Append(',');
                        }
                        list.Append(lv.Items[i].SubItems[1].Text);
                    }
                    return list.ToString();
                }
                else if (getFieldVal(nocheckboxID).Equals("Yes"))
                {
                    return "None";
                }
            }

            return "";
        }

        /// <summary>
        /// num is 1-based into importMachsMI. The menu tag holds "machineId,file", so
        /// "12,C:\out.xml" gives machine 12 and file "C:\out.xml". A null tag or any exception
        /// yields "".
        /// </summary>
        private string getMachineVal(int num, int loc)
        {
            MenuItem mi;
            string txt;
            int comma, man_id;
            string file;

            try
            {
                mi = importMachsMI[num - 1];
                if (mi.Tag == null) return "";

                txt = mi.Tag.ToString();
                comma = txt.IndexOf(',');
                if (comma == -1) comma = txt.Length;
                man_id = int.Parse(txt.Substring(0, comma));
                file = "";
                if (comma != -1)
                    file = txt.Substring(comma + 1);

                Machine m;
                // The last machine is cached in `old`, so repeated calls for the same id skip the
                // admin fetch.
                if (old != null && man_id == old.macid)
                    m = old;
                else
                    m = admin.getMachine(man_id);

                old = m;
                // The zero-based menu index is passed along with the file, the machine and loc.
                return importMachineVal(file, m, loc, num - 1);
            }
            catch (System.Exception exc2)
            {
                normeto.opti.utilities.Logger.WriteError(exc2);
                return "";
            }
        }

        private MedComp getMedComp(string sts, bool prompts)
        {
            // With this overload, the prompts flag also decides whether the Rslip is regenerated.
            return getMedComp(sts, prompts, prompts);
        }
        /// <summary>
        /// When generateRslip is set, it loads the account's slip or starts one dated today,
        /// assigns the current doctor, fills it through generateRSLIP, and saves it only if it is
        /// not empty. It then builds the MedComp XML by appending fragments in a fixed order:
        /// flags, referral, slip markers, the caller's sts, drug list, diagnosis XML, then one
        /// entry per field control.
        /// </summary>
        private MedComp getMedComp(string sts, bool prompts, bool generateRslip)
        {
            int dr = getDoctorID();
            if (generateRslip)
            {
                Utilities.closeRslip();
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                Rslip r = admin.getRslip(acctid, ref alAddWrap);
                if (r == null)
                {
                    r = new Rslip(acctid, 0, DateTime.Today, true, "", "", "", 0, getDoctorID());
                }
                else
                {
                    // In the CALVOZA version an open slip from a different day than the exam is
                    // closed, and a new one dated to the exam is started.
                    if (CrystalGUI.currentVersion == CrystalGUI.Version.CALVOZA && !getMedRecDate().GetValueOrDefault().Date.Equals(r.Day.GetValueOrDefault().Date))
                    {
                        // The old slip is closed before the replacement is created, so an open
                        // slip and a new one do not exist side by side.
                        admin.closeRslip(r);
                        r = new Rslip(acctid, 0, getMedRecDate(), true, "", "", "", 0, getDoctorID());
                    }

                    r.empid = dr;
                }

                generateRSLIP(r);
                if (!r.isEmpty())
                {
                    admin.createRslip(r);
                }
            }

            StringBuilder stb = new StringBuilder();

            stb.Append(CNIcomponent.makexml(ignorePqrsPrompts, "ignorePqrsPrompts"));

            // Referral elements are written only when a referral is current. The rfbc_rslip marker
            // is always "1".
            if (current_rbc != null)
            {
                stb.Append(CNIcomponent.makexml(current_rbc.rfid.ToString(), "rfbc"));
                stb.Append(CNIcomponent.makexml("1", "rfbc_rslip"));
            }

            stb.Append(CNIcomponent.makexml(already_added_to_rslip_diag, "diag_rslip"));
            stb.Append(CNIcomponent.makexml(already_added_to_rslip_bill, "bill_rslip"));
            stb.Append(CNIcomponent.makexml(already_added_to_rslip_notes, "notes_rslip"));

            if (sts != null)
            {
                stb.Append(sts);
            }


            if (getComp().useNewDrugRX)
            {
                // In the new-drug mode, the medication list control with id -5 on the drug tab
                // supplies its Text.
                CNIMedList cmedl = (CNIMedList)findControl(-5, 0, null, tp_drug);
                if (cmedl != null)
                {
                    stb.Append(CNIcomponent.makexml(cmedl.Text, "drug_med_xml"));
                }
            }
            if (diagStatusXML != null) stb.Append(diagStatusXML);
            if (diagTypeXML != null) stb.Append(diagTypeXML);
            if (diagSnomedXML != null) stb.Append(diagSnomedXML);
            IEnumerable<FieldContainer> fcL = null;

            if (mcExpando != null)
            {
                // The container list is read under its lock. The filter keeps visible fields that
                // are placed on an existing tab, have at least one control, and have a type not
                // listed in ignoreFieldTypes.
                lock (((MedCompExpando)mcExpando).container.LockObj)
                {
                    fcL = ((MedCompExpando)mcExpando).container.List.Where(f => f != null && f.field != null && f.fieldControls != null
                                && f.field.visible && f.field.default_page != -1 &&
                                f.field.default_page < this.TabControl1.TabCount && f.fieldControls.Count > 0
                                    && !ignoreFieldTypes.Contains(f.field.type));
                }
            }
            // Without an expando, fcL stays null and no field entries are written.
            foreach (FieldContainer fc in fcL ?? Enumerable.Empty<FieldContainer>())
            {
                try
                {
                    // Only the first control of each field is serialized.
                    var c = fc.fieldControls.First().Value;
                    // The family-history table (-76) writes its serialized FamilyHistory from the
                    // control's Tag. Serialization errors are ignored, and the control then
                    // continues through the generic handling below.
                    if (fc.field.type == Field.FieldType.TABLE && fc.field.fid == -76)
                    {
                        if (c != null)
                        {
                            FamilyHistory fh = c.Tag as FamilyHistory;
                            if (fh != null)
                            {
                                try
                                {
                                    stb.Append(CNIcomponent.makexml(fh.Serialize(), fc.field.fid.ToString()));

                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }


					if (c != null)
                    { 
                        // Disabled controls contribute nothing.
                        if (!c.Enabled)
                        {
                            continue;
                        }

                        // Checkboxes write their checked state, picture boxes their image id, and
                        // grids and the billing, participant and care-team controls their Text.
                        // Procedure, intervention, smoking-status and implantable-device controls
                        // write nothing here.
                        if (c is CheckBox)
                        {
                            stb.Append(CNIcomponent.makexml(((CheckBox)c).Checked, fc.field.fid.ToString()));
                        }
                        else if (c is PictureBox)
                        {
                            stb.Append(CNIcomponent.makexml(((CNIPictureBox)c).getImg_id(), fc.field.fid.ToString()));
                        }
                        else if (c is NORMETONumericUpDown)
                        {
                            // Numeric up-downs are written only when their helper tag marks them
                            // as edited, so untouched values are left out.
                            if (c.Tag is MedCompControlHelp && ((MedCompControlHelp)c.Tag).edited == true)
                            {
                                stb.Append(CNIcomponent.makexml(((NumericUpDown)c).Value.ToString(), fc.field.fid.ToString()));
                            }
                        }
                        else if (c is DataGridView)
                        {
                            stb.Append(CNIcomponent.makexml(c.Text, fc.field.fid.ToString()));
                        }
                        else if (c is BillingGridControl ||

                                c is ParticipantCtrl ||

                                c is CareTeamCtrl)
                            stb.Append(CNIcomponent.makexml(c.Text, fc.field.fid.ToString()));
                        else if (c is ProcedureCtrl ||
                                c is InterventionCtrl ||
                                c is SmokingStatusCtrl ||
                                c is ImplantableDeviceCtrl)
                        {
                        }
                        else
                        {
                            // An unfocused read-only text box is skipped unless it belongs to one
                            // of the clod, clos, spod or spos lists.
                            if (c is TextBox && !c.Focused)
                            {
                                if (((TextBox)c).ReadOnly && !(clod != null && clod.Contains((TextBox)c)) &&
                                    !(clos != null && clos.Contains((TextBox)c)) &&
                                    !(spod != null && spod.Contains((TextBox)c)) &&
                                    !(spos != null && spos.Contains((TextBox)c)))
                                {
                                    continue;
                                }
                            }
                            // Empty text writes no value element.
                            if (!String.IsNullOrEmpty(c.Text)) stb.Append(CNIcomponent.makexml(c.Text, fc.field.fid.ToString()));
                            // Besides its text, each field also gets a "<fid>r" element holding
                            // its SelectableItem code array. The ids in this list are excluded.
                            // For example, fid -30 writes only its text, while a field with fid
                            // -10 also writes "-10r".
                            if (!(fc.field.fid != -30 && fc.field.fid != -29 && fc.field.fid != -44 && fc.field.fid != -31 &&
        fc.field.fid != -55 && fc.field.fid != -138 && fc.field.fid != -140 && fc.field.fid != -180 && fc.field.fid != -181
        && fc.field.fid != -142 && fc.field.fid != -143 && fc.field.fid != -144 && fc.field.fid != -145 && fc.field.fid != -146 && fc.field.fid != -191
        && fc.field.fid != -147 && fc.field.fid != -148 && fc.field.fid != -152 && fc.field.fid != -153 && fc.field.fid != -151
        && fc.field.fid != -168 && fc.field.fid != -35 && fc.field.fid != -188 && fc.field.fid != -183 && fc.field.fid != -171 &&
        fc.field.fid != -189 && fc.field.fid != -182 && fc.field.fid != -179 && fc.field.fid != -190 && fc.field.fid != -186 &&
        fc.field.fid != -172 && fc.field.fid != -173 && fc.field.fid != -174 && fc.field.fid != -175 && fc.field.fid != -176)
                                || fc.field.fid == -177)
                            {
								stb.Append(CNIcomponent.makexml(Utilities.toString(SelectableItem.getCodeArray((TextBox)c)), fc.field.fid + "r"));
							}
                            // The smoking level (-44) is written instead as "-44r2", with each
                            // code passed through convertLang.
                            if (fc.field.fid == -44)//smoking level
                            {
                                string[] codes = SelectableItem.getCodeArray((TextBox)c);
                                for (int i = 0; i < codes.Length; i++)
                                    codes[i] = SelectableItem.convertLang(codes[i]);

                                stb.Append(CNIcomponent.makexml(Utilities.toString(codes), fc.field.fid + "r2"));
                            }
                        }
					}
                }
                catch (Exception exc)
                {
                    // A failure on one field is logged and shown, and the loop continues with the
                    // next field.
                    normeto.opti.utilities.Logger.WriteError(exc);
                    MessageBox.Show("GarteLix encountered an error saving a field.\n\n" + exc);
                }
            }

            // The template id is stored both on the object and in the XML "template" element. An
            // addendum is added only when addendumData is not empty.
            MedComp r3 = new MedComp(acctid, getMedRecDate(), dr, stb.ToString(), complete, endDateTime, mcFiColl);
            r3.templateid = savetemplatid;
            if (!string.IsNullOrEmpty(addendumData))
                r3.addAddendum(addendumData);
            r3.xml = CNIcomponent.updateXML(r3.xml, "template", savetemplatid);
            return r3;
        }

        private string getMedicationShortStr()
        {
            // Uses the medication list (-6) together with its no-medications field (-61).
            return getLVShortStr(-6, -61);
        }

        private string getMedicationsStr()
        {
            // Returns field -6 when it is not empty. Otherwise both remaining branches return the
            // same text.
            string natvalstr = getFieldVal(-6);
            if (!natvalstr.Equals(""))
            {
                return natvalstr;
            }
            else if (getFieldVal(-61).Equals("Yes"))
            {
                return "No Medications Reported";
            }

            return "No Medications Reported";
        }

        private DateTime? getMedRecDate()
        {
            return editDate;
        }

        private string getNonABBclrx()
        {
            // Takes the contact-lens XML of the current tab, sets "abb" to false, and joins the OD
            // and OS summaries with a space.
            string clxml = CNIcomponent.updateXML(CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab), "abb", false);
            return MedComp.getCLSummary(clxml, normeto.libs.MedComp.eyeType.OD) + " " + MedComp.getCLSummary(clxml, normeto.libs.MedComp.eyeType.OS);



        }

        private normeto.libs.Patient getPat(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // The patient is loaded once into `pat`. alAddWrap is non-null only on the call that
            // loads it.
            if (pat == null)
                pat = admin.getPatient(acctid, out alAddWrap);

            return pat;
        }

        private string getPatientBloodPressure()
        {
            // For example, fields -19 and -20 holding 120 and 80 give "120 / 80".
            return getFieldVal(-19) + " / " + getFieldVal(-20);
        }

        private string getPatientHeight()
        {
            return getFieldVal(-14) + " ft " + getFieldVal(-15) + " in";
        }

        private string getPatientHeightCM()
        {
            // Feet come from -14 and inches from -15, and unparsable values count as 0. Both zero
            // gives "". Example: 5 ft 10 in is 70 in × 2.54, which gives 177.8.
            int height = 0;
            int.TryParse(getFieldVal(-14), out height);
            int inch = 0;
            int.TryParse(getFieldVal(-15), out inch);
            if (height == 0 && inch == 0)
                return "";
            int sum = (height * 12) + inch;
            return ((double)Math.Round((sum * 2.54), 1)).ToString();
        }

        private string getPatientWeight()
        {
            // Appends " lbs" to getWeightKG's value.
            return getWeightKG() + " lbs";
        }

        private string getPatName(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            normeto.libs.Patient p = getPat(out alAddWrap);
            // Clears the nickname on the cached patient object, so the change lasts for later
            // getPat calls, and drops the audit wrapper.
            if (admin.hideNickname)
            {
                alAddWrap = null;
                p.patient_nickname = "";
            }
            return p.getName(ref alAddWrap);
        }

        /// <summary>
        /// The returned array holds the LinkedFields patient values, then the start date, then the
        /// provider, then one entry per field in the order of the fields array. Audit wrappers are
        /// collected into alAddWrapList.
        /// </summary>
        private string[] getPatRecVals(bool useLabels, bool recursive, bool getportal, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            AuditLog_RecordAction.AddWrapper alAddWrap;
            normeto.libs.Patient pat = getPat(out alAddWrap);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Patient Demographics", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Document });
            ValneVo.Add(ref alAddWrapList, alAddWrap);
            string[][] defaults = admin.readPatientDefaults();
            // Resolves the patient's six insurance slots, numbered 0 to 5.
            normeto.libs.Insurance i1 = getInsurance(pat.getInsuranceNameWithPlan(0));
            normeto.libs.Insurance i2 = getInsurance(pat.getInsuranceNameWithPlan(1));
            normeto.libs.Insurance i3 = getInsurance(pat.getInsuranceNameWithPlan(2));
            normeto.libs.Insurance i4 = getInsurance(pat.getInsuranceNameWithPlan(3));
            normeto.libs.Insurance i5 = getInsurance(pat.getInsuranceNameWithPlan(4));
            normeto.libs.Insurance i6 = getInsurance(pat.getInsuranceNameWithPlan(5));
            Employee emp = getEmp();
            string[] referral = LinkedFields.getProRefInfo(pat.acctid, pat.getReferral(), defaults, true, out alAddWrap);
            string[] priProvider = LinkedFields.getProRefInfo(pat.acctid, pat.getValue(Patient.pfields.PRIMARY_PROVIDER), defaults, false, out alAddWrap);
            string[] patVals = LinkedFields.getPatValues(pat, emp, null, i1, i2, i3, referral, admin, i4, i5, i6, priProvider, getportal, null, ref alAddWrap);
            ValneVo.Add(ref alAddWrapList, alAddWrap);

            List<string> patRecvalues = new List<string>();
            for (int i = 0; i < patVals.Length; i++)
            {
                patRecvalues.Add(patVals[i]);
            }

            DateTime? startDt = null;
            // When onTop, the current record date is used. Otherwise the start text box is parsed
            // as "MM/dd/yyyy h:mm tt".
            if (onTop)
                startDt = getMedRecDate();
            else
            {
                startDt = DateTimeHelpers.Parse(mrStartDateTimeTB.Text, "MM/dd/yyyy h:mm tt");
            }
            patRecvalues.Add(NORMETOAdmin.displayDate(startDt, "MM/dd/yyyy h:mm tt"));
            Employee provider = getEmp();
            if (provider != null)
            {
                patRecvalues.Add(provider.ToString(false, true, true));
            }
            else
            {
                patRecvalues.Add("");
            }

            for (int i = 0; i < fields.Length; i++)
            {
                string str;
                // onTop reads the field's current value; otherwise its old value is read.
                if (onTop)
                    str = getFieldVal(fields[i].fid);
                else
                    str = getOldFieldVal(fields[i].fid);
                // In recursive mode, an empty value is taken from the first comp, in array order,
                // whose date is strictly earlier than the start date and which has a value.
                // Example: with a start of 03/10, a comp dated 03/09 is used but one dated 03/10
                // is skipped.
                if (recursive && string.IsNullOrEmpty(str))
                {
                    for (int j = 0; j < comps.Length; j++)
                    {
                        if (DateTime.Compare(startDt.Value.Date, comps[j].startDateTime.Value.Date) == 1)
                        {
                            str = comps[j].getValue(fields[i].fid);
                            if (!string.IsNullOrEmpty(str))
                            {
                                break;
                            }
                        }
                    }
                }

                // Empty values still add an entry, so positions stay aligned with fields. With
                // labels, an entry reads "text:value".
                if (string.IsNullOrEmpty(str))
                    patRecvalues.Add(string.Empty);
                else if (useLabels)
                    patRecvalues.Add(fields[i].text + ":" + str);
                else
                    patRecvalues.Add(str);
            }

            return patRecvalues.ToArray();
        }


    }
}
