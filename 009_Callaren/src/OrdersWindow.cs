/*
 * Shows one BasicOrder from an orderWrapper in a property grid, beside read-only provider and
 * entered-by boxes and two list controls that the host reaches through the public properties. Save
 * stamps the order's last-modified time. When no group settings were given, Save also serializes
 * the order and either updates its existing file or creates one and keeps the new fid. Save and
 * Cancel close the parent form with OK or Cancel, so the control expects to sit on a form.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Lab and imaging order editor, hosted in a plain form by its callers. Save stores a
    /// stand-alone order as the patient's order file (type 3) and closes the host form with OK;
    /// an order of an itemized group is stored by the group.
    /// </summary>
    public class OrdersWindow : UserControl
    {
        /// <summary>
        /// The lab the order goes to; observations under an internal lab use local codes.
        /// </summary>
        public class Settings : UISettings
        {
            public ItemizedGroup.Lab lab = ItemizedGroup.Lab.None;

            public Settings() : base() { }

            public Settings(ItemizedGroup.Lab lab) : base()
            {
                this.lab = lab;
            }
        }

        private orderWrapper wrap;
        private ItemizedGroupForm.Settings groupSettings;
        private Settings settings;
        private bool readOnly;
        private NORMETOControl.ControlWrapper ctrlWrap;

        private PropertyGrid order_pg;
        private Label orderingPhysician_lbl;
        private Label enteredBy_lbl;
        private TextBox orderingPhysicianValueTB;
        private TextBox enteredByValueTB;
        private UserListCtrl noteListCtrl;
        private UserListCtrl aoeObsListCtrl;
        private Button save_btn;
        private Button cancel_btn;

        public TextBox OrderingPhysicianValueTB { get { return orderingPhysicianValueTB; } }
        public TextBox EnteredByValueTB { get { return enteredByValueTB; } }
        public UserListCtrl NoteListCtrl { get { return noteListCtrl; } }
        public UserListCtrl AoeObsListCtrl { get { return aoeObsListCtrl; } }

        public OrdersWindow(orderWrapper wrap)
            : this(wrap, null, null, false, null) { }

        public OrdersWindow(orderWrapper wrap, ItemizedGroupForm.Settings groupSettings, Settings settings, bool readOnly, NORMETOControl.ControlWrapper ctrlWrap)
        {
            this.wrap = wrap;
            this.groupSettings = groupSettings;
            // A null argument becomes a default Settings, so this field is never null.
            this.settings = settings ?? new Settings();
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;
            InitializeComponent();

            if (wrap != null && wrap.Order != null)
            {
                // The property grid edits wrap.Order in place, so changes reach the order as they
                // are made; Save only stamps and stores it.
                order_pg.SelectedObject = wrap.Order;
                if (wrap.Order.Provider != null)
                    orderingPhysicianValueTB.Text = wrap.Order.Provider.ToString();
                if (wrap.Order.EnteredBy != null)
                    enteredByValueTB.Text = wrap.Order.EnteredBy.ToString();
            }
            // Read-only blocks grid edits and hides Save; Cancel stays so the host can still be
            // closed.
            order_pg.Enabled = !readOnly;
            save_btn.Visible = !readOnly;
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
            if (wrap == null || wrap.Order == null) return;
            wrap.Order.LastModifiedDate = DateTime.Now;
            if (groupSettings == null)
            {
                byte[] data = NORMETOAdmin.StrToByteArray(NORMETOAdmin.Serialize<BasicOrder>(wrap.Order));
                bool saved;
                // A positive fid means the order already has a file, which is updated. Otherwise a
                // new file is saved and its fid recorded, so the next Save updates that file
                // instead of adding another.
                if (wrap.fid > 0)
                    saved = NORMETOAdmin.Admin.updateEhrFile(wrap.fid, data, Wrapper.filenumberOrder, NORMETOAdmin.DataViewType.None, wrap.acctid);
                else
                {
                    int fid;
                    saved = NORMETOAdmin.Admin.saveEhrFile(wrap.acctid, Wrapper.filenumberOrder, data, out fid, NORMETOAdmin.DataViewType.None);
                    if (saved) wrap.fid = fid;
                }
                // On failure the host form stays open with the edits intact.
                if (!saved)
                {
                    MessageBox.Show("Could not save the order.");
                    return;
                }
            }
            // Without a parent form the order is still saved, but nothing closes.
            if (ParentForm != null)
            {
                ParentForm.DialogResult = DialogResult.OK;
                ParentForm.Close();
            }
        }

        private void cancel_btn_Click(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.DialogResult = DialogResult.Cancel;
                ParentForm.Close();
            }
        }

        /// <summary>
        /// The property grid and the lower list stretch with the control's height, while Save and
        /// Cancel stay anchored to the bottom right corner.
        /// </summary>
        private void InitializeComponent()
        {
            this.order_pg = new PropertyGrid();
            this.orderingPhysician_lbl = new Label();
            this.enteredBy_lbl = new Label();
            this.orderingPhysicianValueTB = new TextBox();
            this.enteredByValueTB = new TextBox();
            this.noteListCtrl = new UserListCtrl();
            this.aoeObsListCtrl = new UserListCtrl();
            this.save_btn = new Button();
            this.cancel_btn = new Button();
            this.SuspendLayout();
            this.orderingPhysician_lbl.Text = "Ordering Physician";
            this.orderingPhysician_lbl.Location = new System.Drawing.Point(8, 11);
            this.orderingPhysician_lbl.AutoSize = true;
            this.orderingPhysicianValueTB.Location = new System.Drawing.Point(120, 8);
            this.orderingPhysicianValueTB.Size = new System.Drawing.Size(250, 20);
            this.orderingPhysicianValueTB.ReadOnly = true;
            this.enteredBy_lbl.Text = "Entered By";
            this.enteredBy_lbl.Location = new System.Drawing.Point(8, 37);
            this.enteredBy_lbl.AutoSize = true;
            this.enteredByValueTB.Location = new System.Drawing.Point(120, 34);
            this.enteredByValueTB.Size = new System.Drawing.Size(250, 20);
            this.enteredByValueTB.ReadOnly = true;
            this.order_pg.Location = new System.Drawing.Point(8, 62);
            this.order_pg.Size = new System.Drawing.Size(400, 380);
            this.order_pg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.noteListCtrl.Location = new System.Drawing.Point(416, 8);
            this.noteListCtrl.Size = new System.Drawing.Size(300, 210);
            this.noteListCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.aoeObsListCtrl.Location = new System.Drawing.Point(416, 226);
            this.aoeObsListCtrl.Size = new System.Drawing.Size(300, 216);
            this.aoeObsListCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.save_btn.Text = "Save";
            this.save_btn.Location = new System.Drawing.Point(560, 450);
            this.save_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.save_btn.Click += new EventHandler(this.save_btn_Click);
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.Location = new System.Drawing.Point(641, 450);
            this.cancel_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancel_btn.Click += new EventHandler(this.cancel_btn_Click);
            this.Size = new System.Drawing.Size(724, 482);
            this.Controls.AddRange(new Control[] { this.orderingPhysician_lbl, this.orderingPhysicianValueTB, this.enteredBy_lbl,
                this.enteredByValueTB, this.order_pg, this.noteListCtrl, this.aoeObsListCtrl, this.save_btn, this.cancel_btn });
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
