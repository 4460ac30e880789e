/*
 * Shows one patient's observations in a list and lets the user add or edit them, or change their
 * result status. A single shared form is kept in a static field: show() builds it on first call,
 * and on later calls gives it a new patient and date range and reloads it in place. Closing the
 * form clears that field, so the next show() builds a new one. Loaded rows and rows coming back
 * from the repPage_obsAdd dialog both pass through codeAdded_Target, which replaces any row with
 * the same fid. Status changes are serialized and written back through admin.updateEhrFile, and
 * then the row is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using VelteRix;

using normeto.libs;

namespace Callaren
{
    public class repPage_obsList : Form
    {
        #region Fields
        private NORMETOAdmin admin;
        private Patient pat;
        /// <summary>
        /// Audit wrapper returned by getPatient together with pat; reload passes it to
        /// convertAndAdd to log that the patient name was displayed.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapPat;

        private DataSet DS = new DataSet();
        private DataTable DT = new DataTable();

        /// <summary>
        /// Both dates are set together by setMembers: either the bounds of one calendar day or both
        /// null. They are passed unchanged to getObservations.
        /// </summary>
        private DateTime? startDate;
        private DateTime? endDate;

        static List<string> codes;

        /// <summary>
        /// Event fired when an ObsCode is added
        /// CodeAdded_Target for event
        /// </summary>
        EventHandler<ObsCodeAddedEventArgs> codeAdded;
        /// <summary>
        /// The one open instance; show() assigns it and this_FormClosing sets it back to null.
        /// </summary>
        static repPage_obsList obsListForm;

        private Button changeStatusBtn;
        private ComboBox changeStatusComboBox;
        private Label lblPatName;
        private Label label1;
        private ListView obsListView;
        private Button button1;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader18;
        #endregion

        #region methods
        /// <summary>
        /// Passes a null date, so setMembers clears any day range left from an earlier call.
        /// </summary>
        public static void show(NORMETOAdmin admin, int acctid)
        {
            show(admin, acctid, null);
        }

        /// <summary>
        /// If the form is already open, no second window is made: setMembers replaces admin,
        /// patient and dates, and reload refills the list and brings the form to the front. Either
        /// way the shared instance is returned.
        /// </summary>
        public static repPage_obsList show(NORMETOAdmin admin, int acctid, DateTime? date)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (obsListForm == null)
            {
                obsListForm = new repPage_obsList(admin, acctid, date);
                NORMETOControl.SafeInvoke(obsListForm, new MethodInvoker(() =>
                {
                    obsListForm.Show();
                    obsListForm.BringToFront();
                }), true);
            }
            else
            {
                obsListForm.setMembers(admin, acctid, date);
                obsListForm.reload();
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));

            return obsListForm;
        }
        #endregion

        private IContainer components = null;

        #region Constructor, Initialize, Dispose

        /// <summary>
        /// InitializeComponent must run first because reload writes to lblPatName and obsListView.
        /// setEventHandlers runs last, so codeAdded is still null during the first reload; that is
        /// fine because reload calls codeAdded_Target directly.
        /// </summary>
        private repPage_obsList(NORMETOAdmin admin, int acctid, DateTime? date)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            InitializeComponent();

            setMembers(admin, acctid, date);
            reload();
            setEventHandlers();

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// baseclass method
        /// dispose of dynamically allocated resources, etc.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #endregion

        #region Datagrid setup

        /// <summary>
        /// Fetches the patient through admin and widens a given date to its whole day. For example,
        /// a date at 15:30 becomes a start of 00:00:00 and an end of 23:59:59 on the same day.
        /// </summary>
        private void setMembers(NORMETOAdmin admin, int acctid, DateTime? date)
        {
            this.admin = admin;
            this.pat = admin.getPatient(acctid, out alAddWrapPat);
            if (date.HasValue)
            {
                this.startDate = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, 0, 0, 0);
                this.endDate = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, 23, 59, 59);
            }
            else
            {
                this.startDate = null;
                this.endDate = null;
            }
        }

        /// <summary>
        /// Each call logs two audit view actions, one for the name and one for the observations, so
        /// reloading the same form logs them again.
        /// </summary>
        private void reload()
        {
            AuditLog_RecordAction.convertAndAdd(alAddWrapPat, NORMETOAdmin.DataActionType.View,
                "Displaying Patient name",
                new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.VitalSigns }, null);
            // The label reads as "Last, First Middle", and it ends with a trailing space when the
            // middle name is empty.
            lblPatName.Text = pat.patient_last_name + ", " + pat.patient_first_name + " " + pat.patient_middle_name;

            // get all the observations
            AuditLog_RecordAction.AddWrapper alAddObs;

            List<Observation> obsList = admin.getObservations(pat.acctid, startDate, endDate, out alAddObs);
            AuditLog_RecordAction.convertAndAdd2(alAddObs, NORMETOAdmin.DataActionType.View, "Displaying", "in list");

            // clear the list
            obsListView.Items.Clear();

            // add all the observations to the list view
            foreach (Observation observation in obsList)
            {
                // existing is true, so each observation removes any row with its fid before being
                // added. The list was just cleared, so this only matters when obsList holds two
                // observations with the same fid: then only the later one stays.
                ObsCodeAddedEventArgs eventArgs = new ObsCodeAddedEventArgs(observation, true);
                codeAdded_Target(this,eventArgs);             
            }
            
            this.Visible = true;
            this.BringToFront();
        }

        /// <summary>
        /// Wires the close, double-click and selection handlers. It also builds the codeAdded
        /// delegate that both dialog openers hand to repPage_obsAdd so the dialog can push results
        /// back into this list.
        /// </summary>
        private void setEventHandlers()
        {
            FormClosing += new FormClosingEventHandler(this_FormClosing);
            obsListView.DoubleClick += new EventHandler(obsListView_DoubleClick);
            obsListView.SelectedIndexChanged += new EventHandler(obsListView_SelectedIndexChanged);
            codeAdded = new EventHandler<ObsCodeAddedEventArgs>(codeAdded_Target);
        }

        /// <summary>
        /// when the form is closed, clear the stored form reference
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void this_FormClosing(object sender, FormClosingEventArgs e)
        {            
            // Dropping the static reference makes the next show() call create a new form instead
            // of reusing this closed one.
            obsListForm = null;
        }


        /// <summary>
        /// New rows are always appended at the end. When e.existing is set, rows sharing the
        /// observation's fid are removed first, so an edited observation replaces its old row
        /// instead of appearing twice.
        /// </summary>
        public void codeAdded_Target(Object sender, ObsCodeAddedEventArgs e)
        {
            if (e.existing)
                RemoveMatchingObsFromListView(e.observation);

            AddObsToListView(e.observation);
        }



        /// <summary>
        /// Wired to button1 ("Add Observation"). It opens the dialog modally with no observation
        /// and passes codeAdded so that what is saved can be added to this list.
        /// </summary>
        private void saveBtn_Click(object sender, System.EventArgs e)
        {
            repPage_obsAdd.Settings settings = new repPage_obsAdd.Settings();
            settings.parentType = Observation.ParentType.None;
            repPage_obsAdd obsAdd = new repPage_obsAdd(settings, codeAdded, null, pat.acctid);
            obsAdd.ShowDialog();
        }

        /// <summary>
        /// Opens the same modal dialog as saveBtn_Click, but with the Observation kept in the first
        /// selected row's Tag, so the dialog starts from that record.
        /// </summary>
        private void obsListView_DoubleClick(Object sender, EventArgs e)
        {
            if(sender is ListView)
            {
                repPage_obsAdd.Settings settings = new repPage_obsAdd.Settings();
                settings.parentType = Observation.ParentType.None;
                ListView list = (ListView)sender;
                Observation obs = (Observation)list.SelectedItems[0].Tag;
                repPage_obsAdd obsAdd = new repPage_obsAdd(settings, codeAdded, obs, pat.acctid);
                obsAdd.ShowDialog();
            }
            
        }



        #endregion


        /// <summary>
        /// Changes the Observation held in the selected row's Tag in place, then persists it. The
        /// combo text maps to a one-letter code: Admitting to A, Working to W, Final to F.
        /// </summary>
        private void changeStatusBtn_Click(object sender, EventArgs e)
        {
            if(sender is Button)
            {
                if(obsListView.SelectedItems.Count > 0)
                {
                    Observation obs = (Observation)(obsListView.SelectedItems[0].Tag);
                    String newStatus = (String)(changeStatusComboBox.SelectedItem);
                    bool changed = false;


                    // For example, choosing "Final" while the status is 'W' sets 'F' and changed
                    // becomes true. Choosing the status the row already has, or any text not
                    // listed, changes nothing and writes nothing.
                    switch (newStatus)
                    {
                        case "Admitting":
                            if(obs.ResultStatus != 'A')
                            {
                                obs.ResultStatus = 'A';
                                changed = true;
                            }
                            break;
                        case "Working":
                            if(obs.ResultStatus != 'W')
                            {
                                obs.ResultStatus = 'W';
                                changed = true;
                            }
                            break;
                        case "Final":
                            if (obs.ResultStatus != 'F')
                            {
                                obs.ResultStatus = 'F';
                                changed = true;
                            }
                            break;
                        default:
                            break;
                    }

                    if(changed)
                    {
                        // Persists the whole observation: it is serialized to a string, converted
                        // to bytes and stored under its fid as an observation file for this
                        // patient.
                        admin.updateEhrFile(obs.fid, normeto.libs.Wrapper.StrToByteArray(normeto.libs.NORMETOAdmin.Serialize<Observation>(obs)),
                            Wrapper.filenumberObservation, NORMETOAdmin.DataViewType.Observation, pat.acctid);

                        // The selected row is removed and a rebuilt one is appended, so the edited
                        // observation moves to the bottom of the list.
                        obsListView.Items.Remove(obsListView.SelectedItems[0]);
                        AddObsToListView(obs);
                    }
                }
                
            }
        }

        /// <summary>
        /// The status button and combo start disabled in InitializeComponent and are enabled only
        /// while at least one row is selected. This keeps changeStatusBtn_Click from acting with no
        /// selection.
        /// </summary>
        private void obsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(sender is ListView)
            {
                ListView casted = (ListView)sender;
                if(casted.SelectedItems.Count == 0)
                {
                    this.changeStatusBtn.Enabled = false;
                    this.changeStatusComboBox.Enabled = false;
                }
                else
                {
                    this.changeStatusBtn.Enabled = true;
                    this.changeStatusComboBox.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Copies the list element by element into a new array of the same length; an empty list
        /// gives an empty array.
        /// </summary>
        public string[] convertStringListToArray(List<string> list)
        {
            string[] array = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
                array[i] = list[i];

            return array;
        }


        /// <summary>
        /// Builds the eight cell strings in the same order as the eight columns set up in
        /// InitializeComponent, then stores obs in the row Tag for later edits and status changes.
        /// </summary>
        public void AddObsToListView(Observation obs)
        {
            string[] keywords = new string[8];
            ListViewItem item;
            for (int i = 0; i < 8; i++)
            {

                // Each cell has its own try, so an exception such as a null Identifier blanks only
                // that cell and the rest of the row is still filled.
                try
                {
                    switch (i)
                    {
                        case 0: //  Identifier                            
                            if (!string.IsNullOrEmpty(obs.Identifier.Identifier))
                                keywords[i] = obs.Identifier.Identifier;
                            else keywords[i] = "";
                            break;
                        case 1: // NameOfCodingSystem
                            if (!string.IsNullOrEmpty(obs.Identifier.NameOfCodingSystem))
                                keywords[i] = obs.Identifier.NameOfCodingSystem;
                            else keywords[i] = "";
                            break;
                        case 2: // TEXT
                            if (!string.IsNullOrEmpty(obs.Identifier.Text))
                                keywords[i] = obs.Identifier.Text;
                            else keywords[i] = "";
                            break;
                        case 3: // Date Time   
                            if (obs.DateTime.HasValue)
                                keywords[i] = obs.DateTime.Value.ToString("yyyy/MM/dd");
                            else keywords[i] = "";
                            break;
                        case 4: // Original Text 
                            if (!string.IsNullOrEmpty(obs.Identifier.OriginalText))
                                keywords[i] = obs.Identifier.OriginalText;
                            else keywords[i] = "";
                            break;
                        case 5: // numeric value                            
                            // When Nm is null this cell is left null instead of being set to an
                            // empty string as the other cells are.
                            if (obs.ObservationValue.Nm != null)
                                if (!string.IsNullOrEmpty(obs.ObservationValue.Nm.NumericValue.ToString()))
                                    keywords[i] = obs.ObservationValue.Nm.NumericValue.ToString();
                            break;
                        case 6: // Units                            
                            bool addedUnis = false;
                            if (obs.Units != null)
                            {
                                if (!string.IsNullOrEmpty(obs.Units.Text))
                                {
                                    keywords[i] = obs.Units.Text;
                                    addedUnis = true;
                                }
                            }
                            if (!addedUnis)
                                keywords[i] = "";
                            break;
                        case 7: // Result Status                            
                            // Shows the one-letter code that changeStatusBtn_Click writes, for
                            // example F for Final.
                            if (!string.IsNullOrEmpty(obs.ResultStatus.ToString()))
                                keywords[i] = obs.ResultStatus.ToString();
                            else keywords[i] = "";
                            break;
                        default:
                            keywords[i] = "";
                            break;
                    }
                }
                catch (Exception)
                {
                    keywords[i] = "";
                }

            }

            item = new ListViewItem(keywords);
            item.Tag = obs;

            obsListView.Items.Add(item);

        }

        /// <summary>
        /// Matches by fid, not by object reference, so a copy of an observation returned by the
        /// dialog still finds its row. Rows whose Tag is not an Observation are skipped.
        /// </summary>
        private void RemoveMatchingObsFromListView(Observation obs)
        {
            foreach (ListViewItem i in obsListView.Items)  // This item will be my ListView item to iterate throught the items
            {
                if (i.Tag is Observation)  // If i.Tag is the object type that you want
                {
                    Observation obsInQuestion = (Observation)i.Tag; // The set up a new variable to deal with it.
                    if (obsInQuestion.fid.Equals(obs.fid)) // If the object declared properties are equal to...
                        i.Remove(); // Remove
                }
            }
        }

        /// <summary>
        /// Column order here must stay in step with the case indices in AddObsToListView. The combo
        /// item texts must match the switch cases in changeStatusBtn_Click exactly, or a chosen
        /// status is ignored.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_obsList));
            this.changeStatusBtn = new System.Windows.Forms.Button();
            this.changeStatusComboBox = new System.Windows.Forms.ComboBox();
            this.lblPatName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.obsListView = new System.Windows.Forms.ListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // changeStatusBtn
            // 
            this.changeStatusBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.changeStatusBtn.Enabled = false;
            this.changeStatusBtn.Location = new System.Drawing.Point(884, 505);
            this.changeStatusBtn.Name = "changeStatusBtn";
            this.changeStatusBtn.Size = new System.Drawing.Size(140, 32);
            this.changeStatusBtn.TabIndex = 16;
            this.changeStatusBtn.Text = "Change Status";
            this.changeStatusBtn.UseVisualStyleBackColor = true;
            this.changeStatusBtn.Click += new System.EventHandler(this.changeStatusBtn_Click);
            // 
            // changeStatusComboBox
            // 
            this.changeStatusComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.changeStatusComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.changeStatusComboBox.Enabled = false;
            this.changeStatusComboBox.FormattingEnabled = true;
            this.changeStatusComboBox.Items.AddRange(new object[] {
            "Admitting",
            "Working",
            "Final"});
            this.changeStatusComboBox.Location = new System.Drawing.Point(884, 475);
            this.changeStatusComboBox.Name = "changeStatusComboBox";
            this.changeStatusComboBox.Size = new System.Drawing.Size(140, 21);
            this.changeStatusComboBox.TabIndex = 15;
            // 
            // lblPatName
            // 
            this.lblPatName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPatName.AutoSize = true;
            this.lblPatName.Font = new System.Drawing.Font("Arial", 12F);
            this.lblPatName.Location = new System.Drawing.Point(462, 46);
            this.lblPatName.Name = "lblPatName";
            this.lblPatName.Size = new System.Drawing.Size(121, 18);
            this.lblPatName.TabIndex = 12;
            this.lblPatName.Text = "<Patient Name>";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 15.75F);
            this.label1.Location = new System.Drawing.Point(435, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(196, 24);
            this.label1.TabIndex = 11;
            this.label1.Text = "Observation History";
            // 
            // obsListView
            // 
            this.obsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.obsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader18});
            this.obsListView.FullRowSelect = true;
            this.obsListView.GridLines = true;
            this.obsListView.HideSelection = false;
            this.obsListView.Location = new System.Drawing.Point(4, 85);
            this.obsListView.Name = "obsListView";
            this.obsListView.Size = new System.Drawing.Size(1020, 384);
            this.obsListView.TabIndex = 10;
            this.obsListView.UseCompatibleStateImageBehavior = false;
            this.obsListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Code";
            this.columnHeader10.Width = 80;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Code Type";
            this.columnHeader11.Width = 100;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Description";
            this.columnHeader12.Width = 152;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Date";
            this.columnHeader13.Width = 98;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Text Value";
            this.columnHeader14.Width = 191;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Numeric Value";
            this.columnHeader15.Width = 84;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Units";
            this.columnHeader16.Width = 98;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Result Status";
            this.columnHeader18.Width = 103;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(12, 506);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(140, 32);
            this.button1.TabIndex = 20;
            this.button1.Text = "Add Observation";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // repPage_obsList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1029, 550);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.changeStatusBtn);
            this.Controls.Add(this.changeStatusComboBox);
            this.Controls.Add(this.lblPatName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.obsListView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1045, 589);
            this.Name = "repPage_obsList";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    /// <summary>
    /// Event argument class for code added event
    /// </summary>
    public class ObsCodeAddedEventArgs : EventArgs
    {
        /// <summary>
        /// The observation to add as a row.
        /// </summary>
        public Observation observation;
        /// <summary>
        /// When true, codeAdded_Target first removes rows with this observation's fid.
        /// </summary>
        public bool existing;

        public ObsCodeAddedEventArgs(Observation _observation, bool _existing)
        {
            observation = _observation;
            existing = _existing;
            
        }
    }
}
