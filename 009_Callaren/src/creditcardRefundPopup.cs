/*
 * Modal prompt for a refund reference number, which the caller reads from refNum after ShowDialog
 * returns OK.
 */
using System;
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// Asks for the reference number of the sale to refund.
    /// </summary>
    public class creditcardRefundPopup : Form
    {
        public string refNum = "";

        private Label refNum_lbl;
        private TextBox refNum_tb;
        private Button ok_btn;
        private Button cancel_btn;

        public creditcardRefundPopup()
        {
            InitializeComponent();
        }

        private void ok_btn_Click(object sender, EventArgs e)
        {
            // Trimmed; refNum stays "" on cancel. OK has no DialogResult of its own, so setting it
            // here is what closes the modal form.
            refNum = refNum_tb.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.refNum_lbl = new Label();
            this.refNum_tb = new TextBox();
            this.ok_btn = new Button();
            this.cancel_btn = new Button();
            this.SuspendLayout();
            this.refNum_lbl.Text = "Reference Number";
            this.refNum_lbl.Location = new System.Drawing.Point(12, 15);
            this.refNum_lbl.AutoSize = true;
            this.refNum_tb.Location = new System.Drawing.Point(120, 12);
            this.refNum_tb.Size = new System.Drawing.Size(160, 20);
            this.ok_btn.Text = "OK";
            this.ok_btn.Location = new System.Drawing.Point(124, 44);
            this.ok_btn.Click += new EventHandler(this.ok_btn_Click);
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.Location = new System.Drawing.Point(205, 44);
            this.cancel_btn.DialogResult = DialogResult.Cancel;
            this.ClientSize = new System.Drawing.Size(292, 79);
            this.Controls.AddRange(new Control[] { this.refNum_lbl, this.refNum_tb, this.ok_btn, this.cancel_btn });
            this.AcceptButton = this.ok_btn;
            this.CancelButton = this.cancel_btn;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Refund";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
