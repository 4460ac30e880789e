/*
 * Keeps an in-memory list of clinical decision rules in step with the admin store. The list box
 * mirrors the rules list index for index, and picking an entry loads that rule into the edit boxes
 * through show. Save and Delete first call the admin and change the local list and rebuild the
 * list box only when that call succeeds. The field current holds the rule being edited, or null
 * for a new one, and decides whether Save adds or replaces a rule. Closing the window calls the
 * handler given to setCloseEH, if one was set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// The clinical decision support rules: a list of the rules and the text of the one picked
    /// (name, on/off, criteria, notifications, source, user group, citation, funding, revision),
    /// to add, change or delete rules. When the window closes the handler set with setCloseEH is
    /// called with the window as sender, so the page reloads the rules.
    /// </summary>
    public class clinicalDecisionSupport : Form
    {
        private NORMETOAdmin admin;
        private Field[] fields;
        private List<ClinicalDecision> rules;
        private ClinicalDecision current;
        private EventHandler closeEH;

        private ListBox rulesList;
        private TextBox nameTB, criteriaTB, notificationTB, sourceTB, citationTB, fundTB, revTB;
        private NumericUpDown usergroupNUD;
        private CheckBox activeCB;

        public clinicalDecisionSupport(NORMETOAdmin admin, Field[] fields, ClinicalDecision[] cds)
        {
            this.admin = admin;
            this.fields = fields;
            // The rules are copied into a list so that Save and Delete can add, replace and remove
            // entries; a null array gives an empty list.
            rules = new List<ClinicalDecision>(cds ?? new ClinicalDecision[0]);
            InitializeComponent();
            // The handler is read when the window closes, so setCloseEH may be called any time
            // after construction.
            FormClosed += (s, e) => { if (closeEH != null) closeEH(this, EventArgs.Empty); };
            refreshList();
        }

        public void setCloseEH(EventHandler eh)
        {
            closeEH = eh;
        }

        private void refreshList()
        {
            rulesList.Items.Clear();
            foreach (ClinicalDecision cd in rules)
                rulesList.Items.Add((cd.active ? "" : "(off) ") + cd.name);
            // After every rebuild the boxes are reset to a new, empty rule, so the next Save adds
            // a rule unless one is picked first.
            show(null);
        }

        private void show(ClinicalDecision cd)
        {
            current = cd;
            nameTB.Text = cd == null ? "" : cd.name;
            activeCB.Checked = cd == null || cd.active;
            criteriaTB.Text = cd == null ? "" : cd.criteria;
            notificationTB.Text = cd == null ? "" : cd.notification;
            sourceTB.Text = cd == null ? "" : cd.source;
            // Setting Value outside 0..100 throws, so a stored user group is clamped; for example,
            // 250 shows as 100. A new rule starts at 4.
            usergroupNUD.Value = cd == null ? 4 : Math.Max(usergroupNUD.Minimum, Math.Min(usergroupNUD.Maximum, cd.usergroup));
            citationTB.Text = cd == null ? "" : cd.citation;
            fundTB.Text = cd == null ? "" : cd.fund;
            revTB.Text = cd == null ? "" : cd.rev;
        }

        private void rulesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection gives index -1, which is ignored, so the boxes keep their
            // text.
            if (rulesList.SelectedIndex >= 0 && rulesList.SelectedIndex < rules.Count) show(rules[rulesList.SelectedIndex]);
        }

        private void save_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(nameTB.Text.Trim()))
            {
                MessageBox.Show("Enter a name for the rule.", "Clinical Decision Support");
                return;
            }
            // A rule with id 0 is new and is added by updateClinicalDecision.
            ClinicalDecision cd = new ClinicalDecision(current == null ? 0 : current.id, activeCB.Checked, nameTB.Text.Trim(), criteriaTB.Text,
                sourceTB.Text, (int)usergroupNUD.Value, notificationTB.Text, citationTB.Text, fundTB.Text, revTB.Text);
            if (!admin.updateClinicalDecision(cd))
            {
                MessageBox.Show("The rule could not be saved.", "Clinical Decision Support");
                return;
            }
            // current always comes from rules, so IndexOf finds its slot and the saved rule
            // replaces it in place.
            if (current == null) rules.Add(cd);
            else rules[rules.IndexOf(current)] = cd;
            refreshList();
        }

        private void delete_Click(object sender, EventArgs e)
        {
            if (current == null) return;
            if (MessageBox.Show("Delete the rule \"" + current.name + "\"?", "Clinical Decision Support", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            if (admin.deleteClinicalDecision(current.id))
            {
                rules.Remove(current);
                refreshList();
            }
        }

        private TextBox addBox(string label, int top, int height)
        {
            Label l = new Label();
            l.Text = label;
            l.Location = new Point(220, top + 3);
            l.AutoSize = true;
            TextBox tb = new TextBox();
            tb.Location = new Point(320, top);
            tb.Size = new Size(350, height);
            // The two 80-pixel boxes, criteria and notifications, become multi-line with a
            // vertical scroll bar; 20-pixel boxes stay single-line.
            tb.Multiline = height > 20;
            tb.ScrollBars = height > 20 ? ScrollBars.Vertical : ScrollBars.None;
            Controls.Add(l);
            Controls.Add(tb);
            return tb;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Clinical Decision Support";
            rulesList = new ListBox();
            rulesList.Location = new Point(12, 12);
            rulesList.Size = new Size(195, 400);
            rulesList.SelectedIndexChanged += new EventHandler(rulesList_SelectedIndexChanged);
            Controls.Add(rulesList);
            nameTB = addBox("Name", 12, 20);
            activeCB = new CheckBox();
            activeCB.Text = "Active";
            activeCB.Location = new Point(320, 38);
            activeCB.AutoSize = true;
            Controls.Add(activeCB);
            criteriaTB = addBox("Criteria", 64, 80);
            notificationTB = addBox("Notifications", 150, 80);
            sourceTB = addBox("Source", 236, 20);
            Label ugLabel = new Label();
            ugLabel.Text = "User group";
            ugLabel.Location = new Point(220, 265);
            ugLabel.AutoSize = true;
            usergroupNUD = new NumericUpDown();
            usergroupNUD.Location = new Point(320, 262);
            usergroupNUD.Minimum = 0;
            usergroupNUD.Maximum = 100;
            Controls.Add(ugLabel);
            Controls.Add(usergroupNUD);
            citationTB = addBox("Citation", 288, 20);
            fundTB = addBox("Funding", 314, 20);
            revTB = addBox("Revision", 340, 20);
            Button newBtn = new Button();
            newBtn.Text = "New";
            newBtn.Location = new Point(320, 380);
            newBtn.Click += (s, e) => { rulesList.ClearSelected(); show(null); };
            Button saveBtn = new Button();
            saveBtn.Text = "Save";
            saveBtn.Location = new Point(401, 380);
            saveBtn.Click += new EventHandler(save_Click);
            Button deleteBtn = new Button();
            deleteBtn.Text = "Delete";
            deleteBtn.Location = new Point(482, 380);
            deleteBtn.Click += new EventHandler(delete_Click);
            Button closeBtn = new Button();
            closeBtn.Text = "Close";
            closeBtn.Location = new Point(595, 380);
            closeBtn.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { newBtn, saveBtn, deleteBtn, closeBtn });
            ClientSize = new Size(684, 420);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
