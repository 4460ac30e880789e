/*
 * Collects field values, page layout data and helper lookups for the record page, and pulls
 * readings from configured import machines. Most lookups start from the `fields` array: a field's
 * id and default page locate its control through findControl, and the control's type decides how
 * its value is turned into text. Several getters cache their first result in instance fields (drug
 * lists, EyeCor paths, insurances, the last machine). Machine import picks a reader from a
 * configuration array and turns failures into null after logging them. Layout capture walks the
 * controls on each tab of the first tab control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net.Mail;
using normeto.libs;
using normeto.opti.utilities;
using Callaren;

namespace Insight3 {
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage {

        /// <summary>
        /// Builds the drug pick list once and caches it in drugF9s. A null medication list becomes
        /// an empty array; otherwise all medications go into a single row. The empty result is
        /// cached too, so the list is not fetched again while drugF9s stays set.
        /// </summary>
        Object[][] getDrugF9s() {
            if (drugF9s == null) {
                List<MedicationOrder> meds = formularyWrapper.listMedications();
                if (meds == null) {
                    drugF9s = new object[0][];
                } else {
                    drugF9s = new object[][] { meds.ToArray() };
                }
            }
            return drugF9s;
        }
        /// <summary>
        /// Reads up to four free-text note pairs from the drug tab. Pair i uses field ids 43 + 5i
        /// and the id after it (43/44, 48/49, 53/54, 58/59). Each pair is joined with CRLF and
        /// trimmed. The note is kept only if something is left after trimming. With the new drug RX
        /// option on, no notes are read at all.
        /// </summary>
        private string[] getDrugNotes() {
            if (company.useNewDrugRX) {
                return new string[0];
            }
            TabPage tp = getDrugTab();
            List<string> notes = new List<string>();
            for (int i = 0; i < 4; ++i) {
                try {
                    int fid = 43 + (i * 5);
                    // Trimming after the join means a pair with both boxes empty becomes "" and is
                    // skipped.
                    string note = new StringBuilder().Append(findControl(fid, 0, null, tp, null).Text).Append("\r\n").Append(findControl(fid + 1, 0, null, tp, null).Text).ToString().Trim();
                    if (!note.Equals("")) {
                        notes.Add(note);
                    }
                }
                catch (Exception e1) {
                    Logger.WriteError(e1);
                }
            }
            // Both branches give an array; the empty case never returns null.
            if (notes.Count == 0) {
                return new string[0];
            } else {
                return notes.ToArray();
            }
        }
        /// <summary>
        /// Finds the page that holds drug fields by scanning the names entries whose drug flag is
        /// set. When tabs are on top, the tabControl1 page at the same index is used. Otherwise the
        /// tabControl2 tab whose text equals the entry's sc_name is used, and later drug entries
        /// are tried if none match. Returns null when names is null or nothing matches.
        /// </summary>
        private TabPage getDrugTab() {
            if (names != null)
                for (int i = 0; i < names.Length; ++i) {
                    if (names[i].drug) {
                        if (onTop) {
                            return tabControl1.TabPages[i];
                        } else {
                            for (int j = 0; j < tabControl2.TabCount; ++j) {
                                if (string.Equals(names[i].sc_name, tabControl2.TabPages[j].Text)) {
                                    return tabControl2.TabPages[j];
                                }
                            }
                        }
                    }
                }
            return null;
        }
        /// <summary>
        /// Linear, case-sensitive lookup by name in the static help list. The first match wins and
        /// null means none was found.
        /// </summary>
        private EyeCorHelp getECHelpFromName(string name) {
            for (int i = 0; i < EyeCorHelp.eyecorhelps.Length; ++i) {
                if (string.Equals(EyeCorHelp.eyecorhelps[i].name, name)) {
                    return EyeCorHelp.eyecorhelps[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Prefers the provider combo's selected item. If that is not an Employee, it falls back to
        /// an Employee stored in the combo's Tag.
        /// </summary>
        private Employee getEmp() {
            if (providerCmbBx.SelectedItem is Employee) {
                return (Employee)providerCmbBx.SelectedItem;
            } else if (providerCmbBx.Tag is Employee) return (Employee)providerCmbBx.Tag;
            return null;
        }
        /// <summary>
        /// If the current employee is an admin, return null.
        /// </summary>
        private Employee getEmpLoggedIn() {
            // A security access level of 0 gives null; any other level gives admin.currentEmp.
            if (admin.getSecurityAccess() == 0)
                return null;
            return admin.currentEmp;
        }
        /// <summary>
        /// Cached after the first lookup. The ini setting is tried first, then value "b" from the
        /// EyeCor XML. If both give null the field stays null and the lookup runs again on the next
        /// call.
        /// </summary>
        private string getEyeCorDir() {
            if (eyeCorDir == null) {
                string strIni = IniSettings.GetIniValue<string>(IniSettings.Settings.EyeCorDir);
                if (strIni == null)
                    strIni = CNIcomponent.getStrFromXML(admin.readEyeCor(), "b");
                eyeCorDir = strIni;
            }
            return eyeCorDir;
        }

        /// <summary>
        /// Cached like getEyeCorDir, but with a fixed default program name, so it is looked up at
        /// most once.
        /// </summary>
        private string getEyeCorExec() {
            if (eyeCorExec == null) {
                string strIni = IniSettings.GetIniValue<string>(IniSettings.Settings.EyeCor_Exec);
                if (strIni == null)
                    strIni = "eyecorstart.exe";
                eyeCorExec = strIni;
            }
            return eyeCorExec;
        }

        /// <summary>
        /// Cached with a fixed default folder when the ini has no value, so it resolves at most
        /// once.
        /// </summary>
        private string getEyeCorLocal() {
            if (eyeCorLocal == null) {
                string strIni = IniSettings.GetIniValue<string>(IniSettings.Settings.EyeCor_Local);
                if (strIni == null)
                    strIni = @"c:\nteon\Contacts-Resource";
                eyeCorLocal = strIni;
            }
            return eyeCorLocal;
        }

        /// <summary>
        /// Returns the values of the first entry whose fid matches, or null when none does.
        /// </summary>
        private string[][] getF9s(F9s[] f9s, int fid) {
            for (int i = 0; i < f9s.Length; ++i) {
                if (f9s[i].fid == fid) {
                    return f9s[i].vals;
                }
            }
            return null;
        }
        /// <summary>
        /// Linear search by fid. A null array or no match gives null; with duplicate fids the first
        /// one wins.
        /// </summary>
        private Field getField(Field[] fs, int fid) {
            if (fs != null) {
                for (int i = 0; i < fs.Length; ++i) {
                    if (fs[i].fid == fid) {
                        return fs[i];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Captures the position, size, colors, font and tab order of the numbered controls on
        /// every tab of tabControl1, skipping tabs whose names entry has pres set. If names is
        /// null, no tab qualifies and the result is empty. Each FieldPage records the tab index and
        /// the id parsed from the control's name.
        /// </summary>
        private FieldPage[] getFieldPages() {
            List<FieldPage> fieldPages = new List<FieldPage>();
            if (tabControl1 != null) {
                for (int i = 0; i < tabControl1.TabCount; ++i) {
                    if (names != null && !names[i].pres) {
                        TabPage page = tabControl1.TabPages[i];
                        // AutoScroll is switched off while locations are read and switched back on
                        // afterwards. Every processed page therefore ends with AutoScroll on,
                        // whatever it was before.
                        page.AutoScroll = false;
                        for (int x = 0; x < page.Controls.Count; ++x) {
                            try {
                                Control c = page.Controls[x];
                                int backColor = FieldPage.getBackColor(c);
                                int id;
                                // The id is whatever follows the first three characters of the
                                // name. For example "mc_7" gives 7. Names whose remainder is not
                                // an integer are skipped.
                                if (c.Name.Length >= 3 && int.TryParse(c.Name.Substring(3), out id)) {
                                    if (c is GroupBox || c is Panel) {
                                        FieldPage fp = new FieldPage(i, id, c.Location.X, c.Location.Y, 0, 0, c.Width, c.Height, backColor, c.ForeColor.ToArgb(), c.Font, null, 0, 0);
                                        fp.index = c.TabIndex;
                                        AddFieldPageToAL(fieldPages, fp);
                                    } else if (c is Label) {
                                        Control comp = normeto.libs.MedComp.findItem("mc_" + id, page);
                                        Point p = new Point(0, 0);
                                        int w = 0;
                                        int bc = 0;
                                        int fc = 0;
                                        int h = 0;
                                        Font f = null;
                                        if (comp != null) {
                                            p = comp.Location;
                                            w = comp.Width;
                                            h = comp.Height;
                                            bc = FieldPage.getBackColor(comp);
                                            fc = comp.ForeColor.ToArgb();
                                            f = comp.Font;
                                        }
                                        FieldPage fp = new FieldPage(i, id, c.Location.X, c.Location.Y, p.X, p.Y, w, h, backColor, c.ForeColor.ToArgb(), c.Font, f, bc, fc);
                                        fp.index = c.TabIndex;
                                        if (comp != null) {
                                            fp.index = comp.TabIndex;
                                            string text = comp.Text;
                                            // If the companion's text starts with a number
                                            // followed by a space, that number replaces the tab
                                            // index as the sort index. For example "12 Pulse"
                                            // gives index 12.
                                            int ind = text.IndexOf(" ");
                                            if (ind != -1) {
                                                int newInd;
                                                if (int.TryParse(text.Substring(0, ind), out newInd)) {
                                                    fp.index = newInd;
                                                }
                                            }
                                        }
                                        AddFieldPageToAL(fieldPages, fp);
                                    } else if (c is CheckBox) {
                                        FieldPage fp = new FieldPage(i, id, c.Location.X, c.Location.Y, 0, 0, c.Width, c.Height, backColor, c.ForeColor.ToArgb(), c.Font, null, 0, 0);
                                        fp.index = c.TabIndex;
                                        // Check boxes and the other control types below can carry
                                        // a TextBox in Tag. A leading "number space" in that text
                                        // overrides the tab index the same way as for labels.
                                        if (c.Tag is TextBox) {
                                            string text = ((TextBox)c.Tag).Text;
                                            int ind = text.IndexOf(" ");
                                            if (ind != -1) {
                                                int newInd;
                                                if (int.TryParse(text.Substring(0, ind), out newInd)) {
                                                    fp.index = newInd;
                                                }
                                            }
                                        }
                                        AddFieldPageToAL(fieldPages, fp);
                                    } else if (c is PictureBox || c is Button || c is ListView || c is DataGridView || c is Callaren.CarePlan || c is BillingGridControl || c is Callaren.CodeUserCtrl || c is Callaren.ParticipantCtrl || c is Callaren.CareTeamCtrl || c is Callaren.ProcedureCtrl || c is Callaren.InterventionCtrl || c is Callaren.DiagnosticStudyCtrl || c is Callaren.VitalSignCtrl || c is Callaren.SmokingStatusCtrl || c is Callaren.ImplantableDeviceCtrl || c is Callaren.DeviceCtrl || c is NORMETOPicPanel) {
                                        FieldPage fp = new FieldPage(i, id, c.Location.X, c.Location.Y, c.Height, 0, c.Width, c.Height, backColor, c.ForeColor.ToArgb(), c.Font, null, 0, 0);
                                        fp.index = c.TabIndex;
                                        if (c.Tag is TextBox) {
                                            string text = ((TextBox)c.Tag).Text;
                                            int ind = text.IndexOf(" ");
                                            if (ind != -1) {
                                                int newInd;
                                                if (int.TryParse(text.Substring(0, ind), out newInd)) {
                                                    fp.index = newInd;
                                                }
                                            }
                                        }
                                        AddFieldPageToAL(fieldPages, fp);
                                    }
                                }
                            } catch (SystemException e1) {
                                Logger.WriteError(e1);
                            }
                        }
                        page.AutoScroll = true;
                    }
                }
            }
            return fieldPages.ToArray();
        }
        /// <summary>
        /// Returns the value of the field.
        /// </summary>
        private string getFieldVal(int fid) {
            // Looks the field up in the page's own fields array; an unknown fid ends up as "".
            Field field = getField(fields, fid);
            return getFieldVal(field);
        }
        /// <summary>
        /// Returns the code of a field, like SelectableItem.getCode
        /// </summary>
        private string getFieldCode(int fid) {
            Field field = getField(fields, fid);
            return getFieldCode(field);
        }
        /// <summary>
        /// Returns the value of the field, using the Code method instead of the Text method.
        /// </summary>
        private string getFieldCode(Field field) {
            if (field == null) {
                return "";
            }
            int page = field.default_page;
            if (page == -1) {
                return "";
            }
            Control box = findControl(field.fid, page, null, null, null);
            if (box == null) {
                return "";
            }
            if (box is TextBox) {
                return SelectableItem.getCode((TextBox)box);
            } else if (box is ComboBox) {
                return SelectableItem.getCode((ComboBox)box);
            } else return box.Text;
        }
        /// <summary>
        /// Returns the Control object associated with the field.
        /// </summary>
        private Control getFieldBox(Field field) {
            // Returns null for a null field or one with default page -1. Otherwise it returns the
            // control findControl locates by fid on that page.
            if (field == null)
                return null;
            int page = field.default_page;
            if (page == -1)
                return null;
            Control box = null;
            if (field.type.Equals(Field.FieldType.drughistlist) || field.type.Equals(Field.FieldType.button) || field.type.Equals(Field.FieldType.panel)) {
                box = findControl(field.fid, page, null, null, null);
            } else if (field.type.Equals(Field.FieldType.checkbox)) {
                box = findControl(field.fid, page, null, null, null);
            } else {
                box = findControl(field.fid, page, null, null, null);
            }
            return box;
        }
        /// <summary>
        /// Returns the value of the field.  It converts it from whatever it is in the text box to a human readable form.
        /// </summary>
        private string getFieldVal(Field field) {
            // Never returns null: a missing field or control gives "". A check box gives "YES" or
            // "NO". A plain ListView goes through this class's listViewToString. Grid-based
            // controls expose an inner GridField whose ListView is flattened by
            // MedComp.listViewToString. Anything else returns its Text.
            if (field == null) {
                return "";
            }
            Control box = getFieldBox(field);
            if (box == null) {
                return "";
            }
            if (box is CheckBox) {
                if (((CheckBox)box).Checked) {
                    return "YES";
                }
                else return "NO";
            } else if (box is ListView) {
                ListView lv = (ListView)box;
                return listViewToString(lv);
            } else if (box is GridField) {
                ListView lv = ((GridField)box).getListView();
                return MedComp.listViewToString(lv);
            } else if (box is BillingGridControl) {
                BillingGridControl bg = (BillingGridControl)box;
                ListView lv = ((GridField)bg.BillGF).getListView();
                return MedComp.listViewToString(lv);
            } else if (box is ParticipantCtrl) {
                ParticipantCtrl pg = (ParticipantCtrl)box;
                ListView lv = ((GridField)pg.ParticipantGF).getListView();
                return MedComp.listViewToString(lv);
            } else if (box is CareTeamCtrl) {
                CareTeamCtrl pg = (CareTeamCtrl)box;
                ListView lv = ((GridField)pg.CareTeamGF).getListView();
                return MedComp.listViewToString(lv);
            } else if (box is VitalSignCtrl) {
                VitalSignCtrl vsc = (VitalSignCtrl)box;
                ListView lv = ((GridField)vsc.VitalSignGF).getListView();
                return MedComp.listViewToString(lv);
            }
            return box.Text;
        }
        /// <summary>
        /// Returns the contents of a field by looking at the controls on the second tab control.
        /// </summary>
        private string getOldFieldVal(int fid) {
            // Scans every tab of tabControl2 in order and uses the first control whose name ends
            // in "_" plus the fid. Names starting with "lb" or "ot" are excluded. The control is
            // converted to text with the same rules as getFieldVal. Returns "" when no control
            // matches.
            for (int i = 0; i < tabControl2.TabCount; ++i) {
                for (int j = 0; j < tabControl2.TabPages[i].Controls.Count; ++j) {
                    if (!(tabControl2.TabPages[i].Controls[j].Name.StartsWith("lb")) && !(tabControl2.TabPages[i].Controls[j].Name.StartsWith("ot")) && tabControl2.TabPages[i].Controls[j].Name.EndsWith("_" + fid.ToString())) {
                        Control box = tabControl2.TabPages[i].Controls[j];
                        if (box != null) {
                            if (box is CheckBox) {
                                if (((CheckBox)box).Checked) {
                                    return "YES";
                                }
                                return "NO";
                            } else if (box is ListView) {
                                ListView lv = (ListView)box;
                                return listViewToString(lv);
                            } else if (box is GridField) {
                                ListView lv = ((GridField)box).getListView();
                                return MedComp.listViewToString(lv);
                            } else if (box is BillingGridControl) {
                                BillingGridControl bg = (BillingGridControl)box;
                                ListView lv = ((GridField)bg.BillGF).getListView();
                                return MedComp.listViewToString(lv);
                            } else if (box is ParticipantCtrl) {
                                ParticipantCtrl pg = (ParticipantCtrl)box;
                                ListView lv = ((GridField)pg.ParticipantGF).getListView();
                                return MedComp.listViewToString(lv);
                            } else if (box is CareTeamCtrl) {
                                CareTeamCtrl pg = (CareTeamCtrl)box;
                                ListView lv = ((GridField)pg.CareTeamGF).getListView();
                                return MedComp.listViewToString(lv);
                            } else if (box is VitalSignCtrl) {
                                VitalSignCtrl vsc = (VitalSignCtrl)box;
                                ListView lv = ((GridField)vsc.VitalSignGF).getListView();
                                return MedComp.listViewToString(lv);
                            }
                            return box.Text;
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the fieldId of the first field with the specified type.
        /// </summary>
        private int getFirstBlankField(Field.FieldType type) {
            // A minimum of -1 accepts any field whose link is 0 or more.
            return getFirstBlankField(type, -1);
        }

        /// <summary>
        /// Returns the fieldId of the first field with the specified type.
        /// </summary>
        private int getFirstBlankField(Field.FieldType type, int minNum) {
            // The link number found is thrown away; only the field id is returned.
            int? blank = null;
            return getFirstBlankField(type, null, ref blank, minNum);
        }

        /// <summary>
        /// Among placed fields of the given type whose link_row equals the target row (0 when none
        /// is given) and whose link is above the minimum, it picks the blank one with the lowest
        /// link. It returns that field's fid, or -1, and writes the link into resultLink only when
        /// a field is found. Blank means Text is exactly "", so whitespace counts as filled. For
        /// example, blanks with links 3, 1, 2 in array order: 3 is taken, then 1 replaces it, then
        /// 2 is rejected, so the fid for link 1 is returned.
        /// </summary>
        private int getFirstBlankField(Field.FieldType type, int? targetLinkRow, ref int? resultLink, int minFieldTypeNum) {
            int result = -1;
            int ind2 = -1;
            int lr = 0;
            if (targetLinkRow.HasValue) lr = targetLinkRow.Value;
            for (int i = 0; i < fields.Length; ++i) {
                // The strict "less than" keeps the earlier field when two blanks share the same
                // link.
                if (fields[i].default_page != -1 && fields[i].type.Equals(type) && fields[i].link_row == lr && (ind2 == -1 || fields[i].link < ind2) && fields[i].link > minFieldTypeNum) {
                    Control c = findControl(fields[i].fid, fields[i].default_page, null, null, null);
                    if (c != null && c.Text.Equals("")) {
                        ind2 = fields[i].link;
                        resultLink = ind2;
                        result = fields[i].fid;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Unlike getFirstBlankField, link and link_row must both match exactly. The first blank
        /// match in array order is returned, or null when none is blank.
        /// </summary>
        private int? getBlankSubField(Field.FieldType type, int targetLink, int targetLinkRow) {
            int? result = null;
            for (int i = 0; i < fields.Length; ++i) {
                if (fields[i].default_page != -1 && fields[i].type.Equals(type) &&
                    fields[i].link_row == targetLinkRow && fields[i].link == targetLink) {
                    Control c = findControl(fields[i].fid, fields[i].default_page, null, null, null);
                    if (c != null && c.Text.Equals("")) {
                        result = fields[i].fid;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Finds out whether any of the fields in series are blank.
        /// Returns the first blank field found or -1 if there are no blank fields.
        /// </summary>
        public int getFirstBlankField(string series) {
            // The series string is passed by ref, but only this method's copy can change. The loop
            // uses getFieldVal, so a check box never counts as blank because it yields "YES" or
            // "NO". A field that is unplaced or unknown yields "" and does count as blank.
            List<int> fieldsInSeries = recPage_edit.getFieldIdListFromSeries(ref series, false, false);
            for (int i = 0; i < fieldsInSeries.Count; i++)
                if (string.IsNullOrEmpty(getFieldVal(fieldsInSeries[i])))
                    return fieldsInSeries[i];
            return -1;
        }

        private void getFocusForMouseScroll(object sender, MouseEventArgs e) {
            // A middle-button click moves focus to the next control by sending a Tab keystroke;
            // Flush waits for it to be processed.
            if (MouseButtons.Middle.Equals(e.Button)) {
                SendKeys.Send("{TAB}");
                SendKeys.Flush();
            } else if (sender != null && sender is Control) {
            }
        }
        private Image getImage(int id, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            // Returns null when no file comes back or when only its storage location is kept.
            // Otherwise the bytes are decoded into an Image. The MemoryStream is left open, as
            // Image.FromStream needs it for the image's lifetime.
            normeto.libs.File file = admin.getMedRecImage(acctid, id, out alAddWrap);
            if (file == null || file.storeLocationOnly == 1) {
                return null;
            }
            return Image.FromStream(new System.IO.MemoryStream(file.data));
        }

        /// <summary>
        /// Picks a reader from type[0]: "0" XML, "1" CSV, "2" delimited sections, "3" mixed CSV,
        /// "4" Access, "5" pattern CSV, "6" newest XML-style file in a folder. For the readers that
        /// take it, type[2] is parsed as an integer and passed on. Any failure is logged and yields
        /// null. An error dialog is also shown unless an earlier Cancel set ignoreErrors.
        /// </summary>
        string[][] getImportMachine(string xmlfile, Machine man, string[] type, TextReader tr, string defaultFile = null) {
            try {
                if (string.Equals(type[0],"0")) {
                    return readFileXML(xmlfile, int.Parse(type[2]), tr);
                } else if (type[0].Equals("1")) {
                    bool cmaOK = true;
                    // The comma flag defaults to true here when type[4] is absent, while the
                    // section reader below defaults its comma flag to false.
                    if (type.Length > 4)
                        cmaOK = type[4].Equals("1");
                    return readFileCSV(xmlfile, int.Parse(type[2]), tr, cmaOK);
                } else if (type[0].Equals("2")) {
                    bool useQuotes = true;
                    if (type.Length > 4) {
                        useQuotes = "1".Equals(type[4]);
                    }
                    bool cmaOK = false;
                    if (type.Length > 5) {
                        cmaOK = "1".Equals(type[5]);
                    }
                    // type[3] names the separator: "enter", "return" or "comma". "*" followed by a
                    // decimal character code is also accepted, for example "*9" gives the tab
                    // character. Any other text uses its first character.
                    char newLine = ',';
                    if (type[3].Equals("enter")) {
                        newLine = '\n';
                    } else if (type[3].Equals("return")) {
                        newLine = '\r';
                    } else if (type[3].Equals("comma")) {
                        newLine = ',';
                    } else if (type[3].StartsWith("*")) {
                        // Any extension other than ".ralnedor" turns the pattern flag on, so ".ralnedor"
                        // files are the only ones read without it.
                        newLine = (char)int.Parse(type[3].Substring(1));
                    } else {
                        newLine = type[3][0];
                    }
                    return readFileSection(xmlfile, newLine, tr, useQuotes, cmaOK);
                } else if (type[0].Equals("3")) {
                    return readFileCSVMixed(xmlfile, int.Parse(type[2]), tr, false);
                } else if (type[0].Equals("4")) {
                    return readAccess(xmlfile, CNIcomponent.getStrFromXML(man.xml, "c"), tr);
                } else if (type[0].Equals("5")) {
                    return readFileCSVMixedPattern(xmlfile, tr, !xmlfile.EndsWith(".ralnedor"));
                } else if (type[0].Equals("6")) {
                    // A three-letter extension on the path, such as "data.csv", makes the search
                    // pattern "*.csv". Otherwise "*.xml" is used. A defaultFile supplied by the
                    // caller skips the search entirely.
                    string s = "*.xml";
                    int i2 = xmlfile.LastIndexOf('.');
                    if (i2 != -1 && (xmlfile.Length - i2 == 4))
                        s = "*" + xmlfile.Substring(i2);

                    if (defaultFile == null)
                        defaultFile = getLatestFile(xmlfile, s);

                    return readFileXML(defaultFile, int.Parse(type[2]), tr);
                } else {
                    // An unrecognized type[0] shows a message and returns null without going
                    // through the error handler.
                    MessageBox.Show("This version of Crystal is not configured for this machine.  Please call customer support for more information.");
                    return null;
                }

            } catch (Exception e1) {
                Logger.WriteError(e1);

                // Pressing Cancel sets ignoreErrors, so later import failures are only logged
                // without a prompt.
                if (!ignoreErrors)
                    if (DialogResult.Cancel == MessageBox.Show(new StringBuilder().Append("A problem occurred while importing. ").Append(e1).ToString() + "\r\nPress Cancel to Avoid Future Machine Error Prompts.", "Unable to import from machine", MessageBoxButtons.OKCancel))
                        ignoreErrors = true;
            }
            return null;
        }

        private string getInsName(int insid) {
            // An unknown or zero id gives "" rather than null.
            Insurance ins2 = getInsurance(insid);
            if (ins2 == null)
                return "";
            return ins2.ToString();
        }

        private Insurance getInsurance(int insid) {
            // An id of 0 returns null without loading anything. Otherwise the insurance list is
            // loaded once into ins and searched linearly by insid.
            if (insid != 0) {
                if (ins == null) {
                    ins = admin.getInsurances();
                }
                for (int i = 0; i < ins.Length; ++i) {
                    if (insid == ins[i].insid) {
                        return ins[i];
                    }
                }
            }
            return null;
        }

        public string getLatestFile(string filename, string ext) {
            return normeto.libs.File.getLatestFile(filename, ext);
        }
        /// <summary>
        /// Reads the licence number only from the selected item. Unlike getEmp it does not fall
        /// back to the combo's Tag, so it returns "" when nothing is selected.
        /// </summary>
        public string getLiscNum() {
            try {
                if (providerCmbBx.SelectedItem is Employee)
                    return ((Employee)providerCmbBx.SelectedItem).liscnum;
            } catch (Exception e1) {
                Logger.WriteError(e1);
            }
            return "";
        }

        /// <summary>
        /// Returns a comma separated list of the items on a list view.  If the list view is empty
        /// and the field nocheckboxID is set, it returns "None".
        /// </summary>
        private string getLVShortStr(int listviewID, int nocheckboxID) {
            // The control is cast straight to ListView, so listviewID must name a list view field.
            // The list counts as filled when its first item's first column is not empty. The
            // second column of every item is then joined with commas and no spaces, for example
            // "A,B". Otherwise "None" is returned when the other field reads "Yes" in any case,
            // which includes a checked check box's "YES". In all other cases the result is "".
            Field field = getField(fields, listviewID);
            if (field != null) {
                int page = field.default_page;
                if (page == -1) {
                    return "";
                }
                Control box = findControl(field.fid, page, null, null, null);
                if (box == null) {
                    return "";
                }
                ListView lv = (ListView)box;
                if (lv.Items.Count != 0 && !lv.Items[0].SubItems[0].Text.Equals("")) {
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < lv.Items.Count; ++i) {
                        if (i > 0) {
                            sb.Append(',');
                        }
                        sb.Append(lv.Items[i].SubItems[1].Text);
                    }
                    return sb.ToString();
                } else if (getFieldVal(nocheckboxID).Equals("Yes", StringComparison.OrdinalIgnoreCase)) {
                    return "None";
                }
            }
            return "";
        }
        private string getMachineVal(int num, int loc) {
            try {
                // num is 1-based and indexes importMachsMI. The menu item's Tag holds the machine
                // id, a comma, then the file path. For example "12,C:\data.xml" gives machine 12
                // and path "C:\data.xml".
                MenuItem mi = importMachsMI[num - 1];
                if (mi.Tag == null) {
                    return "";
                }
                string s = mi.Tag.ToString();
                int id = s.IndexOf(',');
                if (id == -1) {
                    id = s.Length;
                }
                int macid = int.Parse(s.Substring(0, id));
                string xmlfile = "";
                if (id != -1) {
                    xmlfile = s.Substring(id + 1);
                }
                Machine man;
                // The last machine fetched is kept in old, so repeated reads from the same machine
                // skip the admin lookup.
                if (old != null && macid == old.macid)
                    man = old;
                else
                    man = admin.getMachine(macid);
				old = man;
                // The 0-based menu index is passed along with the file and the requested value
                // position.
                return importMachineVal(xmlfile, man, loc, num - 1);
            } catch (Exception e1) {
                Logger.WriteError(e1);
            }
            return "";
        }

        private MedComp getMedComp(string sts) {
            // Without prompts, both flags passed to the full overload are false.
            return getMedComp(sts, false);
        }

        private MedComp getMedComp(string sts, bool prompts) {
            // The single prompts flag is passed for both of the full overload's flags.
            return getMedComp(sts, prompts, prompts);
        }
    }
}
