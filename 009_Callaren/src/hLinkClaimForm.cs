/*
 * Edits one H-Link claim in two property grids: one for the claim and one for its base segment,
 * with a new claim created when none is passed. Save runs checkClaim, sets a default location for
 * single-location offices, and stores the claim through admin.saveCanadaTrans under cadType. It
 * then passes the claim to the caller's handler and closes with OK. Subclasses can override
 * newTransaction and checkClaim and can change the protected cadType. checkDigitOnLeave is a
 * static Leave handler for number text boxes.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Alberta H-Link claim: the claim and its base segment in property grids. Save stores the
    /// claim and hands it to the caller's handler as sender.
    /// </summary>
    public class hLinkClaimForm : Form
    {
        protected NORMETOAdmin admin;
        private long batchNumber;
        private EventHandler saveTrans;
        private hLinkBatch.ScheduleCode[][] selections;
        public hLinkTransaction currentTrans;
        /// <summary>
        /// Decides which province's store saveCanadaTrans writes to; subclasses can set another
        /// value.
        /// </summary>
        protected NORMETOAdmin.CadType cadType = NORMETOAdmin.CadType.Hlink;

        private PropertyGrid transGrid;
        private PropertyGrid baseGrid;
        private Button btnSaveTrans;
        private Button btnCancel;

        public hLinkClaimForm(NORMETOAdmin admin, long batchNumber, EventHandler saveTrans, hLinkBatch.ScheduleCode[][] selections)
            : this(admin, batchNumber, saveTrans, selections, null) { }

        public hLinkClaimForm(NORMETOAdmin admin, long batchNumber, EventHandler saveTrans, hLinkBatch.ScheduleCode[][] selections, hLinkTransaction trans)
        {
            this.admin = admin;
            this.batchNumber = batchNumber;
            this.saveTrans = saveTrans;
            this.selections = selections;
            // newTransaction is virtual and runs from this base constructor, so an override
            // executes before the subclass constructor's own body.
            currentTrans = trans ?? newTransaction();
            InitializeComponent();
            transGrid.SelectedObject = currentTrans;
            // Read once here; if BaseSegment is null, the second grid shows nothing.
            baseGrid.SelectedObject = currentTrans.BaseSegment;
        }

        protected virtual hLinkTransaction newTransaction()
        {
            return new hLinkTransaction();
        }

        /// <summary>
        /// The province's checks before Save stores the claim; the H-Link claim has none here.
        /// </summary>
        protected virtual bool checkClaim()
        {
            return true;
        }

        private void btnSaveTrans_Click(object sender, EventArgs e)
        {
            // A failed check leaves the form open and saves nothing.
            if (!checkClaim()) return;
            // A one-location office lists its claims under location 1 (hLink_Summary.getLocationID).
            if (currentTrans.BaseSegment != null && currentTrans.BaseSegment.Locid == 0 && !admin.multiLocation)
                currentTrans.BaseSegment.Locid = 1;
            // Stays 0 when there is no base segment, or when a multi-location office left it at 0.
            int locid = currentTrans.BaseSegment != null ? currentTrans.BaseSegment.Locid : 0;
            // On failure the form stays open and the handler is not called.
            if (!admin.saveCanadaTrans(cadType, currentTrans, locid))
            {
                MessageBox.Show("Could not save Claim.");
                return;
            }
            if (saveTrans != null)
                saveTrans(currentTrans, null);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Empty text is accepted. Answering Yes returns focus with the text selected.
        /// </summary>
        public static void checkDigitOnLeave(object sender, EventArgs e)
        {
            // The sender must be a TextBox; the cast throws for any other control.
            TextBox t = (TextBox)sender;
            if (t.Text == "") return;
            if (!hLinkTransaction.isCheckDigitValid(t.Text))
            {
                // Answering No keeps the invalid text and lets focus move on.
                if (MessageBox.Show("Number invalid.  Would you like to change the number?", "Invalid Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    t.Focus();
                    t.SelectAll();
                }
            }
        }

        private void InitializeComponent()
        {
            this.transGrid = new PropertyGrid();
            this.baseGrid = new PropertyGrid();
            this.btnSaveTrans = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.transGrid.Location = new System.Drawing.Point(12, 12);
            this.transGrid.Size = new System.Drawing.Size(360, 480);
            this.transGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.baseGrid.Location = new System.Drawing.Point(384, 12);
            this.baseGrid.Size = new System.Drawing.Size(400, 480);
            this.baseGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnSaveTrans.Text = "Save";
            this.btnSaveTrans.Location = new System.Drawing.Point(628, 502);
            this.btnSaveTrans.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSaveTrans.Click += new EventHandler(this.btnSaveTrans_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Location = new System.Drawing.Point(709, 502);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.ClientSize = new System.Drawing.Size(796, 537);
            this.Controls.Add(this.transGrid);
            this.Controls.Add(this.baseGrid);
            this.Controls.Add(this.btnSaveTrans);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Claim";
            this.ResumeLayout(false);
        }
    }
}
