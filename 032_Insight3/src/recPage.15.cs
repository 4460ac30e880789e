/*
 * Fills fields on the medical-record page from earlier visits or from machine export files, and
 * builds the page's menus and tab handlers when it loads. Text boxes, check boxes, list boxes and
 * numeric spinners are found by walking a tab's controls. Each control's field number is read from
 * its name after the first three characters, and that number is the key into the visit XML or the
 * per-visit values in comps. The import commands share one pattern: the click handler picks a
 * container and a starting tab index from the focused text box, and the worker fills controls at
 * or after that index. init wires the import commands and the machine menu items to these workers
 * with keyboard shortcuts. Machine data is parsed from each Machine's stored text and then cached
 * per machine id in listMachineFieldsMemory, with ignoreErrors shared as a switch that silences
 * repeated error prompts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using normeto.libs;
using CNI_Interface;
using Insight3;
using normeto.opti.utilities;
using System.Linq;

namespace Insight3
{
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, IRecPage
    {
        /// <summary>
        /// Copies saved values from the earlier visit tied to tab tp into that tab's controls whose
        /// TabIndex lies in [start_index, end_index], where end_index -1 means no upper bound.
        /// Empty text boxes are filled, while check boxes and spinners are always overwritten.
        /// Nothing happens unless tp is one of tabControl1's pages and that page has a non-empty
        /// context menu in contM.
        /// </summary>
        private void importLastExam(Control tp, int start_index, int end_index) {
            // Position of tp in tabControl1; it also indexes contM, so contM must line up with the
            // tab order.
            int curSelInc = -1;
            for (int tc = 0; tc < tabControl1.TabCount; tc++) {
                if (tabControl1.TabPages[tc].Equals(tp)) {
                    curSelInc = tc;
                    break;
                }
            }
            if (curSelInc != -1 && contM != null && curSelInc < contM.Length && contM[curSelInc].MenuItems.Count != 0) {
                // The visit date is taken from the first ten characters of the first context-menu
                // item for this tab and parsed by NORMETOAdmin.readDate.
                DateTime? dateC = NORMETOAdmin.readDate(( contM[curSelInc].MenuItems[0].Text).Substring(0, 10) );
                String xml = "";
                // Picks the first entry in comps, in array order, whose start date falls on that
                // calendar day; the time of day is ignored. If none matches, xml stays empty and
                // nothing is filled.
                for (int i = 0; i < comps.Length; i++) {
                    if (( comps[i].startDateTime).Value.Date.Equals(dateC.Value.Date) ) {
                        xml = comps[i].xml;
                        break;
                    }
                }
                if (!xml.Equals("")) {
                    // The diag_rslip and bill_rslip sections are cut out before lookup, so fields
                    // are never filled from those sections.
                    xml = CNIcomponent.removeXML(CNIcomponent.removeXML(xml, "diag_rslip"), "bill_rslip");
                    if (tp != null) {
                        // Walks the container's controls from the last to the first, so a
                        // control's position in the collection plays no part in which value it
                        // gets.
                        for (int i = (tp.Controls.Count) - 1; i >= 0 ; i--) {
                            Control comp = tp.Controls[i];
                            // Worked case: with start_index 5 and end_index -1, controls with
                            // TabIndex 5, 6, 7 and so on qualify. With start_index 5 and end_index
                            // 5, only the control at TabIndex 5 qualifies, which is how
                            // importLastValue imports a single check box.
                            if (comp.TabIndex >= start_index && (end_index == -1 || comp.TabIndex <= end_index) && comp.Name.Length >= 3) {
                                int compInd = -1;
                                // The characters after the first three of the control's name are
                                // the field number, and the same number in text form is the tag
                                // looked up in the visit XML.
                                Int32.TryParse((comp.Name).Substring(3), out compInd);
                                if (compInd != -1) {
                                    // A text box that already holds text is kept, so typed input
                                    // is never replaced by the old visit.
                                    if (comp is NORMETOTextBox) {
                                        NORMETOTextBox ctb = (NORMETOTextBox) comp;
                                        if (ctb.Text.Equals("")) {
                                            setFieldVal(compInd, CNIcomponent.getStrFromXML(xml, compInd + ""));
                                        }
                                    }
                                    else if (comp is CheckBox || comp is NumericUpDown) {
                                        // Check boxes and spinners are always written through
                                        // setFieldVal, even when they already hold a value.
                                        setFieldVal(compInd, CNIcomponent.getStrFromXML(xml, compInd + ""));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Alt+F8 handler. Starting from the focused text box, it fills the rest of that box's
        /// container from the last visit of the tab; without a focused box, it fills the whole
        /// selected tab.
        /// </summary>
        private void importLastExam_Click(object sender, EventArgs e) {
            if (onTop) {
                Control textBox = NORMETOTextBox.current_focus;
                int start_index = -1;
                Control tp = null;
                // A null sender, or no focused text box, falls back to the selected tab with start
                // index -1, which every TabIndex passes.
                if (sender != null && textBox!=null) {
                    start_index = textBox.TabIndex;
                    tp = textBox.Parent;
                }
                else {
                    tp = tabControl1.SelectedTab;
                }
                importLastExam(tp, start_index, -1);
            }
        }
        /// <summary>
        /// Fills each qualifying control from whatever earlier value is found for it, so values may
        /// come from different visits. The one exception is check boxes, which are taken from the
        /// tab's last exam through importLastExam.
        /// </summary>
        private void importLastValue(Control tp, int start_index, int end_index) {
            if (tp != null) {
                List<int> skip_list = new List<int>();
                // Field number 0 is always skipped. int.TryParse yields 0 when the name has no
                // number, so controls without a numeric suffix never get filled.
                skip_list.Add(0);
                //Machine Fields we don't want to fill in
                if (tp.Text.Equals("ARRA")) {
                    skip_list.Add(-45);
                    skip_list.Add(-47);
                    skip_list.Add(-46);
                    skip_list.Add(-65);
                    skip_list.Add(-48);
                    skip_list.Add(-49);
                    skip_list.Add(-59);
                    skip_list.Add(-58);
                    skip_list.Add(-62);

                    skip_list.Add(-32);
                    skip_list.Add(-18);
                    skip_list.Add(-19);
                    skip_list.Add(-20);
                    skip_list.Add(-24);
                    skip_list.Add(-25);
                    skip_list.Add(-34);
                    skip_list.Add(-26);
                    skip_list.Add(-27);
                    skip_list.Add(-40);
                    skip_list.Add(-35);
                    skip_list.Add(-36);
                    skip_list.Add(-38);
                    skip_list.Add(-39);
                    skip_list.Add(-33);
                    skip_list.Add(-28);
                }
                // Labels are ignored. Buttons, and names shorter than four characters, are skipped
                // before any field number is read.
                for (int i = (tp.Controls.Count) - 1; i >= 0; i--)
                {
                    Control comp = tp.Controls[i];
                    if (comp is Label) {
                    }
                    else if (comp.TabIndex >= start_index && (end_index == -1 || comp.TabIndex <= end_index)) {
                        int comp_int_num = 0;
                        if (!(comp is Button) && comp.Name.Length >= 4)
                        {
                            Int32.TryParse((comp.Name).Substring(3), out comp_int_num);
                            if (skip_list.Contains(comp_int_num))
                            {
                                continue;
                            }
                        }
                        else {
                            continue;
                        }
                        // An empty list text box gets its value through
                        // NORMETOListTextBox.f10click. fieldLinkData is then called so that linked
                        // fields can follow the new value.
                        if (comp is NORMETOListTextBox)
                        {
                            NORMETOListTextBox ctb = (NORMETOListTextBox)comp;
                            if (ctb.Text.Equals("")) {
                                NORMETOListTextBox.f10click(ctb);
                                fieldLinkData(ctb, null);
                            }
                        }
                        else if (comp is CheckBox) {
                            // A check box is filled by importLastExam with a range of exactly its
                            // own TabIndex, so its value comes from the tab's last exam and not
                            // from a per-field search.
                            importLastExam(tp, comp.TabIndex, comp.TabIndex);
                            fieldLinkData(comp, null);
                        }
                        else if (comp is NumericUpDown) {
                            NumericUpDown nud = (NumericUpDown)comp;
                            // A spinner whose MedCompControlHelp tag is marked edited keeps its
                            // value.
                            if (nud.Tag != null)
                            {
                                MedCompControlHelp mcch = (MedCompControlHelp)nud.Tag;
                                if (mcch.edited)
                                {
                                    continue;
                                }
                            }
                            // int.Parse only sees names whose number already parsed as non-zero
                            // above, because a zero result would have been skipped.
                            int int_num = int.Parse(nud.Name.Substring(3));
                            // The first entry of comps, in array order, with a non-empty value for
                            // this field wins, and the search stops there.
                            for (int i2 = 0; i2 < comps.Length; i2++)
                            {
                                String val = comps[i2].getValue(int_num);
                                if (val != null && !String.Equals(val, ""))
                                {
                                    nud.Text = val;
                                    fieldLinkData(nud, null);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Alt+F10 handler. It picks the container and start index the same way as
        /// importLastExam_Click, then runs importLastValue.
        /// </summary>
        private void importLastValue_Click(object sender, EventArgs e) {
            if (onTop) {
                Control textBox = NORMETOTextBox.current_focus;
                int start_index = -1;
                Control tp = null;
                if (sender != null && textBox !=null)
                {
                    start_index = textBox.TabIndex;
                    tp = textBox.Parent;
                }
                else
                {
                    tp = tabControl1.SelectedTab;
                }
                importLastValue(tp, start_index, -1);
            }
        }
        /// <summary>
        /// Alt+F11 handler. It picks the container and start index the same way as the other import
        /// handlers, then runs importLastRecordValue.
        /// </summary>
        private void importLastRecordValue_Click(object sender, EventArgs e)
        {
            if (onTop)
            {
                Control textBox = NORMETOTextBox.current_focus;
                int start_index = -1;
                Control tp = null;
                if (sender != null && textBox != null)
                {
                    start_index = textBox.TabIndex;
                    tp = textBox.Parent;
                }
                else
                {
                    tp = tabControl1.SelectedTab;
                }
                importLastRecordValue(tp, start_index, -1);
            }
        }
        /// <summary>
        /// Fills the container's controls from the XML of the first entry in comps whose record
        /// date is not today. The fill rules are those of importLastExam, except that spinners
        /// without a MedCompControlHelp tag are left alone.
        /// </summary>
        private void importLastRecordValue(Control tp, int start_index, int end_index)
        {
            String xml = "";
            // Entries dated today are passed over, so a record opened today is not copied back
            // into itself.
            for (int i = 0; i < comps.Length; i++)
            {
                if ((comps[i].date).Value.Date.Equals(DateTime.Today))
                {
                   continue;
                }
                else {
                    xml = comps[i].xml;
                    break;
                }
            }
            // If every entry is dated today, or comps is empty, nothing is filled.
            if (string.IsNullOrEmpty(xml))
                return;
            if (!xml.Equals(""))
            {
                xml = CNIcomponent.removeXML(CNIcomponent.removeXML(xml, "diag_rslip"), "bill_rslip");
                if (tp != null)
                {
                    for (int i = (tp.Controls.Count) - 1; i >= 0; i--)
                    {
                        Control comp = tp.Controls[i];
                        // The same TabIndex window as importLastExam applies here, where -1 for
                        // end_index means there is no upper bound.
                        if (comp.TabIndex >= start_index && (end_index == -1 || comp.TabIndex <= end_index) && comp.Name.Length >= 3)
                        {
                            int compInd = -1;
                            Int32.TryParse((comp.Name).Substring(3), out compInd);
                            if (compInd != -1)
                            {
                                
                                if (comp is NORMETOTextBox)
                                {
                                    NORMETOTextBox ctb = (NORMETOTextBox)comp;
                                    if (ctb.Text.Equals(""))
                                    {
                                        setFieldVal(compInd, CNIcomponent.getStrFromXML(xml, compInd + ""));
                                    }
                                }
                                else if (comp is CheckBox)
                                {
                                    setFieldVal(compInd, CNIcomponent.getStrFromXML(xml, compInd + ""));
                                }
                                else if (comp is NumericUpDown)
                                {
                                    NumericUpDown nud = (NumericUpDown)comp;
                                    // A spinner is filled only when it carries a
                                    // MedCompControlHelp tag that is not marked edited; spinners
                                    // with no tag keep their value.
                                    if (nud.Tag != null)
                                    {
                                        MedCompControlHelp mcch = (MedCompControlHelp)nud.Tag;
                                        if (!mcch.edited)
                                        {
                                            setFieldVal(compInd, CNIcomponent.getStrFromXML(xml, compInd + ""));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #region machine
        /// <summary>
        /// Click handler for the Import Machine menu items built in init. It reads the item's text
        /// and Tag to choose either the add-machine prompt or the real import.
        /// </summary>
        private void importMachine(object sender, EventArgs e) {
            MenuItem mi = (MenuItem)sender;
            String mach = mi.Text;
            // The text has the form "Import Machine N: name", so index 15 holds the single digit N
            // and the name starts at index 18. For example, "Import Machine 3: NA" gives mach_int
            // 3 and fileLoc "NA". Only one digit is read.
            int mach_int = Int32.Parse(mach.Substring(15, 1));
            String fileLoc = mach.Substring(18, mach.Length - 18);
            // "NA" is the text init leaves when no "Mach" ini entry set up this slot. Answering
            // Yes opens recPage_machine for the 1-based slot number.
            if (fileLoc.Equals("NA")) {
                if (DialogResult.Yes.Equals(MessageBox.Show("No machine found.  Would you like to add it now?", "Add Machine?", MessageBoxButtons.YesNoCancel)))
                    new recPage_machine(admin, mach_int);
            }
            else {
                // Tag is "id,path" as set in init. The number before the first comma selects the
                // Machine through admin.getMachine, and the rest is the file path.
                String s = mi.Tag.ToString();
                int stop_ind = s.IndexOf(',');
                if (stop_ind == -1) stop_ind = s.Length;
                int mach_int_num = int.Parse(s.Substring(0, stop_ind));
                String x = "";
                if (stop_ind != -1) x = s.Substring(stop_ind + 1);
                Machine co = admin.getMachine(mach_int_num);
                importMachine(x, co);
            }
        }
        /// <summary>
        /// Parses the machine's stored definition and imports from xmlfile. The definition's first
        /// line gives the machine name in its fourth comma field, and its second line gives the
        /// field mapping passed to getImportMachine along with the reader positioned after both
        /// lines.
        /// </summary>
        private void importMachine(String xmlfile, Machine man) {
            try
            {
                // The folder passed on for display is the file's folder up to, but not including,
                // the last backslash. A path with no backslash throws here and ends in the error
                // prompt below.
                String importWebpage = xmlfile.Substring(0, xmlfile.LastIndexOf('\\'));
                TextReader tr = new StreamReader(new MemoryStream(man.data));
                String machinename = tr.ReadLine().Split(new char[] { ',' })[3];
                string[] imp = tr.ReadLine().Split(new char[] { ',' });
                String[][] vals = getImportMachine(xmlfile, man, imp, tr, null);
                // For a machine named Konan, the working directory with a trailing backslash is
                // used in place of the file's folder.
                if (machinename.Equals("Konan")) {
                    importWebpage = Directory.GetCurrentDirectory() + "\\";
                }

                // machinefolder keeps the folder chosen so far. The ImportFolder ini setting below
                // changes only what displayImportData receives.
                machinefolder = importWebpage;
                String settings_import_machine_folder = NORMETOAdmin.getIniValue("ImportFolder");
                if (settings_import_machine_folder != null) {
                    importWebpage = settings_import_machine_folder;
                }
                // A null result from getImportMachine ends the import silently; an empty result
                // tells the user there was nothing to import.
                if (vals != null) {
                    if (vals.Length == 0) {
                        MessageBox.Show("No values found to import");
                    }
                    else {
                        displayImportData(vals, machinename, importWebpage);
                    }
                }
            }
            catch (Exception ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
                // Any failure is logged. The prompt offers Cancel, which sets ignoreErrors, and
                // from then on neither machine import shows this prompt again.
                if (!ignoreErrors) if (DialogResult.Cancel == MessageBox.Show("A problem occurred while importing. " + ex + "\r\nPress Cancel to Avoid Future Machine Error Prompts.", "Unable to import from machine", MessageBoxButtons.OKCancel))
                    ignoreErrors = true;
            }
        }
        /// <summary>
        /// Returns the value that the machine's import gives for field number loc, or an empty
        /// string when there is none. Parsed rows are cached per machine id, so repeated lookups
        /// for the same machine read its data only once.
        /// </summary>
        private String importMachineVal(string xmlfile, Machine man, int loc, int mach_int_num) {
            String fileDir = (new FileInfo(xmlfile)).Directory.FullName;
            // machinefolder is set to the file's full directory with a forward slash appended,
            // unlike importMachine, which uses backslashes.
            machinefolder = fileDir + "/";
            String[][] vals = null;
            // When several cache entries share this machine id, the loop keeps the last one.
            if (listMachineFieldsMemory != null)
            {
                for (int i = 0; i < listMachineFieldsMemory.Count; i++)
                {
                    if (listMachineFieldsMemory[i].mac_int_num == man.macid)
                    {
                        vals = listMachineFieldsMemory[i].vals;
                    }
                }
            }
            // A cache entry whose rows are null leaves vals null, so the data is parsed again on
            // the next call.
            if (vals == null)
            {
                try
                {
                    TextReader tr = new StreamReader(new MemoryStream(man.data));
                    tr.ReadLine(); //skip the first row
                    string[] imp = tr.ReadLine().Split(new char[] { ',' }); // the second row is the one we want
                    vals = getImportMachine(xmlfile, man, imp, tr, null);
                    // The parsed rows are remembered under man.macid for later calls.
                    listMachineFieldsMemory.Add(new MachineFieldsMemory(man.macid, vals));
                }
                catch (Exception ex)
                {
                    normeto.opti.utilities.Logger.WriteError(ex);
                    if (!ignoreErrors) if (DialogResult.Cancel == MessageBox.Show("A problem occurred while importing. " + ex + "\r\nPress Cancel to Avoid Future Machine Error Prompts.", "Unable to import from machine", MessageBoxButtons.OKCancel))
                        ignoreErrors = true;
                    // After a failure, the entry is still cached with whatever vals holds, which
                    // may be null.
                    listMachineFieldsMemory.Add(new MachineFieldsMemory(man.macid, vals));
                }
            }
            if (vals != null)
            {
                // Each row is [field number, value]; the first row whose first cell equals loc as
                // text gives the result. For example, loc 12 matches a row {"12", "1.25"} and
                // returns "1.25".
                for (int i = 0; i < vals.Length; i++)
                {
                    if (string.Equals(vals[i][0], loc.ToString()))
                    {
                        return vals[i][1];
                    }
                }
            }
            return "";
        }
        #endregion
        /// <summary>
        /// Sets up the page once: tab captions and page notes from the defaults, tab drawing and
        /// click handlers, the menu tree (unless the page is read-only or has no mp), then the F9
        /// lists and today's record. The timing lines written by admin.outPutTime mark each stage.
        /// </summary>
        private void init() {
            String[][] notes = admin.readSPDefaults();
            String[][] smallPage = new String[1][];
            // Only the first row of the defaults is kept as spnotes.
            smallPage[0] = notes[0];
            // Row 14 of the defaults, when present with at least four entries, renames tabPage10
            // through tabPage13 in order.
            if (notes.Length >= 15 && notes[14].Length >= 4) {
                tabPage10.Text = notes[14][0];
                tabPage11.Text = notes[14][1];
                tabPage12.Text = notes[14][2];
                tabPage13.Text = notes[14][3];
            }
            // prevTabLoaded is created only if missing, so an existing list survives a second
            // call.
            if(prevTabLoaded == null)  prevTabLoaded = new List<int>();
            spnotes = smallPage;
            if (CrystalGUI.isVision()) changePerscriptionToCNITB(tp_pers);

            // tabControl1 is emptied here; its pages are added later by the loading steps at the
            // end of init.
            tabControl1.TabPages.Clear();
            // Both tab strips are owner-drawn. Getting focus and changing the selection run the
            // same handler, top_click for the top strip and bottom_click for the bottom one.
            tabControl1.DrawItem += new DrawItemEventHandler(DrawTopTabBox);
            EventHandler eTabs1 = new EventHandler(top_click);
            tabControl1.GotFocus += eTabs1;
            tabControl1.SelectedIndexChanged += eTabs1;
            tabControl2.DrawItem += new DrawItemEventHandler(DrawBottomTabBox);
            EventHandler tab2har = new EventHandler(bottom_click);
            tabControl2.SelectedIndexChanged += tab2har;
            tabControl2.GotFocus += tab2har;
            // The whole EHR Settings menu, with its shortcuts, exists only for an editable page
            // with an mp.
            if (!readOnly && mp != null)
            {
                EHR_SettingsMI = new MenuItem("EHR Settings");
                MenuItem tableOfContents = new MenuItem("Button Commands");
                EHR_SettingsMI.MenuItems.Add(tableOfContents);
                MenuItem mitImport = new MenuItem("Import Machines");
                EHR_SettingsMI.MenuItems.Add(mitImport);
                MenuItem menuItemexp = new MenuItem("Export Webpage");
                EHR_SettingsMI.MenuItems.Add(menuItemexp);
                MenuItem dos = new MenuItem("Record Information");
                EHR_SettingsMI.MenuItems.Add(dos);

                if (mp != null) mp.SuspendLayout();
                MenuItem menuItem23 = new MenuItem("Page Options");
                EHR_SettingsMI.MenuItems.Add(menuItem23);
                MenuItem menuItembf = new MenuItem("Consolidate Medications/Allergies/Problems");
                menuItembf.Click += new EventHandler(miConsolidate_Click);
                EHR_SettingsMI.MenuItems.Add(menuItembf);

                menuItem28 = new MenuItem();
                menuItem28.Text = "Autosave Every Min.";
                // The check mark shows the inverse of the autoSave_Recs ini value.
                menuItem28.Checked = !NORMETOAdmin.getBoolIniVal("autoSave_Recs");
                menuItem28.Click += new EventHandler(autoSaveEveryMin);
                menuItem23.MenuItems.Add(menuItem28);
                menuItem16 = new MenuItem();
                menuItem16.Index = 1;
                menuItem16.Shortcut = Shortcut.ShiftF8;
                menuItem16.Text = "All F8 Keys";
                menuItem16.Click += new EventHandler(allF8_Click);
                tableOfContents.MenuItems.Add(menuItem16);

                menuItem18 = new MenuItem();
                menuItem18.Shortcut = Shortcut.AltF8;
                menuItem18.Text = "Import from Last Time this Tab was Filled Out";
                menuItem18.Click += new EventHandler(importLastExam_Click);
                tableOfContents.MenuItems.Add(menuItem18);

                menuItem31 = new MenuItem();
                menuItem31.Shortcut = Shortcut.AltF10;
                menuItem31.Text = "Import from Last Value [values can be from different dates]";
                menuItem31.Click += new EventHandler(importLastValue_Click);
                tableOfContents.MenuItems.Add(menuItem31);

                MenuItem imyLastRecordValue = new MenuItem();
                imyLastRecordValue.Shortcut = Shortcut.AltF11;
                imyLastRecordValue.Text = "Import from Last Record";
                imyLastRecordValue.Click += new EventHandler(importLastRecordValue_Click);
                tableOfContents.MenuItems.Add(imyLastRecordValue);

                menuItem27 = new MenuItem();
                menuItem27.Text = "Place Time in Current Field";
                menuItem27.Click += new EventHandler(placeTime);
                menuItem27.Shortcut = Shortcut.CtrlT;
                menuItem27.ShowShortcut = true;
                tableOfContents.MenuItems.Add(menuItem27);

                MenuItem mitEnter = new MenuItem();
                mitEnter.Shortcut = Shortcut.Alt0;
                mitEnter.Text = "Send to Office Document";
                mitEnter.Click += new EventHandler(sendMSWord);
                tableOfContents.MenuItems.Add(mitEnter);

                MenuItem mitEnter2 = new MenuItem();
                mitEnter2.Shortcut = Shortcut.Alt1;
                mitEnter2.Text = "Send All to Office Document (1 for each prev visit)";
                mitEnter2.Click += new EventHandler(sendMSWord);
                tableOfContents.MenuItems.Add(mitEnter2);

                MenuItem mitEnter3 = new MenuItem();
                mitEnter3.Shortcut = Shortcut.Alt2;
                mitEnter3.Text = "Send Recursive to Office Document (if blank use prev value)";
                mitEnter3.Click += new EventHandler(sendMSWord);
                tableOfContents.MenuItems.Add(mitEnter3);

                // One menu item is made per machine slot, numbered from 1, with shortcuts Ctrl+1,
                // Ctrl+2 and so on from consecutive Shortcut values. Each starts as "NA" until an
                // ini entry replaces it.
                importMachsMI = new List<MenuItem>();
                for (int i = 0; i < numMachines; i++)
                {
                    MenuItem menuItem10 = new MenuItem();
                    menuItem10.Shortcut = Shortcut.Ctrl1 + i; // ctrl + numbers
                    menuItem10.Text = "Import Machine " + (i + 1) + ": NA";
                    menuItem10.Click += new EventHandler(importMachine);
                    mitImport.MenuItems.Add(menuItem10);
                    importMachsMI.Add(menuItem10);
                }
                for (int i = 0; i < importMachsMI.Count; i++)
                {
                    MenuItem menuItem10 = importMachsMI[i];
                    // The ini entry "Mach i" uses the 0-based slot and is read as "id,name,path".
                    // A missing third part throws, is logged, and leaves the slot as NA.
                    String macinfo = NORMETOAdmin.getIniValue("Mach " + (i));
                    if (!String.IsNullOrEmpty(macinfo))
                    {
                        try
                        {
                            String[] machInfoArray = macinfo.Split(new Char[] { ',' });
                            int intParse;
                            if (int.TryParse(machInfoArray[0], out intParse))
                            {
                                // The Tag becomes "id,path" and the text shows the name.
                                // importMachine(object, EventArgs) later parses both by position,
                                // so this text format must stay "Import Machine N: name".
                                menuItem10.Tag = intParse + "," + machInfoArray[2];
                                menuItem10.Text = "Import Machine " + (i + 1) + ": " + machInfoArray[1];
                            }
                        }
                        catch (Exception ex)
                        {
                            normeto.opti.utilities.Logger.WriteError(ex);
                        }
                    }
                }

                menuItem26 = new MenuItem();
                menuItem26.Text = "Export Medical History Webpage";
                menuItem26.Click += new EventHandler(saveMedHis);
                menuItemexp.MenuItems.Add(menuItem26);

                menuItem29 = new MenuItem();
                menuItem29.Text = "Export Medical History Webpage (method 2)";
                menuItem29.Click += new EventHandler(saveMedHis2);
                menuItemexp.MenuItems.Add(menuItem29);


                deleteMedRecMI = new MenuItem();
                deleteMedRecMI.Text = "Delete Medical Record";
                deleteMedRecMI.Click += new System.EventHandler(this.deleteMedRec);
                dos.MenuItems.Add(deleteMedRecMI);

                        MenuItem menuItem20 = new MenuItem();
                        menuItem20.Text = "Delete Addendum";
                        menuItem20.Click += new System.EventHandler(this.deleteAddendum);
                        dos.MenuItems.Add(menuItem20);
                        changeDateMI = new MenuItem();
                        changeDateMI.Text = "Change Medical Record Date";
                        changeDateMI.Click += new EventHandler(changeDate);
                        dos.MenuItems.Add(changeDateMI);
                        changeAcctidMI = new MenuItem();
                        changeAcctidMI.Text = "Change Medical Record Patient";
                        changeAcctidMI.Click += new EventHandler(changeAcctid);
                        dos.MenuItems.Add(changeAcctidMI);
                changeSaveTabsMI = new MenuItem();
                changeSaveTabsMI.Text = "Change Saved Medical Record Tabs";
                changeSaveTabsMI.Click += new EventHandler(changeSaveTabs);
                dos.MenuItems.Add(changeSaveTabsMI);
                        changeMedTemplateMI = new MenuItem();
                        changeMedTemplateMI.Text = "Change Medical Record Template";
                        changeMedTemplateMI.Click += new EventHandler(changeMedRecTemplate);
                        dos.MenuItems.Add(changeMedTemplateMI);
                menuItem30 = new MenuItem();
                menuItem30.Text = "Display Change Log";
                menuItem30.Click += new EventHandler(displayChangeLog);
                dos.MenuItems.Add(menuItem30);

                MenuItem menuItemFind = new MenuItem();
                menuItemFind.Shortcut = Shortcut.CtrlF;
                menuItemFind.Text = "Find in Current Field";
                menuItemFind.Click += new EventHandler(search_Click);
                dos.MenuItems.Add(menuItemFind);

                menuItem21 = new MenuItem();
                menuItem21.Shortcut = Shortcut.F7;
                menuItem21.Text = "Show Fields for Procedure";
                menuItem21.Click += new EventHandler(showProc);
                menuItem23.MenuItems.Add(menuItem21);
                MenuItem mit = new MenuItem();
                mit = new MenuItem();
                mit.Text = "Abnormal Findings";
                highlitepast = NORMETOAdmin.getBoolIniVal("HighliteMedRec");
                if (highlitepast) mit.Checked = true;
                mit.Click += new EventHandler(highliteAbnormal_Click);
                mit.Shortcut = Shortcut.F6;
                mit.ShowShortcut = true;
                menuItem23.MenuItems.Add(mit);



                if (admin.currentEmp != null && admin.currentEmp.getEditCDS())
                {
                    clinicalDmi = new MenuItem();
                    clinicalDmi.Text = "Clinical Decision Support";
                    clinicalDmi.Click += new System.EventHandler(this.clinicalD);
                    menuItem23.MenuItems.Add(clinicalDmi);
                }

                menuItem13 = new MenuItem();
                menuItem13.Shortcut = Shortcut.F5;
                menuItem13.Text = "Switch Med View";
                menuItem13.Click += new EventHandler(f5_click);
                menuItem23.MenuItems.Add(menuItem13);

                menuItem14 = new MenuItem();
                menuItem14.Shortcut = Shortcut.F12;
                menuItem14.Text = "Auto-History";
                // The check mark shows the inverse of the hideAH ini value.
                menuItem14.Checked = !NORMETOAdmin.getBoolIniVal("hideAH");
                menuItem14.Click += new EventHandler(f12_click);
                menuItem23.MenuItems.Add(menuItem14);

                menuItem19 = new MenuItem();
                menuItem19.Index = 6;
                menuItem19.Text = "Edit Records for Procedure";
                menuItem19.Click += new EventHandler(editRFBC);
                menuItem23.MenuItems.Add(menuItem19);
                selectAllMI = new MenuItem();
                selectAllMI.Text = "Select All on Focus";
                selectAllMI.Click += new EventHandler(selectAllFocus);
                // The option is on when its ini value is set or the product version is IPM. Its
                // state is copied into Utilities so that other code can read it.
                selectAllMI.Checked = NORMETOAdmin.getBoolIniVal("SelectAllFocus") || CrystalGUI.currentVersion == CrystalGUI.Version.IPM;
                Utilities.recPage_selectAll = selectAllMI.Checked;
                menuItem23.MenuItems.Add(selectAllMI);
                scrollF9mouseMI = new MenuItem();
                scrollF9mouseMI.Text = "Scroll F9 with Mouse";
                scrollF9mouseMI.Click += new EventHandler(scrollF9mouse);
                scrollF9mouseMI.Checked = NORMETOAdmin.getBoolIniVal("ScrollF9");
                Utilities.recPage_scrollF9 = scrollF9mouseMI.Checked;
                // The scroll setting is always copied into Utilities, but the menu item only
                // appears when hidesScrollF9 is off and the component does not set rec_scroll_f9.
                if (!NORMETOAdmin.getBoolIniVal("hidesScrollF9") && !getComp().rec_scroll_f9 ) menuItem23.MenuItems.Add(scrollF9mouseMI);
                displayToolTip = new MenuItem();
                displayToolTip.Text = "Display Tool Tip on Mouse Hover for Fields with Scroll Bars";
                displayToolTip.Click += new EventHandler(displayToolTipEh);
                displayToolTip.Checked = NORMETOAdmin.getBoolIniVal("DisplayTT");
                Utilities.recPage_displaytt = displayToolTip.Checked;
                menuItem23.MenuItems.Add(displayToolTip);
                MenuItem displayHiddenCodeMI = new MenuItem();
                displayHiddenCodeMI.Text = "Display Code Value";
                displayHiddenCodeMI.Click += new EventHandler(displayCodeEH);
                displayHiddenCodeMI.Shortcut = Shortcut.CtrlQ;
                displayHiddenCodeMI.ShowShortcut = true;
                menuItem23.MenuItems.Add(displayHiddenCodeMI);

                MenuItem fixrxmi = new MenuItem();
                fixrxmi.Text = "Fix RX Format";
                // The check mark shows the inverse of the FixRXFormat ini value, and the Tag
                // carries that ini key for the shared menuItemSetInINI handler.
                fixrxmi.Checked = !NORMETOAdmin.getBoolIniVal("FixRXFormat");
                fixrxmi.Tag = "FixRXFormat";
                fixrxmi.Click += new EventHandler(menuItemSetInINI);
                menuItem23.MenuItems.Add(fixrxmi);

                MenuItem loadAllTabsMI = new MenuItem();
                loadAllTabsMI.Text = "Load All Tabs";
                // When this option is checked in the ini, LoadAllTabs is turned on for this page
                // as well.
                loadAllTabsMI.Checked = NORMETOAdmin.getBoolIniVal("Records_PageOption_LoadAllTabs");
                loadAllTabsMI.Tag = "Records_PageOption_LoadAllTabs";
                loadAllTabsMI.Click += new EventHandler(menuItemLoadAllTabs_Click);
                menuItem23.MenuItems.Add(loadAllTabsMI);
                if (loadAllTabsMI.Checked) LoadAllTabs = true;

                menuItem15 = new MenuItem();
                menuItem15.Text = "Edit Medical Record Templates";
                menuItem15.Click += new EventHandler(menuItem15_Click);
                EHR_SettingsMI.MenuItems.Add(menuItem15);
                menuItem17 = new MenuItem();
                menuItem17.Index = 7;
                menuItem17.Text = "Close Without Saving";
                menuItem17.Click += new EventHandler(close_NoSave);
                EHR_SettingsMI.MenuItems.Add(menuItem17);

                externalData = new MenuItem();
                externalData.Text = "External Data";
                externalData.Click += new EventHandler(btnSummary_Click);
                EHR_SettingsMI.MenuItems.Add(externalData);

                ordersAndResultsMI = new MenuItem();
                ordersAndResultsMI.Text = "Lab Orders && Results";
                ordersAndResultsMI.Click += new EventHandler(ordersAndResultsMI_Click);
                EHR_SettingsMI.MenuItems.Add(ordersAndResultsMI);

                // The export and print items appear when no employee is logged in or the employee
                // has print rights for prescriptions and medical records.
                if (admin.currentEmp == null || admin.currentEmp.getPrintRxandMedRec())
                {
                    MenuItem menuItemExportFolder = new MenuItem();
                    menuItemExportFolder.Text = "Export All Med Recs To Folder";
                    menuItemExportFolder.Click += new System.EventHandler(this.printAllToPDF);
                    EHR_SettingsMI.MenuItems.Add(menuItemExportFolder);

                    MenuItem menuItemUploadFolder = new MenuItem();
                    menuItemUploadFolder.Text = "Upload All Med Recs To Portal";
                    menuItemUploadFolder.Click += new System.EventHandler(this.uploadAllToPDF);
                    EHR_SettingsMI.MenuItems.Add(menuItemUploadFolder);

                    printToPDFMI = new MenuItem();
                    printToPDFMI.Text = "Print to PDF";
                    printToPDFMI.Click += new System.EventHandler(this.printToPDF);
                    EHR_SettingsMI.MenuItems.Add(printToPDFMI);

                    printToPDFHideBlanksMI = new MenuItem();
                    printToPDFHideBlanksMI.Text = "Print to PDF (remove blanks)";
                    printToPDFHideBlanksMI.Click += new System.EventHandler(this.printToPDFHideBlanksMI_Click);
                    EHR_SettingsMI.MenuItems.Add(printToPDFHideBlanksMI);

                    printToXPSMI = new MenuItem();
                    printToXPSMI.Text = "Print to XPS";
                    printToXPSMI.Click += new System.EventHandler(this.printToXPS);
                    EHR_SettingsMI.MenuItems.Add(printToXPSMI);

                    MenuItem menuItemHeader = new MenuItem();
                    menuItemHeader.Text = "Print w/ Invoice Header";
                    menuItemHeader.Click += new System.EventHandler(this.printHeader);
                    EHR_SettingsMI.MenuItems.Add(menuItemHeader);

                    MenuItem menuItembg = new MenuItem();
                    menuItembg.Text = "Print Landscape (larger font)";
                    menuItembg.Click += new System.EventHandler(this.printLandscapeLarge_Click);
                    EHR_SettingsMI.MenuItems.Add(menuItembg);

                    MenuItem menuItembh = new MenuItem();
                    menuItembh.Text = "Print Landscape (larger font) w/ Header";
                    menuItembh.Click += new System.EventHandler(this.printLandscapeLarge_Click);
                    EHR_SettingsMI.MenuItems.Add(menuItembh);

                    // This option sits under Page Options but is added only inside this
                    // print-rights block. NORMETOListTextBox.alwaysInside is set from the ini only
                    // here.
                    MenuItem f9insideMI = new MenuItem();
                    f9insideMI.Text = "F9 Button Inside Box";
                    f9insideMI.Click += new System.EventHandler(this.F9insideMI_Click);
                    f9insideMI.Checked = NORMETOAdmin.getBoolIniVal("f9inside");
                    normeto.libs.NORMETOListTextBox.alwaysInside = f9insideMI.Checked;
                    menuItem23.MenuItems.Add(f9insideMI);
                }
                // The finished menu is handed to mh, when there is one, to be shown.
                if (mh != null) mh.addMenuItem(EHR_SettingsMI, null);
            }
            admin.outPutTime("  Loaded Menu Items");
            loadCLF9s();
            admin.outPutTime("  Loaded CL f9s");
            loadPatF9s();
            admin.outPutTime("  Loaded Pat f9s");
            displayToday();
            admin.outPutTime("  Loaded Today's Data");
            // Layout of mp resumes only after the menus, F9 lists and today's data have been
            // loaded.
            if (mp != null) mp.ResumeLayout();
        }
        /// <summary>
        /// Toggles the F9 button placement, applies it at once through
        /// NORMETOListTextBox.alwaysInside, and saves it to the f9inside ini value, which init
        /// reads to restore it later.
        /// </summary>
        private void F9insideMI_Click(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            mi.Checked = !mi.Checked;
            normeto.libs.NORMETOListTextBox.alwaysInside = mi.Checked;
            NORMETOAdmin.setBoolIniValue("f9inside", normeto.libs.NORMETOListTextBox.alwaysInside);
        }
    }

}
