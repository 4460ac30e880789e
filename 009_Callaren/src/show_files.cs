/*
 * Shows one account's stored files in a window, as a detail list and as an optional tree, and lets
 * the user open, add, scan in, remove, re-describe, retype or upload them. The constructor stores
 * its arguments, builds the controls and calls reload. reload fetches the File records through
 * admin and tags every list row and tree node with its File, and the handlers read those tags
 * back. Files whose storeLocationOnly is 1 are used by their stored path; others are fetched as
 * bytes and written out or executed. When a loadFile callback is supplied, opening or selecting
 * hands paths to that callback and closes the window instead of launching the file.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Reflection;

using normeto.libs;
using File = normeto.libs.File;

namespace Callaren{
public class show_files : System.Windows.Forms.Form {
		/// <summary>
		/// Shared by every instance and built on the first getExecutableArgs call.
		/// </summary>
		private static RALNEDORFileExecutableArgs[] privateExecutableArgs;
		public int acctid;
		private System.Windows.Forms.Button button17;
		private System.Windows.Forms.Button button21;
		private System.Windows.Forms.Button button33;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.Label label9;
		private normeto.libs.NORMETOListView listView3;
		private NORMETOAdmin admin;
		public string temptwainname;
		private Label label99;
		private TreeView treeView1;
		private CheckBox checkBox1;
		private EventHandler loadFile;
		private bool onlySelectFiles;

		/// <summary>
		/// Creates the table once, mapping the ".cpmgweli" extension to runGWEli, and returns that
		/// same array on every later call.
		/// </summary>
		public static RALNEDORFileExecutableArgs[] getExecutableArgs() {
			if (privateExecutableArgs == null) {
				privateExecutableArgs = new RALNEDORFileExecutableArgs[] { new RALNEDORFileExecutableArgs(".cpmgweli", new RALNEDORFileExecutableArgs.executeFile(runGWEli)) };
			}
			return privateExecutableArgs;
		}

		/// <summary>
		/// Reached through the extension table above when a file with that extension is executed;
		/// it sets the process working directory to rootDir before creating the display.
		/// </summary>
		private static void runGWEli(string filename) {
			Directory.SetCurrentDirectory(NORMETOAdmin.rootDir);
			string file = null;
			if (filename.Contains("\\") || filename.Contains("/")) file = filename;
			else file = NORMETOAdmin.rootDir+"\\temp\\"+filename;
			new normeto.opti.gateway.displayEli(filename);
		}

		/// <summary>
		/// With showDialog true, ShowDialog makes the constructor block until the window closes;
		/// otherwise Show returns at once. onlySelectFiles switches the first button into a picker
		/// that hands files to _loadFile.
		/// </summary>
		public show_files(NORMETOAdmin _admin, int acctid, EventHandler _loadFile = null, bool showDialog = false, bool onlySelectFiles = false, string text = null) {
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			loadFile = _loadFile;
			admin = _admin;
			this.acctid = acctid;
			this.onlySelectFiles = onlySelectFiles;
			InitializeComponent();
			normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
			AuditLog_RecordAction.AddWrapper wrap = null;
			// The name lookup returns an audit wrapper through wrap, which is logged as a View on
			// the following lines.
			Text = new System.Text.StringBuilder().Append(admin.getPatientName(acctid, out wrap)).Append(" FILES").ToString();
			if (!string.IsNullOrEmpty(text)) Text += " - " + text;
			AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.View, "Displaying Patient name in Form Title Bar", null, null);
			
			// The length checks guard the nested array, so missing or short defaults leave the
			// tree off. Checking checkBox5 fires checkBox5_CheckedChanged, already wired by
			// InitializeComponent, which shows the tree.
			string[][] defaults = admin.readFilesDefaults();
			if (defaults != null && defaults.Length > 2 && defaults[2].Length > 1 && defaults[2][1] != null && defaults[2][1].StartsWith("*"))
				checkBox5.Checked = true;

			// The setting stores "not on top", so it is inverted here. Unchecking fires
			// checkBox1_CheckedChanged, which clears TopMost and writes the setting back.
			checkBox1.Checked = !IniSettings.GetIniValue<bool>(IniSettings.Settings.File_NotOnTop);
			// Runs before Show or ShowDialog so the rows are present when the window first
			// appears.
			reload();
			// In picker mode the remove and scan buttons are hidden, leaving only selection.
			if (onlySelectFiles) {
				button17.Text = "Select Files";
				button21.Visible = false;
				button33.Visible = false;
			}
			if (!showDialog) Show();
			else {
				TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "ShowDialog();"));
				ShowDialog();
			}
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		private System.ComponentModel.Container components = null;

		protected override void Dispose( bool disposing ) {
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

        /// <summary>
        /// In picker mode it gathers the selected files into a list, passes it to loadFile as the
        /// sender and closes the window, even after an error message. Otherwise it opens
        /// add_file_pu with an empty path, and refresh reloads the list when that dialog reports
        /// back.
        /// </summary>
        private void button17_Click(object sender, System.EventArgs e) {
			if (onlySelectFiles) {
				try {
					if (listView3.SelectedItems == null || listView3.SelectedItems.Count < 1) {
						normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", "No files selected.", true);
						return;
					}else{
						List<string> ret = null;
						foreach (ListViewItem lvi in listView3.SelectedItems) {
							File file = (File) lvi.Tag;
							// storeLocationOnly == 1 means only a path is stored. That path is
							// passed on unchanged and logged as a view. Other files are fetched as
							// bytes, written to a local copy, and logged as Copy.
							if (file.storeLocationOnly == 1) {
								if (AuditLog_Status.auditLogIsEnabled()) {
									AuditLog_RecordAction ara = new AuditLog_RecordAction(file.acctid, null, false, file.fid, null, File.getDataTable((File.splitTableType) file.misc), 0L, null, File.getFileDataDataType((File.splitTableType) file.misc), NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
									ara.description = "Copying file for viewing";
									AuditLog_RecordAction.add(ara);
								}
								normeto.opti.utilities.ValneVo.Add<string>(ref ret, file.filePath);
							}else{
								AuditLog_RecordAction.AddWrapper awrap = null;
								byte[] bytes = admin.getPatFile(file, out awrap);
								if (AuditLog_Status.auditLogIsEnabled())
									AuditLog_RecordAction.convertAndAdd2(awrap, NORMETOAdmin.DataActionType.Copy, "Copying", "for viewing");
								string fileName = File.saveFile(file.filename, bytes);
								normeto.opti.utilities.ValneVo.Add<string>(ref ret, fileName);
							}
						}
						// loadFile receives a List<string> here, whereas the double-click handlers
						// pass a single path string.
						loadFile(ret, null);
					}
				}catch (Exception ex) {
					MessageBox.Show("Error:"+ex);
				}
				this.Close();
			}else
				new add_file_pu(admin, acctid, "", new EventHandler(refresh));
		}

		/// <summary>
		/// Only Yes proceeds; Cancel is the default button. The fid and table come from the list's
		/// hidden sub-items or from the tree node's File, whichever view is visible. Exceptions are
		/// dropped without a message.
		/// </summary>
		private void button21_Click(object sender, System.EventArgs e) {
			try {
				if (MessageBox.Show("Are you sure you want to remove this file?","Remove File",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button3).Equals(DialogResult.Yes)) {
					int fid = 0, table = 0;
                            
					File file = null;
					if (treeView1.Visible == false) {
						if (listView3.SelectedItems.Count == 0) return;
						ListViewItem lvi = listView3.SelectedItems[0];
						// Sub-items 4 and 5 are written by reload beyond the four column headers,
						// so they hold the fid and table without being displayed.
						fid = Int32.Parse(lvi.SubItems[4].Text);
						table = Int32.Parse(lvi.SubItems[5].Text);

						if (lvi.Tag != null && lvi.Tag is File) file = (File) lvi.Tag;
					}else{
						if (treeView1.SelectedNode == null || !(treeView1.SelectedNode.Tag is File))
							return;
						file = (File) treeView1.SelectedNode.Tag;
						fid = file.fid; table = file.table;
					}
					string filename = null;
					// filename stays null when there is no File tag or its name is empty.
					if (file != null) if (!string.IsNullOrEmpty(file.filename)) filename = file.filename;
					admin.deletePatFile(fid, acctid, table, filename);
					reload();
				}
			}catch (Exception) {}
		}

        /// <summary>
        /// The scan source is chosen by settings in a fixed order: the import scan file first, then
        /// TWAIN when either the MDILib or the ApplicationScan setting is on, then the SolbeNex
        /// scanner. Only the first enabled source is used.
        /// </summary>
        private void button33_Click(object sender, System.EventArgs e) {
			//Import Scan File
			if (IniSettings.GetIniValue<bool>(IniSettings.Settings.Display_Import_Scan_File)) {
				string fileName = File.getScannerFile();
				if (!System.IO.File.Exists(fileName)) {
					MessageBox.Show("No scanned documents available.", "File not found");
					return;
				}
				using (StreamReader sr = new StreamReader(fileName)) {
					try {
						// Only the first line of the scanner file is read; it must name an
						// existing file to be imported.
						string file = sr.ReadLine();
						if (file != null && System.IO.File.Exists(file)) {
							new add_file_pu(admin, acctid, file, new EventHandler(refresh));
						} else {
							MessageBox.Show("No scanned documents available.", "File not found");
						}
					} catch (Exception ex) {
						MessageBox.Show("Import Scan File Error: " + ex, "Scan File Error");
					}
				}
			} else if (IniSettings.GetIniValue<bool>(IniSettings.Settings.Display_Scan_by_MDILib) || IniSettings.GetIniValue<bool>(IniSettings.Settings.Display_ApplicationScan)) {
				string tempfolder = NORMETOAdmin.rootDir + "\\twain";
				if (!Directory.Exists(tempfolder)) Directory.CreateDirectory(tempfolder);
				// Kept in a field because twainScanAF later adds temptwainname plus ".pdf". The
				// suffix joins month, day, year, hour, minute, seconds and hundredths of a second,
				// so scans started at least a hundredth of a second apart get different names.
				temptwainname = tempfolder + "\\" + normeto.opti.utilities.Utilities.twain_filename + DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ssff");
					
				normeto.libs.Twain.TwainHandler twainHandler = new normeto.libs.Twain.TwainHandler();
				twainHandler.scan(normeto.libs.Twain.TwainHandler.ImageType.PDF, temptwainname, new EventHandler(twainScanAF), IniSettings.GetIniValue<bool>(IniSettings.Settings.Enable_Twain_Scan_Key), true);
			} else if (IniSettings.GetIniValue<bool>(IniSettings.Settings.Display_SolbeNexScanner)) {
				new scannerSolbeNex_pu(IniSettings.GetIniValue<string>(IniSettings.Settings.SolbeNexPath), "File_Name", new EventHandler(handleSolbeNexScanForFile), SolbeNexFileType.PDF).ShowDialog();
			}
			// Runs as soon as the scan is started. A TWAIN result arrives later through
			// twainScanAF, whose dialog triggers its own reload through refresh.
			reload();
		}
		/// <summary>
		/// At most the first two returned paths are imported and any others are ignored. No refresh
		/// handler is passed, so these dialogs do not reload the list.
		/// </summary>
		private void handleSolbeNexScanForFile(object sender, EventArgs e) {
			if (sender != null && sender is List<string>) {
				List<string> files = (List<string>)sender;
				if (files.Count > 0) {
					new add_file_pu(admin, acctid, files[0], null);
					if (files.Count > 1)
						new add_file_pu(admin, acctid, files[1], null);
				}
			}
		}

		private void checkBox5_CheckedChanged(object sender, System.EventArgs e) {
			// The tree sits at the same position as the list and covers it when shown.
			// button21_Click reads this visibility to decide where the selection comes from.
			treeView1.Visible = checkBox5.Checked;
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(show_files));
			this.label9 = new System.Windows.Forms.Label();
			this.button33 = new System.Windows.Forms.Button();
			this.button21 = new System.Windows.Forms.Button();
			this.button17 = new System.Windows.Forms.Button();
			this.listView3 = new normeto.libs.NORMETOListView();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.label99 = new System.Windows.Forms.Label();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label9
			// 
			this.label9.ForeColor = System.Drawing.Color.Blue;
			this.label9.Location = new System.Drawing.Point(56, 8);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(460, 23);
			this.label9.TabIndex = 19;
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button33
			// 
			this.button33.BackColor = System.Drawing.Color.Navy;
			this.button33.ForeColor = System.Drawing.Color.White;
			this.button33.Location = new System.Drawing.Point(202, 298);
			this.button33.Name = "button33";
			this.button33.Size = new System.Drawing.Size(128, 23);
			this.button33.TabIndex = 23;
			this.button33.Text = "Add Scanned File";
			this.button33.UseVisualStyleBackColor = false;
			this.button33.Click += new System.EventHandler(this.button33_Click);
			// 
			// button21
			// 
			this.button21.BackColor = System.Drawing.Color.Navy;
			this.button21.ForeColor = System.Drawing.Color.White;
			this.button21.Location = new System.Drawing.Point(341, 298);
			this.button21.Name = "button21";
			this.button21.Size = new System.Drawing.Size(112, 23);
			this.button21.TabIndex = 24;
			this.button21.Text = "Remove File";
			this.button21.UseVisualStyleBackColor = false;
			this.button21.Click += new System.EventHandler(this.button21_Click);
			// 
			// button17
			// 
			this.button17.BackColor = System.Drawing.Color.Navy;
			this.button17.ForeColor = System.Drawing.Color.White;
			this.button17.Location = new System.Drawing.Point(13, 298);
			this.button17.Name = "button17";
			this.button17.Size = new System.Drawing.Size(176, 23);
			this.button17.TabIndex = 22;
			this.button17.Text = "Add Additional File";
			this.button17.UseVisualStyleBackColor = false;
			this.button17.Click += new System.EventHandler(this.button17_Click);
			// 
			// listView3
			// 
			this.listView3.AllowDrop = true;
			this.listView3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader14,
            this.columnHeader16,
            this.columnHeader1,
            this.columnHeader15});
			this.listView3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView3.FullRowSelect = true;
			this.listView3.GridLines = true;
			this.listView3.Location = new System.Drawing.Point(12, 12);
			this.listView3.MultiSelect = false;
			this.listView3.Name = "listView3";
			this.listView3.Size = new System.Drawing.Size(717, 280);
			this.listView3.StandardDragDrop = true;
			this.listView3.TabIndex = 21;
			this.listView3.UseCompatibleStateImageBehavior = false;
			this.listView3.View = System.Windows.Forms.View.Details;
			this.listView3.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView3_DragDrop);
			this.listView3.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView3_DragEnter);
			this.listView3.DoubleClick += new System.EventHandler(this.listView3_DoubleClick);
			this.listView3.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView3_ColumnClick);
			this.listView3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView3_MouseUp);
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "Date";
			this.columnHeader14.Width = 104;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "Filename";
			this.columnHeader16.Width = 116;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "File Type";
			this.columnHeader1.Width = 126;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "Description";
			this.columnHeader15.Width = 346;
			// 
			// treeView1
			// 
			this.treeView1.AllowDrop = true;
			this.treeView1.Location = new System.Drawing.Point(12, 12);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(748, 280);
			this.treeView1.TabIndex = 27;
			this.treeView1.Visible = false;
			this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView3_DragDrop);
			this.treeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView3_DragEnter);
			this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
			this.treeView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseUp);
			// 
			// checkBox5
			// 
			this.checkBox5.AutoSize = true;
			this.checkBox5.Location = new System.Drawing.Point(672, 301);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(87, 20);
			this.checkBox5.TabIndex = 28;
			this.checkBox5.Text = "TreeView";
			this.checkBox5.UseVisualStyleBackColor = true;
			this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
			// 
			// label99
			// 
			this.label99.AutoSize = true;
			this.label99.ForeColor = System.Drawing.Color.Red;
			this.label99.Location = new System.Drawing.Point(457, 302);
			this.label99.Name = "label99";
			this.label99.Size = new System.Drawing.Size(143, 16);
			this.label99.TabIndex = 33;
			this.label99.Text = "Red = stored location";
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Location = new System.Drawing.Point(600, 300);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(72, 20);
			this.checkBox1.TabIndex = 34;
			this.checkBox1.Text = "On Top";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// show_files
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
			this.ClientSize = new System.Drawing.Size(772, 332);
			this.Controls.Add(this.checkBox5);
			this.Controls.Add(this.treeView1);
			this.Controls.Add(this.button33);
			this.Controls.Add(this.button21);
			this.Controls.Add(this.button17);
			this.Controls.Add(this.listView3);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.label99);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.SystemColors.InfoText;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "show_files";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Patient\'s Files";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// A stored-location file is opened by its path. Any other file is fetched as bytes and
		/// logged as both Copy and View; it is then saved for loadFile or executed directly.
		/// Whether it succeeds or fails, the window closes when a loadFile callback is set.
		/// </summary>
		private void listView3_DoubleClick(object sender, EventArgs e) {
			try {
				ListViewItem lvi = listView3.SelectedItems[0];
				File selectedFile = (File) lvi.Tag;
                        
                        
				if (selectedFile.storeLocationOnly == 1) {
					if (AuditLog_Status.auditLogIsEnabled()) {
						AuditLog_RecordAction ara = new AuditLog_RecordAction(selectedFile.acctid, null, false, selectedFile.fid, null, File.getDataTable((File.splitTableType) selectedFile.misc), 0L, null, File.getFileDataDataType((File.splitTableType) selectedFile.misc), NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
						ara.description = "Opening File";
						AuditLog_RecordAction.add(ara);
					}
					if (loadFile != null) loadFile(selectedFile.filePath, null);
					else File.executeFile(selectedFile.filePath);
				} else {
					AuditLog_RecordAction.AddWrapper awrap = null;
					byte[] bytes = admin.getPatFile(selectedFile, out awrap);
					if (AuditLog_Status.auditLogIsEnabled()) {
						AuditLog_RecordAction.convertAndAdd2(awrap, NORMETOAdmin.DataActionType.Copy, "Copying", "for viewing");
						AuditLog_RecordAction.convertAndAdd2(awrap, NORMETOAdmin.DataActionType.View, "Opening", null);
					}
					if (loadFile != null) {
						string fileName = File.saveFile(selectedFile.filename, bytes);
						loadFile(fileName, null);
					}else
						File.executeFile(selectedFile.filename, bytes, getExecutableArgs());
				}
			}catch (Exception ex) {
				MessageBox.Show("Error:"+ex);
			}
			if (loadFile != null) this.Close();
		}

		/// <summary>
		/// Shared by the list and the tree. Only the first dropped path is passed to add_file_pu,
		/// and any further dropped files are ignored.
		/// </summary>
		private void listView3_DragDrop(object sender, DragEventArgs e)
		{
			string[] file = (string[])e.Data.GetData(DataFormats.FileDrop);
			string fileStr = null;
			if (file != null && file.Length > 0) {
				fileStr = file[0];
			}
			if (fileStr != null) {
				new add_file_pu(admin, acctid, fileStr, new EventHandler(refresh));
			}
		}
		
		private void listView3_DragEnter(object sender, DragEventArgs e) {
			// The effect is set only for file drops, so other dragged data cannot be dropped.
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false)){
				e.Effect = DragDropEffects.All;
			}
		}
        
		private void listView3_ColumnClick(object sender, ColumnClickEventArgs e) {
			normeto.opti.utilities.Utilities.columnClick(sender,e);
		}

		/// <summary>
		/// Has the EventHandler signature so add_file_pu dialogs and the TWAIN callback can trigger
		/// reload.
		/// </summary>
		public virtual void refresh(object sender, EventArgs e) {
			reload();
		}
		/// <summary>
		/// Clears both views and rebuilds them in one loop, so each row and its matching tree node
		/// are tagged with the same File object. Red marks stored-location files and blue all
		/// others, matching the label99 legend.
		/// </summary>
		public virtual void reload() {
			AuditLog_RecordAction.AddWrapper wrap = null;
			File[] files = admin.getPatFiles(acctid, out wrap);
			AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
			listView3.Items.Clear();
			treeView1.Nodes.Clear();
			for(int i=0; i<files.Length; i++)
			{
				const int nofSubItems = 6;
				string[] subitems = new string[nofSubItems];
				subitems[0] = NORMETOAdmin.displayDate(files[i].date);
				subitems[1] = files[i].filename;
				subitems[2] = files[i].type;
				subitems[3] = files[i].description;
				subitems[4] = files[i].fid.ToString();
				subitems[5] = files[i].table.ToString();
				ListViewItem lvi = new ListViewItem(subitems);
				
				// The node text is the display date, then the description, then the filename in
				// brackets. For example, description "Intake" and file "scan.pdf" give "<date>
				// Intake [scan.pdf]".
				TreeNode row = normeto.opti.utilities.Utilities.addTreeViewItem(treeView1, files[i], files[i].type, NORMETOAdmin.displayDate(files[i].date)+" "+files[i].description+" ["+files[i].filename+"]", files[i].storeLocationOnly == 1 ? Color.Red : Color.Blue);
                        
				lvi.Tag = files[i];
				if (files[i].storeLocationOnly == 1) {
					lvi.ForeColor = Color.Red;
				}else{
					lvi.ForeColor = Color.Blue;
				}
				listView3.Items.Add(lvi);
			}
		}
		
		/// <summary>
		/// Follows the same open paths as the list double-click, except that stored files are
		/// logged even when audit logging is off and the window stays open afterwards.
		/// </summary>
		private void treeView1_DoubleClick(object sender, EventArgs e) {
			try {
				TreeNode sel = treeView1.SelectedNode;
				if (sel.Tag is File) {
					File selectedFile = (File) sel.Tag;
                            
					string filename = selectedFile.filename;
					if (selectedFile.storeLocationOnly == 1) {
						if (AuditLog_Status.auditLogIsEnabled()) {
							AuditLog_RecordAction ara = new AuditLog_RecordAction(selectedFile.acctid, null, false, selectedFile.fid, null, File.getDataTable((File.splitTableType) selectedFile.misc), 0L, null, File.getFileDataDataType((File.splitTableType) selectedFile.misc), NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
							ara.description = "Opening File";
							AuditLog_RecordAction.add(ara);
						}
						if (loadFile != null) loadFile(selectedFile.filePath, null);
						else File.executeFile(selectedFile.filePath);
					} else {
						AuditLog_RecordAction.AddWrapper awrap = null;
						byte[] bytes = admin.getPatFile(selectedFile, out awrap);
						AuditLog_RecordAction.convertAndAdd2(awrap, NORMETOAdmin.DataActionType.Copy, "Copying", "for viewing");
						AuditLog_RecordAction.convertAndAdd2(awrap, NORMETOAdmin.DataActionType.View, "Opening", null);
						if (loadFile != null) {
							string fileName = File.saveFile(selectedFile.filename, bytes);
							loadFile(fileName, null);
						}else
							File.executeFile(filename, bytes, getExecutableArgs());
					}
				}
			}catch (Exception ex) {
				MessageBox.Show("Error:"+ex);
			}
		}

		/// <summary>
		/// Ignores other senders, progress notifications and failed scans. The add dialog is
		/// created through UIThreadInvokeSync on mainPageCntrl, and it opens the PDF named by
		/// temptwainname plus ".pdf".
		/// </summary>
		private void twainScanAF(object sender, EventArgs e) {
			if (sender == null || !(sender is normeto.libs.Twain.TwainOutput)) return;
			normeto.libs.Twain.TwainOutput to = (normeto.libs.Twain.TwainOutput) sender;
			if (!to.PurposeProp.Equals(normeto.libs.Twain.TwainOutput.Purpose.ScanComplete) || !to.Success) return;
			normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate() {
				new add_file_pu(admin, acctid, temptwainname+".pdf", new EventHandler(refresh));
			}));
		}
		
		/// <summary>
		/// The menu appears only for a right-click on a node tagged with a File, and only while the
		/// window is visible and not disposed.
		/// </summary>
		private void treeView1_MouseUp(object sender, MouseEventArgs e) {
			if (IsDisposed || Disposing) return;
			if (Visible && MouseButtons.Right.Equals(e.Button) && treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is File) {
				ContextMenu m = new ContextMenu();
				m.MenuItems.Add(new MenuItem("Upload File To Online Documents", new EventHandler(uploadDocument)));
				m.MenuItems.Add(new MenuItem("Change Description", new EventHandler(changeDesc)));
				m.MenuItems.Add(new MenuItem("Change File Type", new EventHandler(changeType)));
				m.Show(treeView1, e.Location);
			}
		}


		/// <summary>
		/// A stored-location file is uploaded from its own path; any other file is first written to
		/// a local copy, which is logged as Copy. OnlineFiles is then opened with the path and
		/// description prefilled.
		/// </summary>
		private void uploadDocument(object sender, EventArgs e) {
			TreeNode sel = treeView1.SelectedNode;
			if (sel.Tag is File) {
				File self = (File) sel.Tag;
				string fileStr = "";
				if (self.storeLocationOnly == 1) {
					fileStr = self.filePath;
				}else{
					AuditLog_RecordAction.AddWrapper awrap = null;
					byte[] bytes = admin.getPatFile(self, out awrap);
					AuditLog_RecordAction.convertAndAdd2(awrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to File");
					fileStr = File.saveFile(self.filename, bytes);
				}
				WebFile[] webFiles = admin.getWebFiles(acctid);
				OnlineFiles f = new OnlineFiles(acctid, admin, webFiles, null);
				f.uploadFileName.Text = fileStr;
				f.uploadDesc.Text = self.description;
				admin.addUserLog(33, 10, fileStr, 2, acctid);
			}
		}

		/// <summary>
		/// The list allows only one selected row, so the menu handlers read SelectedItems[0].
		/// </summary>
		private void listView3_MouseUp(object sender, MouseEventArgs e) {
			if (MouseButtons.Right.Equals(e.Button) && listView3.SelectedIndices.Count > 0) {
				ContextMenu m = new ContextMenu();
				m.MenuItems.Add(new MenuItem("Upload File To Online Documents", new EventHandler(uploadDocument2)));
				m.MenuItems.Add(new MenuItem("Change Description", new EventHandler(changeDesc2)));
				m.MenuItems.Add(new MenuItem("Change File Type", new EventHandler(changeType2)));
				m.Show(listView3, e.Location);
			}
		}


		/// <summary>
		/// Tree counterpart of changeDesc2; both hand the selected File to ChangeDescPriv.
		/// </summary>
		private void changeDesc(object sender, EventArgs e) {
			TreeNode sel = treeView1.SelectedNode;
			if (sel.Tag is File) {
				File file = (File) sel.Tag;
				ChangeDescPriv(file);
			}
		}

		private void changeType(object sender, EventArgs e) {
			TreeNode sel = treeView1.SelectedNode;
			if (sel.Tag is File) {
				File file = (File) sel.Tag;
				ChangeFileTypePriv(file);
			}
		}
		
		private void changeDesc2(object sender, EventArgs e) {
			ListViewItem lvi = listView3.SelectedItems[0];
			File file = (File) lvi.Tag;
			ChangeDescPriv(file);
		}
		
		/// <summary>
		/// The File is changed in memory before the database update. If updatePatFileDesc returns
		/// false, the new description stays on the tagged object but the list is not reloaded.
		/// </summary>
		private void ChangeDescPriv(File tag) {
			admin_pu cd = admin_pu.find_admin_pu(admin,"Change Description","File "+tag.filename+" Description:",false,null,true,true,tag.description,true);
			if (cd.DialogResult == DialogResult.OK) {
				tag.description = cd.textBox1.Text;
				if (admin.updatePatFileDesc(tag.fid, tag.acctid, tag.table, tag.description))
					reload();
			}
		}
		
		private void changeType2(object sender, EventArgs e) {
			ListViewItem lvi = listView3.SelectedItems[0];
			File file = (File) lvi.Tag;
			ChangeFileTypePriv(file);
		}

		/// <summary>
		/// Works like ChangeDescPriv, but for the file type through updatePatFileType.
		/// </summary>
		private void ChangeFileTypePriv(File tag) {
			admin_pu cd = admin_pu.find_admin_pu(admin,"Change File Type","File "+tag.filename+" File Type:",false,null,true,true,tag.type,true);
			if (cd.DialogResult == DialogResult.OK) {
				tag.type = cd.textBox1.Text;
				if (admin.updatePatFileType(tag.fid, tag.acctid, tag.table, tag.type))
					reload();
			}
		}
		
		/// <summary>
		/// List counterpart of uploadDocument, with the same path or copy handling and the same
		/// prefilled upload window.
		/// </summary>
		private void uploadDocument2(object sender, EventArgs e) {
			ListViewItem lvi = listView3.SelectedItems[0];
			File self = (File) lvi.Tag;
			string fileStr = "";
			if (self.storeLocationOnly == 1) {
				fileStr = self.filePath;
			}else{
				AuditLog_RecordAction.AddWrapper awrap = null;
				byte[] bytes = admin.getPatFile(self, out awrap);
				AuditLog_RecordAction.convertAndAdd2(awrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to File");
				fileStr = File.saveFile(self.filename, bytes);
			}
			WebFile[] webFiles = admin.getWebFiles(acctid);
			OnlineFiles f = new OnlineFiles(acctid, admin, webFiles, null);
			f.uploadFileName.Text = fileStr;
			f.uploadDesc.Text = self.description;
			admin.addUserLog(33, 10, fileStr, 2, acctid);
		}

		/// <summary>
		/// Saves the inverse of TopMost so the next window opens with the same On Top choice.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e) {
			TopMost = checkBox1.Checked;
			IniSettings.SetIniValue(IniSettings.Settings.File_NotOnTop, !TopMost);
		}
}
}
