/*
 * A composite control that shows one coded value as three rich-text boxes for code, description
 * and code system, plus a Search button that opens a modal finder. setCode fills the boxes and
 * stores the Code; getCode and Text read the boxes back. Only edits typed into the boxes, or a
 * pick in the finder, raise TextChanged and ValueChanged; loading a value in code does not. Layout
 * is a virtual step, so CodeUserCtrlVertical can rearrange the same four controls into a single
 * column.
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
    /// One coded value (code, description, code system) with a button that picks it through
    /// CodeFinderPage, or RxNormCodeFinderForm when searchType says so. As a medical-record field its value travels in Text as
    /// "code\tdescription\tsystem".
    /// </summary>
    public class CodeUserCtrl : UserControl
    {
        /// <summary>
        /// openFinder checks this to choose between RxNormCodeFinderForm and CodeFinderPage.
        /// </summary>
        public enum SearchType
        {
            UmlsCodeFinder,
            RxNormCodeFinder
        }

        public FieldWrapper fieldWrap;
        public bool editMode = false;
        public SearchType searchType = SearchType.UmlsCodeFinder;
        public bool SqliteEnabled { get; set; }
        public event EventHandler ValueChanged;

        protected Label titleLbl;
        public RichTextBox CodeRTB;
        public RichTextBox DescriptionRTB;
        public RichTextBox SystemRTB;
        protected Button searchBtn;

        /// <summary>
        /// Code systems handed to CodeFinderPage; setUmlsCodeSystems swaps in a different list for
        /// later searches.
        /// </summary>
        private List<UmlsCodeFinder.CodeSystems> umlsCodeSystems =
            new List<UmlsCodeFinder.CodeSystems>() { UmlsCodeFinder.CodeSystems.ICD10CM, UmlsCodeFinder.CodeSystems.SNOMED_CT };
        /// <summary>
        /// The Code last passed to setCode. getCode returns this same object while the boxes still
        /// match it.
        /// </summary>
        private Code code;
        private bool readOnly = false;
        /// <summary>
        /// True only while setCode writes the boxes, so box_TextChanged can tell those writes apart
        /// from typing.
        /// </summary>
        private bool settingBoxes = false;

        public CodeUserCtrl()
        {
            titleLbl = new Label();
            CodeRTB = newBox("CodeRTB");
            DescriptionRTB = newBox("DescriptionRTB");
            SystemRTB = newBox("SystemRTB");
            searchBtn = new Button();
            searchBtn.Name = "searchBtn";
            searchBtn.Text = "Search";
            searchBtn.Click += searchBtn_Click;
            titleLbl.Name = "titleLbl";
            titleLbl.AutoSize = true;
            titleLbl.Text = "Code:";
            SuspendLayout();
            Controls.Add(titleLbl);
            Controls.Add(CodeRTB);
            Controls.Add(SystemRTB);
            Controls.Add(searchBtn);
            Controls.Add(DescriptionRTB);
            // Runs after every child control exists, because layout() positions all of them. In
            // CodeUserCtrlVertical the override runs here, before that class's own constructor
            // body.
            layout();
            // Horizontal default size. CodeUserCtrlVertical replaces both values after this
            // constructor has run.
            Size = MinimumSize = new Size(536, 103);
            ResumeLayout(false);
            PerformLayout();
        }

        public CodeUserCtrl(FieldWrapper fieldWrap) : this()
        {
            this.fieldWrap = fieldWrap;
        }

        public FieldWrapper FieldWrap
        {
            get { return fieldWrap; }
        }

        public string TitleLblText
        {
            get { return titleLbl.Text; }
            set { titleLbl.Text = value; }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            // The stored flag also guards searchBtn_Click, so the finder stays closed while
            // read-only even if the button state is changed elsewhere.
            set
            {
                readOnly = value;
                CodeRTB.ReadOnly = DescriptionRTB.ReadOnly = SystemRTB.ReadOnly = value;
                searchBtn.Enabled = !value;
            }
        }

        public void allowEdit(bool allow)
        {
            ReadOnly = !allow;
        }

        public void setUmlsCodeSystems(List<UmlsCodeFinder.CodeSystems> umlsCodeSystems)
        {
            this.umlsCodeSystems = umlsCodeSystems;
        }

        public void clear()
        {
            setCode(null);
        }

        /// <summary>
        /// Boxes holding only whitespace count as blank, so getCode returns null and Text returns
        /// empty for them.
        /// </summary>
        public bool isBlank()
        {
            return CodeRTB.Text.Trim().Length == 0 && DescriptionRTB.Text.Trim().Length == 0 && SystemRTB.Text.Trim().Length == 0;
        }

        public void setCode(Code c)
        {
            code = c;
            // Each assignment below fires TextChanged on its box, and this flag keeps those events
            // from reporting a change.
            settingBoxes = true;
            // A null Code, or a null part of one, shows as an empty box.
            CodeRTB.Text = c == null ? string.Empty : (c.CodeStr ?? string.Empty);
            DescriptionRTB.Text = c == null ? string.Empty : (c.Description ?? string.Empty);
            SystemRTB.Text = c == null ? string.Empty : (c.CodeSystem ?? string.Empty);
            settingBoxes = false;
        }

        /// <summary>
        /// null while the boxes are blank. The code last set or picked is returned as it is while
        /// the boxes still show it; typed values give a new code.
        /// </summary>
        public Code getCode()
        {
            if (isBlank())
                return null;
            // Null parts of the stored code compare as empty strings, matching how setCode
            // displayed them. Any edit breaks the match and a new Code is built instead.
            if (code != null && string.Equals(code.CodeStr ?? string.Empty, CodeRTB.Text)
                && string.Equals(code.Description ?? string.Empty, DescriptionRTB.Text)
                && string.Equals(code.CodeSystem ?? string.Empty, SystemRTB.Text))
                return code;
            // The code system is set after construction; these two constructor arguments carry
            // only the code and the description.
            Code ret = new Code(CodeRTB.Text, DescriptionRTB.Text);
            ret.CodeSystem = SystemRTB.Text;
            return ret;
        }

        public override string Text
        {
            get
            {
                if (isBlank())
                    return string.Empty;
                return CodeRTB.Text + "\t" + DescriptionRTB.Text + "\t" + SystemRTB.Text;
            }
            set
            {
                // Null or empty clears the boxes through setCode, so no ValueChanged is raised.
                if (string.IsNullOrEmpty(value))
                {
                    setCode(null);
                    return;
                }
                // Missing trailing parts become empty. "A1\tfoo" gives code A1, description foo
                // and an empty system; "A1" alone fills only the code box.
                string[] parts = value.Split('\t');
                Code c = new Code(parts[0], parts.Length > 1 ? parts[1] : string.Empty);
                c.CodeSystem = parts.Length > 2 ? parts[2] : string.Empty;
                setCode(c);
            }
        }

        private void openFinder()
        {
            // ShowDialog blocks until the finder closes. codeSet is handed to it as the callback
            // for the picked code.
            if (searchType == SearchType.RxNormCodeFinder)
                new RxNormCodeFinderForm(codeSet).ShowDialog();
            else
                new CodeFinderPage(codeSet, umlsCodeSystems).ShowDialog();
        }

        protected void codeSet(object sender, CodeSetEventArgs e)
        {
            // A callback with no code leaves the current value as it is.
            if (e == null || e.wrapper == null || e.wrapper.code == null)
                return;
            setCode(e.wrapper.code);
            // Only a code picked in the finder tells the owner; one the program sets (a loaded
            // record, a panel cleared for the next row) does not.
            valueChanged();
        }

        protected virtual void layout()
        {
            titleLbl.Location = new Point(4, 6);
            CodeRTB.Location = new Point(60, 4);
            CodeRTB.Size = new Size(150, 22);
            SystemRTB.Location = new Point(216, 4);
            SystemRTB.Size = new Size(220, 22);
            searchBtn.Location = new Point(442, 3);
            searchBtn.Size = new Size(86, 24);
            // Only the system box and the description box stretch when the control is widened, and
            // the Search button stays at the right edge.
            searchBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            SystemRTB.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            DescriptionRTB.Location = new Point(60, 32);
            DescriptionRTB.Size = new Size(468, 64);
            DescriptionRTB.Multiline = true;
            DescriptionRTB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        private RichTextBox newBox(string name)
        {
            RichTextBox box = new RichTextBox();
            box.Name = name;
            box.Multiline = false;
            // All three boxes share one handler, so typing in any of them raises ValueChanged.
            box.TextChanged += box_TextChanged;
            return box;
        }

        private void box_TextChanged(object sender, EventArgs e)
        {
            if (!settingBoxes)
                valueChanged();
        }

        private void valueChanged()
        {
            // TextChanged is raised as well, so listeners bound to Text see the same changes that
            // ValueChanged reports.
            OnTextChanged(EventArgs.Empty);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        private void searchBtn_Click(object sender, EventArgs e)
        {
            // Checked again here because ReadOnly also disables the button.
            if (!readOnly)
                openFinder();
        }
    }

    /// <summary>
    /// CodeUserCtrl laid out in one column.
    /// </summary>
    public class CodeUserCtrlVertical : CodeUserCtrl
    {
        public CodeUserCtrlVertical() : base()
        {
            // Replaces the horizontal size that the base constructor set, which is why this runs
            // after base().
            MinimumSize = new Size(138, 211);
            Size = new Size(239, 211);
        }

        /// <summary>
        /// Title, code, system, description and button are stacked top to bottom at full width.
        /// Only the description box is multiline, and every control stretches sideways.
        /// </summary>
        protected override void layout()
        {
            titleLbl.Location = new Point(4, 4);
            CodeRTB.Location = new Point(4, 24);
            CodeRTB.Size = new Size(229, 22);
            SystemRTB.Location = new Point(4, 50);
            SystemRTB.Size = new Size(229, 22);
            DescriptionRTB.Location = new Point(4, 76);
            DescriptionRTB.Size = new Size(229, 96);
            DescriptionRTB.Multiline = true;
            searchBtn.Location = new Point(4, 178);
            searchBtn.Size = new Size(229, 26);
            foreach (Control c in new Control[] { CodeRTB, SystemRTB, DescriptionRTB, searchBtn })
                c.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        }
    }
}
