/*
 * Event handlers and conversion helpers for an admin page that edits stored defaults lists, split
 * by page combo and tab. Each stored entry is a small XML string with elements a, b, c and
 * sometimes d. getLVItem turns an entry into list view columns, mapping bill ids in b to readable
 * "id : description" text. getVals reverses this, rebuilding the entries from the visible rows.
 * Several methods share the lazily loaded bill cache bs, the data jagged array, and the
 * current_combo and current_tp selection, so those must reflect the tab being shown.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NORMETO.VSP;
using normeto.libs;
using normeto.opti.utilities;

#endregion

namespace Insight3{
    public partial class adminPage_def : Callaren.AdminUserControl{


        /// <summary>
        /// Filters the lens rows in data[11][2] by the selected vision type and material. It loads
        /// the database lens list on first use, collects the external ids of lenses that pass both
        /// filters, and shows only entries whose c element is one of those ids. Without a selected
        /// style it defers to the material handler, and if no material is selected either, it falls
        /// back to the default tab refresh.
        /// </summary>
        private void comboLensStyle_SelectedIndexChanged(object sender, EventArgs e){
            if (lensListFromDB == null){
                loadDBLensList();
            }

            VSP_Lens_VisionType lv = null;
            VSP_Lens_MaterialType mt = null;
            if (lensListFromDB != null && comboLensStyle.SelectedItem != null && comboLensStyle.SelectedItem is DownloadItem){
                lv = (VSP_Lens_VisionType) ((DownloadItem) comboLensStyle.SelectedItem).baseobj;
            }
            if (lensListFromDB != null && comboLensMater.SelectedItem != null && comboLensMater.SelectedItem is DownloadItem){
                mt = (VSP_Lens_MaterialType) ((DownloadItem) comboLensMater.SelectedItem).baseobj;
            }
            if (lv != null){
                List<string> lvis = new List<string>();
                foreach (var lens in lensListFromDB){
                    if (Utils.passesFilter(lens, lv) && Utils.passesFilter(lens, mt)) lvis.Add(lens.externalId);
                }

                var l = new List<LVIhelper>();
                // Guards against a missing row 11 or column 2 before indexing data directly.
                if (NORMETOArray.getItemAtIndex(data, 11) != null && NORMETOArray.getItemAtIndex(data[11], 2) != null){
                    for (int i = 0; i < data[11][2].Length; i++){
                        string id = normeto.libs.CNIcomponent.getStrFromXML(data[11][2][i], "c");
                        // LVIhelper keeps the entry together with its position i in data[11][2].
                        if (lvis.Contains(id)) l.Add(new LVIhelper(data[11][2][i], i));
                    }
                }

                addListToLV(l);
                return;
            }
            if (comboLensMater.SelectedItem != null && comboLensMater.SelectedItem is DownloadItem){
                comboLensMater_SelectedIndexChanged(null, null);
                return;
            }

            defaultsTabControl_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// An empty selection makes SelectedItems[0] throw ArgumentOutOfRangeException. That is
        /// caught, so O stays null and the formulary page is still constructed with null.
        /// </summary>
        private void f9formularyListView_DoubleClick(object sender, EventArgs e){
            var lv = (NORMETOListView) sender;
            var lvsic = lv.SelectedItems;
            MedicationOrder O = null;
            try{
                O = (MedicationOrder) lvsic[0].Tag;
            }
            catch (ArgumentOutOfRangeException){
                
            }

            new Callaren.recPage_formulary(O, updateDrugFormulary, 0);
        }

        /// <summary>
        /// Uses the same pattern as the formulary handler. With nothing selected, SI stays null and
        /// the signature editor opens with null, with updateDrugSig passed to it.
        /// </summary>
        private void f9MedSigListView_DoubleClick(object sender, EventArgs e){
            var lv = (NORMETOListView) sender;
            var lvsic = lv.SelectedItems;
            sigList SI = null;
            try{
                SI = (sigList) lvsic[0].Tag;
            }
            catch (ArgumentOutOfRangeException){
                
            }

            new Callaren.adminPage_MedSig(updateDrugSig, SI).Show();
        }

        /// <summary>
        /// With nothing selected, M is null and is still wrapped with the current account id before
        /// the add dialog opens.
        /// </summary>
        private void f9SysMedListView_DoubleClick(object sender, EventArgs e){
            var lv = (NORMETOListView) sender;
            var lvsic = lv.SelectedItems;
            Medication M = null;
            try{
                M = (Medication) lvsic[0].Tag;
            }
            catch (ArgumentOutOfRangeException){
                
            }

            new Callaren.adminPage_MedAdd(admin, updateDrugSystemic,
                                          new medicationWrapper(M, Utilities.current_acctid)).Show();
        }


        /// <summary>
        /// Finds a bill by id with a linear scan of the bill cache, which it fills from
        /// admin.getBills(false) on first use. It returns null when no bill matches. billid must be
        /// non-null because Equals is called on it.
        /// </summary>
        private Billing getBill(string billid){
            if (bs == null) {
                bs = admin.getBills(false);
            }
            for (int j = 0; j < bs.Length; j++) {
                if (billid.Equals(bs[j].billid)) {
                    return bs[j];
                }
            }
            return null;
        }

        /// <summary>
        /// Unless tab 2 is active, pending edits are saved into data first so the string reflects
        /// them. Each entry gets a trailing newline, so ["x","y"] becomes "x\ny\n".
        /// </summary>
        private string getFramesPageDefaultsString(){
            if (current_tp != 2){
                saveData();
            }
            string s = "";
            for (int i = 0; i < data[(int) current_combo][current_tp].Length; i++){
                s = s + data[(int) current_combo][current_tp][i] + "\n";
            }
            return s;
        }


        /// <summary>
        /// The id must have at least two characters, otherwise Substring throws. The first
        /// character selects a style and the second a material, both matched against DownloadItem
        /// ids in the combos.
        /// </summary>
        private string getLensStyleTypeString(string id){
            StringBuilder sb = new StringBuilder();
            string styleId = id.Substring(0, 1);
            string mtlId = id.Substring(1, 1);

            for (int i = 0; i < comboLensStyle.Items.Count; i++){
                if (comboLensStyle.Items[i] is DownloadItem){
                    DownloadItem dItem = (DownloadItem) comboLensStyle.Items[i];
                    if (styleId.Equals(dItem.Id)){
                        sb.Append(dItem.Name);
                        break;
                    }
                }
            }
            // If the style and material names A and B are both found, the result is "A, B". If the
            // style is not found, the result is just "B".
            string output = sb.ToString();
            if (!"".Equals(output)) {
                sb.Append(", ");
            }


            for (int i = 0; i < comboLensMater.Items.Count; i++){
                if (comboLensMater.Items[i] is DownloadItem){
                    DownloadItem dItem = (DownloadItem) comboLensMater.Items[i];
                    if (mtlId.Equals(dItem.Id)){
                        return sb.Append(dItem.Name).ToString();
                    }
                }
            }


            return sb.ToString();
        }

        /// <summary>
        /// Returns null when the d element equals "0", so callers such as Import skip that entry.
        /// </summary>
        public virtual ListViewItem getLVItem(string xml){
            int len;
            string xml1 = normeto.libs.CNIcomponent.getStrFromXML(xml, "a");
            string xml2 = normeto.libs.CNIcomponent.getStrFromXML(xml, "b");
            string s3 = normeto.libs.CNIcomponent.getStrFromXML(xml, "c");
            string s4 = normeto.libs.CNIcomponent.getStrFromXML(xml, "d");
            if ("0".Equals(s4)){
                return null;
            }
            // On frames page tabs 6, 7 and 18 the row gets four columns. The fourth holds the raw
            // XML so getVals can keep the elements that are not displayed.
            if (current_combo == cboPages.CBO_FRAMES_PAGE &&
                (current_tp == 6 || current_tp == 7 || current_tp == 18)){
                // A null a element is treated as absent, and the whole XML string is shown
                // instead.
                if (((object) xml1) == null){
                    xml1 = xml;
                }
                if (((object) xml2) == null || string.Equals(xml2, "")){
                    xml2 = "";
                }
                len = 4;
                string[] strings = new string[len];
                strings[0] = xml1;
                strings[1] = xml2;
                strings[2] = s3;
                strings[3] = xml;
                return new ListViewItem(strings);
            }
            else{
                string descs = "";
                // The raw XML is shown only when both a and b are missing.
                if (((object) xml1) == null && ((object) xml2) == null){
                    xml1 = xml;
                }
                if (((object) xml2) != null){
                    if (bs == null){
                        bs = admin.getBills(false);
                    }
                    // On VSP frames tab 2, b is a comma-separated id list. Ids without a matching
                    // bill are dropped. For example, "1,9" with only bill 1 known gives "1 :
                    // desc1".
                    if (current_combo == cboPages.CBO_FRAMES_PAGE_VSP && current_tp == 2){
                        len = 1;
                        string[] strings = new String[len];
                        strings[0] = ",";
                        string[] ids = xml2.Split(strings, System.StringSplitOptions.RemoveEmptyEntries);
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < ids.Length; i++){
                            bool found = false;
                            for (int j = 0; j < bs.Length; j++){
                                if (ids[i].Equals(bs[j].billid)){
                                    sb.Append(ids[i]).Append(" : ").Append(bs[j].description);
                                    found = true;
                                    break;
                                }
                            }
                            // A separator follows only ids that were found and that are not the
                            // last one.
                            if (found && i < ids.Length - 1){
                                sb.Append(", ");
                            }
                        }

                        descs = sb.ToString();
                    }
                    else{
                        // "*" is kept as is. Otherwise ids are separated by " || " and each
                        // matched id becomes "id : description", joined with " || ".
                        if (xml2.Equals("*")) {
                            descs = xml2;
                        }
                        else {
                            var ids = xml2.Split(new string[] {" || "}, System.StringSplitOptions.None);
                            var sb = new StringBuilder();
                            for (var i = 0; i < ids.Length; i++){
                                for (int j = 0; j < bs.Length; j++){
                                    if (string.Equals(bs[j].billid, ids[i])){
                                        if(sb.Length != 0)
                                            sb.Append(" || ");
                                        sb.Append(bs[j].billid).Append(" : ").Append(bs[j].description);
                                        break;
                                    }
                                }
                            }
                            descs = sb.ToString();
                        }
                    }
                }
                var args = new string[3];

                // Frames page tab 26 also keeps the raw XML in a fourth column, which makes
                // getVals take its four-column path.
                if (current_combo == cboPages.CBO_FRAMES_PAGE && current_tp == 26)
                    args = new string[4];

                args[0] = xml1;
                args[1] = descs;
                args[2] = s3;
                if (args.Length == 4)
                    args[3] = xml;
                return new ListViewItem(args);
            }
        }

        /// <summary>
        /// Reads the current edits back as stored strings. When the plain list box is visible, its
        /// items are returned directly and must be strings.
        /// </summary>
        public virtual string[] getVals(){
            int j;
            int num;
            string[] arr;
            if (defaultsListBox.Visible){
                j = defaultsListBox.Items.Count;
                string[] arr2 = new string[j];
                for (int i = 0; i < j; i++){
                    arr2[i] = (string) defaultsListBox.Items[i];
                }
                return arr2;
            }
            num = listView1.Items.Count;
            arr = new string[num];
            for (int h = 0; h < arr.Length; h++){
                ListViewItem lvi = listView1.Items[h];
                // For four-column rows, the stored raw XML is reused with only a replaced by the
                // possibly edited first column, so b, c and any other elements survive.
                if (lvi.SubItems.Count == 4){
                    arr[h] = lvi.SubItems[3].Text;
                    arr[h] = normeto.libs.CNIcomponent.updateXML(arr[h], "a", lvi.SubItems[0].Text);
                }
                else{
                    string s1 = lvi.SubItems[0].Text;
                    string s2 = lvi.SubItems[1].Text;
                    string s3 = lvi.SubItems[2].Text;
                    // Descriptions are turned back into ids unless s2 is empty, or is "*" on the
                    // exams combo, where "*" is stored unchanged.
                    if (!string.Equals(s2, "") && (!s2.Equals("*") || !(current_combo == cboPages.CBO_EXAMS))){
                        // Undoes the VSP tab 2 format by taking the text before " : " in each ",
                        // "-separated part. For example, "1 : A, 2 : B" becomes "1,2".
                        if (current_combo == cboPages.CBO_FRAMES_PAGE_VSP && current_tp == 2){
                            StringBuilder ids = new StringBuilder();
                            j = 1;
                            string[] p = new string[j];
                            p[0] = ", ";
                            string[] descs = s2.Split(p, System.StringSplitOptions.RemoveEmptyEntries);
                            for (int r = 0; r < descs.Length; r++){
                                int iof = descs[r].IndexOf(" : ");
                                if (iof != -1){
                                    ids.Append(descs[r].Substring(0, iof));
                                    if (r < descs.Length - 1){
                                        ids.Append(",");
                                    }
                                }
                            }
                            s2 = ids.ToString();
                        }
                        else{
                            // For the " || " format, "1 : A || 2 : B" becomes "1 || 2". Parts
                            // without " : " are skipped.
                            string[] descs = s2.Split(new string[] {" || "}, System.StringSplitOptions.RemoveEmptyEntries);
                            StringBuilder ids = new StringBuilder();
                            for (int r = 0; r < descs.Length; r++){
                                int iof = descs[r].IndexOf(" : ");
                                if (iof != -1){
                                    if (ids.Length != 0)
                                        ids.Append(" || ");
                                    ids.Append(descs[r].Substring(0, iof));
                                }
                            }
                            s2 = ids.ToString();
                        }
                    }
                    // Three-column rows are rebuilt from only a, b and c, so any other elements,
                    // including d, are not carried over.
                    arr[h] = normeto.libs.CNIcomponent.makexml(s1, "a") + normeto.libs.CNIcomponent.makexml(s2, "b") +
                             normeto.libs.CNIcomponent.makexml(s3, "c");
                }
            }
            return arr;
        }


        /// <summary>
        /// Shows static help text that explains how lens options link to each other.
        /// </summary>
        private void helpLink_Click(object sender, EventArgs e){
            MessageBox.Show(
                "If an item is linked it will only show up if the item it is linked to is selected.  For example if you link High Index 1.5 to Single Vision, it will only be an option if Single Vision is selected.  If an item is not linking it will show up as an option regardless of what else is selected." +
                "\r\n  [Linking works as follows: Description links to Type, Material links to Description, Tint-Edge-Coatings-Other link to Material.]");
        }

        /// <summary>
        /// Replaces the list view with rows read from a chosen CSV file. The file name is only
        /// prefilled with today's date.
        /// </summary>
        private void Import_Click(object sender, EventArgs e){
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.AddExtension = true;
            ofd.DefaultExt = ".csv";
            ofd.FileName = DateTime.Now.ToString("MM_dd_yyyy") + ".csv";
            if (ofd.ShowDialog().Equals(DialogResult.OK)){
                try{
                    System.Data.DataTable dt = normeto.opti.utilities.Utilities.GetDataTableFromCsv(ofd.FileName, false);
                    // An empty file leaves the current rows untouched.
                    if (dt.Rows.Count != 0){
                        listView1.Items.Clear();
                        for (int i = 0; i < dt.Rows.Count; i++){
                            System.Text.StringBuilder row = new StringBuilder();
                            for (int j = 0; j < dt.Columns.Count; j++){
                                // Column j becomes the element named by the letter 'a' + j, so the
                                // first three columns map to a, b and c, and a fourth maps to d.
                                row.Append(CNIcomponent.makexml(dt.Rows[i][j].ToString(), ((char) (97 + j)).ToString()));
                            }
                            // Rows are built through getLVItem, so a "0" in the fourth column
                            // hides that row, and bill ids become descriptions as on load.
                            var lvitem = getLVItem(row.ToString());
                            if (lvitem != null){
                                listView1.Items.Add(lvitem);
                            }
                        }
                    }
                }
                catch (Exception ee){
                    // Any failure while reading or converting is reported in a message box. Rows
                    // already added by then stay in the list.
                    MessageBox.Show("error: " + ee);
                }
            }
        }
    }

}
