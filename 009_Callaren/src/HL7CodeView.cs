/*
 * Edits one HL7 coded value as a code box, a description box and an optional search button. Code
 * keeps the object last set or picked. Reading Code writes the boxes' text into that object, so
 * parts not on screen, such as the coding system, carry through edits. The search button opens
 * CodeFinderPage limited to LOINC and gives it codeSet as handler. codeSet builds a new value,
 * stores it through Code and raises the control's Validated event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.uts;

namespace Callaren
{
    /// <summary>
    /// Shows and edits one HL7 coded value: a code box and a description box, and with
    /// SearchEnabled a button that picks a LOINC code through CodeFinderPage.
    /// </summary>
    public class HL7CodeView : UserControl
    {
        public TextBox CodeTB;
        public TextBox DescriptionTB;
        private Button searchBtn;
        /// <summary>
        /// The value last given to Code or picked through search. It stays null until then, and
        /// reading Code returns this same object, updated.
        /// </summary>
        private HL7CodeType code;

        public HL7CodeView()
        {
            CodeTB = new TextBox();
            DescriptionTB = new TextBox();
            searchBtn = new Button();
            SuspendLayout();
            CodeTB.Location = new Point(0, 0);
            CodeTB.Size = new Size(90, 20);
            CodeTB.Name = "CodeTB";
            DescriptionTB.Location = new Point(94, 0);
            DescriptionTB.Size = new Size(200, 20);
            DescriptionTB.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            DescriptionTB.Name = "DescriptionTB";
            searchBtn.Text = "...";
            searchBtn.Size = new Size(26, 20);
            searchBtn.Location = new Point(298, 0);
            searchBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            searchBtn.Name = "searchBtn";
            searchBtn.Visible = false;
            searchBtn.Click += searchBtn_Click;
            Controls.Add(CodeTB);
            Controls.Add(DescriptionTB);
            Controls.Add(searchBtn);
            Size = new Size(326, 22);
            ResumeLayout(false);
            PerformLayout();
        }

        public bool SearchEnabled
        {
            get { return searchBtn.Visible; }
            set
            {
                searchBtn.Visible = value;
                // The description box takes the width past its left edge, less the button and a 4
                // pixel gap when shown. At the default width of 326 with left 94, that is 232
                // without the button and 202 with it.
                DescriptionTB.Width = Width - DescriptionTB.Left - (value ? searchBtn.Width + 4 : 0);
            }
        }

        /// <summary>
        /// null while both boxes are empty. Reading it takes the boxes' text; the coding system
        /// and the other parts come from the value last set or picked.
        /// </summary>
        public HL7CodeType Code
        {
            get
            {
                if (string.IsNullOrEmpty(CodeTB.Text) && string.IsNullOrEmpty(DescriptionTB.Text))
                    return null;
                // Reuses the stored object, so a caller holding it sees its Code and Name change.
                // A new object has no coding system.
                HL7CodeType ret = code ?? new HL7CodeType();
                ret.Code = CodeTB.Text;
                ret.Name = DescriptionTB.Text;
                return ret;
            }
            set
            {
                // Setting null empties both boxes, which is how Clear works.
                code = value;
                CodeTB.Text = value == null ? string.Empty : value.Code;
                DescriptionTB.Text = value == null ? string.Empty : value.Name;
            }
        }

        public void Clear()
        {
            Code = null;
        }

        private void searchBtn_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the finder closes.
            CodeFinderPage finder = new CodeFinderPage(codeSet, new List<UmlsCodeFinder.CodeSystems>() { UmlsCodeFinder.CodeSystems.LOINC });
            finder.ShowDialog();
        }

        private void codeSet(object sender, CodeSetEventArgs e)
        {
            // When the event, wrapper or code is missing, the current value is left untouched.
            if (e == null || e.wrapper == null || e.wrapper.code == null)
                return;
            HL7CodeType picked = new HL7CodeType();
            picked.Code = e.wrapper.code.CodeStr;
            picked.Name = e.wrapper.code.Description;
            picked.CodingSystem = e.wrapper.code.CodeSystem;
            Code = picked;
            OnValidated(EventArgs.Empty);
        }
    }
}
