/*
 * Builds the signature document editor in code. Labels, text boxes, check boxes and buttons go at
 * fixed positions, are filled from a TabletInfo when one is given, and the window is shown
 * non-modally. Insert Field passes legalTB to variablesHandler. Save packs the controls back into
 * a new TabletInfo, keeping the loaded id and filename, sends it to saveHandler and closes. The
 * caller gets the edited values only through saveHandler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace tablet
{
    /// <summary>
    /// Edits one signature document (TabletInfo): name, type, description, the legal text the
    /// patient signs, and what a signature sets. Opens itself. "Insert Field" hands the legal text
    /// box to the variables handler as sender, which inserts a field token there; Save hands the
    /// document to the save handler as sender (id 0 for a new one).
    /// </summary>
    public partial class getSignature : Form
    {
        private readonly EventHandler saveHandler;
        private readonly EventHandler variablesHandler;
        /// <summary>
        /// id and filename are set only from info; with null info, filename stays null and Save
        /// sends an empty string in its place.
        /// </summary>
        private readonly int id;
        private readonly string filename;
        private readonly TextBox nameTB = new TextBox();
        private readonly TextBox typeTB = new TextBox();
        private readonly TextBox descTB = new TextBox();
        private readonly TextBox legalTB = new TextBox();
        private readonly CheckBox sigOnFileCB = new CheckBox();
        private readonly CheckBox sigOnFilePrimaryCB = new CheckBox();
        private readonly CheckBox sigOnFileHipaaCB = new CheckBox();
        private readonly CheckBox saveFileCB = new CheckBox();
        private readonly Button insertFieldButton = new Button();
        private readonly Button saveButton = new Button();
        private readonly Button cancelButton = new Button();

        public getSignature(EventHandler saveHandler, EventHandler variablesHandler, TabletInfo info)
        {
            this.saveHandler = saveHandler;
            this.variablesHandler = variablesHandler;

            Text = "Signature Document";
            ClientSize = new Size(520, 470);
            StartPosition = FormStartPosition.CenterParent;
            // addRow puts each label at x 10 and its box at x 110; rows are 30 pixels apart.
            addRow("Name", nameTB, 10);
            addRow("Type", typeTB, 40);
            addRow("Description", descTB, 70);
            Label legalLabel = new Label();
            legalLabel.SetBounds(10, 103, 100, 20);
            legalLabel.Text = "Legal Text";
            legalTB.SetBounds(10, 125, 500, 200);
            legalTB.Multiline = true;
            legalTB.ScrollBars = ScrollBars.Vertical;
            insertFieldButton.SetBounds(410, 98, 100, 24);
            insertFieldButton.Text = "Insert Field";
            // The handler gets legalTB itself as sender, not the button, and nothing happens when
            // no handler was given.
            insertFieldButton.Click += delegate { if (this.variablesHandler != null) this.variablesHandler(legalTB, EventArgs.Empty); };
            sigOnFileCB.SetBounds(10, 335, 240, 22);
            sigOnFileCB.Text = "Signature on file";
            sigOnFilePrimaryCB.SetBounds(260, 335, 250, 22);
            sigOnFilePrimaryCB.Text = "Signature on file (primary insurance)";
            sigOnFileHipaaCB.SetBounds(10, 362, 240, 22);
            sigOnFileHipaaCB.Text = "HIPAA signature on file";
            saveFileCB.SetBounds(260, 362, 250, 22);
            saveFileCB.Text = "Save signed document to patient files";
            saveButton.SetBounds(10, 432, 90, 26);
            saveButton.Text = "Save";
            saveButton.Click += saveButton_Click;
            cancelButton.SetBounds(420, 432, 90, 26);
            cancelButton.Text = "Cancel";
            cancelButton.Click += delegate { Close(); };
            // addRow has already added the three label and text box pairs, so only the remaining
            // controls are added here.
            Controls.AddRange(new Control[] { legalLabel, legalTB, insertFieldButton, sigOnFileCB, sigOnFilePrimaryCB,
                sigOnFileHipaaCB, saveFileCB, saveButton, cancelButton });

            // The values are filled after the controls are built and before Show, so the window
            // opens already showing them.
            if (info != null)
            {
                id = info.id;
                filename = info.filename;
                nameTB.Text = info.name;
                typeTB.Text = info.type;
                descTB.Text = info.desc;
                legalTB.Text = info.legal;
                sigOnFileCB.Checked = info.sig_on_file;
                sigOnFilePrimaryCB.Checked = info.sig_on_file_primary;
                sigOnFileHipaaCB.Checked = info.sig_on_file_hipaa;
                saveFileCB.Checked = info.save_file;
            }
            // Shown without an owner and not modally, so the constructor returns at once and the
            // window stays open.
            Show();
        }

        private void addRow(string label, TextBox box, int y)
        {
            Label l = new Label();
            l.SetBounds(10, y + 3, 100, 20);
            l.Text = label;
            box.SetBounds(110, y, 400, 22);
            Controls.Add(l);
            Controls.Add(box);
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Arguments follow the order the TabletInfo constructor takes: the four check boxes,
            // then filename, type, description, legal text, id, and the name last.
            if (saveHandler != null)
                saveHandler(new TabletInfo(sigOnFileCB.Checked, sigOnFilePrimaryCB.Checked, sigOnFileHipaaCB.Checked, saveFileCB.Checked,
                    filename ?? string.Empty, typeTB.Text, descTB.Text, legalTB.Text, id, nameTB.Text), EventArgs.Empty);
            // Closes whether or not a save handler was given.
            Close();
        }
    }
}
