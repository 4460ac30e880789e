/*
 * A Windows Forms dialog that attaches one or more local files to a patient account, with options
 * to keep only the file's location, delete the local copy, flag it as a patient-specific education
 * resource and publish it to the web portal. The shorter constructors all funnel into the
 * eleven-parameter one, which applies the lock and hide flags, fills the type list and description
 * menu from admin defaults, and then shows the form. Browse leaves either one path in the text box
 * or an array of paths in its Tag. The add handler prefers that Tag, creates a File record per
 * path, and optionally uploads it and deletes the local copy. The upload button reuses that
 * handler with the string "upload" as sender, and any success raises eh or reloads the main view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
	/// <summary>
	/// Summary description for pu: form.
	/// </summary>
	public class add_file_pu : Form
	{
	/// <summary>
	/// Account the files are attached to; when it is 0 the record-creation call is skipped but the
	/// path still counts as a success.
	/// </summary>
	private int acctid;
    /// <summary>
    /// Set true once any path is recorded; later failing paths do not reset it.
    /// </summary>
    public bool success;
    private Button button1;
    /// <summary>
    /// Record built for the most recent path, or null after a failed create or an exception.
    /// </summary>
    public normeto.libs.File file;
    public TextBox filePathAndNameTB;
    private Label label1;
    private Label label2;
    private Button button2;
    private TextBox textBox1;
    public CheckBox deleteLocalCopyFileCB;
    private CheckBox storeFileLocationCB;
    private ComboBox typeCmbBx;
    private Label label3;
    private Label label4;
    private LinkLabel linkLabel1;
    /// <summary>
    /// Called once after a successful add; when null, admin.reloadMP() runs instead.
    /// </summary>
    public EventHandler eh;
    private normeto.libs.NORMETOAdmin admin;
    private OpenFileDialog openFileDialog1;
    private Button button3;
    private Label label5;
    private TextBox txtDate;
    private string type;
    private bool forcePathAndName;
    private bool allowDeleteLocal;
    /// <summary>
    /// Passed to each File record, with null sent as 0.
    /// </summary>
    private Int32? misc;
    public CheckBox isPatientSpecificEducationResourceCB;
    private DateTimePicker patientSpecificEducationResourceIdentifiedDTP;
    private System.ComponentModel.Container components;
    /// <summary>
    /// Timestamp stamped on new records; starts as the time the form was built and is replaced by
    /// updateDate.
    /// </summary>
    private DateTime dateUsed;

        public add_file_pu(normeto.libs.NORMETOAdmin admin, int acctid) : this(admin, acctid, null) { }
        public add_file_pu(normeto.libs.NORMETOAdmin admin, int acctid, EventHandler _eh) : this(admin, acctid, null, "", null, false, true, false, false, false, _eh) { }


        public add_file_pu(normeto.libs.NORMETOAdmin admin, int acctid, string path, EventHandler _eh) : this(admin, acctid, null, path, null, false, true, false, false, false, _eh) { }
        public add_file_pu(normeto.libs.NORMETOAdmin admin, int acctid, string path, bool showDialog, EventHandler _eh) : this(admin, acctid, null, path, null, false, true, false, false, showDialog, _eh) { }

        /// <summary>
        /// Each flag changes the checkboxes only after InitializeComponent has created them, so the
        /// designer defaults are overwritten here.
        /// </summary>
        public add_file_pu(normeto.libs.NORMETOAdmin admin, int acctid, Int32? misc, string path, string type, bool forcePathAndName, bool allowDeleteLocal, bool forceStoreInDB, bool forceDeleteLocal, bool showDialog, EventHandler _eh)
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            components = null;
            this.acctid = acctid;
            this.misc = misc;
    	   eh = _eh;
    	   this.admin = admin;
           this.type = type;
           this.forcePathAndName = forcePathAndName;
           this.allowDeleteLocal = allowDeleteLocal;
           success = false;
    	   file = null;
           InitializeComponent();
           CrystalGUI.updateGUIcolors(this);
           if (forcePathAndName)
               filePathAndNameTB.ReadOnly = true;

           if (!allowDeleteLocal)
           {
               // The handler is removed before Checked is set so that the change does not run the
               // exclusion rule and clear storeFileLocationCB.
               deleteLocalCopyFileCB.CheckedChanged -= checkBox1_CheckedChanged;
               deleteLocalCopyFileCB.Checked = false;
               deleteLocalCopyFileCB.Visible = false;
               deleteLocalCopyFileCB.Enabled = false;
           }


           if (forceDeleteLocal)
           {
               deleteLocalCopyFileCB.CheckedChanged -= checkBox1_CheckedChanged;
               deleteLocalCopyFileCB.Checked = true;
               deleteLocalCopyFileCB.Visible = true;
               deleteLocalCopyFileCB.Enabled = false;
           }

           // With the location box hidden and unchecked, the 8 MB limit in the add handler always
           // applies.
           if (forceStoreInDB)
           {
               storeFileLocationCB.CheckedChanged -= checkBox2_CheckedChanged;
               storeFileLocationCB.Checked = false;
               storeFileLocationCB.Visible = false;
               storeFileLocationCB.Enabled = false;
           }

            AuditLog_RecordAction.AddWrapper aw = null;
            Text = $"Add File To {admin.getPatientName(acctid, out aw)}";
            AuditLog_RecordAction.convertAndAdd2(aw, normeto.libs.NORMETOAdmin.DataActionType.View,  "Displaying",  "in Form Title Bar");

            // The company's saveLocal setting decides this box's state here: saveLocal false
            // leaves it checked.
            deleteLocalCopyFileCB.Checked = !admin.getComp().saveLocal;
            filePathAndNameTB.Text = path;
            // Moving the caret to the end keeps the file name visible when a long path overflows
            // the box.
            filePathAndNameTB.SelectionStart = filePathAndNameTB.TextLength;
            filePathAndNameTB.ScrollToCaret();
    	   // A fixed type shows as the only item in a disabled combo, so the user cannot change
    	   // it.
    	   if (!string.IsNullOrEmpty(type))
    	   {
    		   typeCmbBx.Enabled = false;
    		   typeCmbBx.Items.Add(type);
               typeCmbBx.SelectedItem = type;
    	   }
    	   else
    	   {
    		   // desc[0] holds type names and desc[1] holds description phrases; a leading "*"
    		   // marks the default type.
    		   string[][] desc = admin.readFilesDefaults();
    		   for(int i = 0; i < desc[0].Length; i++)
    		   {
    			   if(desc[0][i].StartsWith("*"))
    			   {
                        typeCmbBx.Items.Add(desc[0][i].Substring(1));
                        // Items are added in array order, so index i is the stripped entry; with
                        // {"Lab","*Xray"} the items are Lab and Xray and index 1 is selected. If
                        // several entries are starred, the last one wins.
                        typeCmbBx.SelectedIndex = i;
    			   }
    			   else
    				typeCmbBx.Items.Add(desc[0][i]);
    		   }
    		   // Each default description becomes a right-click item on the description box, and
    		   // cm_click appends its text.
    		   ContextMenuStrip mnu = new ContextMenuStrip();
    		   for(int i = 0; i < desc[1].Length; i++)
    		   {
    		     mnu.Items.Add(desc[1][i]);
    	         mnu.Items[mnu.Items.Count - 1].Click += cm_click;
    		   }
    		   textBox1.ContextMenuStrip = mnu;
    	   }
           dateUsed = DateTime.Now;
           txtDate.Text = normeto.libs.NORMETOAdmin.displayDate(dateUsed);

           patientSpecificEducationResourceIdentifiedDTP.Value = dateUsed;
           TopLevel = true;
           TopMost = true;
           // ShowDialog blocks until the form closes, so in that case the "end" log is written
           // only after the dialog is dismissed.
           if (showDialog)
           {
               normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "ShowDialog();"));
               ShowDialog();
           }
           else
           {
               Show();
               BringToFront();
               Focus();
           }
           normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
		normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
	}








	private void add_file_pu_Load(object sender, EventArgs e)
	{
    
	}


    /// <summary>
    /// Works through each selected path in turn: it validates the path, applies the size rule,
    /// creates the record, then optionally uploads it and deletes the local copy.
    /// </summary>
    private void button1_Click_1(object sender, EventArgs e)
    {
        // True only when button3 passes the literal string; a real Button sender gives false.
        bool uploadFile = object.Equals("upload", sender);
        try
        {
            string[] paths;
            // A multi-file selection lives in Tag while the text shows a placeholder, so Tag is
            // checked first.
            if (filePathAndNameTB.Tag is string[])
                paths = (string[])(filePathAndNameTB.Tag);
            else
                paths = new string[] { filePathAndNameTB.Text };

            #region Send the files
            for (int i = 0; i < paths.Length; i++)
            {
                string path = paths[i];
                // Blank and missing paths are reported and skipped, and the loop goes on to the
                // next path.
                if (string.Equals(path, ""))
                {
                    Logger.MessageBoxShow("Location is blank!");
                }
                else if (!System.IO.File.Exists(path))
                {
                    Logger.MessageBoxShow("File Not Found");
                }
                else
                {
                    System.IO.FileInfo f = new System.IO.FileInfo(path);
                    string des = textBox1.Text;

                    if (!storeFileLocationCB.Checked)
                    {
                        // 8388608 bytes is 8 × 1024 × 1024. A 9,000,000-byte file stored in the
                        // database is refused unless allowLocalLargeFileUpload is set, and it is
                        // skipped without marking success.
                        if (8388608 < f.Length && !IniSettings.GetIniValue<bool>(IniSettings.Settings.allowLocalLargeFileUpload))
                        {
                            Logger.MessageBoxShow("Files larger than 8 megabytes (MBs) cannot be stored within the database.", "File is too large");
                            continue;
                        }
                    }

                    int passMisc = misc ?? 0;
                    // The location flag is passed as 1 when storeFileLocationCB is checked and 0
                    // otherwise.
                    file = new normeto.libs.File(0, 0, acctid, passMisc, f.Name, des, dateUsed, typeCmbBx.Text, storeFileLocationCB.Checked ? 1 : 0, path);
                    ((normeto.libs.NORMETOObject)file).locid = normeto.libs.NORMETOAdmin.Admin.locid;
                    ((normeto.libs.NORMETOObject)file).empid = normeto.libs.NORMETOAdmin.Admin.getCurrentEmpid();
                    // The identified date is copied only when the box is checked; otherwise the
                    // File keeps its own defaults for both fields.
                    if (isPatientSpecificEducationResourceCB.Checked)
                    {
                        file.identifiedAsPatientSpecificEducationResource = isPatientSpecificEducationResourceCB.Checked;
                        file.identifiedAsPatientSpecificEducationResourceDate = patientSpecificEducationResourceIdentifiedDTP.Value;
                    }

                    // The && short-circuits, so with acctid 0 nothing is created and the else
                    // branch runs as a success.
                    if (acctid != 0 && !admin.createOtherFile(file, IniSettings.GetIniValue<bool>(IniSettings.Settings.allowLocalLargeFileUpload)))
                    {
                        file = null;
                        Logger.MessageBoxShow("Error:  File was unable to be Uploaded.  Please make sure the file is not locked and the filename is not excessively long");
                    }
                    else
                    {
                        if (uploadFile)
                        {
                            int? doctorEmpid = null;
                            int? copySenderEmpid = null;

                            // A separate copy goes into attempt by ref, so the ownership step can
                            // shift the upload timestamp without changing dateUsed.
                            DateTime inserted = new DateTime(dateUsed.Year, dateUsed.Month, dateUsed.Day, dateUsed.Hour, dateUsed.Minute, dateUsed.Second, dateUsed.Millisecond);
                            normeto.libs.doctorOwnershipAssignment.attempt(acctid, out doctorEmpid, out copySenderEmpid, ref inserted);

                            int wfStatus = -1;

                            // wfStatus comes back from the upload and is stored in the
                            // education-resource record below. On success, the file row is marked
                            // uploaded using the same inserted time.
                            if (admin.uploadWebFiles(null, acctid, path, file.description, inserted, copySenderEmpid.Value, doctorEmpid.Value, out wfStatus))
                            {
                                admin.updatepatFile_uploadedForPatient(file.fid, true, inserted);

                                if (file.identifiedAsPatientSpecificEducationResource)
                                {
                                    normeto.libs.MU.MeaningfulUse_Record_File mu = new normeto.libs.MU.MeaningfulUse_Record_File(doctorEmpid.Value, copySenderEmpid.Value, acctid, inserted, normeto.libs.MU.MeaningfulUse_Record.DataType.ProviderGavePatientOrAuthRepAccessToData, normeto.libs.MU.MeaningfulUse_Record_File.DestFileTableType.FileDataInfo_PatientPortal, wfStatus, 0, false, file.identifiedAsPatientSpecificEducationResource);

                                    ((normeto.libs.NORMETOObject)mu).sqlInsert<normeto.libs.MU.MeaningfulUse_Record>(true);
                                }
                                admin.addUserLog((short)33, (short)10, file.filename, (short)2, acctid);

                                CustomMessageBox.ShowBox("File Uploaded", "Uploaded");
                            }
                            else CustomMessageBox.ShowBox("Error", "Unable to Upload File. Check internet connection.");
                        }

                        // Deletion happens only after the record exists. If the delete fails, the
                        // exception is shown but the path still counts as a success.
                        if (deleteLocalCopyFileCB.Checked)
                        {
                            try
                            {
                                System.IO.File.Delete(path);
                            }
                            catch (Exception x)
                            {
                                Logger.MessageBoxShow(new StringBuilder().Append("Unable to delete file : ").Append(x).ToString(), "Local File Not Deleted");
                            }
                        }
                        success = true;
                    }
                }
            }
            #endregion
            // The callback or reload runs once after all paths, not once per file.
            if (success)
            {
                if (eh != null)
                {
                    eh(this, null);
                }
                else
                {
                    admin.reloadMP();
                }
                if (sender != null)
                    Close();
            }
        }
        catch (Exception x)
        {
            // Any exception aborts the remaining paths, clears file and closes the form.
            Logger.MessageBoxShow("Error:" + x);
            file = null;
            if (sender != null)
                Close();
        }
    }
    /// <summary>
    /// If the dialog throws, it is retried once with the initial directory set to the Desktop
    /// folder's parent. That directory is then cleared so later opens are unaffected.
    /// </summary>
    private void button2_Click(object sender, EventArgs e)
	{
        DialogResult dr = DialogResult.Cancel;
        try
        {
            dr = openFileDialog1.ShowDialog();
        }
        catch (Exception)
        {
            openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName( Environment.GetFolderPath(Environment.SpecialFolder.Desktop) );
            dr = openFileDialog1.ShowDialog();
            openFileDialog1.InitialDirectory = "";
        }
        if (dr.Equals(DialogResult.OK))
        {
            if (openFileDialog1.FileNames.Length == 0)
                return;
            // Several files disable the box and park the paths in Tag. A single file clears Tag so
            // an earlier array is not reused by the add handler.
            if(1 < openFileDialog1.FileNames.Length)
            {
                filePathAndNameTB.Text = "Mulitple Files";
                filePathAndNameTB.Enabled = false;
                string[] paths = new string[openFileDialog1.FileNames.Length];
                for (int i = 0; i < paths.Length; i++)
                    paths[i] = openFileDialog1.FileNames[i];
                filePathAndNameTB.Tag = paths;
            }
            else
            {
                filePathAndNameTB.Enabled = true;
                filePathAndNameTB.Tag = null;
                filePathAndNameTB.Text = openFileDialog1.FileName;
            }
            textBox1.Focus();
        }
	}

    /// <summary>
    /// Deleting the local copy and storing only its location exclude each other, since a stored
    /// location needs the file to stay in place.
    /// </summary>
    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {
        if(deleteLocalCopyFileCB.Checked)
        {
            storeFileLocationCB.Checked = false;
        }
    }


    private void checkBox2_CheckedChanged(object sender, EventArgs e)
    {
        if (storeFileLocationCB.Checked)
        {
            deleteLocalCopyFileCB.Checked = false;
            // The check is a literal, case-sensitive prefix, so a path starting with "c:" gives no
            // warning.
            if(filePathAndNameTB.Text.StartsWith(@"C:"))
                MessageBox.Show("Warning: This file is not stored on a network location, it can only be viewed by users on this computer");
        }
    }
    /// <summary>
    /// Joins chosen phrases with commas: picking "Lab" then "Results" gives "Lab, Results".
    /// </summary>
    private void cm_click(object sender, EventArgs e)
    {
        ToolStripItem mi = (ToolStripItem)sender;
        string desc = mi.Text;
        if (!textBox1.Text.Equals(""))
        {
            textBox1.AppendText(", ");
        }
        textBox1.AppendText(desc);
    }

    /// <summary>
    /// Designer-built layout and event wiring. Multiselect is on, which enables the multi-path
    /// branch in button2_Click, and the date text is replaced by the constructor.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(add_file_pu));
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.filePathAndNameTB = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.deleteLocalCopyFileCB = new System.Windows.Forms.CheckBox();
            this.typeCmbBx = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.storeFileLocationCB = new System.Windows.Forms.CheckBox();
            this.button3 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDate = new System.Windows.Forms.TextBox();
            this.isPatientSpecificEducationResourceCB = new System.Windows.Forms.CheckBox();
            this.patientSpecificEducationResourceIdentifiedDTP = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(203, 240);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(128, 24);
            this.button1.TabIndex = 3;
            this.button1.Text = "Add Patient\'s File";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(30, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Description:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(136, 24);
            this.textBox1.MaxLength = 250;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(376, 48);
            this.textBox1.TabIndex = 0;
            // 
            // filePathAndNameTB
            // 
            this.filePathAndNameTB.Location = new System.Drawing.Point(136, 78);
            this.filePathAndNameTB.MaxLength = 200;
            this.filePathAndNameTB.Name = "filePathAndNameTB";
            this.filePathAndNameTB.Size = new System.Drawing.Size(282, 22);
            this.filePathAndNameTB.TabIndex = 1;
            this.filePathAndNameTB.DoubleClick += new System.EventHandler(this.filePathAndNameTB_DoubleClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(58, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Location:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(424, 76);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Browse";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Title = "Add File to Patient\'s File";
            this.openFileDialog1.ValidateNames = false;
            // 
            // deleteLocalCopyFileCB
            // 
            this.deleteLocalCopyFileCB.AutoSize = true;
            this.deleteLocalCopyFileCB.Checked = true;
            this.deleteLocalCopyFileCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.deleteLocalCopyFileCB.Location = new System.Drawing.Point(12, 166);
            this.deleteLocalCopyFileCB.Name = "deleteLocalCopyFileCB";
            this.deleteLocalCopyFileCB.Size = new System.Drawing.Size(185, 20);
            this.deleteLocalCopyFileCB.TabIndex = 5;
            this.deleteLocalCopyFileCB.Text = "DELETE local copy of file";
            this.deleteLocalCopyFileCB.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // typeCmbBx
            // 
            this.typeCmbBx.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.typeCmbBx.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.typeCmbBx.FormattingEnabled = true;
            this.typeCmbBx.Location = new System.Drawing.Point(112, 106);
            this.typeCmbBx.MaxLength = 30;
            this.typeCmbBx.Name = "typeCmbBx";
            this.typeCmbBx.Size = new System.Drawing.Size(282, 24);
            this.typeCmbBx.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(56, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 23);
            this.label3.TabIndex = 7;
            this.label3.Text = "Type:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(133, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(115, 14);
            this.label4.TabIndex = 8;
            this.label4.Text = "Right-click for defaults";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.Location = new System.Drawing.Point(251, 6);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(13, 14);
            this.linkLabel1.TabIndex = 9;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "?";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // storeFileLocationCB
            // 
            this.storeFileLocationCB.Location = new System.Drawing.Point(10, 185);
            this.storeFileLocationCB.Name = "storeFileLocationCB";
            this.storeFileLocationCB.Size = new System.Drawing.Size(529, 53);
            this.storeFileLocationCB.TabIndex = 10;
            this.storeFileLocationCB.Text = "Store file location [doesn\'t store file in database, recommended for files > 8Mbs" +
    " and files which are frequently changed or updated, file should be stored withi" +
    "n Shared Folder]";
            this.storeFileLocationCB.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(10, 240);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(151, 24);
            this.button3.TabIndex = 11;
            this.button3.Text = "Add File and Upload";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(400, 106);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 23);
            this.label5.TabIndex = 12;
            this.label5.Text = "Date:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDate
            // 
            this.txtDate.Location = new System.Drawing.Point(442, 106);
            this.txtDate.Name = "txtDate";
            this.txtDate.Size = new System.Drawing.Size(73, 22);
            this.txtDate.TabIndex = 13;
            this.txtDate.Text = "01/01/1000";
            this.txtDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtDate_MouseDown);
            // 
            // isPatientSpecificEducationResourceCB
            // 
            this.isPatientSpecificEducationResourceCB.AutoSize = true;
            this.isPatientSpecificEducationResourceCB.Location = new System.Drawing.Point(12, 139);
            this.isPatientSpecificEducationResourceCB.Name = "isPatientSpecificEducationResourceCB";
            this.isPatientSpecificEducationResourceCB.Size = new System.Drawing.Size(380, 20);
            this.isPatientSpecificEducationResourceCB.TabIndex = 14;
            this.isPatientSpecificEducationResourceCB.Text = "Is Patient Specific Education Resource - Date Identified:";
            this.isPatientSpecificEducationResourceCB.CheckedChanged += new System.EventHandler(this.isPatientSpecificEducationResourceCB_CheckedChanged);
            // 
            // patientSpecificEducationResourceIdentifiedDTP
            // 
            this.patientSpecificEducationResourceIdentifiedDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.patientSpecificEducationResourceIdentifiedDTP.Enabled = false;
            this.patientSpecificEducationResourceIdentifiedDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.patientSpecificEducationResourceIdentifiedDTP.Location = new System.Drawing.Point(398, 138);
            this.patientSpecificEducationResourceIdentifiedDTP.Name = "patientSpecificEducationResourceIdentifiedDTP";
            this.patientSpecificEducationResourceIdentifiedDTP.ShowUpDown = true;
            this.patientSpecificEducationResourceIdentifiedDTP.Size = new System.Drawing.Size(154, 22);
            this.patientSpecificEducationResourceIdentifiedDTP.TabIndex = 15;
            // 
            // add_file_pu
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
            this.ClientSize = new System.Drawing.Size(560, 270);
            this.Controls.Add(this.patientSpecificEducationResourceIdentifiedDTP);
            this.Controls.Add(this.isPatientSpecificEducationResourceCB);
            this.Controls.Add(this.txtDate);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.typeCmbBx);
            this.Controls.Add(this.deleteLocalCopyFileCB);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.filePathAndNameTB);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.storeFileLocationCB);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(576, 309);
            this.MinimumSize = new System.Drawing.Size(576, 309);
            this.Name = "add_file_pu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Additional File";
            this.Load += new System.EventHandler(this.add_file_pu_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Logger.MessageBoxShow("To define File Description defaults go to:\r\nAdmin -> Defaults -> File Defaults -> File Descriptions", "File Description Info");
        }

        /// <summary>
        /// Passing "upload" as sender makes the shared handler run its upload branch, and because
        /// that sender is not null the form closes on success.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            button1_Click_1("upload", null);
        }

        private void txtDate_MouseDown(object sender, MouseEventArgs e)
        {
            // The picker form receives updateDate as its callback.
            admin_pu_date myform = new admin_pu_date(this.updateDate, true);
        }

        private void updateDate(object sender, EventArgs e)
        {
            // The callback delivers the chosen DateTime as sender, and it becomes the date for
            // records added afterwards.
            this.dateUsed = (DateTime)(sender);
            this.txtDate.Text = normeto.libs.NORMETOAdmin.displayDate(this.dateUsed);
        }

        private void isPatientSpecificEducationResourceCB_CheckedChanged(object sender, EventArgs e)
        {
            // The identified date can be edited only while the box is checked.
            this.patientSpecificEducationResourceIdentifiedDTP.Enabled = this.isPatientSpecificEducationResourceCB.Checked;
        }

        private void filePathAndNameTB_DoubleClick(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.filePathAndNameTB.Text))
            {
                try
                {
                    // The path is opened through the shell, and any launch failure, such as a
                    // missing file, is silently ignored.
                    System.Diagnostics.Process.Start(this.filePathAndNameTB.Text);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
