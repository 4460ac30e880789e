/*
 * Shows a modeless print chooser over a list of option texts and reports the picked indexes
 * through a handler the caller supplies. The constructor builds the label, the list and two
 * buttons, colors them through CrystalGUI and shows the form at once. Print, Enter and a
 * double-click on the list all run the same click handler. That handler copies the selected
 * indexes, closes the form and only then raises the event, so the caller receives a plain int
 * array.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace Insight3
{
    /// <summary>
    /// Asks which of the options to print (one, or several when multiSelect is set). The form
    /// shows itself; Print reports the chosen indexes to eh and closes it.
    /// </summary>
    public class recPage_pprint_pu : Form
    {
        /// <summary>
        /// The indexes of the chosen options, in list order; tab is the prescription tab to print
        /// and upload whether the print also goes to the portal.
        /// </summary>
        public class PrintPopupEventArgs : EventArgs
        {
            public int[] SelectedOptions;
            public int tab;
            public bool upload;

            public PrintPopupEventArgs(int[] selectedOptions)
            {
                SelectedOptions = selectedOptions;
            }

            /// <summary>
            /// Carries a single option together with a tab and an upload flag. The Print click uses
            /// the other constructor, which leaves tab at 0 and upload false.
            /// </summary>
            public PrintPopupEventArgs(int option, int _tab, bool _upload)
            {
                SelectedOptions = new int[] { option };
                tab = _tab;
                upload = _upload;
            }
        }

        private Label questionLabel;
        private ListBox optionList;
        private Button printButton;
        private Button cancelButton;
        private EventHandler<PrintPopupEventArgs> eh;

        public recPage_pprint_pu(string[] options, string question, string title, EventHandler<PrintPopupEventArgs> _eh)
            : this(options, question, title, _eh, false)
        {
        }

        public recPage_pprint_pu(string[] options, string question, string title, EventHandler<PrintPopupEventArgs> _eh, bool multiSelect)
        {
            eh = _eh;
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new Size(300, 240);

            questionLabel = new Label();
            questionLabel.Text = question;
            questionLabel.Location = new Point(10, 10);
            questionLabel.Size = new Size(280, 20);

            optionList = new ListBox();
            optionList.Location = new Point(10, 35);
            optionList.Size = new Size(280, 160);
            // One allows a single row. MultiExtended lets Shift and Ctrl extend the selection, so
            // rows 0 and 2 give SelectedOptions {0, 2}.
            optionList.SelectionMode = multiSelect ? SelectionMode.MultiExtended : SelectionMode.One;
            if (options != null) optionList.Items.AddRange(options);
            // The first option starts selected, so Print or Enter works without a click. A null or
            // empty options array leaves nothing selected.
            if (optionList.Items.Count > 0) optionList.SelectedIndex = 0;
            optionList.DoubleClick += printButton_Click;

            printButton = new Button();
            printButton.Text = "Print";
            printButton.Location = new Point(130, 205);
            printButton.Click += printButton_Click;
            cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.Location = new Point(215, 205);
            cancelButton.Click += (s, e) => Close();

            this.Controls.Add(questionLabel);
            this.Controls.Add(optionList);
            this.Controls.Add(printButton);
            this.Controls.Add(cancelButton);
            // Enter triggers Print and Esc triggers Cancel.
            this.AcceptButton = printButton;
            this.CancelButton = cancelButton;
            CrystalGUI.updateGUIcolors(this);
            this.Show();
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            // With nothing selected the click is ignored, the form stays open and no event is
            // raised.
            if (optionList.SelectedIndices.Count == 0) return;
            List<int> selected = new List<int>();
            foreach (int i in optionList.SelectedIndices) selected.Add(i);
            // The indexes are copied before Close because closing a form shown with Show also
            // disposes it and its list.
            this.Close();
            if (eh != null) eh(this, new PrintPopupEventArgs(selected.ToArray()));
        }
    }
}
