/*
 * Fills fields on the record page from earlier data: field by field from prior components (comps
 * and mcExpandos), as a whole from the first component in comps not dated today, and from
 * measurement machines whose stored data getImportMachine parses. Controls are matched to data by
 * the integer after the first three characters of each control's name. A TabIndex range limits
 * which controls of a container are touched, and an end index of -1 means no upper bound. The
 * click handlers act only while onTop, and the two machine imports share the ignoreErrors flag and
 * set machinefolder as they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using normeto.libs;
using Callaren;
using AxSHDocVw;
using mshtml;
using System.Dynamic;
using normeto.opti.utilities;

namespace Insight3
{
    public partial class recPage : mainPage_win, I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        /// <summary>
        /// Copies prior values into fields of tp whose TabIndex lies in start_index..end_index,
        /// walking the child controls from last to first. List text boxes are handled by f10click,
        /// check boxes are set from component XML in mcExpandos, and numeric fields take the first
        /// non-empty value found in comps. Each handled field is then passed to fieldLinkData.
        /// </summary>
        void importLastValue(Control tp, int start_index, int end_index)
        {
            if (tp != null)
            {
                // Field numbers in this list are never filled, and field 0 is always in it.
                List<int> ExcludeFromPriorValPropogation = new List<int>();
                ExcludeFromPriorValPropogation.Add(0);

                // On a container whose Text is ARRA these extra field numbers are skipped as well,
                // so a control named e.g. abc-45, whose suffix parses to -45, is left alone.
                if (tp.Text.Equals("ARRA"))
                {
                    ExcludeFromPriorValPropogation.Add(-45);
                    ExcludeFromPriorValPropogation.Add(-47);
                    ExcludeFromPriorValPropogation.Add(-46);
                    ExcludeFromPriorValPropogation.Add(-65);
                    ExcludeFromPriorValPropogation.Add(-48);
                    ExcludeFromPriorValPropogation.Add(-49);
                    ExcludeFromPriorValPropogation.Add(-59);
                    ExcludeFromPriorValPropogation.Add(-58);
                    ExcludeFromPriorValPropogation.Add(-62);
                    ExcludeFromPriorValPropogation.Add(-32);
                    ExcludeFromPriorValPropogation.Add(-18);
                    ExcludeFromPriorValPropogation.Add(-19);
                    ExcludeFromPriorValPropogation.Add(-20);
                    ExcludeFromPriorValPropogation.Add(-24);
                    ExcludeFromPriorValPropogation.Add(-25);
                    ExcludeFromPriorValPropogation.Add(-34);
                    ExcludeFromPriorValPropogation.Add(-26);
                    ExcludeFromPriorValPropogation.Add(-27);
                    ExcludeFromPriorValPropogation.Add(-40);
                    ExcludeFromPriorValPropogation.Add(-35);
                    ExcludeFromPriorValPropogation.Add(-36);
                    ExcludeFromPriorValPropogation.Add(-38);
                    ExcludeFromPriorValPropogation.Add(-39);
                    ExcludeFromPriorValPropogation.Add(-33);
                    ExcludeFromPriorValPropogation.Add(-28);
                }

                for (int i = tp.Controls.Count - 1; i >= 0; i--)
                {
                    Control control = tp.Controls[i];
                    if (control is Label == false)
                    {
                        // With end_index -1 every control from start_index upward is taken; e.g.
                        // start 5 and end -1 takes TabIndex 5, 6, 7 and on, while start 5 and end
                        // 8 stops at 8.
                        if (control.TabIndex >= start_index &&
                            (
                                end_index == -1 ||
                                (
                                    control.TabIndex <= end_index
                                )
                            ))
                        {
                            int tempInt = 0;
                            // Buttons, names shorter than four characters and names whose text
                            // after the first three characters is not an integer are skipped; for
                            // a name like abc12, tempInt becomes 12 and is then checked against
                            // the exclusion list.
                            if (control is Button || control.Name.Length < 4 ||
                                int.TryParse(control.Name.Substring(3), out tempInt) == false ||
                                ExcludeFromPriorValPropogation.Contains(tempInt) == true)
                            {
                                continue;
                            }

                            if (control is NORMETOListTextBox)
                            {
                                NORMETOListTextBox cniltb = (NORMETOListTextBox)control;

                                // Only an empty list box is touched, so text already in it is
                                // kept.
                                if (cniltb.Text.Equals(""))
                                {
                                    NORMETOListTextBox.f10click(cniltb);
                                    fieldLinkData(cniltb, null);
                                }
                            }
                            else
                            {
                                if (control is CheckBox)
                                {
                                    CheckBox cb = (CheckBox)control;

                                    // With no mcExpandos the check box keeps its state but is
                                    // still passed to fieldLinkData.
                                    if (mcExpandos.NotNullOrEmpty())
                                    {
                                        bool? v = null;
                                        DateTime? startDateTime = null;

                                        // Entries without a component or a start time are skipped.
                                        // The loop stops at the first component whose XML gives
                                        // true for this field; otherwise the last value read
                                        // stands, so the box is cleared only when every component
                                        // read gives false.
                                        foreach (MedCompExpando mcExpando in mcExpandos)
                                        {
                                            if (mcExpando.medComp == null ||
                                                mcExpando.medComp.startDateTime == null ||
                                                (startDateTime != null &&
                                                startDateTime >= mcExpando.medComp.startDateTime)
                                            )
                                                continue;

                                            v = CNIcomponent.getBoolFromXML(mcExpando.medComp.xml, tempInt.ToString());
                                            if (v.Value)
                                                break;
                                        }
                                        // If no entry was read, v stays null and the current check
                                        // state is kept.
                                        if (v.HasValue)
                                            cb.Checked = v.Value;
                                    }

                                    fieldLinkData(control, null);
                                }
                                else if (control is NumericUpDown)
                                {
                                    NumericUpDown nud = (NumericUpDown)control;

                                    // A numeric field whose tag reports it as edited keeps its
                                    // value; one with no tag is still filled.
                                    if (nud.Tag != null)
                                    {
                                        MedCompControlHelp mcch = (MedCompControlHelp)nud.Tag;

                                        if (mcch.edited)
                                            continue;
                                    }

                                    int loc = int.Parse(nud.Name.Substring(3));
                                    // comps is searched in array order, and the first non-empty
                                    // value for this field number wins.
                                    for (int j = 0; j < comps.Length; j++)
                                    {
                                        string tempString = comps[j].getValue(loc);
                                        if (tempString != null && !string.Equals(tempString, ""))
                                        {
                                            nud.Text = tempString;
                                            fieldLinkData(nud, null);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With a sender and a focused control, imports from that control's TabIndex onward within
        /// its parent; otherwise the whole selected tab is imported, since a start of -1 lets every
        /// TabIndex through.
        /// </summary>
        void importLastValue_Click(object sender, EventArgs e)
        {
            if (onTop)
            {
                Control c = NORMETOTextBox.current_focus;

                int cur = -1;

                Control ctrl = null;

                if (sender != null && c != null)
                {
                    cur = c.TabIndex;
                    ctrl = c.Parent;
                }
                else
                {
                    ctrl = tabControl1.SelectedTab;
                }

                importLastValue(ctrl, cur, -1);
            }
        }

        /// <summary>
        /// Chooses the container and start index in the same way as importLastValue_Click, but
        /// fills from a whole earlier record through importLastRecordValue.
        /// </summary>
        void importLastRecordValue_Click(object sender, EventArgs e)
        {
            if (onTop)
            {
                Control c = NORMETOTextBox.current_focus;

                int cur = -1;

                Control ctrl = null;

                if (sender != null && c != null)
                {
                    cur = c.TabIndex;
                    ctrl = c.Parent;
                }
                else
                {
                    ctrl = tabControl1.SelectedTab;
                }

                importLastRecordValue(ctrl, cur, -1);
            }
        }

        /// <summary>
        /// Fills fields of tp in the TabIndex range from the XML of the first component in comps
        /// not dated today; if there is no such component or its XML is empty, nothing changes.
        /// </summary>
        void importLastRecordValue(Control tp, int start_index, int end_index)
        {
            string xml = "";

            // Components dated today are passed over; e.g. if comps[0] is dated today and comps[1]
            // yesterday, comps[1].xml is used.
            for (int i = 0; i < comps.Length; i++)
            {
                if (comps[i].date.Value.Date.Equals(DateTime.Today))
                {
                    continue;
                }
                else
                {
                    xml = comps[i].xml;
                    break;
                }
            }

            if (string.IsNullOrEmpty(xml))
                return;

            if (!xml.Equals(""))
            {
                // The diag_rslip and bill_rslip entries are removed before any field is read, so
                // those values are never copied forward.
                xml = CNIcomponent.removeXML(CNIcomponent.removeXML(xml, "diag_rslip"), "bill_rslip");

                if (tp != null)
                {
                    for (int i = tp.Controls.Count - 1; i >= 0; i--)
                    {
                        Control control = tp.Controls[i];
                        if (control.TabIndex >= start_index && (end_index == -1 || control.TabIndex <= end_index))
                        {
                            if (control.Name.Length > 2)
                            {
                                // The field number comes from the name after its first three
                                // characters, as in importLastValue.
                                int tempInt = -1;
                                int.TryParse(control.Name.Substring(3), out tempInt);

                                if (tempInt == -1)
                                    continue;

                                // Text boxes are filled only when empty, check boxes are always
                                // overwritten, and numeric fields only when tagged as not edited;
                                // a numeric field with no tag is left as it is here, unlike in
                                // importLastValue.
                                if (control is NORMETOTextBox)
                                {
                                    NORMETOTextBox cntb = (NORMETOTextBox)control;

                                    if (cntb.Text.Equals(""))
                                    {
                                        setFieldVal(tempInt, CNIcomponent.getStrFromXML(xml, tempInt.ToString()));
                                    }
                                }
                                else if (control is CheckBox)
                                {
                                    setFieldVal(tempInt, CNIcomponent.getStrFromXML(xml, tempInt.ToString()));
                                }
                                else if (control is NumericUpDown)
                                {
                                    NumericUpDown nupdown = (NumericUpDown)control;

                                    if (nupdown.Tag != null)
                                    {
                                        MedCompControlHelp mcch = (MedCompControlHelp)nupdown.Tag;

                                        if (!mcch.edited)
                                            setFieldVal(tempInt, CNIcomponent.getStrFromXML(xml, tempInt.ToString()));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a machine menu item: the character at index 15 of its text is the machine type,
        /// and the text from index 18 on is the machine name, with NA meaning no machine is set up.
        /// </summary>
        void importMachine(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            string str = mi.Text;
            int machineType = int.Parse(str.Substring(15, 1));
            string machineName = str.Substring(18, str.Length - 18);
            if (machineName.Equals("NA"))
            {
                // For NA, choosing Yes opens recPage_machine to add a machine of this type; No or
                // Cancel does nothing.
                if (DialogResult.Yes.Equals(MessageBox.Show("No machine found.  Would you like to add it now?",
                    "Add Machine?", MessageBoxButtons.YesNoCancel)))
                    new recPage_machine(admin, machineType);
            }
            else
            {
                // The tag holds a machine number, optionally followed by a comma and a file path;
                // e.g. 12,D:\m\r.xml gives man 12 and direc D:\m\r.xml, while 12 alone gives man
                // 12 and an empty direc.
                string tag = mi.Tag.ToString();
                int loc = tag.IndexOf(',');
                bool hasDirectory = loc != -1;

                if (loc == -1)
                    loc = tag.Length;

                int man = int.Parse(tag.Substring(0, loc));
                string direc = "";

                if (hasDirectory)
                    direc = tag.Substring(loc + 1);

                Machine m = admin.getMachine(man);

                importMachine(direc, m);
            }
        }

        /// <summary>
        /// Reads the stored data of man as comma-separated lines and shows the values found through
        /// displayImportData. The fourth field of the first line is the manufacturer. The second
        /// line is split and handed to getImportMachine together with the reader, which is now past
        /// both lines.
        /// </summary>
        void importMachine(string xmlfile, Machine man)
        {
            try
            {
                // The folder is the part of xmlfile before its last backslash, without the
                // backslash.
                string foldername = xmlfile.Substring(0, xmlfile.LastIndexOf('\\'));
                TextReader tr = new StreamReader(new MemoryStream(man.data));

                string line1 = tr.ReadLine();

                string[] line1Spl = line1.Split(',');
                string manufacturer = line1Spl[3];

                string line = tr.ReadLine();

                string[] lineSpl = line.Split(',');

                string[][] vals = getImportMachine(xmlfile, man, lineSpl, tr, null);

                // For Konan the working directory is used as the folder instead.
                if (manufacturer.Equals("Konan"))
                {
                    foldername = Directory.GetCurrentDirectory() + "\\";
                }

                // machinefolder keeps this folder; the INI value for TOPCOM_FILE_LOCATION, when
                // present, replaces only the folder passed to displayImportData.
                machinefolder = foldername;

                string machinefolderFromInI = IniSettings.GetIniValue<string>(IniSettings.Settings.TOPCOM_FILE_LOCATION, null, null);
                if (machinefolderFromInI != null)
                    foldername = machinefolderFromInI;

                // A null result shows nothing, and an empty one shows a message.
                if (vals != null)
                {
                    if (vals.Length == 0)
                        MessageBox.Show("No values found to import");
                    else
                        displayImportData(vals, manufacturer, foldername);

                }
            }
            catch (Exception e)
            {
                // Every failure is logged; the prompt appears only until the user presses Cancel
                // once, which sets ignoreErrors for later machine imports here.
                Logger.WriteError(e);

                if (!ignoreErrors)
                {
                    if (DialogResult.Cancel == MessageBox.Show(
                        "A problem occurred while importing. " + e + "\r\nPress Cancel to Avoid Future Machine Error Prompts.",

                        "Unable to import from machine", MessageBoxButtons.OKCancel))
                        ignoreErrors = true;
                }
            }
        }

        /// <summary>
        /// Returns the value recorded for field position loc by machine mach_int_num, or an empty
        /// string when none is found. Parsed machine values are cached in listMachineFieldsMemory
        /// by mach_int_num, so a machine whose data parsed is not read again.
        /// </summary>
        string importMachineVal(string xmlfile, Machine man, int loc, int mach_int_num)
        {
            // machinefolder is set to the directory of xmlfile with a forward slash appended,
            // before the cache is checked.
            machinefolder = new FileInfo(xmlfile).Directory.FullName + "/";

            string[][] vals = null;

            if (listMachineFieldsMemory != null)
            {
                // There is no break, so with duplicate entries for one machine the last one wins;
                // an entry holding null counts as a miss, and the data is parsed again.
                for (int x = 0; x < listMachineFieldsMemory.Count; x++)
                {
                    if (listMachineFieldsMemory[x].mac_int_num == mach_int_num)
                    {
                        vals = listMachineFieldsMemory[x].vals;
                    }
                }
            }

            //we didn't find this machine value in our list, load it first
            if (null == vals)
            {
                try
                {
                    // The first line is read and ignored, and the second line is split and passed
                    // with the reader to getImportMachine, as in importMachine.
                    TextReader tr = new StreamReader(new MemoryStream(man.data)); ;

                    string line1 = tr.ReadLine();
                    string line = tr.ReadLine();

                    string[] lineSpl = line.Split(',');
                    vals = getImportMachine(xmlfile, man, lineSpl, tr, null);

                    listMachineFieldsMemory.Add(new MachineFieldsMemory(mach_int_num, vals));
                }
                catch (Exception exp)
                {
                    Logger.WriteError(exp);

                    if (!ignoreErrors)
                    {
                        if (DialogResult.Cancel == MessageBox.Show(
                            "A problem occurred while importing. " + exp + "\r\nPress Cancel to Avoid Future Machine Error Prompts.",
                            "Unable to import from machine",
                            MessageBoxButtons.OKCancel))
                            ignoreErrors = true;
                    }

                    // After a failure an entry is still added, holding whatever vals has at that
                    // point.
                    listMachineFieldsMemory.Add(new MachineFieldsMemory(mach_int_num, vals));
                }
            }

            if (vals != null)
            {
                // Each row holds a location in column 0 and its value in column 1; e.g. for loc 7,
                // a row of 7 and 1.5 returns 1.5, and only the first matching row is used.
                for (int x = 0; x < vals.Length; x++)
                {
                    //handle specific location
                    if (string.Equals(vals[x][0], loc.ToString()))
                    {
                        return vals[x][1];
                    }
                }
            }
            return "";
        }
    }
}
