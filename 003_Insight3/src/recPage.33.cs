/*
 * Writes externally supplied values into the record page's controls, imports machine files and
 * images, and refreshes contact-lens and spectacle history lists. setField is the central writer:
 * two reserved link ids store the value as a file or image record through admin, and every other
 * id is resolved to a field and its control on the field's default page, then written according to
 * the control's type before linked-field and clinical-decision handlers run. setTextCL and
 * setTextSP switch to the right sub-tab before writing, so the named controls they look up belong
 * to that tab, and they mark the prescription entry in names for saving. Clinical decision rules
 * live in cds; runSPLeaveEH filters them per control and cdClose reloads them when the support
 * window closes. The drug and allergy warnings color the affected text box and, depending on the
 * severity's position in the severity list, focus it, rerun the medication update or show a
 * message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using normeto.libs;
using normeto.opti.utilities;
using System.Drawing.Imaging;
using System.Text;
using static normeto.libs.AuditLog_RecordAction;
using System.Linq;
using NORMETO_Interface;

namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win, I_AuditLog_Control, IRecPage
    {
        /// <summary>
        /// link picks the destination; link_row picks a line of a multi-line text box or a row of a
        /// dropdown's selectable table, with -1 meaning none; replace, appendAlways and appendComma
        /// decide how new data merges with existing text. Any exception is caught at the end and
        /// shown together with every argument.
        /// </summary>
        void setField(int link, int link_row, bool replace, string data, bool appendAlways, bool appendComma)
        {
            try
            {
                // Import branch: data is a file name or path from the machine, stored as an "other
                // file" record for acctid; an empty value stores nothing.
                if (link == ImportToFileID)
                {
                    if (string.IsNullOrEmpty(data))
                        return;

                    DateTime? time = DateTime.Now;
                    normeto.libs.File f = new normeto.libs.File(0, 0, acctid, 0, "", getExt(data) + " - Imported From Machine", time, String.Empty, 0, null);
                    // A value containing either kind of slash is taken as a full path; a bare name
                    // is placed under machinefolder, e.g. "scan.pdf" becomes machinefolder +
                    // "/scan.pdf". In this branch filename keeps the value as passed.
                    if (data.Contains("/") || data.Contains("\\"))
                        f.filePath = data;
                    else
                        f.filePath = machinefolder + "/" + data;
                    f.filename = data;
                    f.data = getByteData(data);
                    admin.createOtherFile(f, false);
                }
                else if (link == ImportToPicID)
                {
                    if (string.IsNullOrEmpty(data))
                        return;
                    // A value starting with http (any case) is downloaded first and data is
                    // replaced with the local temp path, so the rest of the branch treats it like
                    // a local file.
                    if (data.ToLower().StartsWith("http"))
                    {
                        try
                        {
                            System.Net.WebClient Client = new System.Net.WebClient();
                            string ext = System.IO.Path.GetFileName(data.Substring(data.LastIndexOf('.')));
                            string filename = NORMETOAdmin.rootDir + "/temp/image_" + acctid + ext;
                            Client.DownloadFile(data, filename);
                            data = filename;
                        }
                        catch(Exception e)
                        {
                            // On a failed download the user sees the URL and exception text and no
                            // image record is created.
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Unable to download",
                                "Unable to download " + data + "\r\n\r\n" + e);
                            return;
                        }
                    }
                    DateTime? time = DateTime.Now;
                    // Unlike the file branch, the description here is the display date of the
                    // import time, and both filePath and filename get the machinefolder prefix for
                    // bare names.
                    normeto.libs.File f = new normeto.libs.File(0, 0, acctid, 0, "", normeto.libs.NORMETOAdmin.displayDate(time) + " - Imported From Machine", time, String.Empty, 0, null);
                    if (data.Contains("/") || data.Contains("\\"))
                    {
                        f.filePath = data;
                        f.filename = data;
                    }
                    else
                    {
                        f.filePath = machinefolder + "/" + data;
                        f.filename = machinefolder + "/" + data;
                    }
                    f.data = getByteData(data);
                    admin.createMedRecImage(f);
                }
                else
                {
                    // Ordinary fields: nothing happens if the link id is not among fields or the
                    // field has no default page.
                    Field field = getField(fields, link);
                    if (field != null)
                    {
                        int page = field.default_page;
                        if (page != -1)
                        {
                            // Null is turned into an empty string so the string operations below
                            // cannot fail on it.
                            if (data == null)
                            {
                                data = "";
                            }
                            if (field.type == Field.FieldType.picture)
                            {
                                try
                                {
                                    // Picture fields need a CNIPictureBox on the field's page; any
                                    // other control or none ends the call silently.
                                    Control c = findControl(field.fid, field.default_page, null, null, null);
                                    if (c == null || !(c is CNIPictureBox))
                                    {
                                        return;
                                    }


                                    // A value without ':' is taken as a relative name and prefixed
                                    // with the temp folder, which the ini setting can override;
                                    // e.g. "photo.png" becomes rootDir\temp\photo.png. URLs
                                    // contain ':' and so skip this step.
                                    if (!data.Contains(":"))
                                    {
                                        string folder = NORMETOAdmin.rootDir + "\\temp";
                                        string iniFolder = IniSettings.GetIniValue<string>(IniSettings.Settings.TEMP_FILE_FOLDER);
                                        if (iniFolder != null)
                                        {
                                            folder = iniFolder;
                                        }
                                        data = folder + "\\" + data;
                                    }
                                    if (data.ToLower().StartsWith("http"))
                                    {
                                        try
                                        {
                                            System.Net.WebClient Client = new System.Net.WebClient();
                                            // Here the saved name takes everything after the last
                                            // '/', e.g. ".../b.jpg" gives image_<acctid>_b.jpg.
                                            string ext = System.IO.Path.GetFileName(data.Substring(data.LastIndexOf('/') + 1));
                                            string filename = NORMETOAdmin.rootDir + "/temp/image_" + acctid + "_" + ext;
                                            Client.DownloadFile(data, filename);
                                            data = filename;
                                        }
                                        catch (Exception e)
                                        {
                                            normeto.opti.utilities.CustomMessageBox.ShowBox("Unable to download",
                                                "Unable to download " + data + "\r\n\r\n" +
                                                e
                                                );
                                            return;
                                        }
                                    }
                                    // If the resolved file does not exist, the picture box is left
                                    // unchanged.
                                    if (System.IO.File.Exists(data))
                                    {
                                        DateTime? dt = DateTime.Now;
                                        normeto.libs.File f = new normeto.libs.File(0, 0, acctid, 0, NORMETOAdmin.displayDate(dt) + " - Imported From Machine", "", dt, String.Empty, 0, null);
                                        f.filename = data;
                                        // f.fid and f.table are read right after this call, so the
                                        // image record must be created before the picture box is
                                        // bound to it.
                                        admin.createMedRecImage(f);
                                        CNIPictureBox picturebox = (CNIPictureBox)c;
                                        picturebox.setImg(f.fid, f.table);
                                        normeto.libs.AuditLog_RecordAction.AddWrapper addwrapper = null;
                                        picturebox.SizeMode = PictureBoxSizeMode.StretchImage;
                                        picturebox.BackgroundImage = null;
                                        // The stored image is read back through getImage,
                                        // stretched to the box size, and the audit wrapper
                                        // returned by getImage is logged as a View action.
                                        picturebox.Image = normeto.opti.utilities.Utilities.resizeImage(getImage(f.fid, out addwrapper), picturebox.Size);
                                        normeto.libs.AuditLog_RecordAction.convertAndAdd2(addwrapper, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", null);
                                        // The picture box's Text carries the image record id.
                                        picturebox.Text = f.fid.ToString();
                                        ((CNIPictureBox)c).Image = System.Drawing.Image.FromFile(data);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                // Picture fields end here; the linked-field and clinical-decision
                                // handlers below run only for other control types.
                                return;
                            }

                            Control control = findControl(link, page, null, null, null);
                            // Negative link ids flag the names entry for the tp_arra tab so that
                            // tab is saved.
                            if (link < 0)
                            {
                                names[tabControl1.TabPages.IndexOf(tp_arra)].save = true;
                            }
                            if (control != null)
                            {
                                // The control's text before the change is kept in
                                // field_data_enter.
                                field_data_enter = control.Text;
                                if (field.type == Field.FieldType.dropdownlist)
                                {
                                    // Dropdown writes treat "no row" as row 0, and give up if f9s
                                    // is missing or has no such row.
                                    if (link_row == -1)
                                        link_row = 0;
                                    // A value is accepted only when it matches,
                                    // case-insensitively, a string entry in the chosen row, and
                                    // the entry's own spelling is what gets written.
                                    object[][] selectable = ((NORMETOListTextBox)control).f9s;
                                    if (selectable == null)
                                        return;
                                    if (selectable.Length <= link_row)
                                        return;
                                    if (((NORMETOListTextBox)control).MultiSelect)
                                    {
                                        bool selectableitem = ((NORMETOListTextBox)control).isSelectableItem();
                                        string[] datas = null;
                                        // Multi-select values are split on " | " for
                                        // selectable-item lists and on ", " otherwise, and the
                                        // matches are joined with the same separator. E.g. "red,
                                        // Blue" against a row {"Red","blue","green"} gives "Red,
                                        // blue"; unmatched parts are dropped.
                                        if (selectableitem)
                                            datas = data.Split(new string[] { " | " }, StringSplitOptions.RemoveEmptyEntries);
                                        else
                                            datas = data.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                                        StringBuilder sb = new StringBuilder();
                                        for (int i = 0; i < datas.Length; i++)
                                        {
                                            for (int j = 0; j < selectable[link_row].Length; j++)
                                            {

                                                if (selectable[link_row][j] is string && ((string)selectable[link_row][j]).ToLower().Equals(datas[i].ToLower()))
                                                {
                                                    if (sb.Length != 0)
                                                        if (selectableitem)
                                                            sb.Append(" | ");
                                                        else
                                                            sb.Append(", ");
                                                    sb.Append(selectable[link_row][j].ToString());
                                                    break;
                                                }
                                            }
                                        }
                                        // With appendAlways the matches are added after existing
                                        // non-empty text with the list's separator; with no
                                        // matches nothing changes. Without it the text is replaced
                                        // by the matches.
                                        if (appendAlways)
                                        {
                                            if (sb.Length == 0)
                                                return;
                                            if (!string.IsNullOrEmpty(control.Text))
                                                control.Text = control.Text + (selectableitem ? " | " : ", ") + sb.ToString();
                                        }
                                        else
                                            control.Text = sb.ToString();
                                    }
                                    else
                                    {
                                        // Single-select: the first case-insensitive match is
                                        // written, and a value with no match clears the control.
                                        string ret = string.Empty;
                                        for (int j = 0; j < selectable[link_row].Length; j++)
                                        {
                                            if (selectable[link_row][j] is string && ((string)selectable[link_row][j]).ToLower().Equals(data.ToLower()))
                                            {
                                                ret = selectable[link_row][j].ToString();
                                                break;
                                            }
                                        }
                                        control.Text = ret;
                                    }
                                }
                                else if (control is NORMETOTextBox)
                                {
                                    string cText = control.Text;
                                    // Without a row the whole text is either replaced or extended
                                    // with a space and the new value.
                                    if (link_row == -1)
                                    {
                                        if (replace)
                                            control.Text = data;
                                        else
                                            control.Text = control.Text + " " + data;
                                    }
                                    else
                                    {
                                        // An empty box gets link_row line breaks before the value
                                        // so it lands on that line, e.g. link_row 2 gives
                                        // "\r\n\r\nvalue".
                                        if (String.Equals(cText, ""))
                                        {
                                            StringBuilder sb = new StringBuilder();
                                            for (int i = 0; i < link_row; i++)
                                            {
                                                sb.Append("\r\n");
                                            }
                                            sb.Append(data);
                                            control.Text = sb.ToString();
                                        }
                                        else if (!data.Equals("") && !appendAlways && cText.IndexOf(data) != -1 && !replace || (replace && cText.Equals(data)))
                                        { }
                                        else
                                        {
                                            // Reached unless the non-empty value already appears
                                            // anywhere in the text with neither appendAlways nor
                                            // replace set, or replace would write identical text;
                                            // in those cases the box is left as it is.
                                            NORMETOTextBox cb = ((NORMETOTextBox)control);
                                            string[] lines = cb.Lines;
                                            // When the box has fewer lines than link_row + 1, the
                                            // line array is grown with empty strings and the
                                            // existing lines copied to the front.
                                            if (lines.Length < link_row + 1)
                                            {
                                                int size = link_row + 1;
                                                string[] n = new string[size];
                                                for (int i = 0; i < link_row + 1; i++)
                                                {
                                                    n[i] = "";
                                                }
                                                Array.Copy(lines, 0, n, 0, lines.Length);
                                                lines = n;
                                            }
                                            // An empty target line or replace overwrites the line;
                                            // otherwise the value is appended with ", " or " "
                                            // when appendAlways is set or the line does not
                                            // already contain it (case-insensitive).
                                            if (String.Equals(lines[link_row], ""))
                                            {
                                                lines[link_row] = data;
                                            }
                                            else if (replace)
                                            {
                                                lines[link_row] = data;
                                            }
                                            else if ((appendAlways || (lines[link_row].ToLower().IndexOf(data.ToLower()) == -1)))
                                            {
                                                if (appendComma)
                                                    lines[link_row] = lines[link_row] + ", " + data;
                                                else
                                                    lines[link_row] = lines[link_row] + " " + data;
                                            }
                                            // Lines is assigned as a whole array so the edited
                                            // line is written back into the box.
                                            cb.Lines = lines;
                                        }
                                    }
                                    // Fields with a text-field type get their leave handling:
                                    // while a button command runs, the control is queued in
                                    // buttonCommanndFixRX; otherwise textFieldLeaveRX runs at
                                    // once.
                                    if (field.hasTextFieldType())
                                        if (runningButton)
                                            buttonCommanndFixRX.Add(control);
                                        else
                                            textFieldLeaveRX(control, null);
                                }
                                else if (control is CheckBox)
                                {
                                    ((CheckBox)control).Checked = "1".Equals(data) || ("X").Equals(data) || ("YES").Equals(data) || ("True").Equals(data);
                                }
                                else if (control is NumericUpDown)
                                {
                                    // If setting the numeric text throws, the error is logged and
                                    // the value shown to the user.
                                    try
                                    {
                                        control.Text = data;
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.WriteError(e);
                                        MessageBox.Show("Bad Number:" + data);
                                    }
                                }
                                else
                                {
                                    control.Text = data;
                                }
                                // After any non-picture write the linked-field handler runs, then
                                // the clinical-decision handler with the rules registered for this
                                // link in ClinicalHelpMC, if any.
                                fieldLinkData(control, null);
                                if (ClinicalHelpMC != null && ClinicalHelpMC.ContainsKey(link))
                                    clinicalD_TextChanged(control, null, ClinicalHelpMC[link]);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message lists link, row, replace, data, appendAlways and the exception
                // message for diagnosis.
                MessageBox.Show(link + " " + link_row + " " + replace + " " + data + " " + appendAlways + " " + e.Message);
            }
        }

        /// <summary>
        /// Sets a status on the control for p.fid on tab p.tab; text boxes, numeric boxes and check
        /// boxes also store it on the control itself. Returns MedComp.setStatus's result, or 0 when
        /// the tab index is out of range, the control is not found, or an exception is logged.
        /// </summary>
        short setFieldStatus(normeto.libs.Pair p, short status)
        {
            try
            {
                if (p.tab < tabControl1.TabCount)
                {
                    Control c = findControl(p.fid, p.tab, null, null, null);
                    if (c != null)
                    {
                        if (c is NORMETOTextBox)
                        {
                            ((NORMETOTextBox)c).setStatus(status);
                        }
                        else if (c is NORMETONumericUpDown)
                        {
                            ((NORMETONumericUpDown)c).status = status;
                        }
                        else if (c is NORMETOCheckBox)
                        {
                            ((NORMETOCheckBox)c).status = status;
                        }
                        return MedComp.setStatus(c, status);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
            }
            return 0;
        }


        /// <summary>
        /// Replaces the whole value of a field: no row and replace set.
        /// </summary>
        void setFieldVal(int fid, string val)
        {
            setField(fid, -1, true, val);
        }


        /// <summary>
        /// Disables all four radio buttons, then enables and checks one: 0 gives radioButton9, 1
        /// radioButton8, 2 radioButton7, 3 radioButton5. Any other value leaves all four disabled.
        /// </summary>
        void setoldCLRadioButton1(int num)
        {
            radioButton5.Enabled = false;
            radioButton9.Enabled = false;
            radioButton8.Enabled = false;
            radioButton7.Enabled = false;
            if (num == 0)
            {
                radioButton9.Enabled = true;
                radioButton9.Checked = true;
            }
            else if (num == 1)
            {
                radioButton8.Enabled = true;
                radioButton8.Checked = true;
            }
            else if (num == 2)
            {
                radioButton7.Enabled = true;
                radioButton7.Checked = true;
            }
            else if (num == 3)
            {
                radioButton5.Enabled = true;
                radioButton5.Checked = true;
            }
        }

        /// <summary>
        /// Same pattern for the second group: 0 sphere, 1 toric, 2 bi, 3 multi, 4
        /// oldclrxMultiToric, 5 gas permeable; other values enable none.
        /// </summary>
        void setoldCLRadioButton2(int num)
        {
            oldclrxSph.Enabled = false;
            oldclrxToric.Enabled = false;
            oldclrxBi.Enabled = false;
            oldclrxMulti.Enabled = false;
            oldclrxGasPerm.Enabled = false;

            if (num == 0)
            {
                oldclrxSph.Enabled = true;
                oldclrxSph.Checked = true;
            }
            else if (num == 1)
            {
                oldclrxToric.Enabled = true;
                oldclrxToric.Checked = true;
            }
            else if (num == 2)
            {
                oldclrxBi.Enabled = true;
                oldclrxBi.Checked = true;
            }
            else if (num == 3)
            {
                oldclrxMulti.Enabled = true;
                oldclrxMulti.Checked = true;
            }
            else if (num == 4)
            {
                oldclrxMultiToric.Enabled = true;
                oldclrxMultiToric.Checked = true;
            }
            else if (num == 5)
            {
                oldclrxGasPerm.Enabled = true;
                oldclrxGasPerm.Checked = true;
            }
        }


        /// <summary>
        /// Fills four control lists from compsRX: clod and clos from components not dated today
        /// using the CL section, spod and spos from today's components using the SP section. Each
        /// list's old_data is cleared, the first formatted entry found becomes the Text, later
        /// entries are added to old_data, and a list with no entry shows "NONE".
        /// </summary>
        void setOldCLsSPs()
        {

            // Read-only pages with readOnlyNum 0, and pages without components, are left
            // unchanged.
            if (readOnly && readOnlyNum == 0)
                return;
            if (!NORMETOArray.NotNullOrEmpty(compsRX))
                return;
            

            if (compsRX.Length > 0)
            {
                if (clod != null)
                {
                    for (int i = 0; i < clod.Count; i++)
                    {
                        ((NORMETOListTextBox)clod[i]).old_data.Clear();
                    }
                    string str = null;
                    bool first = false;
                    for (int i = 0; i < compsRX.Length; i++)
                    {
                        // The full startDateTime value is compared to midnight today, so only a
                        // component stamped exactly at midnight today is skipped here.
                        if (compsRX[i].startDateTime != DateTime.Today)
                        {
                            String displaydate = NORMETOAdmin.displayDate(compsRX[i].startDateTime);
                            string xml = CNIcomponent.getStrFromXML(compsRX[i].xml, "CL");
                            if (xml != null && !Equals(xml, ""))
                            {
                                string v = null;
                                // Only keys CL0 to CL3 are tried, and the first one findcl formats
                                // (non-null) is taken for each component before moving to the next
                                // one.
                                for (int j = 0; j < 4; j++)
                                {
                                    v = CNIcomponent.getStrFromXML(xml, "CL" + j);
                                    if (v != null && !Equals(v, ""))
                                    {
                                        // findcl gets 1 for this list and 2 for clos, along with
                                        // the component's display date.
                                        str = findcl(v, 1, displaydate);
                                        if (str != null)
                                        {
                                            if (first)
                                            {
                                                for (int k = 0; k < clod.Count; k++)
                                                {
                                                    ((NORMETOListTextBox)clod[k]).old_data.Add(str);
                                                }
                                            }
                                            else
                                            {
                                                for (int k = 0; k < clod.Count; k++)
                                                {
                                                    clod[k].Text = str;
                                                }
                                                first = true;
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!first)
                    {
                        for (int i = 0; i < clod.Count; i++)
                        {
                            // "NONE" is shown when no earlier component yielded a formatted entry.
                            clod[i].Text = "NONE";
                        }
                    }
                }
                if (clos != null)
                {
                    for (int i = 0; i < clos.Count; i++)
                    {
                        ((NORMETOListTextBox)clos[i]).old_data.Clear();
                    }
                    string str = null;
                    bool first = false;
                    for (int i = 0; i < compsRX.Length; i++)
                    {
                        if (compsRX[i].startDateTime != DateTime.Today)
                        {
                            string xml = CNIcomponent.getStrFromXML(compsRX[i].xml, "CL");
                            if (xml != null && !Equals(xml, ""))
                            {
                                string v = null;
                                string displaydate = NORMETOAdmin.displayDate(compsRX[i].startDateTime);
                                for (int j = 0; j < 4; j++)
                                {
                                    v = CNIcomponent.getStrFromXML(xml, "CL" + j);
                                    if (v != null && !Equals(v, ""))
                                    {
                                        str = findcl(v, 2, displaydate);
                                        if (str != null)
                                        {
                                            if (first)
                                            {
                                                for (int k = 0; k < clos.Count; k++)
                                                {
                                                    ((NORMETOListTextBox)clos[k]).old_data.Add(str);
                                                }
                                            }
                                            else
                                            {
                                                for (int k = 0; k < clos.Count; k++)
                                                {
                                                    clos[k].Text = str;
                                                }
                                                first = true;
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!first)
                    {
                        for (int i = 0; i < clos.Count; i++)
                        {
                            clos[i].Text = "NONE";
                        }
                    }
                }
                if (spod != null)
                {
                    for (int i = 0; i < spod.Count; i++)
                    {
                        ((NORMETOListTextBox)spod[i]).old_data.Clear();
                    }
                    string str = null;
                    bool first = false;
                    for (int i = 0; i < compsRX.Length; i++)
                    {
                        // This list takes only components whose timestamp equals midnight today.
                        if (compsRX[i].startDateTime == DateTime.Today)
                        {
                            string xml = CNIcomponent.getStrFromXML(compsRX[i].xml, "SP");
                            if (xml != null && !Equals(xml, ""))
                            {
                                string v = null;
                                string displaydate = NORMETOAdmin.displayDate(compsRX[i].startDateTime);
                                for (int j = 0; j < 4; j++)
                                {
                                    v = CNIcomponent.getStrFromXML(xml, "SP" + j);
                                    if (v != null && !Equals(v, ""))
                                    {
                                        // findsp gets 0 for spod and 1 for spos.
                                        str = findsp(v, 0, displaydate);
                                        if (str != null)
                                        {
                                            // The first formatted entry is written to Text and the
                                            // flag set; entries after that are added to old_data.
                                            for (int k = 0; k < spod.Count; k++)
                                            {
                                                if (first)
                                                {
                                                    ((NORMETOListTextBox)spod[k]).old_data.Add(str);
                                                }
                                                else
                                                {
                                                    spod[k].Text = str;
                                                    first = true;
                                                }
                                            }

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!first)
                    {
                        for (int i = 0; i < spod.Count; i++)
                        {
                            spod[i].Text = "NONE";
                        }
                    }
                }
                if (spos != null)
                {
                    for (int i = 0; i < spos.Count; i++)
                    {
                        ((NORMETOListTextBox)spos[i]).old_data.Clear();
                    }
                    string str = null;
                    bool first = false;
                    for (int i = 0; i < compsRX.Length; i++)
                    {
                        // For spos the date part alone is compared, so a component with any time
                        // today qualifies. startDateTime must have a value here, since .Value is
                        // read.
                        DateTime dt = new DateTime(compsRX[i].startDateTime.Value.Year, compsRX[i].startDateTime.Value.Month, compsRX[i].startDateTime.Value.Day, 0, 0, 0);
                        if (dt.Equals(DateTime.Today))
                        {
                            string xml = CNIcomponent.getStrFromXML(compsRX[i].xml, "SP");
                            if (xml != null && !Equals(xml, ""))
                            {
                                string v = null;
                                string displaydate = NORMETOAdmin.displayDate(compsRX[i].startDateTime);
                                for (int j = 0; j < 4; j++)
                                {
                                    v = CNIcomponent.getStrFromXML(xml, "SP" + j);
                                    if (v != null && !Equals(v, ""))
                                    {
                                        str = findsp(v, 1, displaydate);
                                        if (str != null)
                                        {
                                            for (int k = 0; k < spos.Count; k++)
                                            {
                                                if (first)
                                                {
                                                    ((NORMETOListTextBox)spos[k]).old_data.Add(str);
                                                }
                                                else
                                                {
                                                    spos[k].Text = str;
                                                    first = true;
                                                }
                                            }

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!first)
                    {
                        for (int i = 0; i < spos.Count; i++)
                        {
                            spos[i].Text = "NONE";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first RecForProc item in comboBox2 whose rfid matches; with no match the
        /// selection is unchanged.
        /// </summary>
        void setProcedure(int rfid)
        {
            for (int i = 0; i < comboBox2.Items.Count; i++)
            {
                if (comboBox2.Items[i] is RecForProc && rfid == ((RecForProc)comboBox2.Items[i]).rfid)
                {
                    comboBox2.SelectedIndex = i;
                    return;
                }
            }
        }


        /// <summary>
        /// Switches the contact-lens tab to page and redraws it when it was not the current one, so
        /// the "cl_" + num lookup finds the control on that page. The first names entry with pres
        /// set is marked for saving.
        /// </summary>
        void setTextCL(int num, int page, string text)
        {
            tcCL.SelectedIndex = page;
            if (currentCLtab != page)
                reDrawCL(null, null);

            for (int i = 0; i < names.Length; i++)
            {
                if (names[i].pres)
                {
                    names[i].save = true;
                    break;
                }
            }

            Control c = MedComp.findItem("cl_" + num, gbCLrx);
            if (c != null)
            {
                c.Text = text;
            }
        }

        /// <summary>
        /// Parses descriptors of the form "SPRX[n]&lt;num&gt;" or "SPRX[n]TAB": an optional digit
        /// 1–4 right after SPRX selects contact index n - 1 (default 0), and the trimmed rest is
        /// the field number, or -1 for TAB. E.g. "SPRX2 5" gives index 1, field 5, and "SPRX12"
        /// gives index 0, field 2. Field numbers above 20 are ignored, and parse errors are logged.
        /// </summary>
        void setTextSP(string desc, string text)
        {
            if (desc.StartsWith("SPRX"))
            {
                try
                {
                    int contact_index = 0;
                    if (desc[4] == '1' || desc[4] == '2' || desc[4] == '3' || desc[4] == '4')
                    {
                        contact_index = int.Parse(desc[4] + "") - 1;
                        desc = (desc.Substring(5)).Trim();
                    }
                    else
                    {
                        desc = (desc.Substring(4)).Trim();
                    }

                    int num = 0;
                    if (desc.Equals("TAB"))
                        num = -1;
                    else
                        num = int.Parse(desc);
                    if (num <= 20)
                    {
                        setTextSP(num, contact_index, text);
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteError(e);
                }
            }
        }

        /// <summary>
        /// If another spectacle tab is selected, its edits are saved first, then the tab is
        /// switched and the change handler run when currentSPtab still differs, so the following
        /// lookup reads that tab's controls.
        /// </summary>
        void setTextSP(int num, int index, string text)
        {
            if (index != tcSP.SelectedIndex)
            {
                saveEditSPrx();
                tcSP.SelectedIndex = index;
                if (currentSPtab != index)
                {
                    tcSP_SelectedIndexChanged(null, null);
                }
            }
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i].pres)
                {
                    names[i].save = true;
                    break;
                }
            }

            // num -1 writes the tab's title; otherwise the "sp_" + num control gets the text, and
            // the clinical-decision rules tied to it are run.
            if (num == -1)
                tcSP.SelectedTab.Text = text;
            else
            {
                Control c = MedComp.findItem("sp_" + num, gbSPrx);
                if (c != null)
                {
                    c.Text = text;
                    runSPLeaveEH(c);

                }


            }

        }



        /// <summary>
        /// Collects active clinical decisions whose MedRecField criteria point at this control:
        /// "sp_" + fid matches directly, "sp_0" also matches fields 1–3 and "sp_10" fields 11–13.
        /// The handler runs only when at least one rule matched.
        /// </summary>
        void runSPLeaveEH(Control c)
        {
            if (cds == null)
                return;
            List<ClinicalDecision> cds2 = new List<ClinicalDecision>();
            for (int i = 0; i < cds.Length; i++)
            {
                if (!cds[i].active)
                    continue;
                Criteria[] cri = cds[i].getCriteria();

                for (int j = 0; j < cri.Length; j++)
                {
                    if (cri[j].type == Criteria.alertCriteria.MedRecField)
                    {
                        int fid = cri[j].getFieldNumeric();
                        if (("sp_" + fid).Equals(c.Name)
                            || ("sp_0".Equals(c.Name) && (fid == 1 || fid == 2 || fid == 3))
                            || ("sp_10".Equals(c.Name) && (fid == 11 || fid == 12 || fid == 13)))
                        {
                            cds2.Add(cds[i]);
                        }
                    }
                }
            }
            if (cds2.Count > 0)
                clinicalD_TextChanged(c, null, cds2);
        }

        /// <summary>
        /// Colors the box with the required color, then acts on the severity's position in
        /// problemseverity: at or above Severe it focuses the box, clears updating_med and reruns
        /// updateMedication; at or above Mild it shows a message. The checks rely on the list being
        /// ordered from mild to severe.
        /// </summary>
        void showAllergyWarning(NORMETOTextBox text, Medication conflict, string severity)
        {
            SelectableItem[] severities = SelectableItem.problemseverity;
            int mild = SelectableObject.getIndexFromData(severities, "Mild");
            int moderate = SelectableObject.getIndexFromData(severities, "Moderate");
            int severe = SelectableObject.getIndexFromData(severities, "Severe");
            int problem_index = SelectableObject.getIndex(severities, severity);
            string severity_name = SelectableItem.getText(severities, severity);

            text.BackColor = RecForProc.requiredColor;

            if (problem_index >= severe)
            {
                text.Focus();
                updating_med = false;
                updateMedication(null, null);
            }
            else if (problem_index >= mild)
            {
                MessageBox.Show("Patient has " + severity_name + " allergy to " + conflict + " which conflicts with " + text.Text + ".");
            }
        }

        /// <summary>
        /// The medication field id is parsed from the control name after its first three
        /// characters, e.g. "abc40" gives 40, and the DEA control is id + 3 under the same parent.
        /// </summary>
        void showDea(object o, EventArgs e)
        {
            try
            {
                NORMETOTextBox text = (NORMETOTextBox)o;
                int medfid = int.Parse(text.Name.Substring(3));
                Control dea = findControl(medfid + 3, 0, null, text.Parent, null);
                // Emptying the medication clears the DEA text and the box's data object; otherwise
                // the selected provider's DEA is copied when the provider item is an Employee.
                if (String.Equals(text.Text, ""))
                {
                    dea.Text = "";
                    text.setDataObject("");
                }
                else
                {
                    if (providerCmbBx.SelectedItem is Employee)
                        dea.Text = ((Employee)(providerCmbBx.SelectedItem)).dea;
                }
                // A MedicationOrder attached to the box is passed on to updateMedication.
                if (text.getDataObject() is MedicationOrder)
                    updateMedication((text.getDataObject()), null);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Converts the interaction's severity to its index in problemseverity and both drugs to
        /// text, then uses the shared warning logic.
        /// </summary>
        void showDrugWarning(NORMETOTextBox text, drugInteractionWrapper conflict)
        {
            DrugInteraction interaction = conflict.interaction;
            showDrugWarning(text, SelectableObject.getIndex(SelectableItem.problemseverity, interaction.Severity), ((object)interaction.DrugA).ToString(), ((object)interaction.DrugB).ToString());
        }
        /// <summary>
        /// patientseverity is used directly as an index into problemseverity, so it must be in
        /// range.
        /// </summary>
        void showDrugWarning(NORMETOTextBox text, int patientseverity, string drugA, string drugB)
        {


            SelectableItem[] severities = SelectableItem.problemseverity;
            int mild = SelectableObject.getIndexFromData(severities, "Mild");
            int moderate = SelectableObject.getIndexFromData(severities, "Moderate");
            int severe = SelectableObject.getIndexFromData(severities, "Severe");
            string severity_name = severities[patientseverity].Text;
            // The low alert flag colors the box. The high flag gates the rest: at or above Severe
            // the box is focused and updateMedication rerun; otherwise, with the medium flag also
            // on, Mild or higher shows a message. With the high flag off, no message is shown.
            if (Utilities.recPage_alert_low)
                text.BackColor = RecForProc.requiredColor;
            if (Utilities.recPage_alert_high)
                if (patientseverity >= severe)
                {
                    text.Focus();
                    updateMedication(null, null);
                }
                else if (Utilities.recPage_alert_medium)
                    if (patientseverity >= mild)
                    {
                        MessageBox.Show("Potential Drug-Drug interaction between " + drugA + " and " + drugB + " conflicts with " + text.Text + "!");
                    }
        }

        /// <summary>
        /// Toggles the menu check and shows or hides listView2 to match.
        /// </summary>
        void showProc(object o, EventArgs e)
        {
            menuItem21.Checked = !menuItem21.Checked;
            listView2.Visible = menuItem21.Checked;
            listView2.BringToFront();
        }

        /// <summary>
        /// Only one support window is kept; an open one is brought to the front. A new window uses
        /// the loaded cds, or loads rules from admin when cds is empty.
        /// </summary>
        void clinicalD(object o, EventArgs e)
        {
            if (cdsupport != null)
                cdsupport.BringToFront();
            else
            {
                ClinicalDecision[] cds2 = cds;
                if (cds2.Length == 0)
                    cds2 = admin.getClinicalDecisions();
                cdsupport = new clinicalDecisionSupport(admin, fields, cds2);
                cdsupport.setCloseEH(cdClose);
                cdsupport.Show();
            }
        }

        /// <summary>
        /// When the window closes, the rules are reloaded from admin and attached to the fields
        /// again, and the reference is cleared so the next clinicalD call opens a new window.
        /// </summary>
        void cdClose(object sender, EventArgs e)
        {
            if (sender != null)
            {
                cdsupport = (clinicalDecisionSupport)sender;
                cds = admin.getClinicalDecisions();
                addClinicalDecisionToFields(cds, fields);
                cdsupport = null;
            }
        }
    }
}
