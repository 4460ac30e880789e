/*
 * Holds the parsed codes in codeStrList, which is built only when OK is pressed and stays null
 * after a cancel. The split drops empty pieces, and repeated codes keep only their first position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// Takes pasted text and splits it into codes (separated by spaces, commas, semicolons or
    /// line breaks); after OK, CodeStrList holds them in order, without repeats.
    /// </summary>
    public class pqrs_codeParser : Form
    {
        private List<string> codeStrList;

        private TextBox codes_tb;
        private Button ok_btn;
        private Button cancel_btn;

        public List<string> CodeStrList { get { return codeStrList; } }

        public pqrs_codeParser()
        {
            InitializeComponent();
        }

        private void ok_btn_Click(object sender, EventArgs e)
        {
            codeStrList = new List<string>();
            // Tabs also separate codes; RemoveEmptyEntries discards the gaps between runs of
            // separators.
            foreach (string s in codes_tb.Text.Split(new char[] { ' ', ',', ';', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Trim removes whitespace that is not in the separator list, such as a form feed.
                string code = s.Trim();
                // The duplicate check is case-sensitive: "A1, B2;A1" gives [A1, B2], but "a1 A1"
                // keeps both.
                if (code.Length > 0 && !codeStrList.Contains(code)) codeStrList.Add(code);
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.codes_tb = new TextBox();
            this.ok_btn = new Button();
            this.cancel_btn = new Button();
            this.SuspendLayout();
            this.codes_tb.Multiline = true;
            this.codes_tb.ScrollBars = ScrollBars.Vertical;
            this.codes_tb.Location = new System.Drawing.Point(12, 12);
            this.codes_tb.Size = new System.Drawing.Size(360, 240);
            this.codes_tb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ok_btn.Text = "OK";
            this.ok_btn.Location = new System.Drawing.Point(216, 262);
            this.ok_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ok_btn.Click += new EventHandler(this.ok_btn_Click);
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.Location = new System.Drawing.Point(297, 262);
            this.cancel_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancel_btn.DialogResult = DialogResult.Cancel;
            this.ClientSize = new System.Drawing.Size(384, 297);
            this.Controls.AddRange(new Control[] { this.codes_tb, this.ok_btn, this.cancel_btn });
            this.CancelButton = this.cancel_btn;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Paste Codes";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
