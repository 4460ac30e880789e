/*
 * Lets the user build an ordered list of diagnosis codes and write it back into a list view owned
 * by the caller. The constructor copies the caller's rows into the working list (listView3). It
 * then fills the top list (listView4) with flagged codes, and the user can also search for codes
 * into a results list (cniListView1). Arrow buttons, double-clicks and Enter copy rows into the
 * working list, where they can be reordered or removed. On Dispose the caller's list is cleared
 * and refilled from the working list, and the caller's handler is then invoked so it can react to
 * the new contents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    /// <summary>
    /// Summary description for billPage_diag.
    /// </summary>
    public class billPage_diag : Form
    {
        private Button button1;
        private Button button5;
        private Button button6;
        private Button button7;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private NORMETOAdmin admin;

        public DiagCode[] dcs;

        public EventHandler eh;
        private NORMETOListView listView3;
        private NORMETOListView listView4;

        /// <summary>
        /// Caller's list. It is read once in the constructor and overwritten from listView3 in
        /// Dispose.
        /// </summary>
        public ListView lv;
        private Button button4;
        private WaterMarkTextBox waterMarkTextBox1;
        private Label label2;
        private Button button8;
        private NORMETOListView cniListView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Button button3;

        /// <summary>
        /// Required designer variable.
        /// </summary>

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set by any key other than Enter, Up or Down in the search box. It decides whether the
        /// next Enter runs a search (true) or adds the selected result (false).
        /// </summary>
        private bool typing = false;

        /// <summary>
        /// InitializeComponent must run before moveFromLVtoLV, because listView3 only exists after
        /// it. The form is shown non-modally, so the caller's list is only updated once the form is
        /// disposed.
        /// </summary>
        public billPage_diag(NORMETOAdmin _admin, ListView lv, EventHandler _eh)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            this.lv = lv;

            admin = _admin;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            moveFromLVtoLV(lv, listView3);

            eh = _eh;


            run();
            Show();
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }


        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Always removes SelectedItems[0], because each removal shrinks the selection; the loop
        /// ends when nothing is left selected.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            while (listView3.SelectedItems.Count > 0)
            {
                listView3.Items.Remove(listView3.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Appends copies of the first two columns of each selected top-list row to the working
        /// list, without checking for duplicates. It then clears the selection. A row with fewer
        /// than two sub-items throws, and the exception is swallowed, which stops the loop.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            try
            {
                int numItems = listView4.SelectedItems.Count;
                ListViewItem[] lvi = new ListViewItem[numItems];
                for (int i = 0; i < lvi.Length; i++)
                {
                    lvi[i] = listView4.SelectedItems[i];
                    string[] temp = {lvi[i].SubItems[0].Text, lvi[i].SubItems[1].Text
                                    };
                    listView3.Items.Add(new ListViewItem(temp));
                }
                for (int i = 0; i < lvi.Length; i++)
                {
                    lvi[i].Selected = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds only selected result rows whose Tag is a DiagCode. The "No Codes Found" placeholder
        /// has no Tag and is therefore never added.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            try
            {
                int numItems = cniListView1.SelectedItems.Count;
                ListViewItem[] lvi = new ListViewItem[numItems];
                for (int i = 0; i < lvi.Length; i++)
                {
                    if (cniListView1.SelectedItems[i].Tag is DiagCode)
                    {
                        DiagCode dc = (DiagCode) cniListView1.SelectedItems[i].Tag;
                        string[] temp = {
                                            dc.code, dc.diag
                                        };
                        listView3.Items.Add(new ListViewItem(temp));
                    }
                }
                for (int i = 0; i < lvi.Length; i++)
                {
                    if (lvi[i] != null)
                        lvi[i].Selected = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The write-back to lv comes before eh, so the handler sees the final list. Both run
            // before the base disposal, while listView3 still holds its items.
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            Exception innerEx = null;
            Exception outerEx = null;

            try
            {
                // Skipped when either list is already being torn down, because reading or clearing
                // a disposed control would fail.
                if (!(lv.IsDisposed || lv.Disposing || listView3.IsDisposed || listView3.Disposing))
                {
                    try
                    {
                        lv.Items.Clear();
                        moveFromLVtoLV(listView3, lv);
                    }
                    catch (Exception iex)
                    {
                        innerEx = iex;
                    }
                }
                if (eh != null)
                {
                    try
                    {
                        eh(null, null);
                    }
                    catch (Exception oex)
                    {
                        outerEx = oex;
                    }
                }
                // Both disposal calls swallow their own exceptions, so the steps that follow them
                // always run.
                if (disposing)
                {
                    if (components != null)
                    {
                        try
                        {
                            components.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                try
                {
                    base.Dispose(disposing);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Only one exception can surface: a failed write-back takes priority over a failed
                // handler. When either is thrown, the closing log entry is not written.
                if (innerEx != null)
                    throw (innerEx);
                if (outerEx != null)
                    throw (outerEx);
            }
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }


        /// <summary>
        /// Find a diagnosis code based on a given code or diagnosis
        /// </summary>
        /// <param name="code">Diagnosis code string</param>
        /// <param name="diag">Diagnosis string</param>
        /// <returns>The matching diagnosis code, or null if not found</returns>
        private DiagCode find_diag(string code, string diag)
        {
            if (code != null)
                for (int i = 0; i < dcs.Length; i++)
                {
                    if (string.Equals(code, dcs[i].code))
                    {
                        return dcs[i];
                    }
                }
            if (diag != null)
                for (int i = 0; i < dcs.Length; i++)
                {
                    if (string.Equals(diag, dcs[i].diag))
                    {
                        return dcs[i];
                    }
                }
            return null;
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (billPage_diag));
            button7 = new Button();
            button6 = new Button();
            button5 = new Button();
            listView4 = new NORMETOListView();
            columnHeader7 = new ColumnHeader();
            columnHeader8 = new ColumnHeader();
            listView3 = new NORMETOListView();
            columnHeader5 = new ColumnHeader();
            columnHeader6 = new ColumnHeader();
            button1 = new Button();
            button4 = new Button();
            button3 = new Button();
            waterMarkTextBox1 = new WaterMarkTextBox();
            label2 = new Label();
            button8 = new Button();
            cniListView1 = new NORMETOListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            SuspendLayout();
            // 
            // button7
            // 
            button7.BackColor = Color.Navy;
            button7.ForeColor = Color.White;
            button7.Location = new Point(561, 200);
            button7.Name = "button7";
            button7.Size = new Size(32, 23);
            button7.TabIndex = 5;
            button7.Text = ">>";
            button7.UseVisualStyleBackColor = false;
            button7.Click += new EventHandler(button7_Click);
            // 
            // button6
            // 
            button6.BackColor = Color.Navy;
            button6.ForeColor = Color.White;
            button6.Location = new Point(561, 39);
            button6.Name = "button6";
            button6.Size = new Size(32, 23);
            button6.TabIndex = 1;
            button6.Text = ">>";
            button6.UseVisualStyleBackColor = false;
            button6.Click += new EventHandler(button6_Click);
            // 
            // button5
            // 
            button5.BackColor = Color.Navy;
            button5.ForeColor = Color.White;
            button5.Location = new Point(649, 271);
            button5.Name = "button5";
            button5.Size = new Size(184, 23);
            button5.TabIndex = 9;
            button5.Text = "Remove Diagnostic Code";
            button5.UseVisualStyleBackColor = false;
            button5.Click += new EventHandler(button5_Click);
            // 
            // listView4
            // 
            listView4.Columns.AddRange(new[] {columnHeader7, columnHeader8});
            listView4.FullRowSelect = true;
            listView4.GridLines = true;
            listView4.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView4.HideSelection = false;
            listView4.Location = new Point(3, 5);
            listView4.Name = "listView4";
            listView4.Size = new Size(555, 123);
            listView4.TabIndex = 0;
            listView4.UseCompatibleStateImageBehavior = false;
            listView4.View = View.Details;
            listView4.DoubleClick += new EventHandler(listView4_DoubleClick);
            // 
            // columnHeader7
            // 
            columnHeader7.Text = "Diag Code";
            columnHeader7.Width = 144;
            // 
            // columnHeader8
            // 
            columnHeader8.Text = "Description";
            columnHeader8.Width = 379;
            // 
            // listView3
            // 
            listView3.BackColor = Color.FromArgb(192, 192, 255);
            listView3.BorderStyle = BorderStyle.FixedSingle;
            listView3.Columns.AddRange(new[] {columnHeader5, columnHeader6});
            listView3.FullRowSelect = true;
            listView3.GridLines = true;
            listView3.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView3.HideSelection = false;
            listView3.Location = new Point(596, 5);
            listView3.Name = "listView3";
            listView3.Size = new Size(324, 260);
            listView3.TabIndex = 10;
            listView3.UseCompatibleStateImageBehavior = false;
            listView3.View = View.Details;
            // 
            // columnHeader5
            // 
            columnHeader5.Text = "Diag Code";
            columnHeader5.Width = 80;
            // 
            // columnHeader6
            // 
            columnHeader6.Text = "Description";
            columnHeader6.Width = 216;
            // 
            // button1
            // 
            button1.BackColor = Color.Navy;
            button1.DialogResult = DialogResult.Cancel;
            button1.ForeColor = Color.White;
            button1.Location = new Point(846, 271);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 8;
            button1.Text = "Close";
            button1.UseVisualStyleBackColor = false;
            button1.Click += new EventHandler(button1_Click);
            // 
            // button4
            // 
            button4.BackColor = Color.Navy;
            button4.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            button4.ForeColor = Color.White;
            button4.Location = new Point(564, 129);
            button4.Name = "button4";
            button4.Size = new Size(26, 36);
            button4.TabIndex = 7;
            button4.Text = "↓";
            button4.UseVisualStyleBackColor = false;
            button4.Click += new EventHandler(button4_Click);
            // 
            // button3
            // 
            button3.BackColor = Color.Navy;
            button3.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            button3.ForeColor = Color.White;
            button3.Location = new Point(564, 92);
            button3.Name = "button3";
            button3.Size = new Size(26, 36);
            button3.TabIndex = 6;
            button3.Text = "↑";
            button3.UseVisualStyleBackColor = false;
            button3.Click += new EventHandler(button3_Click);
            // 
            // waterMarkTextBox1
            // 
            waterMarkTextBox1.Font = new Font("Microsoft Sans Serif", 8.25F);
            waterMarkTextBox1.Location = new Point(2, 145);
            waterMarkTextBox1.Name = "waterMarkTextBox1";
            waterMarkTextBox1.Size = new Size(105, 20);
            waterMarkTextBox1.TabIndex = 2;
            waterMarkTextBox1.WaterMarkColor = Color.Gray;
            waterMarkTextBox1.WaterMarkText = "Search Text";
            waterMarkTextBox1.KeyDown += waterMarkTextBox1_KeyDown;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.Location = new Point(0, 129);
            label2.Name = "label2";
            label2.Size = new Size(151, 16);
            label2.TabIndex = 147;
            label2.Text = "ICD Code or Description:";
            // 
            // button8
            // 
            button8.BackColor = Color.Navy;
            button8.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button8.ForeColor = Color.White;
            button8.Location = new Point(111, 145);
            button8.Name = "button8";
            button8.Size = new Size(40, 21);
            button8.TabIndex = 3;
            button8.Text = ">>";
            button8.UseVisualStyleBackColor = false;
            button8.Click += new EventHandler(button8_Click);
            // 
            // cniListView1
            // 
            cniListView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            cniListView1.Columns.AddRange(new[] {columnHeader1, columnHeader2});
            cniListView1.FullRowSelect = true;
            cniListView1.GridLines = true;
            cniListView1.HideSelection = false;
            cniListView1.Location = new Point(159, 132);
            cniListView1.MultiSelect = false;
            cniListView1.Name = "cniListView1";
            cniListView1.Size = new Size(401, 164);
            cniListView1.TabIndex = 4;
            cniListView1.UseCompatibleStateImageBehavior = false;
            cniListView1.View = View.Details;
            cniListView1.DoubleClick += new EventHandler(cniListView1_DoubleClick);
            cniListView1.KeyDown += new KeyEventHandler(cniListView1_KeyDown);
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Code";
            columnHeader1.Width = 85;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Description";
            columnHeader2.Width = 285;
            // 
            // billPage_diag
            // 
            AutoScaleBaseSize = new Size(7, 15);
            BackColor = Color.FromArgb(224, 224, 224);
            ClientSize = new Size(928, 299);
            Controls.Add(cniListView1);
            Controls.Add(button8);
            Controls.Add(waterMarkTextBox1);
            Controls.Add(label2);
            Controls.Add(button4);
            Controls.Add(button3);
            Controls.Add(button1);
            Controls.Add(button7);
            Controls.Add(button6);
            Controls.Add(button5);
            Controls.Add(listView4);
            Controls.Add(listView3);
            Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            ForeColor = Color.Navy;
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            Name = "billPage_diag";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Add Diagnosis Code";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private void listView4_DoubleClick(object sender, EventArgs e)
        {
            button6_Click(null, null);
        }

        /// <summary>
        /// Appends copies and leaves lv1 unchanged. Each new row gets a third column holding a
        /// letter taken from lv2's count at that moment: 65 is 'A', so an empty lv2 receives A, B,
        /// C, and one that already holds 2 rows starts at C. Rows without two sub-items are skipped
        /// silently.
        /// </summary>
        public static void moveFromLVtoLV(ListView lv1, ListView lv2)
        {
            int i = 0;
            while (i < lv1.Items.Count)
            {
                try
                {
                    ListViewItem old = lv1.Items[i];
                    int numSubItems = 3;
                    string[] items = new string[numSubItems];
                    items[0] = old.SubItems[0].Text;
                    items[1] = old.SubItems[1].Text;
                    items[2] = ((char)(65 + lv2.Items.Count)).ToString();
                    lv2.Items.Add(new ListViewItem(items));
                }
                catch (Exception)
                {
                }
                ++i;
            }
        }

        /// <summary>
        /// Prefers the diagnosis list cached in the current main page's UI settings when that chain
        /// is fully non-null, and otherwise asks admin for all ICD-10 codes. This local dcs hides
        /// the field of the same name. Only codes with rslip set are listed.
        /// </summary>
        public virtual void run()
        {
            DiagCode[] dcs;
            if (Callaren.mainPage_win.current != null && Callaren.mainPage_win.current.uiSettings != null &&
                Callaren.mainPage_win.current.uiSettings.diagCodeList != null)
                dcs = Callaren.mainPage_win.current.uiSettings.diagCodeList.ToArray();
            else
                dcs = admin.getAllDiagCodes(DiagCode.diagType.icd10, NORMETOAdmin.diagsearch.all, false, null);

            foreach (var diagCode in dcs)
            {
                if (diagCode.rslip)
                {
                    string[] items = {
                                         diagCode.code, diagCode.diag
                                     };
                    listView4.Items.Add(new ListViewItem(items));
                }
            }
        }

        /// <summary>
        /// Search for a diagnosis code and add it if it exists
        /// </summary>
        /// <param name="sender">String containing diagnosis code</param>
        /// <param name="e">Not used</param>
        private void addDiagCode(object sender, EventArgs e)
        {
            if (sender is string && !String.IsNullOrEmpty((string) sender))
            {
                var ss = (string) sender;
                for (int i = 0; i < listView3.Items.Count; i++)
                    if (string.Equals(listView3.Items[i].SubItems[0].Text, ss))
                        return;
                DiagCode dc = admin.getDiagCode(ss);
                if (dc == null)
                    return;
                listView3.Items.Add(new ListViewItem(new[] {
                                                               dc.Code, dc.Diag
                                                           }));
            }
        }

        /// <summary>
        /// Moves the first selected row up one place by removing it and reinserting it at index -
        /// 1. The top row is excluded so the index never drops below 0.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (listView3.SelectedItems.Count > 0 && listView3.SelectedItems[0].Index != 0)
            {
                ListViewItem lvi = listView3.SelectedItems[0];
                int index = lvi.Index;
                listView3.Items.RemoveAt(index);
                listView3.Items.Insert(index - 1, lvi);
            }
        }

        /// <summary>
        /// Mirror of the up move; the last row is excluded so index + 1 never passes the end of the
        /// list.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (listView3.SelectedItems.Count > 0 && listView3.SelectedItems[0].Index != listView3.Items.Count - 1)
            {
                ListViewItem lvi = listView3.SelectedItems[0];
                int index = lvi.Index;
                listView3.Items.RemoveAt(index);
                listView3.Items.Insert(index + 1, lvi);
            }
        }

        /// <summary>
        /// Clears old results first, so an empty search leaves the list empty. Code-conversion
        /// matches for the typed text come before description matches, and each row keeps its
        /// DiagCode in Tag for later adding.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            cniListView1.Items.Clear();
            if (string.IsNullOrEmpty(waterMarkTextBox1.Text))
                return;

            var foundDiags = new List<DiagCode>();

            // Exact code
            foundDiags.AddRange(NORMETOAdmin.Admin.convertDiagCode10(new DiagCode(waterMarkTextBox1.Text, "")));
            foundDiags.AddRange(NORMETOAdmin.Admin.getDiagCodesSearchText(waterMarkTextBox1.Text,
            NORMETOAdmin.diagsearchtype.diag, false, null));

            if (foundDiags.Count == 0)
                cniListView1.Items.Add(new ListViewItem(new[] {
                                                                  "", "No Codes Found"
                                                              }));
            for (int i = 0; i < foundDiags.Count; i++)
            {
                var lvi = new ListViewItem(new[] {
                                                     foundDiags[i].code, foundDiags[i].diag
                                                 });
                lvi.Tag = foundDiags[i];
                cniListView1.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Up and Down let the user move through the results without leaving the search box. With
        /// nothing selected, selectedIndex is -1: Down selects row 0 (for 3 rows, -1 &lt; 2), and
        /// Up does nothing.
        /// </summary>
        private void waterMarkTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
            {
                if (typing)
                    button8_Click(null, null);
                else
                    cniListView1_DoubleClick(null, null);
                // Reset after either action, so a second Enter with no typing in between adds the
                // selected result instead of searching again.
                typing = false;
                return;
            }

            //handle up-down selection changes
            var selectedIndex = -1;
            if (cniListView1.SelectedItems.Count > 0)
                selectedIndex = cniListView1.SelectedIndices[0];

            if (e.KeyData == Keys.Up)
            {
                if (selectedIndex > 0)
                {
                    cniListView1.Items[selectedIndex - 1].Selected = true;
                    cniListView1.Items[selectedIndex - 1].EnsureVisible();
                }
            }
            else if (e.KeyData == Keys.Down)
            {
                if (selectedIndex < (cniListView1.Items.Count - 1))
                {
                    cniListView1.Items[selectedIndex + 1].Selected = true;
                    cniListView1.Items[selectedIndex + 1].EnsureVisible();
                }
            }
            else
                typing = true;
        }

        private void cniListView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
                cniListView1_DoubleClick(null, null);
        }

        private void cniListView1_DoubleClick(object sender, EventArgs e)
        {
            // Guards against Enter or a double-click with no selected row.
            if (cniListView1.SelectedItems.Count == 0)
                return;
            button7_Click(null, null);
        }
    }
}
