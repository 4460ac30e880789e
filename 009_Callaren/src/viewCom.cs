/*
 * A text window used both to show text and to edit a patient's comment. Every other constructor
 * routes to the seven-argument one, which fills the box from com, makes it read-only unless save
 * is set, and shows the defaults combo only when there are phrases. Picking a phrase puts it into
 * the text at the caret. On click, changed text is stored through admin, as a new comment when
 * comid is 0 or otherwise as an update of the original, and com takes the new text only after the
 * store call succeeds.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Shows a comment or a piece of text. With save set, the button stores the edited text of a
    /// patient's comment (new or existing) and calls the saved handler.
    /// </summary>
    public class viewCom : Form
    {
        private NORMETOAdmin admin;
        private Comment com;
        private bool save;
        private EventHandler saved;

        public Button button1;
        private TextBox textBox1;
        private ComboBox defaults_cb;

        /// <summary>
        /// Plain text under a title; shown at once.
        /// </summary>
        public viewCom(NORMETOAdmin admin, string title, string text, string buttonText)
            : this(admin, new Comment(0, 0, null, text, 'F'), title, false, null, false, null)
        {
            // Replaces the "OK" that the main constructor set, since this form passes save as
            // false.
            button1.Text = buttonText;
            // Shown modeless at once, so the caller does not call Show.
            Show();
        }

        public viewCom(NORMETOAdmin admin, Comment com, string title, bool save)
            : this(admin, com, title, save, null, false, null) { }

        /// <summary>
        /// A patient's note with the practice's default phrases to insert.
        /// </summary>
        public viewCom(NORMETOAdmin admin, Comment com, string[] defaults, bool save, bool modal)
            : this(admin, com, "Note", save, null, modal, defaults) { }

        /// <summary>
        /// As above, shown at once, as a dialog when modal is set.
        /// </summary>
        public viewCom(NORMETOAdmin admin, Comment com, string[] defaults, bool save, bool modal, EventHandler saved)
            : this(admin, com, "Note", save, saved, modal, defaults)
        {
            // ShowDialog blocks, so with modal set this constructor returns only after the dialog
            // closes.
            if (modal) ShowDialog(); else Show();
        }

        public viewCom(NORMETOAdmin admin, Comment com, string title, bool save, EventHandler saved, bool modal, string[] defaults)
        {
            this.admin = admin;
            this.com = com;
            this.save = save;
            this.saved = saved;
            InitializeComponent();
            Text = title;
            // A null com gives an empty box, and button1_Click then skips storing.
            textBox1.Text = com != null ? com.text : "";
            textBox1.ReadOnly = !save;
            if (defaults != null && defaults.Length > 0)
            {
                defaults_cb.Items.AddRange(defaults);
                defaults_cb.Visible = true;
            }
            button1.Text = save ? "Save" : "OK";
        }

        private void defaults_cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (defaults_cb.SelectedItem == null) return;
            // Assigning SelectedText replaces any selected text, or inserts at the caret when
            // nothing is selected.
            textBox1.SelectedText = defaults_cb.SelectedItem.ToString();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Only a patient's comment is stored; other text is only shown.
            if (save && com != null && com.acctid > 0 && textBox1.Text != com.text)
            {
                // The clone carries the new text, so com still holds the old one that updateCom
                // receives as the original; com changes only when the store call returns true.
                Comment edited = (Comment)com.Clone();
                edited.text = textBox1.Text;
                bool ok = com.comid == 0 ? admin.createCom(edited) : admin.updateCom(edited, com);
                if (!ok)
                {
                    // On failure the window stays open with the edits, so the user can try again
                    // or close it.
                    MessageBox.Show("Could not save the note.");
                    return;
                }
                com.text = edited.text;
                // The handler gets com itself as sender, already holding the new text.
                if (saved != null) saved(com, EventArgs.Empty);
            }
            // Unchanged text, a read-only window, a null com or an acctid of 0 skip storing but
            // still close with OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.defaults_cb = new ComboBox();
            this.SuspendLayout();
            this.defaults_cb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.defaults_cb.Location = new System.Drawing.Point(12, 8);
            this.defaults_cb.Size = new System.Drawing.Size(360, 21);
            this.defaults_cb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.defaults_cb.Visible = false;
            this.defaults_cb.SelectedIndexChanged += new EventHandler(this.defaults_cb_SelectedIndexChanged);
            this.textBox1.Multiline = true;
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            this.textBox1.Location = new System.Drawing.Point(12, 35);
            this.textBox1.Size = new System.Drawing.Size(360, 190);
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.button1.Location = new System.Drawing.Point(297, 233);
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.ClientSize = new System.Drawing.Size(384, 266);
            this.Controls.Add(this.defaults_cb);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.AcceptButton = null;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
