using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// The records template editor that stands beside the records page in its edit mode: the
    /// template's fields (f) with their pick-lists (f9s). A chosen field's caption, description,
    /// type, visibility and pick-list (one entry a line) are edited here and kept by saveField;
    /// New Field adds a field to the list; the page's tab menu places a field, at the width and
    /// height given here, on the tab where it was right-clicked. The page saves f and f9s with
    /// the tab layout.
    /// </summary>
    public class recPage_edit : Form
    {
        public Field[] f;
        public F9s[] f9s;

        private NORMETOAdmin admin;
        private ListBox fieldsLB;
        private TextBox textTB, descTB, listTB;
        private ComboBox typeCB;
        private CheckBox visibleCB;
        private NumericUpDown widthUD, heightUD;
        private Field current;
        private bool filling;

        public recPage_edit(Form mp, NORMETOAdmin admin, Field[] fields, F9s[] f9s)
        {
            this.admin = admin;
            this.f = fields ?? new Field[0];
            this.f9s = f9s ?? new F9s[0];
            InitializeComponent();
            fillList();
            if (mp != null) mp.AddOwnedForm(this);
            this.Show();
        }

        private void InitializeComponent()
        {
            this.Text = "Edit Records Fields";
            this.ClientSize = new Size(560, 420);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            fieldsLB = new ListBox() { Location = new Point(10, 10), Size = new Size(250, 400), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left };
            fieldsLB.SelectedIndexChanged += fieldsLB_SelectedIndexChanged;
            int x = 270;
            Label textLbl = new Label() { Text = "Caption", Location = new Point(x, 13), AutoSize = true };
            textTB = new TextBox() { Location = new Point(x + 80, 10), Size = new Size(200, 21) };
            Label descLbl = new Label() { Text = "Description", Location = new Point(x, 40), AutoSize = true };
            descTB = new TextBox() { Location = new Point(x + 80, 37), Size = new Size(200, 21) };
            Label typeLbl = new Label() { Text = "Type", Location = new Point(x, 67), AutoSize = true };
            typeCB = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(x + 80, 64), Size = new Size(200, 21) };
            foreach (Field.FieldType t in Enum.GetValues(typeof(Field.FieldType))) typeCB.Items.Add(t);
            visibleCB = new CheckBox() { Text = "Visible", Location = new Point(x + 80, 91), AutoSize = true };
            Label sizeLbl = new Label() { Text = "Size placed", Location = new Point(x, 118), AutoSize = true };
            widthUD = new NumericUpDown() { Minimum = 10, Maximum = 2000, Value = 120, Location = new Point(x + 80, 115), Size = new Size(60, 21) };
            heightUD = new NumericUpDown() { Minimum = 10, Maximum = 2000, Value = 20, Location = new Point(x + 150, 115), Size = new Size(60, 21) };
            Label listLbl = new Label() { Text = "Pick-list (F9), one entry a line", Location = new Point(x, 145), AutoSize = true };
            listTB = new TextBox() { Multiline = true, ScrollBars = ScrollBars.Vertical, Location = new Point(x, 163), Size = new Size(280, 213) };
            Button saveBtn = new Button() { Text = "Keep Changes", Location = new Point(x + 180, 385), Size = new Size(100, 25) };
            saveBtn.Click += (s, e) => { saveField(); fillList(); };
            // A new field is made here and placed, once its type is chosen, with the tab menu's
            // "Add Field To Tab" (a field is laid out at the size of the control made for its type).
            Button newBtn = new Button() { Text = "New Field", Location = new Point(x, 385), Size = new Size(100, 25) };
            newBtn.Click += (s, e) =>
            {
                saveField();
                addNew(new Field(newFid(), true, (int)Field.FieldType.textBox1line, 0, 0, "New Field", false));
                fieldsLB.SelectedIndex = fieldsLB.Items.Count - 1;
            };
            this.Controls.AddRange(new Control[] { newBtn, fieldsLB, textLbl, textTB, descLbl, descTB, typeLbl, typeCB, visibleCB, sizeLbl, widthUD, heightUD, listLbl, listTB, saveBtn });
        }

        private void fillList()
        {
            filling = true;
            Field selected = current;
            fieldsLB.Items.Clear();
            foreach (Field field in f)
                if (field != null) fieldsLB.Items.Add(new FieldItem(field));
            for (int i = 0; i < fieldsLB.Items.Count; i++)
                if (((FieldItem)fieldsLB.Items[i]).field == selected) fieldsLB.SelectedIndex = i;
            filling = false;
        }

        private class FieldItem
        {
            public Field field;
            public FieldItem(Field field) { this.field = field; }
            public override string ToString() { return field.fid + ": " + field.text + (string.IsNullOrEmpty(field.desc) ? "" : " - " + field.desc) + " (" + field.type + ")"; }
        }

        private void fieldsLB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (filling) return;
            // The field left is kept before the next one is shown.
            saveField();
            FieldItem fi = fieldsLB.SelectedItem as FieldItem;
            current = fi == null ? null : fi.field;
            if (current == null) return;
            textTB.Text = current.text;
            descTB.Text = current.desc;
            typeCB.SelectedItem = current.type;
            visibleCB.Checked = current.visible;
            F9s list = getF9s(current.fid);
            StringBuilder sb = new StringBuilder();
            if (list != null && list.vals != null)
                foreach (string[] row in list.vals)
                    if (row != null)
                        foreach (string v in row) sb.Append(v).Append("\r\n");
            listTB.Text = sb.ToString();
        }

        private F9s getF9s(int fid)
        {
            foreach (F9s x in f9s)
                if (x != null && x.fid == fid) return x;
            return null;
        }

        /// <summary>
        /// Keeps what the editor shows in the chosen field and its pick-list; an empty list removes
        /// the field's pick-list.
        /// </summary>
        public void saveField()
        {
            if (current == null) return;
            current.text = textTB.Text;
            current.desc = descTB.Text;
            if (typeCB.SelectedItem != null) current.type = (Field.FieldType)typeCB.SelectedItem;
            current.visible = visibleCB.Checked;

            List<string> entries = new List<string>();
            foreach (string line in listTB.Lines)
                if (line.Trim().Length > 0) entries.Add(line.Trim());
            List<F9s> list = new List<F9s>(f9s);
            list.RemoveAll(x => x == null || x.fid == current.fid);
            if (entries.Count > 0) list.Add(new F9s(current.fid, new string[][] { entries.ToArray() }));
            f9s = list.ToArray();
        }

        private int newFid()
        {
            int max = 0;
            foreach (Field x in f)
                if (x != null && x.fid > max) max = x.fid;
            return max + 1;
        }

        private Field addNew(Field field)
        {
            List<Field> list = new List<Field>(f);
            list.Add(field);
            f = list.ToArray();
            fillList();
            return field;
        }

        /// <summary>
        /// A new field (next free id) with the settings and pick-list of the field fid; a blank
        /// one-line text box when there is no such field.
        /// </summary>
        public Field copyNewField(int fid)
        {
            saveField();
            Field old = null;
            foreach (Field x in f)
                if (x != null && x.fid == fid) old = x;
            int id = newFid();
            Field field = old == null
                ? new Field(id, true, (int)Field.FieldType.textBox1line, 0, 0, "New Field", false)
                : new Field(id, old.visible, (int)old.type, old.link, old.link_row, old.text, old.desc, old.replace, old.data);
            F9s list = getF9s(fid);
            if (old != null && list != null)
            {
                List<F9s> l = new List<F9s>(f9s);
                l.Add(new F9s(id, list.vals));
                f9s = l.ToArray();
            }
            return addNew(field);
        }

        /// <summary>Tab menu "Add Field To Tab": places the field chosen here where the tab was clicked.</summary>
        public void addFieldtoTab(object sender, EventArgs e)
        {
            FieldItem fi = fieldsLB.SelectedItem as FieldItem;
            if (fi == null)
            {
                MessageBox.Show("Please choose the field in the field editor first.");
                return;
            }
            saveField();
            placeOnTab(sender, fi.field);
        }

        /// <summary>Tab menu "Add New Field To Tab (1 line)": a new one-line text box where the tab was clicked.</summary>
        public void addNewFieldtoTab(object sender, EventArgs e)
        {
            saveField();
            Field field = addNew(new Field(newFid(), true, (int)Field.FieldType.textBox1line, 0, 0, "New Field", false));
            placeOnTab(sender, field);
        }

        private void placeOnTab(object sender, Field field)
        {
            MenuItem mi = sender as MenuItem;
            ContextMenu cm = mi == null ? null : mi.GetContextMenu();
            TabPage tp = cm == null ? null : cm.SourceControl as TabPage;
            if (tp == null) return;
            TabControl tc = tp.Parent as TabControl;
            if (MedComp.findItem("mc_" + field.fid, tp) != null)
            {
                MessageBox.Show("This field is on this tab already.");
                return;
            }
            Point p = cm.Tag is Point ? (Point)cm.Tag : new Point(10, 10);
            F9s list = getF9s(field.fid);
            List<FieldWrapper> byFid = null, byType = null;
            FieldPage fp = new FieldPage(tc == null ? 0 : tc.TabPages.IndexOf(tp), field.fid, p.X, p.Y, p.X + 120, p.Y, (int)widthUD.Value, (int)heightUD.Value,
                0, Color.Black.ToArgb(), tp.Font, tp.Font, Color.White.ToArgb(), Color.Black.ToArgb());
            recPage.addField(admin, field, fp, tp, false, list == null ? new string[0][] : list.vals, getTabOrder(tp), true, true, BorderStyle.Fixed3D,
                null, null, new string[0][], null, new string[0][], null, null, null, null, null, null, null, null, null, null, null,
                false, ref byFid, ref byType, null, 0, true);
        }

        /// <summary>The tab index after the last control on the tab (0 on an empty tab).</summary>
        public static int getTabOrder(TabPage tp)
        {
            int max = -1;
            if (tp != null)
                foreach (Control c in tp.Controls)
                    if (c.TabIndex > max) max = c.TabIndex;
            return max + 1;
        }

        /// <summary>
        /// The field ids of a series: a button's field list such as "FOf-0:12,13,-5" (the "FOf-n"
        /// part, its priority, is taken off series) or a bare list "12,13,-5" (commas, semicolons
        /// or spaces between). Entries that are no field id are skipped; sorted puts the ids in
        /// order, distinct drops repeats.
        /// </summary>
        public static List<int> getFieldIdListFromSeries(ref string series, bool sorted, bool distinct)
        {
            List<int> ids = new List<int>();
            if (string.IsNullOrEmpty(series)) return ids;
            string s = series.Trim();
            if (s.StartsWith("FOf-"))
            {
                int sep = s.IndexOfAny(new char[] { ':', '|' });
                s = sep == -1 ? "" : s.Substring(sep + 1);
                series = s;
            }
            foreach (string part in s.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                if (int.TryParse(part.Trim('<', '>'), out id) && (!distinct || !ids.Contains(id))) ids.Add(id);
            }
            if (sorted) ids.Sort();
            return ids;
        }
    }
}
