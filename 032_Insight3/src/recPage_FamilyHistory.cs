/*
 * Shows and edits a patient's family history as a list of relatives, each with its own list of
 * conditions, all held in a FamilyHistory object. One constructor builds that object from the
 * patient and medical records it fetches by account id. The other takes an existing object,
 * optionally with a relative and condition to preload, and removes controls according to
 * readOnlyMode. Button clicks on the two embedded editor controls change the FamilyHistory, then
 * RefreshLists rebuilds the relative list, raises Updated, and the handler restores the selection
 * by index. Ctrl+Q pops up a code menu for the focused input, and the save dialog writes the
 * serialized history to a file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.IO;

// cni:
using normeto.libs;
using normeto.libs.HL7v3;
using static normeto.libs.NORMETOControl;

using normeto.opti.utilities;
namespace Insight3
{
public class recPage_FamilyHistory : System.Windows.Forms.Form, I_AuditLog_Control
{
    private int acctid;
    private FamilyHistory _familyHistory;
    private POCG_MT000040UV01Relative relative;
    private POCG_MT000040UV01Subject condition;
    private bool readOnly = false;
    /// <summary>
    /// Only acted on together with readOnly: the account-id constructor unhooks relative selection
    /// for any mode above 0, and the other constructor removes controls for modes 1, 2 and 3.
    /// </summary>
    private int readOnlyMode = 0; //0 normal 1 readonly observations 2 readonly relative / 3 readonly nodes 
    private ControlWrapper ctrlWrap;
    /// <summary>
    /// Assigned only by the account-id constructor; with the other constructor it stays null and is
    /// passed as null in every Updated event.
    /// </summary>
    private MedComp[] mcs;
    /// <summary>
    /// Comes from getMedComp or from the caller, and is forwarded to PopulateListView and to
    /// Updated listeners.
    /// </summary>
    private AuditLog_RecordAction.AddWrapper alAddWrapMcs;
    private NORMETOListView relativeList;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private System.Windows.Forms.Panel panel1;
    private NORMETOListView conditionList;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.Label label19;
    private System.Windows.Forms.Button button1;
    private recPage_FamilyHistory_ConditionUserCtrl conditionUserCtrl;
    private recPage_FamilyHistory_RelativeUserCtrl relativeUserCtrl;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public NORMETOListView RelativeList
    {
        get
        {
            return this.relativeList;
        }
    }

    public NORMETOListView ConditionList
    {
        get
        {
            return this.conditionList;
        }
    }

    /// <summary>
    /// Raised by RefreshLists after each add, update or remove, carrying the current history, mcs
    /// and audit wrapper.
    /// </summary>
    public event EventHandler<FamilyHistoryUpdatedEventArgs> Updated;

    public recPage_FamilyHistory(int acctid, NORMETOAdmin admin, bool readOnly, int readOnlyMode, ControlWrapper ctrlWrap)
    {
        this.acctid = acctid;
        this.readOnly = readOnly;
        this.readOnlyMode = readOnlyMode;
        this.ctrlWrap = ctrlWrap;
        InitializeComponent();
        // Editing buttons are wired only when editable, so in read-only use their clicks do
        // nothing here.
        if (!readOnly)
        {
            relativeUserCtrl.BtnAddRelative.Click += new EventHandler(btnAddRelative_Click);
            relativeUserCtrl.BtnUpdateRelative.Click += new EventHandler(btnUpdateRelative_Click);
            relativeUserCtrl.BtnRemoveRelative.Click += new EventHandler(btnRemoveRelative_Click);
            conditionUserCtrl.BtnAddCondition.Click += new EventHandler(btnAddCondition_Click);
            conditionUserCtrl.BtnUpdateCondition.Click += new EventHandler(btnUpdateCondition_Click);
            conditionUserCtrl.BtnRemoveCondition.Click += new EventHandler(btnRemoveCondition_Click);
        }
        
        // InitializeComponent already hooked this handler, so removing it stops a selected
        // relative from being loaded into the editors.
        if (readOnly && readOnlyMode > 0)
            this.relativeList.SelectedIndexChanged -= new System.EventHandler(this.relativeList_SelectedIndexChanged);

        CrystalGUI.updateGUIcolors(this);

        AuditLog_RecordAction.AddWrapper alWrap = null;
        // The patient's audit wrapper is discarded; only the one from getMedComp is kept in a
        // field.
        Patient pat = admin.getPatient(acctid,out alWrap);
        mcs = admin.getMedComp(acctid,out alAddWrapMcs);
        _familyHistory = new FamilyHistory(pat, mcs);

        relativeUserCtrl.setup(0, this.readOnly, this.readOnlyMode, null);
        conditionUserCtrl.setup(0, this.readOnly, this.readOnlyMode, null);
    }

    public recPage_FamilyHistory(FamilyHistory familyHistory, AuditLog_RecordAction.AddWrapper alAddWrapMcs, bool readOnly, int readOnlyMode, ControlWrapper ctrlWrap)
        : this(familyHistory, alAddWrapMcs, null, null, readOnly, readOnlyMode, ctrlWrap)
    {
    }

    /// <summary>
    /// acctid keeps its default of 0 here, and that 0 is what PopulateListView receives. Unlike the
    /// other constructor, the editing buttons are wired even when readOnly is set.
    /// </summary>
    public recPage_FamilyHistory(FamilyHistory familyHistory, AuditLog_RecordAction.AddWrapper alAddWrapMcs, POCG_MT000040UV01Relative relative, POCG_MT000040UV01Subject condition, bool readOnly, int readOnlyMode, ControlWrapper ctrlWrap)
    {
        this.alAddWrapMcs = alAddWrapMcs;
        this.relative = relative;
        this.condition = condition;
        this.readOnly = readOnly;
        this.readOnlyMode = readOnlyMode;
        this.ctrlWrap = ctrlWrap;
        InitializeComponent();

        relativeUserCtrl.BtnAddRelative.Click += new System.EventHandler(this.btnAddRelative_Click);
        relativeUserCtrl.BtnUpdateRelative.Click += new System.EventHandler(this.btnUpdateRelative_Click);
        relativeUserCtrl.BtnRemoveRelative.Click += new System.EventHandler(this.btnRemoveRelative_Click);

        conditionUserCtrl.BtnAddCondition.Click += new EventHandler(this.btnAddCondition_Click);
        conditionUserCtrl.BtnUpdateCondition.Click += new EventHandler(this.btnUpdateCondition_Click);
        conditionUserCtrl.BtnRemoveCondition.Click += new EventHandler(this.btnRemoveCondition_Click);

        if (readOnly)
        {
            // Mode 1 drops the relative editor and the whole condition panel, leaving the relative
            // list and instructions.
            if (readOnlyMode == 1)
            {
                this.Controls.Remove(relativeUserCtrl);
                this.Controls.Remove(panel1);
            }

            // Modes 2 and 3 drop the instructions and the relative list; mode 2 also drops the
            // condition editor, while mode 3 instead drops the relative editor and the condition
            // list, leaving only the condition editor.
            if (readOnlyMode == 2 || readOnlyMode == 3)
            {
                this.Controls.Remove(label19);
                this.Controls.Remove(label14);
                this.Controls.Remove(label18);
                this.Controls.Remove(label10);
                this.Controls.Remove(relativeList);
            }
            if (readOnlyMode == 2)
                this.panel1.Controls.Remove(conditionUserCtrl);
            if (readOnlyMode == 3)
            {
                this.Controls.Remove(relativeUserCtrl);                
                this.panel1.Controls.Remove(label11);
                this.panel1.Controls.Remove(conditionList);
            }

        }

        CrystalGUI.updateGUIcolors(this);

        // Must be set before the Load handler runs below, since it reads _familyHistory.
        _familyHistory = familyHistory;
        if(readOnly)
            recPage_FamilyHistory_Load(null, null);

        relativeUserCtrl.setup(1, this.readOnly, this.readOnlyMode, this.relative);
        conditionUserCtrl.setup(1, this.readOnly, this.readOnlyMode, this.condition);


    }

    private void recPage_FamilyHistory_Load(object sender, System.EventArgs e)
    {
        FamilyHistory.PopulateListView(this.acctid, this.readOnly, this.readOnlyMode, this.relativeList, _familyHistory, alAddWrapMcs);

        // select 1st relative
        if(this.relativeList.Items.Count > 0)
            this.relativeList.Items[0].Selected = true;

        // Condition editing is enabled in read-only use, or when the first row carries a Tag
        // object, which the handlers below read as the relative.
        this.panel1.Enabled = ((this.readOnly) || (this.relativeList.Items.Count > 0 && this.relativeList.Items[0].Tag != null));
    }

    private void btnAddRelative_Click(object sender, System.EventArgs e)
    {
        // The new relative is filled from the editor fields, then the list is rebuilt and its last
        // row selected, which relies on PopulateListView appending new relatives at the end.
        POCG_MT000040UV01Relative newRel = _familyHistory.AddRelative();
        relativeUserCtrl.SetRelativeInfo(newRel);
        RefreshLists();

        this.relativeList.Items[this.relativeList.Items.Count - 1].Selected = true;
    }

    private void btnUpdateRelative_Click(object sender, System.EventArgs e)
    {
        if (this.relativeList.SelectedIndices.Count > 0)
        {
            int selectedIndex = this.relativeList.SelectedIndices[0];

            // The row's Tag object is edited in place by SetRelativeInfo, then the list is rebuilt
            // and the same index reselected.
            POCG_MT000040UV01Relative newRel = this.relativeList.Items[selectedIndex].Tag as POCG_MT000040UV01Relative;
            relativeUserCtrl.SetRelativeInfo(newRel);
            RefreshLists();
            this.relativeList.Items[selectedIndex].Selected = true;
        }
    }
    private void btnRemoveRelative_Click(object sender, System.EventArgs e)
    {
        if (this.relativeList.SelectedIndices.Count > 0)
        {
            int selectedIndex = this.relativeList.SelectedIndices[0];
            // The list index is used directly as the relative's index in FamilyHistory, so list
            // order must match the model. Afterwards the previous row is selected: removing index
            // 2 selects 1, while removing index 0 gives -1 and falls back to row 0.
            _familyHistory.RemoveRelative(selectedIndex);
            RefreshLists();
            // select next item
            if (relativeList.Items.Count > 0)
            {
                selectedIndex--;
                if (selectedIndex >= 0 && selectedIndex < this.relativeList.Items.Count)
                {
                    this.relativeList.Items[selectedIndex].Selected = true;
                }
                else
                {
                    this.relativeList.Items[0].Selected = true;
                }
            }
        }
    }
    /// <summary>
    /// Only the relative list is rebuilt here; the condition list is refilled when a relative row
    /// is reselected, which callers do right after this call.
    /// </summary>
    private void RefreshLists()
    {
        FamilyHistory.PopulateListView(this.acctid, this.readOnly, this.readOnlyMode, this.relativeList, _familyHistory, alAddWrapMcs);

        // Unlike the Load handler, readOnly is not considered, so an empty or untagged list
        // disables the condition panel.
        this.panel1.Enabled = (this.relativeList.Items.Count > 0 && this.relativeList.Items[0].Tag != null);
        if (this.Updated != null)
            this.Updated(this, new FamilyHistoryUpdatedEventArgs(_familyHistory, this.mcs, this.alAddWrapMcs));
    }

    private void relativeList_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // The relative editor is passed both lists, so selecting a relative is what fills the
        // condition list.
        this.relativeUserCtrl.setData(this.relativeList, this.conditionList);
    }

    /// <summary>
    /// Joins the display names with ", ", putting the text listed under "ASKU" in source in place
    /// of any code flagged as ASKU. For example, two codes, one "Asthma" and one ASKU, give
    /// "Asthma, " followed by that text. A null array gives an empty string.
    /// </summary>
    private string ConcatCodeDescriptions(CD[] codes, SelectableItem[] source)
    {
        if (codes != null)
        {
            var descriptions = new System.Collections.Generic.List<string>(codes.Length);
            for (int j = 0; j < codes.Length; j++)
            {
                if (codes[j].nullFlavorSpecified && codes[j].nullFlavor == NullFlavor.ASKU)
                {
                    descriptions.Add(normeto.opti.utilities.SelectableItem.getText(source, "ASKU"));
                }
                else
                {
                    descriptions.Add(codes[j].displayName);
                }
            }
            return String.Join(", ", descriptions.ToArray());
        }
        else return String.Empty;
    }

    private void conditionList_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        conditionUserCtrl.setData(this.conditionList);
    }

    private void btnAddCondition_Click(object sender, System.EventArgs e)
    {
        if (this.relativeList.SelectedIndices.Count > 0)
        {
            int relativeIndex = this.relativeList.SelectedIndices[0];

            // The relative is reselected after the rebuild so its conditions reload, and the new
            // condition is assumed to be the last row.
            POCG_MT000040UV01ClinicalObservation obsCondition = this._familyHistory.AddConditionToRelative(relativeIndex);
            conditionUserCtrl.SetObservationInfo(relativeList, obsCondition);
            RefreshLists();
            this.relativeList.Items[relativeIndex].Selected = true;
            this.conditionList.Items[this.conditionList.Items.Count - 1].Selected = true;
        }
    }


    private void btnRemoveCondition_Click(object sender, System.EventArgs e)
    {
        if (this.relativeList.SelectedIndices.Count > 0 && this.conditionList.SelectedIndices.Count > 0)
        {
            int relativeIndex = this.relativeList.SelectedIndices[0];
            int observationIndex = this.conditionList.SelectedIndices[0];

            // Selection then moves to the previous condition in the same way as removing a
            // relative, falling back to row 0 when the first condition was removed.
            _familyHistory.RemoveConditionFromRelative(relativeIndex, observationIndex);
            RefreshLists();
            // restore selections
            this.relativeList.Items[relativeIndex].Selected = true;
            if (conditionList.Items.Count > 0)
            {
                observationIndex--;
                if (observationIndex >= 0 && observationIndex < this.conditionList.Items.Count)
                {
                    this.conditionList.Items[observationIndex].Selected = true;
                }
                else
                {
                    this.conditionList.Items[0].Selected = true;
                }
            }
        }
    }
    private void btnUpdateCondition_Click(object sender, System.EventArgs e)
    {
        if (this.relativeList.SelectedIndices.Count > 0 && this.conditionList.SelectedIndices.Count > 0)
        {
            int relativeIndex = this.relativeList.SelectedIndices[0];
            int observationIndex = this.conditionList.SelectedIndices[0];

            // The selected row's Tag object is updated in place from the condition editor, then
            // both selections are restored by their old indices.
            POCG_MT000040UV01ClinicalObservation obsCondition = this.conditionList.Items[observationIndex].Tag as POCG_MT000040UV01ClinicalObservation;
            conditionUserCtrl.SetObservationInfo(relativeList, obsCondition);
            RefreshLists();
            // restore selections
            this.relativeList.Items[relativeIndex].Selected = true;
            this.conditionList.Items[observationIndex].Selected = true;
        }
    }

    private void saveAsToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
        // The actual writing happens in the FileOk handler once the user confirms a file name.
        saveFileDialog1.ShowDialog();
    }

    private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
    {
        try
        {
            // The whole history is serialized before the file is opened, so a serialization error
            // leaves the chosen file untouched.
            String result = _familyHistory.Serialize();

            using (TextWriter FamilyHistoryFile = new StreamWriter(saveFileDialog1.OpenFile()))
            {
                FamilyHistoryFile.Write(result);
                FamilyHistoryFile.Close();
            }
        }
        catch(System.SystemException ex)
        {
            // Any SystemException from serializing or writing is reported in a message box, and
            // the form stays open.
            System.Windows.Forms.MessageBox.Show(ex.Message, "Unable to save file", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
    }

    private void closeToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
        this.Close();
    }

    private void button1_Click(object sender, System.EventArgs e)
    {
        this.Close();
    }

    #region IAuditLog_Control Members

    public void correctControlsPreProc()
    {
       
    }
     
    public void correctControlsPostProc()
    {
        // Gives the two lists named tags, which the audit logging code uses to identify them.
        this.relativeList.Tag = new ControlTag("Relatives");
        this.conditionList.Tag = new ControlTag("Conditions");
    }
    #endregion

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Ctrl+Q is consumed by this form in every case; all other keys go to the base handler.
        if (keyData == (Keys.Control | Keys.Q))
        {
            System.String[] codes = null;
            System.Windows.Forms.Control textBox = null;
            if (NORMETOTextBox.current_focus != null && NORMETOTextBox.current_focus.Focused)
            {
                textBox = NORMETOTextBox.current_focus;
                // For the condition text box, the menu shows one entry combining the condition
                // editor's problemListcode with the typed text.
                if (textBox.Name == "conditionListTB")
                    codes = new String[] { this.conditionUserCtrl.problemListcode + " : " + textBox.Text };
            }
            else //line added for all dropdowns in ctrls
            {
                // When the focus is inside a user control, only an inner ComboBox is used; any
                // other inner control leaves textBox null and the key does nothing.
                if (this.ActiveControl != null && this.ActiveControl is System.Windows.Forms.UserControl)
                {
                    if (((System.Windows.Forms.UserControl)this.ActiveControl).ActiveControl != null 
                        && ((System.Windows.Forms.UserControl)this.ActiveControl).ActiveControl is System.Windows.Forms.ComboBox)
                        textBox = ((System.Windows.Forms.UserControl)this.ActiveControl).ActiveControl;
                }
                else
                    if (this.ActiveControl != null && this.ActiveControl != null)
                    textBox = this.ActiveControl;
            }

            if (textBox == null)
                return true;

            if (codes == null)
                codes = SelectableItem.getCodeArrayText(textBox);

            if (codes == null || codes.Length == 0)
                return true;

            System.Windows.Forms.ContextMenu menu = new System.Windows.Forms.ContextMenu();
            for (int i = 0; i < codes.Length; i++)
                menu.MenuItems.Add(codes[i]);

            // The menu opens just below the control's bottom-left corner.
            menu.Show(textBox, new System.Drawing.Point(0, textBox.Height));

            return true;
        }
        else
            return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Disposes designer components; child controls are disposed by the base Form.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The condition list, its label and the condition editor all sit inside panel1, so disabling
    /// or removing panel1 affects all three together.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_FamilyHistory));
        this.label10 = new System.Windows.Forms.Label();
        this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
        this.panel1 = new System.Windows.Forms.Panel();
        this.label11 = new System.Windows.Forms.Label();
        this.label14 = new System.Windows.Forms.Label();
        this.label18 = new System.Windows.Forms.Label();
        this.label19 = new System.Windows.Forms.Label();
        this.button1 = new System.Windows.Forms.Button();
        this.relativeUserCtrl = new recPage_FamilyHistory_RelativeUserCtrl();
        this.conditionUserCtrl = new recPage_FamilyHistory_ConditionUserCtrl();
        this.conditionList = new NORMETOListView();
        this.relativeList = new NORMETOListView();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.ForeColor = System.Drawing.Color.Navy;
        this.label10.Location = new System.Drawing.Point(16, 89);
        this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(360, 16);
        this.label10.TabIndex = 94;
        this.label10.Text = "List of Relatives (highlight relative before adding conditions)";
        // 
        // saveFileDialog1
        // 
        this.saveFileDialog1.DefaultExt = "*.xml";
        this.saveFileDialog1.FileName = "FamilyHistory.xml";
        this.saveFileDialog1.Filter = "XML Files|*.xml|All Files|*.*";
        this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
        this.panel1.Controls.Add(this.conditionUserCtrl);
        this.panel1.Controls.Add(this.conditionList);
        this.panel1.Controls.Add(this.label11);
        this.panel1.Location = new System.Drawing.Point(0, 352);
        this.panel1.Margin = new System.Windows.Forms.Padding(4);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(961, 200);
        this.panel1.TabIndex = 121;
        // 
        // label11
        // 
        this.label11.AutoSize = true;
        this.label11.ForeColor = System.Drawing.Color.Navy;
        this.label11.Location = new System.Drawing.Point(16, 11);
        this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(176, 16);
        this.label11.TabIndex = 123;
        this.label11.Text = "Relative's Known Conditions";
        // 
        // label14
        // 
        this.label14.AutoSize = true;
        this.label14.ForeColor = System.Drawing.Color.Black;
        this.label14.Location = new System.Drawing.Point(49, 36);
        this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.label14.Name = "label14";
        this.label14.Size = new System.Drawing.Size(263, 16);
        this.label14.TabIndex = 124;
        this.label14.Text = "1) Add the Relatives to the List of Relatives ";
        // 
        // label18
        // 
        this.label18.AutoSize = true;
        this.label18.ForeColor = System.Drawing.Color.Black;
        this.label18.Location = new System.Drawing.Point(49, 64);
        this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.label18.Name = "label18";
        this.label18.Size = new System.Drawing.Size(293, 16);
        this.label18.TabIndex = 125;
        this.label18.Text = "2) Add Conditions to the Relative's Condition List";
        // 
        // label19
        // 
        this.label19.AutoSize = true;
        this.label19.ForeColor = System.Drawing.Color.Black;
        this.label19.Location = new System.Drawing.Point(21, 11);
        this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.label19.Name = "label19";
        this.label19.Size = new System.Drawing.Size(74, 16);
        this.label19.TabIndex = 126;
        this.label19.Text = "Instructions";
        // 
        // button1
        // 
        this.button1.BackColor = System.Drawing.Color.Navy;
        this.button1.ForeColor = System.Drawing.Color.White;
        this.button1.Location = new System.Drawing.Point(842, 553);
        this.button1.Margin = new System.Windows.Forms.Padding(4);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(107, 28);
        this.button1.TabIndex = 127;
        this.button1.Text = "CLOSE";
        this.button1.UseVisualStyleBackColor = false;
        this.button1.Click += new System.EventHandler(this.button1_Click);
        // 
        // relativeUserCtrl
        // 
        this.relativeUserCtrl.Location = new System.Drawing.Point(3, 211);
        this.relativeUserCtrl.Name = "relativeUserCtrl";
        this.relativeUserCtrl.Size = new System.Drawing.Size(956, 134);
        this.relativeUserCtrl.TabIndex = 128;
        // 
        // conditionUserCtrl
        // 
        this.conditionUserCtrl.Location = new System.Drawing.Point(15, 127);
        this.conditionUserCtrl.Name = "conditionUserCtrl";
        this.conditionUserCtrl.Size = new System.Drawing.Size(937, 74);
        this.conditionUserCtrl.TabIndex = 124;
        // 
        // conditionList
        // 
        this.conditionList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.conditionList.HideSelection = false;
        this.conditionList.Location = new System.Drawing.Point(15, 30);
        this.conditionList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.conditionList.MultiSelect = false;
        this.conditionList.Name = "conditionList";
        this.conditionList.Size = new System.Drawing.Size(930, 93);
        this.conditionList.TabIndex = 0;
        this.conditionList.UseCompatibleStateImageBehavior = false;
        this.conditionList.SelectedIndexChanged += new System.EventHandler(this.conditionList_SelectedIndexChanged);
        // 
        // relativeList
        // 
        this.relativeList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.relativeList.FullRowSelect = true;
        this.relativeList.HideSelection = false;
        this.relativeList.Location = new System.Drawing.Point(15, 107);
        this.relativeList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.relativeList.MultiSelect = false;
        this.relativeList.Name = "relativeList";
        this.relativeList.Size = new System.Drawing.Size(934, 99);
        this.relativeList.TabIndex = 0;
        this.relativeList.UseCompatibleStateImageBehavior = false;
        this.relativeList.SelectedIndexChanged += new System.EventHandler(this.relativeList_SelectedIndexChanged);
        // 
        // recPage_FamilyHistory
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.ClientSize = new System.Drawing.Size(961, 594);
        this.Controls.Add(this.relativeUserCtrl);
        this.Controls.Add(this.button1);
        this.Controls.Add(this.label19);
        this.Controls.Add(this.label18);
        this.Controls.Add(this.label14);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.relativeList);
        this.Controls.Add(this.label10);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = "recPage_FamilyHistory";
        this.Text = "Family History";
        this.Load += new System.EventHandler(this.recPage_FamilyHistory_Load);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
}
