/*
 * Shows labs, vendors, manufacturers, professional referrals, primary care providers and
 * insurances as rows of one list view, with checkboxes filtering by category and a text box
 * filtering by content. reloadDB fetches every source array from the admin object into fields, and
 * reload rebuilds the rows from those cached arrays alone, so a database round trip happens only
 * at construction and on the reload button. Each row's Tag keeps its raw source (an XML string or
 * an Insurance), which the search filter and the double-click editor both read. Enter in the
 * search box opens whichever row is first.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3 {
    public partial class rolodex : Form {

        private NORMETOAdmin admin;
        private string[] labs;
        private string[] vendors;
        private string[] manu;
        /// <summary>
        /// Jagged array read from the patient defaults; reload uses only rows 6 and 18, labelled
        /// "Pro Ref" and "Prim Care".
        /// </summary>
        private string[][] defaults;
        private Insurance[] ins;

        /// <summary>
        /// InitializeComponent must run before reload, which touches the checkboxes and list, and
        /// reloadDB before reload, or the arrays would still be null; the form shows itself, so
        /// callers only construct it.
        /// </summary>
        public rolodex(NORMETOAdmin _admin) {        
            admin = _admin;       
            InitializeComponent();
            reloadDB();
            reload();
            waterMarkTextBox1.Focus();
            Show();
        }

        /// <summary>
        /// The only place the five cached arrays are set; called by the constructor and the reload
        /// button.
        /// </summary>
        private void reloadDB() {
            ins = admin.getInsurances();
            labs = admin.getLabs();
            vendors = admin.getVens();
            manu = admin.getCniManufacturers();
            defaults = admin.readPatientDefaults();
        }

        /// <summary>
        /// Adds categories in a fixed order (lab, vendor, manufacturer, pro ref, prim care,
        /// insurance), skipping unchecked ones; the sorter is cleared first so adding items does
        /// not sort each insert.
        /// </summary>
        private void reload() {
            listView1.Items.Clear();
            listView1.ListViewItemSorter  = null;
            if (chkLab.Checked) {
                for (int x = 0; x < labs.Length; x++)
                    listView1.Items.Add(getListViewItemFromString(labs[x], "Lab"));
            }
            if (chkVen.Checked) {
                for (int x = 0; x < vendors.Length; x++)
                    listView1.Items.Add(getListViewItemFromString(vendors[x], "Vendor"));
            }
            if (chkMan.Checked) {
                for (int x = 0; x < manu.Length; x++)
                    listView1.Items.Add(getListViewItemFromString(manu[x], "Manufacturer"));
            }
            if (chkPro.Checked) {
                for (int x = 0; x < defaults[6].Length; x++)
                    listView1.Items.Add(getListViewItemFromString2(defaults[6][x], "Pro Ref"));
            }
            if (chkPri.Checked) {
                for (int x = 0; x < defaults[18].Length; x++)
                    listView1.Items.Add(getListViewItemFromString2(defaults[18][x], "Prim Care"));
            }
            if (chkInsurance.Checked) {
                for (int x = 0; x < ins.Length; x++)
                    listView1.Items.Add(getListViewItemFromString(ins[x]));
            }

            // Resets Utilities' shared pop_up and ascend fields before passing column 0 to
            // columnClick, so each rebuild starts from the same state rather than one left by an
            // earlier header click.
            Utilities.pop_up = -1;
            Utilities.ascend = true;
            Utilities.columnClick(listView1, new ColumnClickEventArgs(0));
        }

        /// <summary>
        /// Reads single-letter tags from the XML string; when tag "a" is empty the whole raw string
        /// becomes the name.
        /// </summary>
        private ListViewItem getListViewItemFromString(string temp, string cat) {
            string name               = getValue(temp, "a");
            if (string.IsNullOrEmpty(name)) name = temp;
            // Empty parts leave stray separators: with all five empty the text trims to "," and
            // becomes ""; with only f="X" and g="Y" it trims to ", X Y" and Substring(1) gives " X
            // Y".
            string address            = getValue(temp, "c") + " " + getValue(temp, "d") + " " + getValue(temp, "e") + ", " + getValue(temp, "f") + " " + getValue(temp, "g");
            address = address.Trim();
            if (address.Equals(",")) address = "";
            else if (address.StartsWith(",")) address = address.Substring(1);
            string email              = getValue(temp, "k");
            string contact            = getValue(temp, "v");
            string phone              = getValue(temp, "h");
            string website            = getValue(temp, "j");
            ListViewItem temp2        = new ListViewItem(new string[] { name, cat, email, address, contact, website, phone});
            // The raw string is kept so search can match fields not shown and double-click can
            // pass it on.
            temp2.Tag                 = temp;
            return temp2;
        }

        /// <summary>
        /// Every value comes from getInsValue with index 1, and the Tag holds the Insurance itself;
        /// the search filter reads its xml field.
        /// </summary>
        private ListViewItem getListViewItemFromString(Insurance ins) {
            string name                = ins.ToString();
            string address             = ins.getInsValue(1, Insurance.ifields.add1) + " " + ins.getInsValue(1, Insurance.ifields.letter)+" " + ins.getInsValue(1, Insurance.ifields.add3) + ", " + ins.getInsValue(1, Insurance.ifields.add4) + ", " + ins.getInsValue(1, Insurance.ifields.add5);
            address = address.Trim();
            if (address.Equals(",")) address = "";
            else if (address.StartsWith(",")) address = address.Substring(1);

            string contact             = ins.getInsValue(1, Insurance.ifields.cliaid);
            string phone               = ins.getInsValue(1, Insurance.ifields.phone);
            string newCode             = ins.getInsValue(1, Insurance.ifields.website);
            string web                 = ins.getInsValue(1, Insurance.ifields.freeField3);
            ListViewItem temp2         = new ListViewItem(new string[] { name, "Insurance", contact, address, web, newCode, phone});
            temp2.Tag                  = ins;
            return temp2;
        }

        /// <summary>
        /// Same shape as the string overload but reads other tag letters and puts phone before
        /// website in the sub-items.
        /// </summary>
        private ListViewItem getListViewItemFromString2(string temp, string cat) {
            string name = getValue(temp, "a");
            if (string.IsNullOrEmpty(name)) name = temp;
            string address = getValue(temp, "d") + " " + getValue(temp, "e") + " " + getValue(temp, "f") + ", " + getValue(temp, "g") + " " + getValue(temp, "h");
            address = address.Trim();
            if (address.Equals(","))
                address = "";
            else if (address.StartsWith(","))
                address = address.Substring(1);
            string email = getValue(temp, "m");
            string contact = getValue(temp, "l");
            string phone = getValue(temp, "k");
            string website = getValue(temp, "i");
            ListViewItem temp2 = new ListViewItem(new string[] { name, cat, email, address, contact, phone, website });
            temp2.Tag = temp;
            return temp2;
        }

        /// <summary>
        /// Maps a null or empty lookup to "" so the address concatenation and Trim never meet null.
        /// </summary>
        private string getValue(string xml, string pattern) {
            string x = normeto.libs.CNIcomponent.getStrFromXML(xml, pattern);
            if (string.IsNullOrEmpty(x)) return "";
            else return x;
        }

        /// <summary>
        /// Dispatches on the Type column's text, so these strings must match the category labels
        /// reload writes.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e) {
            if (listView1.SelectedItems.Count == 0) return;
            string category = listView1.SelectedItems[0].SubItems[1].Text;
            if (category == "Lab")
                new manufactPage_edit(admin,1, listView1.SelectedItems[0].SubItems[0].Text);
            else if (category == "Vendor")
                new manufactPage_edit(admin, 2, listView1.SelectedItems[0].SubItems[0].Text);
            else if (category == "Manufacturer")
                new manufactPage_edit(admin, 0, listView1.SelectedItems[0].SubItems[0].Text);
            else if (category == "Pro Ref") {
                // Referral rows pass the raw Tag string; the final true or false separates pro ref
                // from primary care.
                string label                = (string)listView1.SelectedItems[0].Tag;
                new adminPage_def_referral(admin, label, null, true);
            }
            else if (category == "Prim Care") {
                string label                = (string)listView1.SelectedItems[0].Tag;
                new adminPage_def_referral(admin, label, null, false);
            }else if (category == "Insurance") {
                Insurance ins     = (Insurance)listView1.SelectedItems[0].Tag;               
                Form nform        = new Form();       
                insuranceControl iCon   = new insuranceControl();
                iCon.displayIns(ins);       
                nform.Controls.Add(iCon);
                nform.Icon              = this.Icon;
                // Adds 17 by 30 pixels to the control's size to leave room for the window frame.
                nform.Size              = new Size(iCon.Width+17, iCon.Height+30);
                nform.Text              = "Insurance Details - " + ins.ToString();
                nform.Show();
            }
        }

        /// <summary>
        /// All six checkboxes share this handler; a full rebuild also drops any search filter until
        /// the text changes again.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
            reload();
        }

        /// <summary>
        /// Matching is a case-insensitive substring test on the whole raw XML, so tag names and
        /// hidden fields can match; empty text matches every row.
        /// </summary>
        private void waterMarkTextBox1_TextChanged(object sender, EventArgs e) {
            string text                 = waterMarkTextBox1.Text.ToLower();
            // Hiding the list avoids repainting on each removal.
            listView1.Visible           = false;
            reload();
            for (int x = 0; x < listView1.Items.Count; x++) {
                if (listView1.Items[x].Tag is string) {
                    string xml   = (string)listView1.Items[x].Tag;
                    if (!xml.ToLower().Contains(text)) {
                        listView1.Items.RemoveAt(x);
                        // RemoveAt shifts the next item into index x, so x steps back to test it.
                        x--;
                    }
                } else if (listView1.Items[x].Tag is Insurance) {
                    Insurance ins= (Insurance)listView1.Items[x].Tag;
                    if (!ins.xml.ToLower().Contains(text)) {
                        listView1.Items.RemoveAt(x);
                        x--;
                    }
                }
            }
            listView1.Visible           = true;
        }

        private void waterMarkTextBox1_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.Return)
                if (listView1.Items.Count > 0) {
                    listView1.Items[0].Selected = true;
                    // Passes nulls, which the double-click handler never reads.
                    listView1_DoubleClick(null, null);
                }
        }

        /// <summary>
        /// Refetches from the database, then rebuilds with the current checkboxes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            reloadDB();
            reload();
        }
    }
}
