/*
 * Hosts the provincial claims window. The constructor only builds the controls; the load handler
 * creates the claim, batch and result lists, fills the provider and location combos, checks the
 * three status boxes and calls reload. New claims open in the form for the province shown, with
 * addTransToLV as the save callback. addTransToLV merges the saved claim into transactions, and
 * redrawLV then rebuilds the claims, batches and results lists. reDrawSettings loads the
 * province's schedule codes into selections and the settings combos. bindSettings ties the
 * settings controls to a BindingSource, and Save writes those settings back through admin.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// The opening of the provincial claims window and the redraw of its lists.
    /// </summary>
    public partial class hLink_Summary : System.Windows.Forms.UserControl
    {
        // The province's check of the health card, version code and provider number fields;
        // block_enable_Settings sets them for the province shown.
        private EventHandler HcvCardLeaveEvent;
        private EventHandler HcvCodeLeaveEvent;
        private EventHandler checkProviderULIevent;

        /// <summary>
        /// The lists and settings stay null until the load handler runs.
        /// </summary>
        public hLink_Summary(NORMETOAdmin admin)
        {
            this.admin = admin;
            InitializeComponent();
        }

        /// <summary>
        /// The claims window in a form of its own, as the EDI admin page opens it.
        /// </summary>
        public static Form getSummaryForm(NORMETOAdmin admin)
        {
            hLink_Summary summary = new hLink_Summary(admin);
            Form form = new Form();
            form.Text = "Provincial Claims";
            form.StartPosition = FormStartPosition.CenterScreen;
            // The form takes the control's size before the control is docked to fill, so it opens
            // at that size and the control then follows resizing.
            form.ClientSize = summary.Size;
            summary.Dock = DockStyle.Fill;
            form.Controls.Add(summary);
            // Returned unshown; the caller decides how to show it.
            return form;
        }

        private void hLink_Summary_Load(object sender, EventArgs e)
        {
            transactions = new List<hLinkTransaction>();
            batches = new List<hLinkBatch>();
            results = new List<hLinkResult>();
            settings = new hLinkBaseSegment();

            // Index 0 is the all-providers entry, ahead of the providers from getAllDrs, and it
            // starts selected.
            comboBoxEmps.Items.Add("All Providers");
            comboBoxEmps.Items.AddRange(admin.getAllDrs());
            comboBoxEmps.SelectedIndex = 0;

            foreach (NORMETOLocation loc in admin.getAllLocs(true))
                ComboLocation.Items.Add(loc);
            // With no locations, the combo is left with nothing selected.
            if (ComboLocation.Items.Count > 0) ComboLocation.SelectedIndex = 0;

            fillInsCombo();
            loadComboType();
            // turnoffrefresh is true only while the three boxes are checked; one reload follows
            // afterwards.
            turnoffrefresh = true;
            chkPending.Checked = chkError.Checked = chkRefused.Checked = true;
            turnoffrefresh = false;
            reload();
        }

        /// <summary>
        /// Opens an empty claim form of the province shown.
        /// </summary>
        private void btnNewClaim_Click(object sender, EventArgs e)
        {
            // For any other province nothing opens. The forms open modeless, and each passes its
            // saved claim to addTransToLV.
            if (curType == NORMETOAdmin.CadType.Hlink)
                new hLinkClaimForm(admin, batchNumber, new EventHandler(addTransToLV), selections).Show();
            else if (curType == NORMETOAdmin.CadType.Ohip)
                new OHIPClaimForm(admin, batchNumber, new EventHandler(addTransToLV), selections).Show();
            else if (curType == NORMETOAdmin.CadType.Mhsal)
                new MHSALClaimForm(admin, batchNumber, new EventHandler(addTransToLV), selections).Show();
        }

        /// <summary>
        /// The claim forms hand back the saved claim as sender: it replaces the claim with the
        /// same id in the list, or is added to it.
        /// </summary>
        private void addTransToLV(object sender, EventArgs e)
        {
            // Any sender that is not a claim is ignored.
            if (!(sender is hLinkTransaction)) return;
            hLinkTransaction trans = (hLinkTransaction)sender;
            // A claim with Id 0 is always appended. Otherwise it replaces the entry with the same
            // Id: with claims of Ids 5 and 8, a saved claim with Id 8 replaces index 1.
            int index = trans.Id == 0 ? -1 : transactions.FindIndex(t => t.Id == trans.Id);
            if (index > -1)
                transactions[index] = trans;
            else
                transactions.Add(trans);
            // Rebuilds all three lists, not only the claims list.
            redrawLV();
        }

        private ListViewItem getTransLVI(hLinkTransaction trans, int index)
        {
            // These stay blank when the claim has no base segment or no person segment.
            string healthID = "";
            string patient = "";
            if (trans.BaseSegment != null) healthID = trans.BaseSegment.RecipientULI;
            if (trans.PersonSegments != null && trans.PersonSegments.Count > 0)
                patient = trans.PersonSegments[0].Surname + ", " + trans.PersonSegments[0].FirstName;
            // A claim with no service date gets an empty cell.
            DateTime? serviceDate = trans.getServiceDate();
            // The last column is the hidden index that getSelectedTrans reads back.
            return new ListViewItem(new string[]
            {
                trans.TransID.ToString(),
                trans.getClaimNumber(),
                trans.ToString(),
                serviceDate.HasValue ? serviceDate.Value.ToShortDateString() : "",
                trans.Status.ToString(),
                healthID,
                patient,
                trans.getReferral(),
                trans.getHSC(),
                trans.getDiags(),
                trans.getFeeMods(),
                NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(trans.getClaimAmount()), false),
                trans.Explanation,
                index.ToString()
            });
        }

        /// <summary>
        /// Redraws the claims, batches and results lists.
        /// </summary>
        private void redrawLV()
        {
            reDrawListView(null, null);
            reDrawBatch();
            reDrawListView2(null, null);
        }

        private void reDrawBatch()
        {
            // The sorter is removed before refilling so rows keep list order and the last column
            // matches each batch's index in batches.
            lvBatch.ListViewItemSorter = null;
            lvBatch.Items.Clear();
            if (batches == null) return;
            for (int i = 0; i < batches.Count; i++)
            {
                hLinkBatch batch = batches[i];
                List<string> ids = new List<string>();
                if (batch.TransIDs != null)
                    foreach (long id in batch.TransIDs) ids.Add(id.ToString());
                lvBatch.Items.Add(new ListViewItem(new string[]
                {
                    batch.BatchNumber.ToString(),
                    batch.CreateDate.ToShortDateString(),
                    batch.Status.ToString(),
                    batch.ResultsID.ToString(),
                    string.Join(", ", ids.ToArray()),
                    i.ToString()
                }));
            }
        }

        /// <summary>
        /// Redraws the results list; comboBox1 picks Held, Refused or Applied results, or all.
        /// </summary>
        private void reDrawListView2(object sender, EventArgs e)
        {
            lvResults.ListViewItemSorter = null;
            lvResults.Items.Clear();
            if (results == null) return;
            // A selected item that is not a string gives null, which turns the filter off.
            string filter = comboBox1.SelectedItem as string;
            for (int i = 0; i < results.Count; i++)
            {
                ListViewItem li = getResultLVI(results[i], i);
                // Index 0 shows every result; any other choice keeps only rows whose third cell
                // starts with the chosen text.
                if (!string.IsNullOrEmpty(filter) && comboBox1.SelectedIndex > 0 && !li.SubItems[2].Text.StartsWith(filter))
                    continue;
                lvResults.Items.Add(li);
            }
        }

        private void bw_ProgressChanged2(object sender, ProgressChangedEventArgs e)
        {
            lblStatus.Text = e.UserState as string;
        }

        /// <summary>
        /// Stores the settings of the province shown; before a province is loaded there is
        /// nothing to store.
        /// </summary>
        private void Save()
        {
            if (settings == null || curType == NORMETOAdmin.CadType.Undefined) return;
            // Validate pushes a pending edit in the focused bound control into settings before
            // they are stored.
            Validate();
            settings.CAD_Insid = getInsuranceInsid();
            admin.saveCanadaSettings(curType, settings, false);
        }

        private void bindSettings(BindingSource source)
        {
            // DataBindings.Add throws if the same property is already bound, so
            // clearBindingSettings must run before binding again.
            txtProviderULI.DataBindings.Add("Text", source, "ProviderULI");
            txtBA.DataBindings.Add("Text", source, "BusinessArrangement");
            txtSubPrefix.DataBindings.Add("Text", source, "SubmitterPrefix");
            comboSourceCode.DataBindings.Add("Text", source, "SourceCode");
            comboSkillCode.DataBindings.Add("Text", source, "SkillCode");
            comboFacilityNumber.DataBindings.Add("Text", source, "FacilityNum");
            comboFuncCenterCode.DataBindings.Add("Text", source, "FuncCenter");
            txtFtpUser.DataBindings.Add("Text", source, "FtpUser");
            txtFtpPass.DataBindings.Add("Text", source, "FtpPass");
            txtKeyPass.DataBindings.Add("Text", source, "PrivateKeyPass");
            chkboxHlinkAutoRemit.DataBindings.Add("Checked", source, "AutomaticRemittance");
        }

        private void clearBindingSettings()
        {
            // Covers the same controls that bindSettings binds.
            foreach (Control c in new Control[] { txtProviderULI, txtBA, txtSubPrefix, comboSourceCode, comboSkillCode, comboFacilityNumber,
                comboFuncCenterCode, txtFtpUser, txtFtpPass, txtKeyPass, chkboxHlinkAutoRemit })
                c.DataBindings.Clear();
        }

        /// <summary>
        /// Fills the code lists of the settings tab from the province's schedule codes.
        /// </summary>
        private void reDrawSettings()
        {
            // The new codes are also passed to claim forms opened later.
            selections = admin.getCanadaCodes(curType);
            explCodes = null;
            // With no codes, the combos keep their previous items.
            if (selections == null) return;
            // Each code type is read by its CodeTypes index; the length check covers an array too
            // short to hold that type, and a missing type leaves its combo unchanged.
            if (selections.Length > (int)hLinkBatch.ScheduleCode.CodeTypes.FacilityNumbers && selections[(int)hLinkBatch.ScheduleCode.CodeTypes.FacilityNumbers] != null)
                loadComboBox(comboFacilityNumber, selections[(int)hLinkBatch.ScheduleCode.CodeTypes.FacilityNumbers]);
            if (selections.Length > (int)hLinkBatch.ScheduleCode.CodeTypes.FunctionalCenters && selections[(int)hLinkBatch.ScheduleCode.CodeTypes.FunctionalCenters] != null)
                loadComboBox(comboFuncCenterCode, selections[(int)hLinkBatch.ScheduleCode.CodeTypes.FunctionalCenters]);
            if (selections.Length > (int)hLinkBatch.ScheduleCode.CodeTypes.SkillCodes && selections[(int)hLinkBatch.ScheduleCode.CodeTypes.SkillCodes] != null)
                loadComboBox(comboSkillCode, selections[(int)hLinkBatch.ScheduleCode.CodeTypes.SkillCodes]);
        }
    }
}
