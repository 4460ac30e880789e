/*
 * Modal dialog that edits a private copy of the given codes. Add opens a CodeFinderPage, passing
 * on the four lookup lists unchanged; the finder reports the pick through the codeSet callback.
 * Remove and codeSet both change codeList and then rebuild the ListView. Save closes with OK and
 * sets Saved. Cancel, or any other close, leaves Saved false, and callers should then ignore
 * CodeList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.uts;

namespace Callaren
{
    /// <summary>
    /// Edits a list of codes: Add looks a code up with the code finder (in the tables and code
    /// systems given), Remove drops the selected ones. After Save, Saved is set and CodeList
    /// holds the list.
    /// </summary>
    public class CodeListPage : Form
    {
        private List<Code> codeList;
        private List<CodeType.GarteLix_Db_Code_Tables> garteLixDbCodeTableList;
        private List<CodeType.Type> sqliteCodeTypeList;
        private List<LocalSQLCommander.DataRetrievalWrapper> sqliteDataRetrievalWrapList;
        private List<UmlsCodeFinder.CodeSystems> umlsCodeSystems;
        private bool saved = false;

        private ListView codes_lv;
        private Button add_btn, remove_btn, save_btn, cancel_btn;

        public bool Saved { get { return saved; } }
        public List<Code> CodeList { get { return codeList; } }

        public CodeListPage(string title, List<Code> codes, List<CodeType.GarteLix_Db_Code_Tables> garteLixDbCodeTableList,
            List<CodeType.Type> sqliteCodeTypeList, List<LocalSQLCommander.DataRetrievalWrapper> sqliteDataRetrievalWrapList,
            List<UmlsCodeFinder.CodeSystems> umlsCodeSystems)
        {
            // Copying keeps the caller's list unchanged whatever the user does; a null argument
            // starts an empty list.
            codeList = codes != null ? new List<Code>(codes) : new List<Code>();
            this.garteLixDbCodeTableList = garteLixDbCodeTableList;
            this.sqliteCodeTypeList = sqliteCodeTypeList;
            this.sqliteDataRetrievalWrapList = sqliteDataRetrievalWrapList;
            this.umlsCodeSystems = umlsCodeSystems;
            // codes_lv is created in InitializeComponent, so this must run before redraw.
            InitializeComponent();
            Text = title;
            redraw();
        }

        private void redraw()
        {
            // The list is rebuilt in full after every change. Each item's Tag holds its Code, so
            // Remove can map selections back to list entries.
            codes_lv.Items.Clear();
            foreach (Code c in codeList)
            {
                ListViewItem li = new ListViewItem(new string[] { c.CodeStr, c.CodeSystem, c.Description });
                li.Tag = c;
                codes_lv.Items.Add(li);
            }
        }

        private void add_btn_Click(object sender, EventArgs e)
        {
            // Opened modally; each pick made in the finder arrives through codeSet.
            new CodeFinderPage(codeSet, garteLixDbCodeTableList, sqliteCodeTypeList, sqliteDataRetrievalWrapList, umlsCodeSystems, null).ShowDialog();
        }

        private void codeSet(object sender, CodeSetEventArgs e)
        {
            // Picks without a code string are ignored. No duplicate check is made, so the same
            // code can be added twice.
            if (e == null || e.wrapper == null || e.wrapper.code == null || string.IsNullOrEmpty(e.wrapper.code.CodeStr)) return;
            codeList.Add(e.wrapper.code);
            redraw();
        }

        private void remove_btn_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in codes_lv.SelectedItems)
                codeList.Remove((Code)li.Tag);
            redraw();
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
            saved = true;
            // Setting DialogResult on a modal form closes it, which returns control to the
            // caller's ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.codes_lv = new ListView();
            this.add_btn = new Button();
            this.remove_btn = new Button();
            this.save_btn = new Button();
            this.cancel_btn = new Button();
            this.SuspendLayout();
            this.codes_lv.View = View.Details;
            this.codes_lv.FullRowSelect = true;
            this.codes_lv.Columns.Add("Code", 100);
            this.codes_lv.Columns.Add("Code System", 100);
            this.codes_lv.Columns.Add("Description", 260);
            this.codes_lv.Location = new System.Drawing.Point(12, 12);
            this.codes_lv.Size = new System.Drawing.Size(480, 280);
            this.codes_lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.add_btn.Text = "Add";
            this.add_btn.Location = new System.Drawing.Point(12, 302);
            this.add_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.add_btn.Click += new EventHandler(this.add_btn_Click);
            this.remove_btn.Text = "Remove";
            this.remove_btn.Location = new System.Drawing.Point(93, 302);
            this.remove_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.remove_btn.Click += new EventHandler(this.remove_btn_Click);
            this.save_btn.Text = "Save";
            this.save_btn.Location = new System.Drawing.Point(336, 302);
            this.save_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.save_btn.Click += new EventHandler(this.save_btn_Click);
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.Location = new System.Drawing.Point(417, 302);
            this.cancel_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancel_btn.DialogResult = DialogResult.Cancel;
            this.ClientSize = new System.Drawing.Size(504, 337);
            this.Controls.AddRange(new Control[] { this.codes_lv, this.add_btn, this.remove_btn, this.save_btn, this.cancel_btn });
            this.CancelButton = this.cancel_btn;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
