/*
 * Each row of a sortable settings list is a panel built from a Display check box, a name label, up
 * and down sort arrows, and a drop-down floatPanel with editing fields. When a row gets a parent,
 * its floatPanel is moved into that parent and placed just under the row, so the panel can overlay
 * the rows below it. Only one row's panel is open at a time. The sort arrows change the row's sort
 * value and call the single registered sort listener, such as SortablePanel.SortChanged, which
 * reorders the rows. OverrideControl2 adds a second labelled text field, and ProviderUserControl
 * adds username and password fields plus an exam checklist to its base. Each class's ToString
 * builds on the base output by adding more makexml fragments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BRIBERO;
using System.Web;

namespace normeto.opti.easyappt
{
    public partial class OverrideUserControl : Panel
    {
        /// <summary>
        /// The row's id, its sort value and the single sort listener, plus the plain name that
        /// labelName falls back to.
        /// </summary>
        protected int id;
        protected int sort;
        protected EventHandler sortListener;
        protected String name;
        
        /// <summary>
        /// The order of steps matters. InitializeComponent must run before any child control is
        /// touched. name must be assigned before textBox1.Text is set, because setting the text
        /// fires textBox1_TextChanged, which reads name. For example, name "Exam" with displayName
        /// "Eye" ends with labelName showing "Exam [Eye]".
        /// </summary>
        public OverrideUserControl(bool enabled, int sort, int id, String name, String displayName)
        {
            this.id = id;
            InitializeComponent();
            this.sort = sort;
            this.checkBoxActive.Checked = enabled;
            this.name = name;
            this.labelName.Text = name;
            this.textBox1.Text = displayName;
        }
        /// <summary>
        /// Adds a handler to the check box's CheckedChanged event, so several handlers can be
        /// stacked. registerSortListener, by contrast, replaces its handler.
        /// </summary>
        public void registerActivationHandler(EventHandler eh){
            checkBoxActive.CheckedChanged += eh;
        }
        public bool Activated{
            get { return checkBoxActive.Checked; }
            set { checkBoxActive.Checked = value;}
        }
        public int ID { get { return id; } }
         public int SortOrder{
            get{return sort;  }
            set{sort = value;}
        }
        public string DisplayText{
            // Falls back to the label when the text box is empty. The label then holds the plain
            // name, because textBox1_TextChanged resets it that way.
            get{ if (string.IsNullOrEmpty(textBox1.Text)) return labelName.Text; else return textBox1.Text;}
            set{ textBox1.Text = value;}
        }
        public void registerSortListener(EventHandler eh){
            sortListener = eh;
        }
        public override string ToString()
        {
            // Emits id, sort, active, the label text and the encoded display text as consecutive
            // makexml fragments. L1 is the label as shown, so it includes the bracketed display
            // text when one is set.
            return Utilities.makexml((long)id, "id") +
                Utilities.makexml((long)sort, "sort") +
                Utilities.makexml(checkBoxActive.Checked, "active") +
                Utilities.makexml(labelName.Text, "L1") +
                Utilities.makexml(HttpUtility.HtmlEncode(textBox1.Text), "T1");
        }

        protected void checkBoxActive_CheckedChanged(object sender, EventArgs e)
        {
           
        }
        /// <summary>
        /// Keeps the label in sync with the display text: "name [text]" when text is present,
        /// otherwise just the name.
        /// </summary>
        protected void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBox1.Text)) labelName.Text = name + " [" + textBox1.Text + "]";
            else labelName.Text = name;
        }
        /// <summary>
        /// Moves up by two rather than one. Once the listener has renumbered the rows 1, 2, 3 and
        /// so on, row 3 becomes 1 and lands strictly below its neighbour at 2. A single step would
        /// tie with that neighbour, and List.Sort does not keep tied items in order.
        /// </summary>
        protected void buttonSortUP_Click(object sender, EventArgs e)
        {
            sort --;
            sort--;
            if (sortListener!=null)sortListener.Invoke(sender, e);
        }

        /// <summary>
        /// Moves down by two for the same reason: 2 becomes 4 and passes the row at 3 instead of
        /// tying with it.
        /// </summary>
        protected void buttonSortDown_Click(object sender, EventArgs e)
        {
            sort++;
            sort++;
            if (sortListener != null) sortListener.Invoke(sender, e);
        }
        /// <summary>
        /// Hides the panel. The open and close buttons share one spot in the row, so bringing the
        /// open button to the front makes it the visible one.
        /// </summary>
        protected void buttonPanelDispell_Click(object sender, EventArgs e)
        {
            floatPanel.Visible = false;
            buttonPanelOpen.BringToFront();
        }
        protected void buttonPanelOpen_Click(object sender, EventArgs e)
        {
            // Closes any other row's open panel among the siblings first, so only one drop-down
            // shows at a time. This loop runs only once floatPanel has been moved into a parent.
            foreach (Control c in floatPanel.Parent.Controls)
                if (c is OverrideUserControl)
                {
                    OverrideUserControl m = (OverrideUserControl)c;
                    if (m.floatPanel.Visible)
                    m.buttonPanelDispell_Click(sender, e);
                }
            // Shows this panel, puts the close button over the open button, and scrolls so the
            // panel is visible when the parent scrolls.
            floatPanel.Visible = true;
            buttonPanelDispell.BringToFront();
            if (floatPanel.Parent is ScrollableControl)
                ((ScrollableControl)floatPanel.Parent).ScrollControlIntoView(floatPanel);
        }

        /// <summary>
        /// Moves floatPanel into the new parent so it can be drawn over later rows instead of being
        /// clipped to this 29-pixel-high row. The Contains check keeps it from being added twice.
        /// </summary>
        protected void OverrideUserControl_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                if (!this.Parent.Controls.Contains(floatPanel))
                this.Parent.Controls.Add(floatPanel);
                floatPanel.BringToFront();
            }
        }
        protected void OverrideUserControl_LocationChanged(object sender, EventArgs e)
        {
            // Places the panel just under the row: the row's Y plus the open button's height plus
            // the top margin. With a 23-pixel button and a margin of 4, a row at Y 100 puts its
            // panel at Y 127.
            floatPanel.Location = new Point(this.Location.X, this.Location.Y + buttonPanelOpen.Size.Height + this.Margin.Top);
        }
        protected void OverrideUserControl_SizeChanged(object sender, EventArgs e)
        {
            // Makes the panel as wide as the row minus the left and right margins and the system's
            // vertical scroll bar width, leaving room for the parent's scroll bar.
            floatPanel.Size = new System.Drawing.Size(this.Size.Width - this.Margin.Left - this.Margin.Right - SystemInformation.VerticalScrollBarWidth, floatPanel.Size.Height);
        }
        /// <summary>
        /// A control whose Y is 0 is placed at the panel's current bottom, less its bottom margin.
        /// The panel then grows by the control's height plus that margin. For example, a 35-high
        /// panel with a bottom margin of 3 puts a 150-high control at Y 32 and grows to 188.
        /// </summary>
        public  void addToFloatPanel(Control c)
        {
            if (c.Location.Y == 0)
            {
                c.Location = new Point(c.Location.X, floatPanel.Size.Height - floatPanel.Margin.Bottom);
            }
            floatPanel.Controls.Add(c);
            floatPanel.Size = new Size(floatPanel.Size.Width, floatPanel.Size.Height + c.Size.Height + floatPanel.Margin.Bottom);
        }
    }
    public partial class OverrideControl2 : OverrideUserControl{
        /// <summary>
        /// The second label and text box are placed one offsetHeight, 23 pixels, below the first,
        /// and the panel grows by the same amount. ProviderUserControl reuses this step for its own
        /// rows.
        /// </summary>
        protected Label label2Name;
        protected TextBox textBox2;
        protected const int offsetHeight = 23;
        public OverrideControl2(bool enabled, int sort, int id, String name, String displayName, String display2, String label2):
            base(enabled, sort, id, name, displayName)
        {
            label2Name = new Label();
            textBox2 = new TextBox();
            // Layout is suspended while the new controls are placed and the panel is resized, then
            // resumed once at the end.
            floatPanel.SuspendLayout();
            label2Name.AutoSize = true;
            label2Name.Location = new System.Drawing.Point(8, textBox1.Location.Y+(offsetHeight));
            label2Name.Name = "labelSecondName";
            label2Name.Size = new System.Drawing.Size(35, 13);
            label2Name.TabIndex = 4;
            label2Name.Text = label2;
            this.textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox2.Location = new System.Drawing.Point(textBox1.Location.X, textBox1.Location.Y +( offsetHeight));
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(textBox1.Size.Width, 20);
            this.textBox2.TabIndex = 5;
            this.textBox2.Text = display2;
            floatPanel.Controls.Add(label2Name);
            floatPanel.Controls.Add(textBox2);
            this.Name = "OverrideUserDouble"; 
            floatPanel.Size = new Size(floatPanel.Size.Width, floatPanel.Size.Height + offsetHeight);
            floatPanel.ResumeLayout(false);
            PerformLayout();
            
           
        }
        /// <summary>
        /// This constructor creates no second label or text box, so textBox2 and label2Name stay
        /// null for subclasses that use it.
        /// </summary>
        protected OverrideControl2(bool enabled, int sort, int id, String name, String displayName)
            : base(enabled, sort, id, name, displayName) { }
        public string DisplayText2
        {
            get { if (string.IsNullOrEmpty(textBox2.Text)) return string.Empty; else return textBox2.Text; }
            // A null value is stored as an empty string.
            set { if (!string.IsNullOrEmpty(value)) textBox2.Text = value; else textBox2.Text = string.Empty; }
        }
        /// <summary>
        /// False only when the entry is inactive, both texts are empty and the sort order is 0.
        /// </summary>
        public bool notDefaults()
        {
            // DisplayText falls back to the label, so that test is false only when both the text
            // box and the name are empty.
            return Activated || !string.IsNullOrEmpty(DisplayText) ||
                (textBox2 != null && !string.IsNullOrEmpty(textBox2.Text)) || SortOrder != 0;
        }
        public override string ToString()
        {
            // Appends the second label's text as L2 and the encoded second text box as T2 to the
            // base fragments.
            return base.ToString()+
                Utilities.makexml(label2Name.Text, "L2") +
                Utilities.makexml(HttpUtility.HtmlEncode(textBox2.Text), "T2");
        }
        
    }
    public partial class ProviderUserControl : OverrideControl3, SortablePanel.ISortableControl{

        /// <summary>
        /// A provider row built on OverrideControl3, which takes the image URL and description as
        /// labelled fields. It adds SYE username and password rows and an exam checklist below them
        /// in the panel.
        /// </summary>
        public OverrideControl3 textboxes;
        protected Label labelUser;
        protected TextBox textBoxUser;
        protected Label labelPass;
        protected TextBox textBoxPass;
        One2Many exams;
        public ProviderUserControl(bool enabled, int sort, int id, List<One2Many.ManyItem> examtypes, String name, String displayName, String imageURL , String description, String syeuser, String syepass) :
            base(enabled, sort, id, name, displayName, imageURL, "Image URL", description, "Description")
        {
            // The designer method sets only the control's Name and Margin. The child rows below
            // are built by hand.
            InitializeComponent();
            floatPanel.SuspendLayout();
            labelUser = new Label();
            textBoxUser = new TextBox();
            labelPass = new Label();
            textBoxPass = new TextBox();

            labelUser.AutoSize = true;
            // Each new row sits one offsetHeight below the previous one, starting from the third
            // label and text box.
            labelUser.Location = new System.Drawing.Point(label3Name.Location.X, label3Name.Location.Y + (OverrideControl2.offsetHeight));
            labelUser.Name = "labelUser";
            labelUser.Size = new System.Drawing.Size(35, 13);
            labelUser.TabIndex = 8;
            labelUser.Text = "SYE username";
            this.textBoxUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUser.Location = new System.Drawing.Point(textBox3.Location.X, textBox3.Location.Y + (OverrideControl2.offsetHeight));
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(textBox3.Size.Width, 20);
            this.textBoxUser.TabIndex = 9;
            this.textBoxUser.Text = syeuser;

            labelPass.AutoSize = true;
            labelPass.Location = new System.Drawing.Point(labelUser.Location.X, labelUser.Location.Y + (OverrideControl2.offsetHeight));
            labelPass.Name = "labelPass";
            labelPass.Size = new System.Drawing.Size(35, 13);
            labelPass.TabIndex = 8;
            labelPass.Text = "SYE Password";
            this.textBoxPass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPass.Location = new System.Drawing.Point(textBoxUser.Location.X, textBoxUser.Location.Y + (OverrideControl2.offsetHeight));
            this.textBoxPass.Name = "textBoxPass";
            this.textBoxPass.Size = new System.Drawing.Size(textBox3.Size.Width, 20);
            this.textBoxPass.TabIndex = 10;
            // The password box masks its characters on screen, but the value is still read back in
            // plain form by ToString.
            textBoxPass.UseSystemPasswordChar = true;
            this.textBoxPass.Text = syepass;

            floatPanel.Controls.Add(textBoxUser);
            floatPanel.Controls.Add(labelUser);
            // The panel grows by 23 pixels once for the username row and once for the password
            // row, before the exam list is added.
            floatPanel.Size = new Size(floatPanel.Size.Width, floatPanel.Size.Height + (OverrideControl2.offsetHeight));
            floatPanel.Controls.Add(textBoxPass);
            floatPanel.Controls.Add(labelPass);
            floatPanel.Size = new Size(floatPanel.Size.Width, floatPanel.Size.Height + (OverrideControl2.offsetHeight));
            // The exam list starts at X 30 and is narrower by that offset and the scroll bar
            // width. Its Y of 0 makes addToFloatPanel place it at the bottom and grow the panel by
            // its 150-pixel height plus margin.
            exams = new One2ManyListView(examtypes);
            int Offset = 30;
            exams.Location = new Point(Offset, 0);
            exams.Size = new System.Drawing.Size(floatPanel.Size.Width - Offset - SystemInformation.VerticalScrollBarWidth, 150);
            exams.Anchor = ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
            exams.Margin = new Padding(3);
            addToFloatPanel(exams);
            floatPanel.ResumeLayout(true);
        }

        private void Exams_SizeChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Passes the XML to the exam list's loadItems.
        /// </summary>
        public  void loadExamInfo(string xml)
        {
            exams.loadItems(xml);
        }
        /// <summary>
        /// Returns false only when the row is inactive, the display text is empty, anyUnChecked
        /// reports false and the sort value is 0. Otherwise it returns true.
        /// </summary>
        public bool notDefaults(){
            var b = (OverrideControl3)this;
            var e = (One2Many)exams;
            if (b.Activated == false &&
                string.IsNullOrEmpty(b.DisplayText) &&
                e.anyUnChecked() == false &&
                b.SortOrder == 0)
                return false; else return true;
        }
        /// <summary>
        /// Collects the ids of enabled exam items. int.Parse throws FormatException if an id is not
        /// an integer.
        /// </summary>
        public List<int> getExams(){
            List<int> examsids = new List<int>();
            foreach(One2Many.ManyItem i in exams.Items)
                if (i.enabled) examsids.Add(int.Parse(i.id));
            return examsids;
        }
        /// <summary>
        /// Adds the SYE username, the password and the exam list's own string, wrapped as "exams",
        /// after the base fragments.
        /// </summary>
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            s.Append(base.ToString());
            s.Append(Utilities.makexml(textBoxUser.Text, "syeuser"));
            s.Append(Utilities.makexml(textBoxPass.Text,"syepass"));
            s.Append(Utilities.makexml(exams.ToString(), "exams"));
            return s.ToString();
        }
    }
}
