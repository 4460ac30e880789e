/*
 * Supports the record page's cross-field linking, the viewing of earlier records, and a few list
 * helpers. Field controls are named with three leading characters followed by the numeric field
 * id, so each link handler parses the id from the sender's name, finds the matching Field in
 * `fields`, and pushes the sender's value to the targets in that field's description or data:
 * other fields, contact lens Rx controls, spectacle Rx controls, or check boxes to clear. These
 * handlers do nothing while `initialLoadingOfPageNoLinking` is set. Changing the record date
 * clears `tabControl2` and refills it with the exam and Rx records saved for that date. It sets
 * `currMc`, `currMcrx` and the original-value fields (`oempid`, `ocomplete`, `oEndDateTime`) that
 * the rest of the class reads. The pick lists for contact lenses and patient referrals are read
 * once and cached in single-row jagged arrays.
 */
using System;
using System.IO;
using System.Text;
using System.Data.Common;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using normeto.libs;
using normeto.opti;
using normeto.opti.cooldoc;
using normeto.opti.eyecarrot;
using DrugRXHelper;
using CNI_Interface;
using normeto.opti.renlato;
using ElteVel;
using CNIDataGridViewComboBoxColumn = DORSAREN.GridViews.ComboBox.CNIDataGridViewComboBoxColumn;
using CNICheckBox_RecPage = DORSAREN.Misc.Miscellaneous_Options.RecPageOptions.CheckBoxes.CNICheckBox_RecPage;
using CNIComboBox_RecPage = DORSAREN.Misc.Miscellaneous_Options.RecPageOptions.ComboBoxes.CNIComboBox_RecPage;
using CNILabel_RecPage = DORSAREN.Misc.Miscellaneous_Options.RecPageOptions.Labels.CNILabel_RecPage;
using CNIGroupBox_RecPage = DORSAREN.Misc.Miscellaneous_Options.RecPageOptions.GroupBoxes.CNIGroupBox_RecPage;
using CNIObject_RecPage = DORSAREN.Misc.Miscellaneous_Options.RecPageOptions.CNIObject_RecPage;
using CNIPictureBox_RecPage = DORSAREN.Misc.Miscellaneous_Options.RecPageOptions.PictureBoxes.CNIPictureBox_RecPage;
using CNIRadioButton_RecPage = DORSAREN.Misc.Miscellaneous_Options.RecPageOptions.RadioButtons.CNIRadioButton_RecPage;
using CNITextBox_RecPage = DORSAREN.Misc.Miscellaneous_Options.RecPageOptions.TextBoxes.CNITextBox_RecPage;
using System.Linq;

namespace Insight3
{
    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
    {
        /// <summary>
        /// Indices into `names` and `tabControl1` whose fields have already been built, so a tab's
        /// controls are created only once unless `LoadAllTabs` is set.
        /// </summary>
        private List<int> prevTabLoaded;
        NORMETOCheckBox mcsCompleteCB;
        private RadioButton clrxGasPerm;
        private DateTimePicker mrEndDateTimePicker;
        private CheckBox mrEndDateTimeCB;
        private RadioButton clrxScleral;
        private int acctid;
        private bool LoadAllTabs;
        /// <summary>
        /// Static, so the sort direction and the last sorted column (`pop_up`) are shared by every
        /// list view on every instance of this page.
        /// </summary>
        static bool ascend = false;
        private Button backColor;
        /// <summary>
        /// The contact lens pick lists (`clmans`, `clmats`, `clnotes`, `clseries`) each hold a
        /// single row, filled once by loadCLF9s while `clmans` is still null.
        /// </summary>
        private string[][] clmans;
        private string[][] clmats;
        private string[][] clnotes;
        /// <summary>
        /// Patient referral and primary care pick lists, each a single row, filled once by
        /// loadPatF9s.
        /// </summary>
        private string[][] patProRef, patOtherRef, patPrimCare;
        private RadioButton clrxRadioBi;
        private RadioButton clrxRadioMulti;
        private RadioButton clrxRadioMultiToric;
        private RadioButton clrxRadioSph;
        private RadioButton clrxRadioToric;
        private string[][] clseries;
        private ComboBox providerCmbBx;
        Company company;
        /// <summary>
        /// The exam record and the Rx record shown for the selected earlier date, or null when that
        /// date has none; both are reset on every date change.
        /// </summary>
        MedComp currMc, currMcrx;
        MedComp[] comps;
        MedComp[] compsRX;
        Contact[] contacts;
        bool complete;
        DateTime? endDateTime;
        public normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMcrx;
        DateTime? editDate;
        public string editSPxml;
        int empid, oempid;
        F9s[] f9s;
        Field[] fields;
        GroupBox gbCLrx;
        /// <summary>
        /// While true, linkCLRX, linkCLRX2 and linkSPRX return at once, so loading values into
        /// controls does not start a chain of link updates.
        /// </summary>
        bool initialLoadingOfPageNoLinking;
        ArrayList linkAL;
        ComboBox mrCmbBx;
        RecTabPage[] names;
        bool ocomplete;
        DateTime? oEndDateTime;
        /// <summary>
        /// Field info of the record last loaded by the date change; when the date has both records,
        /// the Rx record's collection overwrites the exam's.
        /// </summary>
        MedComp_FieldInfo_Collection oMcFiColl;
        int oPrevTabIndex;
        string oldeditCLxml;
        private AuditLog_RecordAction.AddWrapper alAddWrapMcrxOld;
        string oldeditSPxml;
        TabControl oldtc_CL;
        TabControl oldtc_SP;
        private bool onTop;

        FieldPage[] pages;
        /// <summary>
        /// Column last clicked in any list view; it starts at -1, so the first click never matches
        /// and never flips the direction.
        /// </summary>
        static int pop_up = -1;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private TabControl tabControl1;
        private TabControl tabControl2;
        private TabPage tabPage1;
        private TabControl tcCL;
        private RadioButton radioButton4;
        private TextBox mrStartDateTimeTB;
        private bool useInventoryForF9s;
        /// <summary>
        /// Billing and diagnosis codes, read again at the end of every date change, even when
        /// loading that date failed.
        /// </summary>
        private List<Billing> currentBillList;
        private List<DiagCode> currentDiagList;
        /// <summary>
        /// True only while a date change is rebuilding the old-record tabs.
        /// </summary>
        private bool loading;

        private Form mp;
        /// <summary>
        /// Tab pages of the old record, rebuilt on each date change, plus the Rx tab's `names`
        /// entry when the date has an Rx record.
        /// </summary>
        private List<RecTabPage> oldRecTabPages;

        /// <summary>
        /// Reports whether a code is already among the rows of an XML list by comparing it with the
        /// first column of each row that Rslip.getVals returns. A null or empty code also counts as
        /// added, so callers treat it as nothing to add.
        /// </summary>
        private bool isAlreadyAdded(string code, string xml)

        {
            if ((code == null) || code.Equals(""))

                return true;

            string[][] vals = normeto.libs.Rslip.getVals(xml);

            for (int i = 0; i < vals.Length; i++)

                if (vals[i][0].Equals(code))

                    return true;


            return false;
        }

        /// <summary>
        /// Checks one condition row of the form [field reference, operator, value]. The reference
        /// has its "If Then :" prefix removed and must parse to a field id. A missing field returns
        /// false, and so does any exception, which is logged.
        /// </summary>
        private bool isTrue(string[] vals)
        {
            try
            {
                string viewable = vals[0].Replace("If Then : ".Trim(), string.Empty);

                string cond_oper = vals[1];

                string val = vals[2];

                int fid = int.Parse(viewable.Trim());

                Field f = getField(fields, fid);



                if (f == null)

                    return false;


                // A check box field is compared through its control on the field's default page,
                // so the result follows the box's current checked state.
                if (f.type == Field.FieldType.Check)
                {
                    int default_page = f.default_page;

                    CheckBox theCB = (CheckBox)findControl(fid, default_page, null, null, null);

                    return normeto.libs.NORMETOAdmin.compare(theCB, cond_oper, val);
                }
                else
                {
                    string fVal = getFieldVal(f);
                    // Stored condition values write a space as "<space>" and a line break as
                    // "<enter>"; these are turned back into real characters before the compare,
                    // e.g. "a<space>b" is compared as "a b".
                    string newval = val.Replace("<space>", " ").Replace("<enter>", "\r\n");

                    return normeto.libs.NORMETOAdmin.compare(fVal, cond_oper, newval);
                }
            }
            catch (Exception e)
            {
                normeto.opti.utilities.Logger.WriteError(e);
            }

            return false;
        }

        /// <summary>
        /// Runs when a linked check box changes. The field id is the control name after its first
        /// three characters, e.g. "cb_42" gives 42.
        /// </summary>
        private void linkCheckField(object sender, EventArgs e)
        {
            int fid = int.Parse((((Control)sender).Name).Substring(3));

            Field f = getField(fields, fid);

            // A nonzero `link` names the target field, which receives the check state converted by
            // getTrue at row `link_row`, with `replace` passed on.
            if (f.link != 0)
                setField(f.link, f.link_row, f.replace, getTrue(((CheckBox)sender).Checked));


            // Only checking a box clears others, never unchecking it. The field data's "unc"
            // element lists field ids separated by commas.
            if (((CheckBox)sender).Checked && !string.IsNullOrEmpty(f.data)) //If checked and has Unchecks
                {
                string unchecks = CNIcomponent.getStrFromXML(f.data, "unc");

                if (!string.IsNullOrEmpty(unchecks))
                    {
                    string[] unfids = unchecks.Split(',');
                    for (int i = 0; i < unfids.Length; i++)
                        {
                        int j = 0;
                        // Entries that are not numbers are skipped, and ids that belong to
                        // something other than a check box are ignored.
                        if (int.TryParse(unfids[i], out j))
                            {
                            Field unf = getField(fields, j);
                            if (unf != null && unf.type == Field.FieldType.Check) //Check if the field is actually a Checkbox
                                setField(unf.fid, 0, true, ""); //Then Uncheck it
                            }
                        }
                    }
                }

        }

        /// <summary>
        /// Copies a field's trimmed text into the contact lens Rx panel. The field's description is
        /// a comma list of link names. Each name starting with "CLRX" (case ignored) names a
        /// target, and a suffix "_2" or "_3" picks the second or third lens tab.
        /// </summary>
        private void linkCLRX(object sender, EventArgs e)
        {
            if (!this.initialLoadingOfPageNoLinking)
            {
                try
                {
                    string val = ((Control)sender).Text.Trim();

                    int fid = int.Parse((((Control)sender).Name).Substring(3));

                    Field f = null;

                    for (int i = 0; i < this.fields.Length; i++)
                    {
                        if (fields[i].fid == fid)
                        {
                            f = fields[i];

                            break;
                        }
                    }

                    if (f != null)
                    {
                        String[] links = f.desc.Split(new char[]

                        { ',' });

                        for (int i = 0; i < links.Length; i++)
                        {
                            if (links[i].Trim().ToUpper().StartsWith("CLRX"))
                            {
                                int side = 0;

                                // "_2" and "_3" are cut off before the target is read. For
                                // example, "CLRX12_3" gives side 2 and target "12", which ends in
                                // setTextCL(12, 2, val).
                                if (links[i].EndsWith("_2"))
                                {
                                    links[i] = links[i].Substring(0, links[i].Length - 2);

                                    side = 1;
                                }
                                else if (links[i].EndsWith("_3"))
                                {
                                    links[i] = links[i].Substring(0, links[i].Length - 2);

                                    side = 2;
                                }
                                else if (links[i].EndsWith("_1"))
                                {
                                    side = 0;
                                }


                                string fiel = links[i].Substring(4).Trim();

                                // Target "T" selects the lens tab, then chooses the lens type
                                // radio button from a number or a word, e.g. "2" or "soft" both
                                // pick radioButton2. A value that matches nothing leaves the radio
                                // buttons as they were.
                                if (string.Equals(fiel, "T"))
                                {
                                    tcCL.SelectedIndex = side;

                                    if (string.Equals(val, "1") || string.Equals(val, "disp", StringComparison.OrdinalIgnoreCase) ||
                                     string.Equals(val, "disposable", StringComparison.OrdinalIgnoreCase))

                                    {
                                        this.radioButton1.Checked = true;
                                    }
                                    else if (string.Equals(val, "2") || string.Equals(val, "soft", StringComparison.OrdinalIgnoreCase))

                                    {
                                        this.radioButton2.Checked = true;
                                    }
                                    else if (string.Equals(val, "3") || string.Equals(val, "rigid", StringComparison.OrdinalIgnoreCase))

                                    {
                                        this.radioButton3.Checked = true;
                                    }
                                    else if (string.Equals(val, "4") || string.Equals(val, "ortho-k", StringComparison.OrdinalIgnoreCase))

                                    {
                                        this.radioButton4.Checked = true;
                                    }
                                }

                                else if (string.Equals(fiel, "T2"))
                                {
                                    tcCL.SelectedIndex = side;

                                    if (string.Equals(val, "1") || string.Equals(val, "sphere", StringComparison.OrdinalIgnoreCase) ||
                                     string.Equals(val, "sph", StringComparison.OrdinalIgnoreCase))

                                    {
                                        this.clrxRadioSph.Checked = true;
                                    }
                                    else if (string.Equals(val, "2") || string.Equals(val, "toric", StringComparison.OrdinalIgnoreCase) ||
                                     string.Equals(val, "tor", StringComparison.OrdinalIgnoreCase))

                                    {
                                        this.clrxRadioToric.Checked = true;
                                    }
                                    else if (string.Equals(val, "3") || string.Equals(val, "bifocal", StringComparison.OrdinalIgnoreCase) ||
                                     string.Equals(val, "bi", StringComparison.OrdinalIgnoreCase))

                                    {
                                        this.clrxRadioBi.Checked = true;
                                    }
                                    else if (string.Equals(val, "4") || string.Equals(val, "multifocal", StringComparison.OrdinalIgnoreCase) ||
                                     string.Equals(val, "multi", StringComparison.OrdinalIgnoreCase))
                                    {
                                        this.clrxRadioMulti.Checked = true;
                                    }
                                    else if (string.Equals(val, "5") || string.Equals(val, "multifocaltoric", StringComparison.OrdinalIgnoreCase) ||
                                     string.Equals(val, "multitoric", StringComparison.OrdinalIgnoreCase) ||
                                     string.Equals(val, "multi-toric", StringComparison.OrdinalIgnoreCase))
                                    {
                                        this.clrxRadioMultiToric.Checked = true;
                                    }
                                    else if (string.Equals(val, "6") || string.Equals(val, "gasperm", StringComparison.OrdinalIgnoreCase) ||
                                     string.Equals(val, "gas-perm", StringComparison.OrdinalIgnoreCase) ||
                                     string.Equals(val, "gas perm", StringComparison.OrdinalIgnoreCase))
                                    {
                                        this.clrxGasPerm.Checked = true;
                                    }
                                    else if (string.Equals(val, "7") || string.Equals(val, "sceral", StringComparison.OrdinalIgnoreCase) ||
                                     string.Equals(val, "custom scleral", StringComparison.OrdinalIgnoreCase))
                                    {
                                        this.clrxScleral.Checked = true;
                                    }
                                }
                                else
                                {
                                    // Any other target must be a number, the index of a CL
                                    // control. A value that does not parse throws, and the catch
                                    // below logs it.
                                    int index = int.Parse(fiel);

                                    this.setTextCL(index, side, val);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    normeto.opti.utilities.Logger.WriteError(ex);
                }
            }
        }

        //Hidden CLRX links
        private void linkCLRX2(object sender, EventArgs e)
        {
            if (!this.initialLoadingOfPageNoLinking)
            {
                try
                {
                    string val = ((Control)sender).Text.Trim();
                    int fid = int.Parse(((Control)sender).Name.ToString().Substring(3));

                    Field f = this.getField(fields, fid);

                    if (f != null)
                    {
                        String[] links = f.desc.Split(new char[]

                        { ',' });

                        for (int i = 0; i < links.Length; i++)
                        {
                            if (links[i].ToUpper().Trim().StartsWith("CL_OD_") || links[i].ToUpper().Trim().StartsWith("CL_OS_"))
                            {
                                this.setCLVal2(links[i], val);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    normeto.opti.utilities.Logger.WriteError(ex);
                }
            }
        }

        /// <summary>
        /// True when the Add row of the lens grid chosen by the current radio buttons has a value
        /// on either side.
        /// </summary>
        private bool getCLAddVisible()
        {
            return findCLVal("ADD");
        }

        /// <summary>
        /// True when the Cylinder row of the current lens grid has a value on either side.
        /// </summary>
        private bool getCLCylVisible()
        {
            return findCLVal("CYLINDER");
        }

        /// <summary>
        /// Walks the layout table MedComp.clrx for the current lens type (RB1) and design (RB2).
        /// Every entry takes two controls, "cl_n" and "cl_n+1", in `gbCLrx`. Returns true as soon
        /// as the entry named `title` has text in either control.
        /// </summary>
        private bool findCLVal(string title)
        {
            int RB1 = getCLRadioButton1();

            int RB2 = getCLRadioButton2();

            title = title.ToUpper();

            int index = 1;


            // Design values of 3 and above are shifted down by one to index the table, e.g. design
            // 4 reads clrx[RB1][3].
            if (RB2 >= 3)
                RB2--;



            for (int i = 0; i < MedComp.clrx[RB1][RB2].Length; i++)
            {
                for (int j = 0; j < MedComp.clrx[RB1][RB2][i].Length; j++)
                {
                    string val = MedComp.clrx[RB1][RB2][i][j];

                    // Entries starting with "^" are skipped without moving `index`, so they take
                    // up no control pair.
                    if (val.StartsWith("^"))
                    {
                        continue;
                    }

                    // A single leading marker character is dropped before the name compare, e.g.
                    // "%Add" matches "ADD".
                    if (val.StartsWith("%") || val.StartsWith("!") || val.StartsWith("#") || val.StartsWith("&") || val.StartsWith("$"))
                        val = val.Substring(1);

                    // If both controls for a matching entry are empty, the loop keeps going, so a
                    // later entry with the same name can still return true.
                    if (val.ToUpper().Equals(title))
                    {
                        Control C = MedComp.findItem("cl_" + index.ToString(), gbCLrx);

                        if (!C.Text.Equals(""))
                            return true;

                        C = MedComp.findItem("cl_" + (index + 1).ToString(), gbCLrx);

                        if (!C.Text.Equals(""))
                            return true;
                    }

                    // Example: with no "^" entries, the third entry maps to cl_5 and cl_6.
                    index += 2;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies a field's text, not trimmed, to the spectacle Rx controls. Each description entry
        /// starting with "SPRX" is passed whole to setTextSP.
        /// </summary>
        private void linkSPRX(object sender, EventArgs e)
        {
            if (!this.initialLoadingOfPageNoLinking)
            {
                try
                {
                    String val = ((Control)sender).Text;

                    int fid = int.Parse((((Control)sender).Name).Substring(3));

                    Field f = getField(fields, fid);

                    if (f != null)
                    {
                        String[] links = f.desc.Split(new char[]

                        { ',' });

                        for (int i = 0; i < links.Length; i++)
                        {
                            if (links[i].ToUpper().Trim().StartsWith("SPRX"))
                            {
                                this.setTextSP(links[i], val);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    normeto.opti.utilities.Logger.WriteError(ex);
                }
            }
        }

        /// <summary>
        /// Sorts a list view by the clicked column. Clicking the same column again flips the
        /// direction. A new column keeps the current direction.
        /// </summary>
        static void listview_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }

            pop_up = e.Column;

            ((NORMETOListView)sender).ListViewItemSorter =
             new normeto.opti.utilities.ListViewItemComparer(pop_up, ascend);
        }

        /// <summary>
        /// Writes a list view as text, one line per row, each cell written as "Column: value" and
        /// joined with " - ". A row with fewer subitems than columns shows an empty value for the
        /// missing cells.
        /// </summary>
        private string listViewToString(ListView lv)
        {
            StringBuilder sb = new StringBuilder();



            // Loop through the rows.
            for (int r = 0; r < lv.Items.Count; r++)
            {
                // Loop through the columns.
                for (int c = 0; c < lv.Columns.Count; c++)
                {
                    // Separate columns.
                    if (c != 0)
                    {
                        sb.Append(" - ");
                    }

                    // Add the value.
                    string val = "";

                    if (c < lv.Items[r].SubItems.Count)
                    {
                        val = lv.Items[r].SubItems[c].Text;
                    }

                    sb.Append(lv.Columns[c].Text + ": " + val);
                }

                // End this row.
                sb.AppendLine();
            }

            // Return a result.
            return sb.ToString();
        }

        /// <summary>
        /// Builds the contact lens pick lists once. Row 4 of the CL defaults decides the source of
        /// the manufacturer list. When that row is empty or its first entry starts with "*", the
        /// manufacturers come from inventory.
        /// </summary>
        private void loadCLF9s()
        {
            if (this.clmans == null)
            {
                string[][] vals = admin.readCLDefaults();

                useInventoryForF9s = vals[4].Length == 0 || vals[4][0].StartsWith("*");

                List<string> manList = new List<string>();

                if (useInventoryForF9s)
                {
                    // Contacts are read from the database only once and kept for later calls.
                    if (contacts == null)
                    {
                        contacts = admin.getAllContacts();
                    }

                    // Unique, non-empty values from the contacts' "a" column are sorted. For
                    // example, inventory makers {B, A} with defaults {X} give A, B, "-", X.
                    string[] cMans = NORMETOAdmin.getUnique(contacts, "a", null);

                    for (int j = 0; j < cMans.Length; j++)
                    {
                        if (cMans[j] != null && !cMans[j].Equals(""))
                        {
                            manList.Add(cMans[j]);
                        }
                    }

                    manList.Sort();
                }

                // The "-" entry separates inventory names from the default names, and it is added
                // only when inventory gave at least one name.
                if (manList.Count > 0)
                {
                    manList.Add("-");
                }

                for (int k = 0; k < vals[0].Length; k++)
                {
                    manList.Add(vals[0][k]);
                }

                int num = 1;

                this.clmans = new string[num][];

                this.clmans[0] = manList.ToArray();

                this.clseries = new string[1][];

                this.clseries[0] = vals[1];

                this.clmats = new string[num][];

                this.clmats[0] = vals[2];

                this.clnotes = new string[num][];

                this.clnotes[0] = vals[3];
            }
        }

        /// <summary>
        /// Builds the patient referral and primary care pick lists once, from rows 6, 7 and 18 of
        /// the patient defaults.
        /// </summary>
        private void loadPatF9s()
        {
            if (this.patPrimCare == null)
            {
                string[][] vals = admin.readPatientDefaults();

                this.patProRef = new string[1][];

                this.patOtherRef = new string[1][];

                this.patPrimCare = new string[1][];

                this.patProRef[0] = vals[6];

                this.patOtherRef[0] = vals[7];

                this.patPrimCare[0] = vals[18];

                // Each stored entry is XML, and its "a" element replaces the entry in place,
                // leaving only the display text.
                for (int j = 0; j < this.patProRef[0].Length; j++)
                    this.patProRef[0][j] = CNIcomponent.getStrFromXML(this.patProRef[0][j], "a");

                for (int k = 0; k < this.patOtherRef[0].Length; k++)
                    this.patOtherRef[0][k] = CNIcomponent.getStrFromXML(this.patOtherRef[0][k], "a");


                for (int l = 0; l < this.patPrimCare[0].Length; l++)
                    this.patPrimCare[0][l] = CNIcomponent.getStrFromXML(this.patPrimCare[0][l], "a");
            }
        }

        /// <summary>
        /// Opens the picture editor for a picture field. The field data's "a" element may list up
        /// to four field ids, separated by commas. Those fields' current values become the editor's
        /// two pairs of starting coordinates.
        /// </summary>
        private void loadRecPagePic(object sender, EventArgs e)
        {
            CNIPictureBox cnipic = sender as CNIPictureBox;
            if (cnipic != null)
            {
                int[] ids = CNIPictureBox.parseIdStr(cnipic.getImg_id());
                Field f = getField(fields, int.Parse(cnipic.Name.Substring(3)));
                decimal oldX = (decimal)0;
                decimal oldY = (decimal)0;
                decimal lasX = (decimal)0;
                decimal lasY = (decimal)0;
                if ((f.data != null))
                {
                    string inputx = CNIcomponent.getStrFromXML(f.data, "a");
                    if ((null != inputx))
                    {
                        string[] nums = inputx.Split(new char[] { ',' });
                        // A position that is missing, or whose field value is not a number, stays
                        // 0. For example, "10,11" fills only oldX and oldY.
                        if ((nums.Length != 0))
                        {
                            int num1 = 0;
                            int.TryParse(nums[0].Trim(), out num1);
                            Decimal.TryParse(getFieldVal(num1), out oldX);
                        }
                        if ((nums.Length > 1))
                        {
                            int num2 = 0;
                            int.TryParse(nums[1].Trim(), out num2);
                            Decimal.TryParse(getFieldVal(num2), out oldY);
                        }
                        if ((nums.Length > 2))
                        {
                            int num3 = 0;
                            int.TryParse(nums[2].Trim(), out num3);
                            Decimal.TryParse(getFieldVal(num3), out lasX);
                        }
                        if ((nums.Length > 3))
                        {
                            int num4 = 0;
                            int.TryParse(nums[3].Trim(), out num4);
                            Decimal.TryParse(getFieldVal(num4), out lasY);
                        }
                    }
                }
                // The two parsed image ids and the field's link go to the editor along with the
                // four coordinates.
                recPage_pic recPage_pic = new recPage_pic(admin, acctid, ids[0], ids[1], cnipic.createnew, cnipic, true, new Decimal?(oldX), new Decimal?(oldY), new Decimal?(lasX), new Decimal?(lasY), f.link);
                recPage_pic.Focus();
            }
        }

        /// <summary>
        /// Handles a pick from the Rx history popup. A spectacle pick opens the frames page with
        /// the current spectacle XML.
        /// </summary>
        private void loadRX(object sender, System.EventArgs e)
        {
            if (sender is Callaren.recPage_rxHis.RXpopup)
                {
                Callaren.recPage_rxHis.RXpopup rx = (Callaren.recPage_rxHis.RXpopup)sender;

                if (rx.t.Equals(Callaren.recPage_rxHis.RXpopup.type.sp))
                    {
                    new framesPage(admin, acctid, editSPxml, 0, rx.coid, getDoctorID(), new MedComp(acctid, getMedRecDate(), getDoctorID(), null), null);
                    } 
                else if (rx.t.Equals(Callaren.recPage_rxHis.RXpopup.type.cl))
                    {
                    // For a contact lens pick, the current CL Rx and the record are saved before
                    // the order form opens.
                    saveEditCLRX(false);
                    secretSave(false);
                    new printCLorder(admin, acctid, null, false, false, rx.coid, getDoctorID(), null, alAddWrapMcrx);
                }
            }
        }

        /// <summary>
        /// Takes values sent by a device as strings of the form "fid,value", split at the first
        /// comma. Each value is written to the field with that id.
        /// </summary>
        private void machine_verify(object sender, EventArgs e)
        {
            string[] vals = ((string[])sender);

            for (int i = 0; i < vals.Length; i++)
            {
                int pos = vals[i].IndexOf(',');

                int fid = int.Parse(vals[i].Substring(0, pos));

                string xml = vals[i].Substring(pos + 1);

                for (int j = 0; j < fields.Length; j++)
                {
                    if (fields[j].fid == fid)
                    {
                        if (fields[j].type.Equals(Field.FieldType.Image))
                        {
                            if (xml.StartsWith("file:///"))
                            {
                                xml = xml.Substring(8);
                            }

                            if (System.IO.File.Exists(xml))
                            {
                                DateTime? time = DateTime.Now;

                                // The file is stored as a new record image, titled with the
                                // current date followed by " - Imported From Machine".
                                normeto.libs.File f = new normeto.libs.File(0, 0, acctid, 0,

                                 NORMETOAdmin.displayDate(time) + " - Imported From Machine",

                                 "", time, string.Empty, 0, null);

                                f.filename = xml;

                                admin.createMedRecImage(f);

                                int page = fields[j].default_page;

                                // A default page of -1 means the field has no control on screen,
                                // so the image is stored but not shown.
                                if (page != -1)
                                {
                                    CNIPictureBox pBox = (CNIPictureBox)findControl(fields[j].fid, page, null, null, null);

                                    pBox.setImg(f.fid, f.table);

                                    AuditLog_RecordAction.AddWrapper wrap = null;

                                    // The stored image is read back, resized to the box, and an
                                    // audit entry records that it was displayed.
                                    pBox.Image = normeto.opti.utilities.Utilities.resizeImage(getImage(f.fid, out wrap),

                                     pBox.Size);

                                    AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.Displaying, "Displaying", null);

                                    pBox.Text = f.fid.ToString();
                                }
                            }
                            else
                            {
                                MessageBox.Show("File Does Not Exist :" + xml);
                            }
                        }
                        else {
                            // Other fields are set with `linkAL` cleared first, and the search
                            // stops at the first match. The image branch does not stop, so later
                            // fields with the same id are also handled.
                            linkAL = null;
                            setField(fields[j].fid, 0, true, xml);
                            break;
                        }
                    }
                }
            }
        }

        /***********************************************

            Med Rec Date Changed

        ***********************************************/
        private void med_rec_date_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads the records saved on the newly chosen date into the history tabs. The current
            // record pointers are cleared first, so a date with no record leaves them null.
            currMc = null;
            currMcrx = null;
            loading = true;
            oPrevTabIndex = 0;
            try
            {
                try
                {
                    // The chosen provider is taken into `empid` only while the page is on top.
                    if (providerCmbBx.SelectedItem is Employee && onTop)
                    {
                        empid = ((Employee)providerCmbBx.SelectedItem).empid;
                    }
                }
                catch (Exception ex)
                {
                    normeto.opti.utilities.Logger.WriteError(ex);
                }

                DateTime? time = getOldMedRecDate();

                tabControl2.Visible = false;

                // Every history tab is removed. `tabPage1` is kept, not disposed, because it is
                // the reused Rx tab added back below.
                while (tabControl2.TabCount > 0)
                {
                    TabPage p = tabControl2.TabPages[0];

                    tabControl2.TabPages.Remove(p);

                    if (!p.Equals(tabPage1))
                    {
                        p.Dispose();
                    }
                }

                if (time.HasValue)
                {
                    this.SuspendLayout();

                    Cursor current = Cursor.Current;

                    Cursor.Current = Cursors.WaitCursor;

                    int i = -1;

                    // Only the calendar date is compared, and the first record on that date wins.
                    for (int j = 0; j < comps.Length; j++)
                    {
                        DateTime? startDateTime = comps[j].startDateTime;

                        if (((DateTime)startDateTime).Date.Equals(time.Value.Date))
                        {
                            i = j;

                            break;
                        }
                    }

                    oldRecTabPages = new List<RecTabPage>();

                    if (i != -1)
                    {
                        MedComp mc = comps[i];

                        currMc = mc;

                        this.oMcFiColl = mc.McFiColl;

                        // If the company keeps old templates and the record was made with another
                        // template, its fields are rebuilt from that template. Otherwise the
                        // current tab layout is used.
                        if (this.company.keepOldTemplates && !admin.getCurrentTemplateID().Equals(mc.templateid))
                        {
                            normeto.libs.MedRecTemplate MRT = admin.getTemplate(normeto.libs.NORMETOAdmin.MedRecDataType.MedComp, mc.templateid);

                            addOldFields(MRT, tabControl2, mc, oldRecTabPages);
                        }
                        else
                        {
                            // The record's "sts" element holds "numst", the count of saved tabs,
                            // and "st0", "st1", … with their names. Each name is matched against
                            // `names` to find the tab to show.
                            string sts = CNIcomponent.getStrFromXML(mc.xml, "sts");

                            i = CNIcomponent.getIntFromXML(sts, "numst");

                            for (int j2 = i, i2 = 0; i2 < j2; i2++)
                            {
                                string tmp = CNIcomponent.getStrFromXML(sts, "st" + i2);

                                for (int k = 0; k < names.Length; k++)
                                {
                                    if (string.Equals(tmp, names[k].name))
                                    {
                                        RecTabPage tmpPage = new RecTabPage(false, false, false, names[k].drug, names[k].sc_name, names[k].name, names[k].backColor, false);

                                        tmpPage.save = true;

                                        oldRecTabPages.Add(tmpPage);

                                        // A tab whose fields were never built is built first, so
                                        // displayOldTabPage has controls to copy from.
                                        if (!prevTabLoaded.Contains(k) && !LoadAllTabs)
                                            addFields(fields, this.f9s, pages, k, null, null);

                                        displayOldTabPage(this.tabControl1.TabPages[k], NORMETOAdmin.displayDate(mc.startDateTime, "MM/dd/yyyy"), this.names[k].sc_name, mc);

                                        break;
                                    }
                                }
                            }
                        }

                        // Selects the history tab whose text begins with the current tab's text,
                        // so the view stays on the same section.
                        string a = tabControl1.SelectedTab.Text;

                        for (int ish = 0; ish < tabControl2.TabCount; ish++)
                        {
                            if (tabControl2.TabPages[ish].Text.StartsWith(a))
                            {
                                tabControl2.SelectTab(tabControl2.TabPages[ish].TabIndex);
                            }
                        }

                        this.setDoctor(mc.empid);

                        this.oempid = mc.empid;

                        this.ocomplete = mc.complete;

                        this.oEndDateTime = mc.endDateTime;

                        this.mrStartDateTimeTB.Text = NORMETOAdmin.displayDate(mc.startDateTime, "MM/dd/yyyy h:mm tt");

                        if (!getComp().hideMedRecComplete)
                        {
                            // The handlers are detached while the saved values are set, so loading
                            // an old record does not fire the change logic for the current one,
                            // then attached again.
                            this.mcsCompleteCB.CheckedChanged -= new EventHandler(this.mcsCompleteCB_CheckedChanged);

                            this.mcsCompleteCB.Checked = this.ocomplete;

                            this.colorCompleteCB();

                            this.mcsCompleteCB.CheckedChanged += new EventHandler(this.mcsCompleteCB_CheckedChanged);
                        }

                        this.mrEndDateTimeCB.CheckedChanged -= new EventHandler(this.mrEndDateTimeCB_CheckedChanged);

                        this.mrEndDateTimeCB.Checked = (this.mrEndDateTimePicker.Enabled = this.oEndDateTime.HasValue);

                        this.mrEndDateTimeCB.CheckedChanged += new EventHandler(this.mrEndDateTimeCB_CheckedChanged);

                        this.mrEndDateTimePicker.ValueChanged -= new EventHandler(this.mrEndDateTimePicker_ValueChanged);

                        // With no saved end time, an editable page defaults the end picker to 15
                        // minutes after `editDate`.
                        if (this.oEndDateTime.HasValue)

                            this.mrEndDateTimePicker.Value = this.oEndDateTime.Value;

                        else if (!this.readOnly && this.editDate.HasValue)

                            mrEndDateTimePicker.Value = this.editDate.Value.AddMinutes(15.0);

                        this.mrEndDateTimePicker.ValueChanged += new EventHandler(this.mrEndDateTimePicker_ValueChanged);
                    }

                    i = -1;

                    for (int l = 0; l < this.compsRX.Length; l++)
                    {
                        DateTime? startDateTime2 = this.compsRX[l].startDateTime;

                        if (((DateTime)startDateTime2).Date.Equals(time.Value.Date))

                        {
                            i = l;

                            break;
                        }
                    }

                    if (i != -1)
                    {
                        // The Rx tab uses the name of the first `names` entry marked `pres`, or
                        // entry 0 if none is marked.
                        int tabIndex = Array.FindIndex<RecTabPage>(this.names, rtp => rtp.pres);

                        if (tabIndex == -1) tabIndex = 0;
                        else if (!oldRecTabPages.Contains(this.names[tabIndex])) oldRecTabPages.Add(this.names[tabIndex]);

                        MedComp mcrx = this.compsRX[i];

                        currMcrx = mcrx;

                        this.oMcFiColl = mcrx.McFiColl;

                        // An audit record for the old Rx is set up with no action yet; its wrapper
                        // is kept in `alAddWrapMcrxOld` for later reads of this record.
                        AuditLog_RecordAction tmp = new AuditLog_RecordAction(this.acctid, null, false, null, mcrx.startDateTime, "mcrx", 0L, null, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataViewType.MedRec, NORMETOAdmin.DataActionType.None, false, null, null, null);

                        this.alAddWrapMcrxOld = new AuditLog_RecordAction.AddWrapper(tmp);

                        this.oldeditCLxml = CNIcomponent.getStrFromXML(mcrx.xml, "CL");

                        this.oldeditSPxml = CNIcomponent.getStrFromXML(mcrx.xml, "SP");

                        this.tabPage1.Tag = NORMETOAdmin.displayDate(mcrx.startDateTime);

                        this.tabPage1.Text = this.names[tabIndex].sc_name;

                        int j;

                        string a;

                        // Spectacle tab titles come from "tabName0", "tabName1", … in the saved SP
                        // XML. Without one, tab 3 is "PL Sun/CL" and the others are "Spectacle Rx
                        // n", counting from 1.
                        for (j = 0; j < this.oldtc_SP.TabPages.Count; j++)
                        {
                            a = CNIcomponent.getStrFromXML(this.oldeditSPxml, "tabName" + j.ToString());

                            if (a != null && !a.Equals(""))
                            {
                                this.oldtc_SP.TabPages[j].Text = a;
                            }
                            else if (j == 3)

                                this.oldtc_SP.TabPages[j].Text = "PL Sun/CL";

                            else

                                this.oldtc_SP.TabPages[j].Text = "Spectacle Rx " + (j + 1);
                        }

                        for (j = 0; j < this.oldtc_CL.TabPages.Count; j++)
                        {
                            a = CNIcomponent.getStrFromXML(this.oldeditCLxml, "tabName" + j.ToString());

                            if (a != null && !a.Equals(""))

                                this.oldtc_CL.TabPages[j].Text = a;

                            else

                                this.oldtc_CL.TabPages[j].Text = "Contact Lens Rx " + (j + 1);
                        }

                        this.tabControl2.TabPages.Add(this.tabPage1);

                        // The selection handlers are called directly so the old SP and CL tabs
                        // fill with the values of their selected tab.
                        this.oldtc_SP_SelectedIndexChanged(null, null);

                        this.oldtc_CL_SelectedIndexChanged(null, null);

                        // Because this runs after the exam record, the Rx record's doctor,
                        // completion flag and times replace the exam's when a date has both.
                        this.setDoctor(mcrx.empid);

                        this.oempid = mcrx.empid;

                        this.ocomplete = mcrx.complete;

                        this.oEndDateTime = mcrx.endDateTime;

                        this.mrStartDateTimeTB.Text = NORMETOAdmin.displayDate(mcrx.startDateTime, "MM/dd/yyyy h:mm tt");
                    }
                    else currMcrx = null;

                    this.bottom_click(null, null);

                    // `tabControl2` is shown again only when `mp` is set.
                    if (mp != null) tabControl2.Visible = true;

                    this.ResumeLayout();

                    Cursor.Current = current;

                    this.mrCmbBx.Focus();
                }
            }
            catch (Exception ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
            }



            // These lists are read again even when loading threw, before `loading` is cleared.
            currentBillList = getBillCodes();

            currentDiagList = getDiagCodes();

            loading = false;
        }

        /// <summary>
        /// Opens the medication editor for the selected row. The sender is a list view, or a button
        /// whose Tag holds one. Any other sender gets an empty list view, so the editor opens with
        /// no order and starts a new one.
        /// </summary>
        private void medLV_DoubleClick(object sender, EventArgs e)
        {
            NORMETOListView medLV;

            if (sender is Button)
            {
                medLV = (NORMETOListView)((Button)sender).Tag;
            }
            else if (sender is NORMETOListView)
            {
                medLV = (NORMETOListView)sender;
            }
            else
            {
                medLV = new NORMETOListView();
            }

            ListView.SelectedListViewItemCollection clickedItems = medLV.SelectedItems;


            orderWrapper ow = null;

            try
            {
                if (clickedItems.Count > 0)
                {
                    ow = (orderWrapper)clickedItems[0].Tag;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            // The editor is given updateDrugList to call back, and the selection is then cleared
            // so the same row can be opened again.
            Callaren.repPage_MedAdd.show(acctid, updateDrugList, ow);

            medLV.SelectedItems.Clear();
        }

        /// <summary>
        /// The button's text names the mode the next click switches to. After the text flips, the
        /// drug list is refreshed.
        /// </summary>
        private void btnShowAllDrugList_Click(object sender, EventArgs e)
        {
            Button b = sender as Button;

            if (b != null)
            {
                if (b.Text == "Show All")
                {
                    b.Text = "Show Active";
                }
                else
                {
                    b.Text = "Show All";
                }

                updateDrugList(this, null);
            }
        }

        /// <summary>
        /// Finds the problem list view the same way as the medication handler and takes the first
        /// selected row's wrapper, then clears the selection.
        /// </summary>
        private void problemLV_DoubleClick(object sender, EventArgs e)
        {
            NORMETOListView problemLV;

            if (sender is Button)
            {
                problemLV = (NORMETOListView)((Button)sender).Tag;
            }
            else if (sender is NORMETOListView)
            {
                problemLV = (NORMETOListView)sender;
            }
            else
            {
                problemLV = new NORMETOListView();
            }

            ListView.SelectedListViewItemCollection clickedItems = problemLV.SelectedItems;


            problemWrapper pw = null;

            try
            {
                if (clickedItems.Count > 0)
                {
                    pw = (problemWrapper)clickedItems[0].Tag; 
                }
            }
            catch (ArgumentOutOfRangeException)
            {
            }

            problemLV.SelectedItems.Clear();
        }

        /// <summary>
        /// Switches between all and active problems. The text flips to name the next mode. A button
        /// tied to a ProblemGridField filters that grid directly; otherwise the problem list is
        /// refreshed.
        /// </summary>
        private void btnShowAllProblemList_Click(object sender, EventArgs e)
        {
            Button b = sender as Button;

            if (b != null)
            {
                if (b.Text == "Show All")
                {
                    b.Text = "Show Active";
                    // The text now reads "Show Active", so all problems are shown and
                    // showActiveOnly gets false.
                    if (b.Tag is Callaren.ProblemGridField)
                        ((Callaren.ProblemGridField)b.Tag).showActiveOnly(false);
                    else
                        updateProblemList(this, null);
                }
                else
                {
                    b.Text = "Show All";
                    if (b.Tag is Callaren.ProblemGridField)
                        ((Callaren.ProblemGridField)b.Tag).showActiveOnly(true);
                    else
                        updateProblemList(this, null);
                }

            }
        }
    }
}
