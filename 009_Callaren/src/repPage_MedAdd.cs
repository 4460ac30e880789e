/*
 * A window that edits one medication order through a MedWindow editor and reports the result
 * through an event handler. Windows opened with show are tracked in the static field current: any
 * earlier one is closed through clear first, and the new one is editable, with no control wrapper
 * or icon. The constructor loads an existing MedicationOrder into the editor. Save writes the
 * editor's order back into the wrapper, raises orderUpdated and closes. OnFormClosed releases the
 * static reference however the form is closed.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Adds or edits one of the patient's medications in the medication editor. Save hands the
    /// order to the handler, which stores it and reloads its list. One window is open at a time;
    /// clear closes it.
    /// </summary>
    public class repPage_MedAdd : Form
    {
        /// <summary>
        /// The window opened by show, or null; it is reset by clear, and by OnFormClosed only while
        /// it still points to the closing form.
        /// </summary>
        private static repPage_MedAdd current;

        private int acctid;
        private EventHandler<OrderUpdatedEventArgs> orderUpdated;
        private orderWrapper wrap;
        private bool readOnly;
        private NORMETOControl.ControlWrapper ctrlWrap;

        private MedWindow medWindow;
        private Button save_btn;
        private Button cancel_btn;

        public static void show(int acctid, EventHandler<OrderUpdatedEventArgs> orderUpdated, orderWrapper wrap)
        {
            clear();
            current = new repPage_MedAdd(acctid, orderUpdated, wrap, false, null, null);
            current.Show();
        }

        public static void clear()
        {
            if (current == null) return;
            // The field is released before Close, so it ends null even when f is already disposed
            // and Close is skipped.
            repPage_MedAdd f = current;
            current = null;
            if (!f.IsDisposed) f.Close();
        }

        /// <summary>
        /// A null wrap starts a new medication; readOnly shows the order without saving.
        /// </summary>
        public repPage_MedAdd(int acctid, EventHandler<OrderUpdatedEventArgs> orderUpdated, orderWrapper wrap, bool readOnly,
            NORMETOControl.ControlWrapper ctrlWrap, System.Drawing.Icon icon)
        {
            this.acctid = acctid;
            this.orderUpdated = orderUpdated;
            // A null wrap becomes a new wrapper for acctid with no order, so wrap is never null
            // afterwards and save can always assign Order.
            this.wrap = wrap ?? new orderWrapper(Wrapper.filenumberMedicationHistory, null, acctid, null);
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;
            InitializeComponent();
            if (icon != null) Icon = icon;
            // Only a MedicationOrder item is loaded; any other order leaves the editor as
            // InitializeComponent built it.
            if (this.wrap.Order != null && this.wrap.Order.Item is MedicationOrder)
                medWindow.loadBasicOrder(this.wrap.Order);
            medWindow.Enabled = !readOnly;
            save_btn.Visible = !readOnly;
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
            // The wrapper passed in is changed in place, so the caller's reference sees the new
            // order.
            wrap.Order = medWindow.getBasicOrder();
            if (orderUpdated != null) orderUpdated(this, new OrderUpdatedEventArgs(wrap, NORMETOAdmin.DataViewType.None));
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // A form built directly with the constructor, or one whose slot show has already given
            // to a newer window, leaves current alone.
            if (current == this) current = null;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// The form is sized from medWindow with an 8 px margin on each side and 52 px extra height
        /// for the buttons, which sit 35 px above the bottom; a 500x400 editor gives a 516x452
        /// client area with Save at (346, 417) and Cancel at (427, 417).
        /// </summary>
        private void InitializeComponent()
        {
            this.medWindow = new MedWindow();
            this.save_btn = new Button();
            this.cancel_btn = new Button();
            this.SuspendLayout();
            this.medWindow.Location = new System.Drawing.Point(8, 8);
            this.save_btn.Text = "Save";
            this.save_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.save_btn.Click += new EventHandler(this.save_btn_Click);
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancel_btn.Click += (s, e) => Close();
            this.ClientSize = new System.Drawing.Size(this.medWindow.Width + 16, this.medWindow.Height + 52);
            this.save_btn.Location = new System.Drawing.Point(this.ClientSize.Width - 170, this.ClientSize.Height - 35);
            this.cancel_btn.Location = new System.Drawing.Point(this.ClientSize.Width - 89, this.ClientSize.Height - 35);
            this.Controls.AddRange(new Control[] { this.medWindow, this.save_btn, this.cancel_btn });
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Medication";
            this.ResumeLayout(false);
        }
    }
}
