/*
 * Provides a care plan editor control: a read-only grid lists entries of nine kinds (reason,
 * health concern, goals, imaging, instructions, lab, procedure, referral, medication), and a popup
 * panel laid over the grid hosts one editor per kind. The entries live in the data list, and grid
 * row i shows data[i] as a (type, payload) pair; the Text property serializes that list and, when
 * set, rebuilds the grid from it. Each kind button opens its editor empty, while double-clicking a
 * row records its index in editindex and loads the matching editor, or opens an audit log view in
 * read-only mode. Save then either rewrites that entry and its row or appends a new one. Grid
 * events reach the owner as CellValueChanged, TextChanged and input events, but change
 * notifications stay silent until loaded is set by a dispatcher callback queued at construction.
 */
using normeto.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.opti.utilities;
using static Callaren.AbeoLibsExtend;
using CarePlanType = normeto.opti.utilities.Utilities.CarePlanType;


namespace Callaren
{
    /// <summary>
    /// The data list and the grid rows are kept in step by index: Save and double-click both treat
    /// editindex as a position in data and in the grid's backing table at the same time, so
    /// anything that reorders one must reorder the other.
    /// </summary>
    public class CarePlan : UserControl, ElteVel.IGridFieldContainerControl
    {
        /// <summary>
        /// Filled only when the control is built read-only, with the nine editor controls that live
        /// inside the popup panel.
        /// </summary>
        private List<Control> subPanelList;

        /// <summary>
        /// Fixed at construction. When true, double-click opens an audit log control instead of an
        /// editor. The ReadOnly property setter below does not change this field.
        /// </summary>
        private bool readOnly;

        /// <summary>
        /// In read-only mode, double-click does nothing while this is null, because the audit log
        /// path reads ctrlWrap.parentColl.
        /// </summary>
        private normeto.libs.NORMETOControl.ControlWrapper ctrlWrap;
        public normeto.libs.NORMETOControl.ControlWrapper CtrlWrap
        {
            get { return ctrlWrap; }
            set { ctrlWrap = value; }
        }

        /// <summary>
        /// Default construction gives an editable control with its UI fully built.
        /// </summary>
        public CarePlan() : this(false, true) { }

        /// <summary>
        /// Stays false until this_load runs from the dispatcher queue, so grid changes made while
        /// the control is being built and filled raise no TextChanged or CellValueChanged to the
        /// owner.
        /// </summary>
        bool loaded = false;

        /// <summary>
        /// The care plan entries. Index i here matches row i of the grid's backing DataTable, and
        /// Save, double-click and Remove all rely on that pairing.
        /// </summary>
        public List<CarePlanData> data = new List<CarePlanData>();

        /// <summary>
        /// -1 means Save appends a new entry. A double-click sets it to the selected row, and a
        /// successful Save or Cancel sets it back to -1.
        /// </summary>
        int editindex = -1;

        /// <summary>
        /// With initializeComponent false, no child controls exist yet and carePlanGF and the
        /// editors stay null; init() performs the same setup later. Every other member assumes that
        /// one of the two has run.
        /// </summary>
        public CarePlan(bool readOnly, bool initializeComponent = true)
        {
            this.readOnly = readOnly;
            if (initializeComponent)
            {
                InitializeComponent();
                CrystalGUI.updateGUIcolors(this);
                // Queues this_load at Loaded priority on the current thread's WPF dispatcher
                // instead of calling it now, so loaded only turns true once that dispatcher
                // processes its queue after construction.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, (Action)(() =>
                {
                    this_load();


                }));

                // These four handlers are attached here rather than in InitializeComponent. The
                // Text setter detaches and reattaches exactly these four around its row rebuild.
                this.carePlanGF.TextChanged += new System.EventHandler(this.gridField1_TextChanged);
                this.carePlanGF.GotFocus += new System.EventHandler(this.gridField1_GotFocus);
                this.carePlanGF.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gridField1_RowsAdded);
                this.carePlanGF.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.gridField1_RowsRemoved);
                // panelpopup and panel1 cover the same 899x373 area, so the popup must be on top
                // to hide the grid and buttons while an editor is open.
                this.panelpopup.BringToFront();
                if (this.readOnly)
                {
                    this.subPanelList = new List<Control>(new Control[]{this.medicationUserCtrl,this.imagingUserCtrl,this.labUserCtrl,this.procedureUserCtrl,this.reasonUserCtrl,this.healthConcernUserCtrl,this.goalsUserCtrl,this.referralUserCtrl,this.instructionsUserCtrl});
                }

                // Gives the size bar a reference to this control, presumably so it can act on it.
                this.controlSizeBarUserCtrl1.ParentControl = this;
            }
        }



        /// <summary>
        /// Repeats the constructor's setup step for step. It builds a fresh set of child controls
        /// each time it is called, so it belongs only on instances constructed with
        /// initializeComponent false.
        /// </summary>
        public void init()
        {

            this.InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, (Action)(() =>
            {
                this_load();


            }));

            this.carePlanGF.TextChanged += new System.EventHandler(this.gridField1_TextChanged);
            this.carePlanGF.GotFocus += new System.EventHandler(this.gridField1_GotFocus);
            this.carePlanGF.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gridField1_RowsAdded);
            this.carePlanGF.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.gridField1_RowsRemoved);
            this.panelpopup.BringToFront();
            if (this.readOnly)
            {
                this.subPanelList = new List<Control>(new Control[] { this.medicationUserCtrl, this.imagingUserCtrl, this.labUserCtrl, this.procedureUserCtrl, this.reasonUserCtrl, this.healthConcernUserCtrl, this.goalsUserCtrl, this.referralUserCtrl, this.instructionsUserCtrl });
            }
        }

        /// <summary>
        /// Exposes the grid to callers that work through the grid field container interface.
        /// </summary>
        public normeto.libs.GridField gridField { get { return this.carePlanGF; } }

        /// <summary>
        /// Uses the grid's own data format, which is separate from the serialized entry list
        /// returned by Text.
        /// </summary>
        public string getData() { return carePlanGF.getData(); }

        public void setData(string s) { carePlanGF.setData(s); }

        /// <summary>
        /// Holds the whole care plan as one serialized string of the data list.
        /// </summary>
        public override string Text
        {
            get
            {
                string result;
                result = String.Empty;
                // An empty list yields String.Empty rather than a serialized empty list.
                if (this.data.Count > 0)
                    result = Utilities.Serialize(this.data);
                return result;
            }
            set
            {
                // A null or empty value leaves the current data list in place, so the grid below
                // is rebuilt from the previous entries rather than cleared.
                if (!String.IsNullOrEmpty(value))
                    data = Utilities.Deserialize<List<CarePlanData>>(value);
                // Covers a deserialization that yields null, so later code can always index data.
                if (data == null)
                    data = new List<CarePlanData>();
                // Detached so the per-row removes and adds below do not each forward a row event
                // to the owner; a single notification is raised after the rebuild.
                this.carePlanGF.TextChanged -= new System.EventHandler(this.gridField1_TextChanged);
                this.carePlanGF.GotFocus -= new System.EventHandler(this.gridField1_GotFocus);
                this.carePlanGF.RowsAdded -= new DataGridViewRowsAddedEventHandler(this.gridField1_RowsAdded);
                this.carePlanGF.RowsRemoved -= new DataGridViewRowsRemovedEventHandler(this.gridField1_RowsRemoved);

                for (int i = 0; i < this.carePlanGF.Rows.Count-1; i++)
                    this.carePlanGF.Rows.RemoveAt(0);
                // Clearing the backing table empties the grid's data rows before the entries are
                // added back, one row per entry in list order.
                this.carePlanGF.MyTable.Rows.Clear();
                foreach (var d in data)
                {
                    System.Data.DataRow row = this.carePlanGF.getNewRow();

                    // The two columns are the entry's type and its payload object, the same pair
                    // that Save writes.
                    row.ItemArray = new Object[] { d.type,d.data};
                    this.carePlanGF.addRow(row);
                }

                this.carePlanGF.TextChanged += new System.EventHandler(this.gridField1_TextChanged);
                this.carePlanGF.GotFocus += new System.EventHandler(this.gridField1_GotFocus);
                this.carePlanGF.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gridField1_RowsAdded);
                this.carePlanGF.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.gridField1_RowsRemoved);
                // Fires even while loaded is still false, and passes null arguments, so handlers
                // must not rely on a row or column index here.
                if (this.CellValueChanged != null)
                    this.CellValueChanged.Invoke(this, null);
                // Hands the grid the same list instance, not a copy, so changes the grid makes to
                // carePlan_data are changes to data.
                carePlanGF.carePlan_data = data;
            }

        }

        /// <summary>
        /// Only toggles the child controls: it sets them read-only and enables or disables the
        /// listed control types. It does not touch the readOnly field, so double-click behaviour
        /// still follows the constructor's setting.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                List<Control> subControls = null;
                // If the sub-control list cannot be collected, nothing is changed.
                if(!NORMETOControl.getAllSubControls(this ,ref subControls))
                    return;
                NORMETOControl.setReadOnly(value, subControls);
                List<Type> ll = new List<Type>();

                ll.Add(typeof(TextBox));
                ll.Add(typeof(DateTimePicker));
                ll.Add(typeof(CheckBox));
                ll.Add(typeof(ComboBox));
                ll.Add(typeof(Button));
                ll.Add(typeof(DataGridView));
                NORMETOControl.enable(!value, ll, subControls);

            }
        }
        
        /// <summary>
        /// Saves whichever editor is visible. hidePanels makes sure at most one is, and the
        /// branches are tried in a fixed order. For each kind, an editindex inside data replaces
        /// the payload of that entry and rewrites the matching DataTable row. Otherwise a new entry
        /// is appended to data and a new grid row is added. Only the reason, health concern and
        /// goals editors report an error flag and message; the other kinds always count as a
        /// success.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            bool err = false;
            StringBuilder message = new StringBuilder();

            //save reason data
            if (this.reasonUserCtrl.Visible)
            {
                MedRecPlanReason reason=null;
                this.reasonUserCtrl.save(out reason, ref err, message);
                if (!err)
                {
                    // Checks that editindex points into data, which here means the user
                    // double-clicked an existing row. -1 or a stale index falls through to append.
                    if (this.editindex >= 0 && editindex < this.data.Count)
                    {
                        // The cast assumes the entry at editindex is of the kind whose editor is
                        // open. Double-click opens the editor that matches the entry's type, so
                        // this holds. ToArray copies only the list's references, so changing the
                        // element changes the entry in data.
                        CarePlanReason carePlanReason = (CarePlanReason)this.data.ToArray()[this.editindex];
                        carePlanReason.Reason = reason;
                        // The grid is bound through a BindingSource to a DataTable. Row editindex
                        // of that table is the row shown for data[editindex].
                        System.Data.DataTable dataTable = (System.Data.DataTable)((BindingSource)this.carePlanGF.DataSource).DataSource;
                        System.Data.DataRow r = dataTable.Rows[this.editindex];
                        // Replacing ItemArray rewrites both cells at once, so the grid shows the
                        // new payload without adding a row.
                        r.ItemArray = new object[] { CarePlanType.Reason, reason };
                    }
                    else
                    {
                        CarePlanReason carePlanReason = new CarePlanReason();
                        carePlanReason.type = CarePlanType.Reason;
                        carePlanReason.Reason = reason;
                        data.Add(carePlanReason);
                        System.Data.DataRow r = carePlanGF.getNewRow();
                        r.ItemArray = new Object[] { CarePlanType.Reason, reason };
                        carePlanGF.addRow(r);
                    }
                }
            }// save health concern data

            else if (this.healthConcernUserCtrl.Visible)
            {
                MedRecPlanHealthConcern concern=null;
                this.healthConcernUserCtrl.save(out concern, ref err, message);

                if (!err)
                {
                    if (this.editindex >= 0 && editindex < this.data.Count)
                    {
                        CarePlanHealthConcern healthConcern = (CarePlanHealthConcern)this.data.ToArray()[this.editindex];
                        healthConcern.HealthConcern = concern;
                        System.Data.DataTable dataTable = (System.Data.DataTable)((BindingSource)this.carePlanGF.DataSource).DataSource;
                        System.Data.DataRow r = dataTable.Rows[this.editindex];
                        r.ItemArray = new object[] { CarePlanType.HealthConcern, concern };
                    }
                    else
                    {
                        CarePlanHealthConcern carePlanHealthConcern = new CarePlanHealthConcern();
                        carePlanHealthConcern.type = CarePlanType.HealthConcern;
                        carePlanHealthConcern.HealthConcern = concern;
                        data.Add(carePlanHealthConcern);
                        System.Data.DataRow r = carePlanGF.getNewRow();
                        r.ItemArray = new Object[] { CarePlanType.HealthConcern, concern };
                        carePlanGF.addRow(r);
                    }
                }
            }// save referral data
            else if (this.referralUserCtrl.Visible)
            {
                // The referral editor's save gives no error flag, so this branch always updates or
                // appends.
                MedRecPlanReferral referral;
                this.referralUserCtrl.save(out referral);

                if (this.editindex >= 0 && editindex < this.data.Count)
                {
                    CarePlanReferral Referral = (CarePlanReferral)this.data.ToArray()[this.editindex];
                    Referral.Referral = referral;
                    System.Data.DataTable dataTable = (System.Data.DataTable)((BindingSource)this.carePlanGF.DataSource).DataSource;
                    System.Data.DataRow r = dataTable.Rows[this.editindex];
                    r.ItemArray = new object[] { CarePlanType.Referral, referral };
                }
                else
                {
                    CarePlanReferral Referral = new CarePlanReferral();
                    Referral.type = CarePlanType.Referral;
                    Referral.Referral = referral;
                    data.Add(Referral);
                    System.Data.DataRow r = carePlanGF.getNewRow();
                    r.ItemArray = new Object[] { CarePlanType.Referral, referral };
                    carePlanGF.addRow(r);
                }
            }// save instructions data
            else if (this.instructionsUserCtrl.Visible)
            {

                MedRecClinicalInstruction instruction;
                this.instructionsUserCtrl.save(out instruction);
                if (this.editindex >= 0 && editindex < this.data.Count)
                {
                    CarePlanInstruction instruct = (CarePlanInstruction)this.data[this.editindex];
                    instruct.Instruction = instruction;
                    System.Data.DataTable dataTable = (System.Data.DataTable)((BindingSource)this.carePlanGF.DataSource).DataSource;
                    System.Data.DataRow r = dataTable.Rows[this.editindex];
                    r.ItemArray = new object[] { CarePlanType.Instructions, instruction };
                }
                else
                {
                    CarePlanInstruction instruct = new CarePlanInstruction();
                    instruct.type = CarePlanType.Instructions;
                    instruct.Instruction = instruction;
                    data.Add(instruct);
                    System.Data.DataRow r = carePlanGF.getNewRow();
                    r.ItemArray = new Object[] { CarePlanType.Instructions, instruction };
                    carePlanGF.addRow(r);
                }
            }// save imaging data
            else if (this.imagingUserCtrl.Visible)
            {
                // The new instance is replaced by the out parameter; the lab and procedure
                // branches below follow the same pattern.
                MedRecPlanProcedure imaging = new MedRecPlanProcedure();
                this.imagingUserCtrl.save(out imaging);
                if (this.editindex >= 0 && editindex < this.data.Count)
                {
                    CarePlanProcedure imag = (CarePlanProcedure)this.data[this.editindex];
                    imag.Procedure = imaging;
                    System.Data.DataTable dataTable = (System.Data.DataTable)((BindingSource)this.carePlanGF.DataSource).DataSource;
                    System.Data.DataRow r = dataTable.Rows[this.editindex];
                    r.ItemArray = new object[] { CarePlanType.Imaging, imaging };
                }
                else
                {
                    CarePlanProcedure imag = new CarePlanProcedure();
                    imag.type = CarePlanType.Imaging;
                    imag.Procedure = imaging;
                    data.Add(imag);
                    System.Data.DataRow r = carePlanGF.getNewRow();
                    r.ItemArray = new Object[] { CarePlanType.Imaging, imaging };
                    carePlanGF.addRow(r);
                }
            }//save lab data
            else if (this.labUserCtrl.Visible)
            {
                MedRecPlanProcedure lab = new MedRecPlanProcedure();
                this.labUserCtrl.save(out lab);

                if (this.editindex >= 0 && editindex < this.data.Count)
                {
                    CarePlanProcedure labData = (CarePlanProcedure)this.data[this.editindex];
                    labData.Procedure = lab;
                    System.Data.DataTable dataTable = (System.Data.DataTable)((BindingSource)this.carePlanGF.DataSource).DataSource;
                    System.Data.DataRow r = dataTable.Rows[this.editindex];
                    r.ItemArray = new object[] { CarePlanType.Lab, lab };
                }
                else
                {
                    CarePlanProcedure labData = new CarePlanProcedure();
                    labData.type = CarePlanType.Lab;
                    labData.Procedure = lab;
                    data.Add(labData);
                    System.Data.DataRow r = carePlanGF.getNewRow();
                    r.ItemArray = new Object[] { CarePlanType.Lab, lab };
                    carePlanGF.addRow(r);
                }// save procedure data
            }
            else if (this.procedureUserCtrl.Visible)
            {
                MedRecPlanProcedure procedure = new MedRecPlanProcedure();
                this.procedureUserCtrl.save(out procedure);

                if (this.editindex >= 0 && editindex < this.data.Count)
                {
                    CarePlanProcedure procedureData = (CarePlanProcedure)this.data[this.editindex];
                    procedureData.Procedure = procedure;
                    System.Data.DataTable dataTable = (System.Data.DataTable)((BindingSource)this.carePlanGF.DataSource).DataSource;
                    System.Data.DataRow r = dataTable.Rows[this.editindex];
                    r.ItemArray = new object[] { CarePlanType.Procedure, procedure };
                }
                else
                {
                    CarePlanProcedure procedureData = new CarePlanProcedure();
                    procedureData.type = CarePlanType.Procedure;
                    procedureData.Procedure = procedure;
                    data.Add(procedureData);
                    System.Data.DataRow r = carePlanGF.getNewRow();
                    r.ItemArray = new Object[] { CarePlanType.Procedure, procedure };
                    carePlanGF.addRow(r);
                }//save_goals 
            }
            else if (this.goalsUserCtrl.Visible)
            {
                // The goals editor can hand back up to two extra procedures, lab and image,
                // besides the goal itself.
                MedRecPlanProcedure goals=null;
                MedRecPlanProcedure lab=null;
                MedRecPlanProcedure image =null;
                this.goalsUserCtrl.save(out goals, out lab, out image,ref err, message);

                // Each extra procedure is appended as its own Goals entry, whether or not err is
                // set and even when a row is being edited. Example: new goal with lab and image
                // all returned and editindex -1 gives three new Goals entries, in the order lab,
                // image, goal.
                if (lab != null)
                {
                    System.Data.DataRow r = carePlanGF.getNewRow();
                    r.ItemArray = new Object[] { CarePlanType.Goals, lab };
                    CarePlanProcedure procedureData = new CarePlanProcedure();
                    procedureData.type = CarePlanType.Goals;
                    procedureData.Procedure = lab;
                    data.Add(procedureData);
                    carePlanGF.addRow(r);
                }
                if (image != null)
                {
                    System.Data.DataRow r = carePlanGF.getNewRow();
                    r.ItemArray = new Object[] { CarePlanType.Goals, image };
                    CarePlanProcedure procedureData = new CarePlanProcedure();
                    procedureData.type = CarePlanType.Goals;
                    procedureData.Procedure = image;
                    data.Add(procedureData);
                    carePlanGF.addRow(r);
                }
                // The goal itself is saved only without an error, but the extra entries above have
                // already been added by then.
                if (!err)
                {
                    if (this.editindex >= 0 && editindex < this.data.Count)
                    {
                        CarePlanProcedure goalsProcedureData = (CarePlanProcedure)this.data[this.editindex];
                        goalsProcedureData.Procedure = goals;
                        System.Data.DataTable dataTable = (System.Data.DataTable)((BindingSource)this.carePlanGF.DataSource).DataSource;
                        System.Data.DataRow r = dataTable.Rows[this.editindex];
                        r.ItemArray = new object[] { CarePlanType.Goals, goals };
                    }
                    else
                    {
                        CarePlanProcedure goalsProcedureData = new CarePlanProcedure();
                        goalsProcedureData.type = CarePlanType.Goals;
                        goalsProcedureData.Procedure = goals;
                        data.Add(goalsProcedureData);
                        System.Data.DataRow r = carePlanGF.getNewRow();
                        r.ItemArray = new Object[] { CarePlanType.Goals, goals };
                        carePlanGF.addRow(r);
                    }
                }
                // Runs whether or not the save failed, so after an error the goals editor is
                // emptied while the popup stays open.
                this.goalsUserCtrl.clear();
                    
            }//save medication data
            else if (this.medicationUserCtrl.Visible)
            {
                MedRecPlanMedication medication;
                this.medicationUserCtrl.save(out medication);

                if (this.editindex >= 0 && editindex < this.data.Count)
                {
                    CarePlanMedication med = (CarePlanMedication)this.data[this.editindex];
                    med.Medication = medication;
                    System.Data.DataTable dataTable = (System.Data.DataTable)((BindingSource)this.carePlanGF.DataSource).DataSource;
                    System.Data.DataRow r = dataTable.Rows[this.editindex];
                    r.ItemArray = new object[] { CarePlanType.Medication, medication };
                }
                else
                {
                    CarePlanMedication medication1 = new CarePlanMedication();
                    medication1.type = CarePlanType.Medication;
                    medication1.Medication = medication;
                    data.Add(medication1);
                    System.Data.DataRow r = carePlanGF.getNewRow();
                    r.ItemArray = new Object[] { CarePlanType.Medication, medication };
                    carePlanGF.addRow(r);
                }
            }
            // On error the popup and editindex stay as they are so the user can correct the input.
            // If the message is empty, nothing is shown.
            if (err)
            {
                if (message.Length > 0)
                    MessageBox.Show(message.ToString(), "Warning");
            }
            else
            {
                this.panelpopup.Visible = false;
                this.editindex = -1;
            }
        }

        /// <summary>
        /// Each kind button follows the same steps: hide all editors, show its own, show the popup
        /// and clear the editor for a new entry. editindex is left unchanged.
        /// </summary>
        private void reasonBtn_Click(object sender, EventArgs e)
        {
            this.hidePanels();
            this.reasonUserCtrl.Visible = true;
            this.panelpopup.Visible = true;
            this.reasonUserCtrl.clear();

        }

        private void healthConcernBtn_Click(object sender, EventArgs e)
        {
            this.hidePanels();
            this.healthConcernUserCtrl.Visible = true;
            this.panelpopup.Visible = true;
            this.healthConcernUserCtrl.clear();

        }

        private void buttonReferral_Click(object sender, EventArgs e)
        {
            this.hidePanels();
            this.referralUserCtrl.Visible = true;
            this.panelpopup.Visible = true;
            this.referralUserCtrl.clear();

        }

        private void medicationBtn_Click(object sender, EventArgs e)
        {
            this.hidePanels();
            this.medicationUserCtrl.Visible = true;
            this.panelpopup.Visible = true;
            this.medicationUserCtrl.clear();
        }

        private void buttonGoals_Click(object sender, EventArgs e)
        {
            this.hidePanels();
            this.goalsUserCtrl.Visible = true;
            this.panelpopup.Visible = true;
            this.goalsUserCtrl.clear();
        }

        private void buttonInstruction_Click(object sender, EventArgs e)
        {
            this.hidePanels();
            this.instructionsUserCtrl.Visible = true;
            this.panelpopup.Visible = true;
            this.instructionsUserCtrl.clear();    
        }

        private void buttonLab_Click(object sender, EventArgs e)
        {
            this.hidePanels();
            this.labUserCtrl.Visible = true;
            this.panelpopup.Visible = true;
            this.labUserCtrl.clear();

        }

        private void buttonProcedure_Click(object sender, EventArgs e)
        {
            this.hidePanels();
            this.procedureUserCtrl.Visible = true;
            this.panelpopup.Visible = true;
            this.procedureUserCtrl.clear();

        }

        private void buttonImaging_Click(object sender, EventArgs e)
        {
            this.hidePanels();
            this.imagingUserCtrl.Visible = true;
            this.panelpopup.Visible = true;
            this.imagingUserCtrl.clear();

        }
        /// <summary>
        /// Discards the open editor's input. Resetting editindex makes the next Save an append.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            hidePanels();
            panelpopup.Visible = false;
            editindex = -1;
        }

        /// <summary>
        /// Save picks its branch by which editor is visible, so every path that opens an editor
        /// calls this first to keep that to one.
        /// </summary>
        private void hidePanels()
        {
            reasonUserCtrl.Visible = false;
            goalsUserCtrl.Visible = false;
            imagingUserCtrl.Visible = false;
            instructionsUserCtrl.Visible = false;
            labUserCtrl.Visible = false;
            procedureUserCtrl.Visible = false;
            healthConcernUserCtrl.Visible = false;
            referralUserCtrl.Visible = false;
            medicationUserCtrl.Visible = false;
        }


        /// <summary>
        /// Run from the dispatcher queue. After this, grid changes are forwarded to the owner.
        /// </summary>
        private void this_load()
        {
            loaded = true;
        }

        /// <summary>
        /// The single change notification the owner receives for cell edits, added and removed
        /// rows, and Text rebuilds. A column index of -1 means a whole-row change.
        /// </summary>
        public event DataGridViewCellEventHandler CellValueChanged;
        /// <summary>
        /// Lets other code raise the change notification under the same rule as the grid handlers:
        /// nothing happens before loaded or without a subscriber.
        /// </summary>
        public void Invoke_CellValueChanged(Object sender, DataGridViewCellEventArgs e)
        {

            if (CellValueChanged == null || !loaded)
                return;
            this.CellValueChanged(this, e);
        }

        private void gridField1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

            if (this.CellValueChanged != null && loaded)
                this.CellValueChanged(this, e);

        }

        /// <summary>
        /// Forwards only rows that are in range and not empty, reported with column -1 and the row
        /// index. Rows from any sender other than a CarePlanGridField are ignored.
        /// </summary>
        private void gridField1_RowsAdded(Object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (sender == null || !(sender is CarePlanGridField))
                return;
            CarePlanGridField cl = (CarePlanGridField)sender;
            if (this.CellValueChanged != null && loaded && e.RowCount > 0 && e.RowIndex >= 0 && e.RowIndex < cl.Rows.Count)
            {
                DataGridViewRow row = cl.Rows[e.RowIndex];
                if (!NORMETODataGridView.rowIsEmpty(row, true)) CellValueChanged(this, new DataGridViewCellEventArgs(-1, e.RowIndex));
            }
        }
        private void gridField1_RowsRemoved(Object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // Row removals that happen while this control or the grid is being disposed are not
            // forwarded, so the owner is not notified during teardown.
            if (this.Disposing || this.IsDisposed || sender == null || !(sender is CarePlanGridField))
                return;
            CarePlanGridField cl = (CarePlanGridField)sender;

            if (cl.Disposing || cl.IsDisposed)
                return;

            if (this.CellValueChanged != null && loaded)
                CellValueChanged(this, new DataGridViewCellEventArgs(-1, e.RowIndex));
        }


        /// <summary>
        /// Forwards the grid's text change as this control's own TextChanged, but only after
        /// loading.
        /// </summary>
        private void gridField1_TextChanged(object sender, EventArgs e)
        {
            if (loaded)
                OnTextChanged(e);
        }
        /// <summary>
        /// The mouse, focus and key handlers pass grid input through as this control's own events,
        /// without the loaded check.
        /// </summary>
        private void gridField1_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }
        private void gridField1_GotFocus(object sender, EventArgs e)
        {
            OnGotFocus(e);
        }

        private void gridField1_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        /// <summary>
        /// Opens the entry under the first selected cell. MultiSelect is off, so that is the
        /// selected row. In edit mode, the popup opens with the editor that matches the entry's
        /// type, loaded with its payload. In read-only mode, an audit log control of the matching
        /// kind is created instead.
        /// </summary>
        private void gridField1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.readOnly && this.ctrlWrap==null)
                return;
            if (this.carePlanGF.SelectedCells != null && this.carePlanGF.SelectedCells.Count > 0)
            {
                DataGridViewCell cell = this.carePlanGF.SelectedCells[0];
                // Without a selection, editindex keeps its previous value, which is -1 unless a
                // previous edit was left open.
                this.editindex = cell.RowIndex;
            }
            // Rows past the end of data, such as an empty new row, open nothing.
            if (editindex >= 0 && editindex < this.data.Count)
            {
                // The popup is shown before the type is matched, so an entry whose type matches
                // none of the branches leaves the popup open with no editor visible.
                if (!this.readOnly)
                {
                    this.hidePanels();
                    this.panelpopup.Visible =true;
                }
                CarePlanData cpData = this.data[editindex];
                AuditLogControl logControl = null;

                if (cpData.type.Equals(CarePlanType.Reason))
                {
                    if (!this.readOnly)
                    {
                        this.reasonUserCtrl.Visible = true;
                        // The payload is cast to the class stored by Save for this type, and the
                        // other branches follow the same rule. An entry whose payload was built
                        // some other way would throw here.
                        MedRecPlanReason reasonData = (MedRecPlanReason)cpData.data;
                        this.reasonUserCtrl.load(reasonData);
                    }
                    else
                        logControl=new CarePlan_ReasonUserCtrl_ALC();
                }
                else if (cpData.type.Equals(CarePlanType.HealthConcern))
                {
                    if (!this.readOnly)
                    {
                        this.healthConcernUserCtrl.Visible = true;
                        MedRecPlanHealthConcern healthConcernData = (MedRecPlanHealthConcern)cpData.data;
                        this.healthConcernUserCtrl.load(healthConcernData);
                    }
                    else
                        logControl = new CarePlan_HealthConcernUserCtrl_ALC();
                }
                else if (cpData.type.Equals(CarePlanType.Goals))
                {
                    if (!this.readOnly)
                    {
                        this.goalsUserCtrl.Visible = true;
                        MedRecPlanProcedure goalsProcedureData = (MedRecPlanProcedure)cpData.data;
                        this.goalsUserCtrl.load(goalsProcedureData);
                    }
                    else
                        logControl = new CarePlan_GoalsUserCtrl_ALC();
                }
                else if (cpData.type.Equals(CarePlanType.Imaging))
                {
                    if (!this.readOnly)
                    {
                        this.imagingUserCtrl.Visible = true;
                        MedRecPlanProcedure imagingProcedureData = (MedRecPlanProcedure)cpData.data;
                        this.imagingUserCtrl.load(imagingProcedureData);
                    }
                    else
                        logControl = new CarePlan_ImagingUserCtrl_ALC();
                }
                else if (cpData.type.Equals(CarePlanType.Instructions))
                {
                    if (!this.readOnly)
                    {
                        this.instructionsUserCtrl.Visible = true;
                        MedRecClinicalInstruction instructionsData = (MedRecClinicalInstruction)cpData.data;
                        this.instructionsUserCtrl.load(instructionsData);
                    }
                    else
                        logControl = new CarePlan_InstructionsUserCtrl_ALC();
                }
                else if (cpData.type.Equals(CarePlanType.Lab))
                {
                    if (!this.readOnly)
                    {
                        this.labUserCtrl.Visible = true;
                        MedRecPlanProcedure labProcedureData = (MedRecPlanProcedure)cpData.data;
                        this.labUserCtrl.load(labProcedureData);
                    }
                    else
                        logControl = new CarePlan_LabUserCtrl_ALC();
                }
                else if (cpData.type.Equals(CarePlanType.Procedure))
                {
                    if (!this.readOnly)
                    {
                        this.procedureUserCtrl.Visible = true;
                        MedRecPlanProcedure procedureProcedureData = (MedRecPlanProcedure)cpData.data;
                        this.procedureUserCtrl.load(procedureProcedureData);
                    }
                    else
                        logControl = new CarePlan_ProcedureUserCtrl_ALC();
                }
                else if (cpData.type.Equals(CarePlanType.Referral))
                {
                    if (!this.readOnly)
                    {
                        this.referralUserCtrl.Visible = true;
                        MedRecPlanReferral referralData = (MedRecPlanReferral)cpData.data;
                        this.referralUserCtrl.load(referralData);
                    }
                    else
                        logControl = new CarePlan_ReferralUserCtrl_ALC();
                }
                else if (cpData.type.Equals(CarePlanType.Medication))
                {
                    if (!this.readOnly)
                    {
                        this.medicationUserCtrl.Visible = true;
                        MedRecPlanMedication medicationData = (MedRecPlanMedication)cpData.data;
                        this.medicationUserCtrl.load(medicationData);
                    }
                    else
                        logControl = new CarePlan_MedicationUserCtrl_ALC();
                }

                // The audit log control gets the entry, the grid and the ctrlWrap context.
                // ctrlWrap is non-null on this path because of the check at the top.
                if (this.readOnly && logControl!=null)
                    logControl.setAndInit(null, null, null, this, this.ctrlWrap.parentColl.dataVersionType, this.ctrlWrap.parentColl, this.ctrlWrap, this.carePlanGF, null, cpData, null);
            }

        }

        /// <summary>
        /// Asks for confirmation, then removes the grid row under the first selected cell. Nothing
        /// happens without a selection or when data is empty.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (this.carePlanGF.SelectedCells != null && this.carePlanGF.SelectedCells.Count > 0 && this.data.Count>0)
            {
                if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Are you sure you want to delete?", "Confirm Delete", MessageBoxButtons.YesNo))
                {
                    int index = this.carePlanGF.SelectedCells[0].RowIndex;
                    // index + 1 <= count is the same as index < count, so a selected empty row
                    // past the last entry is not removed. This method itself removes only the grid
                    // row and does not touch the data list.
                    if (index >= 0 && index + 1 <= this.data.getCount())
                        this.carePlanGF.removeRow(index);
                }
            }

        }


        /// <summary>
        /// Replaces the patient instructions. First every grid row whose first cell equals the name
        /// of CarePlanType.Instructions is removed, then each non-blank string becomes a new
        /// Instructions entry in data and a new grid row. Always returns true. The parameter hides
        /// the field, so the field is reached as this.data, and a null array throws at data.Length.
        /// </summary>
        public bool addPatientInstructions(String[] data)
        {

            int r = 0;
            while (r < carePlanGF.Rows.Count)
            {
                System.Data.DataRow dr = carePlanGF.getRow(r);
                if (dr == null || dr.ItemArray.Length == 0)
                {
                    r++;
                    continue;
                }
                if (Object.Equals(CarePlanType.Instructions.ToString(), dr.ItemArray[0]))//replace previous entries
                {
                    this.carePlanGF.removeRow(r);
                    // Stepping back keeps r on the row that moved into the removed slot. Example:
                    // rows Instr, Goals, Instr — row 0 is removed and r returns to 0, Goals moves
                    // to 1, and the second Instr is then found at index 1 and removed.
                    r--;
                }
                r++;
            }
            for (int i = 0; i < data.Length; ++i)
            {
                // Null, empty and whitespace-only strings are skipped, so no blank instruction
                // entries are created.
                if (data[i] == null || String.IsNullOrEmpty(data[i].Trim()))
                    continue;

                MedRecClinicalInstruction cin = new MedRecClinicalInstruction();
                cin.instructions = data[i];

                CarePlanInstruction c = new CarePlanInstruction();
                c.type = CarePlanType.Instructions;
                c.Instruction = cin;

                this.data.Add(c);
                System.Data.DataRow row = carePlanGF.getNewRow();
                row.ItemArray = new Object[] { CarePlanType.Instructions, cin };
                carePlanGF.addRow(row);
            }


            return true;
        }

        /// <summary>
        /// Detaches all eight grid handlers and disposes the grid before the base disposal. The try
        /// block swallows any exception, for example when carePlanGF was never created because the
        /// UI was not initialized.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try 
		    {
                this.carePlanGF.TextChanged -= new System.EventHandler(this.gridField1_TextChanged);
                this.carePlanGF.GotFocus -= new System.EventHandler(this.gridField1_GotFocus);
                this.carePlanGF.RowsAdded -= new DataGridViewRowsAddedEventHandler(this.gridField1_RowsAdded);
                this.carePlanGF.RowsRemoved -= new DataGridViewRowsRemovedEventHandler(this.gridField1_RowsRemoved);


                this.carePlanGF.CellValueChanged -= new DataGridViewCellEventHandler(this.gridField1_CellValueChanged);
                this.carePlanGF.KeyDown -= new KeyEventHandler(this.gridField1_KeyDown);
                this.carePlanGF.MouseDoubleClick -= new MouseEventHandler(this.gridField1_MouseDoubleClick);
                this.carePlanGF.MouseDown -= new MouseEventHandler(this.gridField1_MouseDown);
                this.carePlanGF.Dispose();
		    }
		    catch (Exception) { }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer container. Dispose disposes it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer layout. The grid is read-only with programmatic edit mode, no multi-select and
        /// no user row deletion, so entries change only through the popup editors, Remove and the
        /// public setters. The popup and panel1 share one rectangle, and the popup starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonReferral = new System.Windows.Forms.Button();
            this.buttonGoals = new System.Windows.Forms.Button();
            this.buttonInstruction = new System.Windows.Forms.Button();
            this.buttonLab = new System.Windows.Forms.Button();
            this.buttonProcedure = new System.Windows.Forms.Button();
            this.buttonImaging = new System.Windows.Forms.Button();
            this.panelpopup = new System.Windows.Forms.Panel();
            this.reasonUserCtrl = new CarePlan_ReasonUserCtrl();
            this.referralUserCtrl = new CarePlan_ReferralUserCtrl();
            this.procedureUserCtrl = new CarePlan_ProcedureUserCtrl();
            this.medicationUserCtrl = new CarePlan_MedicationUserCtrl();
            this.labUserCtrl = new CarePlan_LabUserCtrl();
            this.instructionsUserCtrl = new CarePlan_InstructionsUserCtrl();
            this.imagingUserCtrl = new CarePlan_ImagingUserCtrl();
            this.healthConcernUserCtrl = new CarePlan_HealthConcernUserCtrl();
            this.goalsUserCtrl = new CarePlan_GoalsUserCtrl();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.reasonBtn = new System.Windows.Forms.Button();
            this.healthConcernBtn = new System.Windows.Forms.Button();
            this.medicationBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.controlSizeBarUserCtrl1 = new DORSAREN.ControlSizeBarUserCtrl();
            this.carePlanGF = new CarePlanGridField();
            this.panelpopup.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.carePlanGF)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonReferral
            // 
            this.buttonReferral.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonReferral.Location = new System.Drawing.Point(5, 344);
            this.buttonReferral.Name = "buttonReferral";
            this.buttonReferral.Size = new System.Drawing.Size(100, 23);
            this.buttonReferral.TabIndex = 1;
            this.buttonReferral.Text = "Referral";
            this.buttonReferral.UseVisualStyleBackColor = true;
            this.buttonReferral.Click += new System.EventHandler(this.buttonReferral_Click);
            // 
            // buttonGoals
            // 
            this.buttonGoals.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonGoals.Location = new System.Drawing.Point(534, 316);
            this.buttonGoals.Name = "buttonGoals";
            this.buttonGoals.Size = new System.Drawing.Size(100, 23);
            this.buttonGoals.TabIndex = 2;
            this.buttonGoals.Text = "Goals";
            this.buttonGoals.UseVisualStyleBackColor = true;
            this.buttonGoals.Click += new System.EventHandler(this.buttonGoals_Click);
            // 
            // buttonInstruction
            // 
            this.buttonInstruction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonInstruction.Location = new System.Drawing.Point(428, 316);
            this.buttonInstruction.Name = "buttonInstruction";
            this.buttonInstruction.Size = new System.Drawing.Size(100, 23);
            this.buttonInstruction.TabIndex = 3;
            this.buttonInstruction.Text = "Pt Instruction";
            this.buttonInstruction.UseVisualStyleBackColor = true;
            this.buttonInstruction.Click += new System.EventHandler(this.buttonInstruction_Click);
            // 
            // buttonLab
            // 
            this.buttonLab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonLab.Location = new System.Drawing.Point(216, 316);
            this.buttonLab.Name = "buttonLab";
            this.buttonLab.Size = new System.Drawing.Size(100, 23);
            this.buttonLab.TabIndex = 4;
            this.buttonLab.Text = "Lab Test";
            this.buttonLab.UseVisualStyleBackColor = true;
            this.buttonLab.Click += new System.EventHandler(this.buttonLab_Click);
            // 
            // buttonProcedure
            // 
            this.buttonProcedure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonProcedure.Location = new System.Drawing.Point(110, 316);
            this.buttonProcedure.Name = "buttonProcedure";
            this.buttonProcedure.Size = new System.Drawing.Size(100, 23);
            this.buttonProcedure.TabIndex = 5;
            this.buttonProcedure.Text = "Procedure";
            this.buttonProcedure.UseVisualStyleBackColor = true;
            this.buttonProcedure.Click += new System.EventHandler(this.buttonProcedure_Click);
            // 
            // buttonImaging
            // 
            this.buttonImaging.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonImaging.Location = new System.Drawing.Point(322, 316);
            this.buttonImaging.Name = "buttonImaging";
            this.buttonImaging.Size = new System.Drawing.Size(100, 23);
            this.buttonImaging.TabIndex = 6;
            this.buttonImaging.Text = "Imaging";
            this.buttonImaging.UseVisualStyleBackColor = true;
            this.buttonImaging.Click += new System.EventHandler(this.buttonImaging_Click);
            // 
            // panelpopup
            // 
            this.panelpopup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelpopup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelpopup.Controls.Add(this.reasonUserCtrl);
            this.panelpopup.Controls.Add(this.referralUserCtrl);
            this.panelpopup.Controls.Add(this.procedureUserCtrl);
            this.panelpopup.Controls.Add(this.medicationUserCtrl);
            this.panelpopup.Controls.Add(this.labUserCtrl);
            this.panelpopup.Controls.Add(this.instructionsUserCtrl);
            this.panelpopup.Controls.Add(this.imagingUserCtrl);
            this.panelpopup.Controls.Add(this.healthConcernUserCtrl);
            this.panelpopup.Controls.Add(this.goalsUserCtrl);
            this.panelpopup.Controls.Add(this.buttonSave);
            this.panelpopup.Controls.Add(this.buttonCancel);
            this.panelpopup.Location = new System.Drawing.Point(0, 0);
            this.panelpopup.Name = "panelpopup";
            this.panelpopup.Size = new System.Drawing.Size(899, 373);
            this.panelpopup.TabIndex = 7;
            this.panelpopup.Visible = false;
            // 
            // reasonUserCtrl
            // 
            this.reasonUserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.reasonUserCtrl.AutoScroll = true;
            this.reasonUserCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.reasonUserCtrl.Location = new System.Drawing.Point(0, 0);
            this.reasonUserCtrl.Name = "reasonUserCtrl";
            this.reasonUserCtrl.Size = new System.Drawing.Size(899, 339);
            this.reasonUserCtrl.TabIndex = 10;
            // 
            // referralUserCtrl
            // 
            this.referralUserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.referralUserCtrl.AutoScroll = true;
            this.referralUserCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.referralUserCtrl.Location = new System.Drawing.Point(0, 0);
            this.referralUserCtrl.Name = "referralUserCtrl";
            this.referralUserCtrl.Size = new System.Drawing.Size(899, 339);
            this.referralUserCtrl.TabIndex = 11;
            // 
            // procedureUserCtrl
            // 
            this.procedureUserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.procedureUserCtrl.AutoScroll = true;
            this.procedureUserCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.procedureUserCtrl.Location = new System.Drawing.Point(0, 0);
            this.procedureUserCtrl.Name = "procedureUserCtrl";
            this.procedureUserCtrl.Size = new System.Drawing.Size(899, 339);
            this.procedureUserCtrl.TabIndex = 9;
            // 
            // medicationUserCtrl
            // 
            this.medicationUserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.medicationUserCtrl.AutoScroll = true;
            this.medicationUserCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.medicationUserCtrl.Location = new System.Drawing.Point(0, 0);
            this.medicationUserCtrl.Name = "medicationUserCtrl";
            this.medicationUserCtrl.Size = new System.Drawing.Size(899, 339);
            this.medicationUserCtrl.TabIndex = 8;
            // 
            // labUserCtrl
            // 
            this.labUserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labUserCtrl.AutoScroll = true;
            this.labUserCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labUserCtrl.Location = new System.Drawing.Point(0, 0);
            this.labUserCtrl.Name = "labUserCtrl";
            this.labUserCtrl.Size = new System.Drawing.Size(899, 339);
            this.labUserCtrl.TabIndex = 7;
            // 
            // instructionsUserCtrl
            // 
            this.instructionsUserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.instructionsUserCtrl.AutoScroll = true;
            this.instructionsUserCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.instructionsUserCtrl.Location = new System.Drawing.Point(0, 0);
            this.instructionsUserCtrl.Name = "instructionsUserCtrl";
            this.instructionsUserCtrl.Size = new System.Drawing.Size(899, 339);
            this.instructionsUserCtrl.TabIndex = 5;
            // 
            // imagingUserCtrl
            // 
            this.imagingUserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.imagingUserCtrl.AutoScroll = true;
            this.imagingUserCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.imagingUserCtrl.Location = new System.Drawing.Point(0, 0);
            this.imagingUserCtrl.Name = "imagingUserCtrl";
            this.imagingUserCtrl.Size = new System.Drawing.Size(899, 339);
            this.imagingUserCtrl.TabIndex = 4;
            // 
            // healthConcernUserCtrl
            // 
            this.healthConcernUserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.healthConcernUserCtrl.AutoScroll = true;
            this.healthConcernUserCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.healthConcernUserCtrl.Location = new System.Drawing.Point(0, 0);
            this.healthConcernUserCtrl.Name = "healthConcernUserCtrl";
            this.healthConcernUserCtrl.Size = new System.Drawing.Size(899, 339);
            this.healthConcernUserCtrl.TabIndex = 3;
            // 
            // goalsUserCtrl
            // 
            this.goalsUserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.goalsUserCtrl.AutoScroll = true;
            this.goalsUserCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.goalsUserCtrl.Location = new System.Drawing.Point(0, 0);
            this.goalsUserCtrl.Name = "goalsUserCtrl";
            this.goalsUserCtrl.Size = new System.Drawing.Size(899, 339);
            this.goalsUserCtrl.TabIndex = 2;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(739, 345);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(820, 345);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRemove.Location = new System.Drawing.Point(216, 344);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(100, 23);
            this.buttonRemove.TabIndex = 8;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // reasonBtn
            // 
            this.reasonBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.reasonBtn.Location = new System.Drawing.Point(5, 316);
            this.reasonBtn.Name = "reasonBtn";
            this.reasonBtn.Size = new System.Drawing.Size(100, 23);
            this.reasonBtn.TabIndex = 9;
            this.reasonBtn.Text = "Reason";
            this.reasonBtn.UseVisualStyleBackColor = true;
            this.reasonBtn.Click += new System.EventHandler(this.reasonBtn_Click);
            // 
            // healthConcernBtn
            // 
            this.healthConcernBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.healthConcernBtn.Location = new System.Drawing.Point(640, 316);
            this.healthConcernBtn.Name = "healthConcernBtn";
            this.healthConcernBtn.Size = new System.Drawing.Size(100, 23);
            this.healthConcernBtn.TabIndex = 9;
            this.healthConcernBtn.Text = "Health Concern";
            this.healthConcernBtn.UseVisualStyleBackColor = true;
            this.healthConcernBtn.Click += new System.EventHandler(this.healthConcernBtn_Click);
            // 
            // medicationBtn
            // 
            this.medicationBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.medicationBtn.Location = new System.Drawing.Point(110, 344);
            this.medicationBtn.Name = "medicationBtn";
            this.medicationBtn.Size = new System.Drawing.Size(100, 23);
            this.medicationBtn.TabIndex = 10;
            this.medicationBtn.Text = "Medication";
            this.medicationBtn.UseVisualStyleBackColor = true;
            this.medicationBtn.Click += new System.EventHandler(this.medicationBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.controlSizeBarUserCtrl1);
            this.panel1.Controls.Add(this.carePlanGF);
            this.panel1.Controls.Add(this.medicationBtn);
            this.panel1.Controls.Add(this.reasonBtn);
            this.panel1.Controls.Add(this.buttonReferral);
            this.panel1.Controls.Add(this.buttonRemove);
            this.panel1.Controls.Add(this.buttonLab);
            this.panel1.Controls.Add(this.buttonGoals);
            this.panel1.Controls.Add(this.buttonProcedure);
            this.panel1.Controls.Add(this.buttonInstruction);
            this.panel1.Controls.Add(this.healthConcernBtn);
            this.panel1.Controls.Add(this.buttonImaging);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(899, 373);
            this.panel1.TabIndex = 12;
            // 
            // controlSizeBarUserCtrl1
            // 
            this.controlSizeBarUserCtrl1.Location = new System.Drawing.Point(584, 2);
            this.controlSizeBarUserCtrl1.Name = "controlSizeBarUserCtrl1";
            this.controlSizeBarUserCtrl1.Size = new System.Drawing.Size(156, 19);
            this.controlSizeBarUserCtrl1.TabIndex = 11;
            // 
            // carePlanGF
            // 
            this.carePlanGF.AllowUserToDeleteRows = false;
            this.carePlanGF.AllowUserToOrderColumns = true;
            this.carePlanGF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.carePlanGF.AutoGenerateColumns = false;
            this.carePlanGF.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.carePlanGF.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
            headerCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.carePlanGF.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.carePlanGF.ColumnHeadersHeight = 25;
            this.carePlanGF.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.carePlanGF.DefaultCellStyle = defaultCellStyle;
            this.carePlanGF.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.carePlanGF.GridColor = System.Drawing.Color.Navy;
            this.carePlanGF.Location = new System.Drawing.Point(1, 23);
            this.carePlanGF.MultiSelect = false;
            this.carePlanGF.Name = "carePlanGF";
            this.carePlanGF.ReadOnly = true;
            this.carePlanGF.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.carePlanGF.RowHeadersVisible = false;
            this.carePlanGF.Size = new System.Drawing.Size(898, 288);
            this.carePlanGF.TabIndex = 0;
            this.carePlanGF.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridField1_CellValueChanged);
            this.carePlanGF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridField1_KeyDown);
            this.carePlanGF.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gridField1_MouseDoubleClick);
            this.carePlanGF.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridField1_MouseDown);
            // 
            // CarePlan
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelpopup);
            this.Name = "CarePlan";
            this.Size = new System.Drawing.Size(899, 373);
            this.panelpopup.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.carePlanGF)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Public so the owner can reach the grid directly, and the same object the gridField
        /// property returns.
        /// </summary>
        public CarePlanGridField carePlanGF;
        private System.Windows.Forms.Button buttonReferral;
        private System.Windows.Forms.Button buttonGoals;
        private System.Windows.Forms.Button buttonInstruction;
        private System.Windows.Forms.Button buttonLab;
        private System.Windows.Forms.Button buttonProcedure;
        private System.Windows.Forms.Button buttonImaging;
        /// <summary>
        /// Overlay holding the nine editors plus Save and Cancel. Making it visible hides the grid
        /// and the kind buttons beneath it.
        /// </summary>
        private System.Windows.Forms.Panel panelpopup;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button reasonBtn;
        private System.Windows.Forms.Button healthConcernBtn;
        private System.Windows.Forms.Button medicationBtn;
        private CarePlan_ReferralUserCtrl referralUserCtrl;
        private CarePlan_ReasonUserCtrl reasonUserCtrl;
        private CarePlan_ProcedureUserCtrl procedureUserCtrl;
        private CarePlan_MedicationUserCtrl medicationUserCtrl;
        private CarePlan_LabUserCtrl labUserCtrl;
        private CarePlan_InstructionsUserCtrl instructionsUserCtrl;
        private CarePlan_ImagingUserCtrl imagingUserCtrl;
        private CarePlan_HealthConcernUserCtrl healthConcernUserCtrl;
        private CarePlan_GoalsUserCtrl goalsUserCtrl;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Placed at the top of panel1 above the grid, and given this control as its parent in the
        /// constructor and init.
        /// </summary>
        private DORSAREN.ControlSizeBarUserCtrl controlSizeBarUserCtrl1;
    }
}
