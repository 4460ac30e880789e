/*
 * Edits the per-page default lists behind an admin screen, where a combo box picks a page and a
 * tab control picks one list on it. The lists live in the `data` array, indexed by page, then tab,
 * then entry, and each entry is a small XML fragment whose a, b, c and d elements are read and
 * built through `CNIcomponent`. Handlers copy between `data` and `listView1` or `defaultsListBox`.
 * Two popups (`admin_pu` and `adminPage_def_link`) send edited values back through the `addItem2`
 * and `addLinkEH` callbacks. The VSP refresh handlers rebuild one tab of page 11 from a downloaded
 * collection and carry over the billing codes already stored for matching entries.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel;


using System.IO;

using System.Linq;

using System.Text;

using System.Windows.Forms;

using normeto.libs;

using normeto.opti.utilities;

using Callaren;
using File = System.IO.File;


namespace Insight3
{
	public partial class adminPage_def : AdminUserControl
	{
		/// <summary>
		/// Single referral popup instance, held so it can be replaced rather than duplicated.
		/// </summary>
		private adminPage_def_referral adf;
		/// <summary>
		/// The open link dialog, if any; `addLink_Click` closes it before opening a new one, so at
		/// most one is live.
		/// </summary>
		private adminPage_def_link adl;
		private Button addLink;
		private static bool ascend;
		private Button btnImportBackup;
		private Button btnRefreshVSP;
		private Button btnSaveBackup;
		private Button btnSearchStyles;
		private Button btnShowHidden;
		/// <summary>
		/// Billing codes available to this page.
		/// </summary>
		private Billing[] bs;
		private Button btnAddBillingCode;
		private Button btnMoveUp;
		private Button btnMoveDown;
		private Button btnImport;
		private Button btnRemoveBillingCode;
		private Button btnEdit;
		private Button btnExport;
		private Button btnAdd;
		private Button btnRemove;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		/// <summary>
		/// Page whose lists are on screen; it is cast to int to index `data`, so its order must
		/// match the first dimension of `data`.
		/// </summary>
		private adminPage_def.cboPages current_combo;
		/// <summary>
		/// Selected tab of the current page, used as the second index into `data`.
		/// </summary>
		private int current_tp;
		/// <summary>
		/// Defaults as [page][tab][entry] strings, mostly XML fragments. Page 1 is frames, page 3
		/// is contact RX and page 11 is VSP frames, the same positions those pages hold in
		/// `comboValues`.
		/// </summary>
		private string[][][] data;
		private ComboBox defaultsComboBox;
		private ComboBox comboLensMater;
		private ComboBox comboLensStyle;
		/// <summary>
		/// Row that `addInfo` overwrites when a single XML string comes back; set by
		/// `addLink_Click`.
		/// </summary>
		private int editindex;
		private Employee[] emps;
		private NORMETOAdmin admin;
		private static int pop_up;
		private RecallType[] recallTypes;
		/// <summary>
		/// XML rows removed from the VSP lens tab, gathered before `saveData` runs.
		/// </summary>
		private List<string> stylesToRemove;
		/// <summary>
		/// Starts false in the constructor; while false, both VSP refresh handlers only show a "VSP
		/// Disabled" message.
		/// </summary>
		private bool vspActive;
		/// <summary>
		/// When true, a VSP refresh offers to back up the current list before overwriting it.
		/// </summary>
		public bool vspPromptForBackups;
		private adminPage_fields_lv patient_field_list;
		private PatientValidator patientValidator;
		private MarketCollection marketCollection;
		private List<NORMETO.VSP.VSP_Lens> lensListFromDB;
		private LetterMod[] lms;
		private int version;
		private int nversion;
		private string copy = "";
		private RichTextBox D;
		private NORMETOListView f9formularyListView;
		private NORMETOListView f9MedSigListView;
		private NORMETOListView f9SysMedListView;
		private GroupBox groupBox1;
		private Button helpLink;
		private NORMETOListView interactionsListView;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private ListBox defaultsListBox;
		private NORMETOListView listView1;
		private Panel panelDrugFormulary;
		private Panel panelDrugInteractions;
		private Panel panelDrugSig;
		private Panel panelDrugSystemic;
		private Panel panelFilter;
		private Button setDefaultButt;
		private TabControl defaultsTabControl;
		private ToolTip toolTip1;
		private Button btnSort;
		private Button restoreBtn;
		/// <summary>
		/// Combo box captions in page order; the constructor removes items by matching this text,
		/// so it must equal the combo item text exactly.
		/// </summary>
		private string[] comboValues = new string[14]
		{
			"Patients Page Defaults",
			"Frames Page Defaults",
			"Spectacle RX Defaults",
			"Contact RX Defaults",
			"Contact Order Defaults",
			"Contact Prescription Page Defaults",
			"Billing Defaults",
			"Marketing Defaults",
			"CMS Form Defaults",
			"Inventory Defaults",
			"Drug RX Defaults",
			"Frames Page Defaults (VSP)",
			"Files Defaults",
			"Report Defaults"
		};
		private Button btnEqn;
		private Button btnCapHelp;
		private Button cpyBillingCode;
		private Button btnCaptureWizard;
		private Button btnImportDefaults;
		private Button btnCovertPMI;
		private Button buttonRefreshEyefinityList;
		private Panel panelShowVSPSupportButtons;
		private IContainer components = null;
		public adminPage_def(NORMETOAdmin _admin)
		{
			// Start and end of the constructor are written to the temp log with the calling type
			// and method.
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			this.vspActive = false;
			this.vspPromptForBackups = true;
			this.admin = _admin;
			// Layout is suspended before the designer controls are built, so `init` and `redraw`
			// run with layout paused.
			this.SuspendLayout();
			this.InitializeComponent();
			this.savable = true;
			// `init` runs before the first `redraw(false)`, so the initial draw sees the
			// initialised state.
			this.init();
			this.redraw(false);
			// `page_values` is static, so this relabel, like the one for NonVision below, changes
			// the caption for every instance in the process, not just this one.
			if (CrystalGUI.currentVersion == CrystalGUI.Version.VWVelmerex)
				adminPage_def.page_values[2][7] = "Hide PD Info";
			// On non-vision builds the frames, spectacle RX, contact and VSP pages are taken out
			// of the page picker by caption, which leaves the combo item indices no longer equal
			// to `data` indices.
			if (!CrystalGUI.isVision())
			{
				this.defaultsComboBox.Items.Remove((object)this.comboValues[1]);
				this.defaultsComboBox.Items.Remove((object)this.comboValues[2]);
				this.defaultsComboBox.Items.Remove((object)this.comboValues[3]);
				this.defaultsComboBox.Items.Remove((object)this.comboValues[4]);
				this.defaultsComboBox.Items.Remove((object)this.comboValues[5]);
				this.defaultsComboBox.Items.Remove((object)this.comboValues[11]);
			}
			if (CrystalGUI.currentVersion == CrystalGUI.Version.NonVision)
				adminPage_def.page_values[0][7] = "Marketing Referral";
			this.Show();
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}
		protected override void Dispose(bool disposing)
		{
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			// Only the designer container is disposed here; the popups held in fields are not
			// touched.
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}
		/// <summary>
		/// Appends billing code `b` to every selected row's second column. On VSP lens rows it also
		/// rewrites the stored billing ids in `data`.
		/// </summary>
		private void addBillCode(Billing b)
		{
			// Commas in the description become semicolons, which changes `b` itself, because the
			// VSP branch below splits the column on ", " to recover ids. For example, "Lens, tint"
			// becomes "Lens; tint".
			if (b != null && b.description != null && b.description.Contains(","))
				b.description = b.description.Replace(',', ';');
			// The early return happens after the description is changed, so a hidden list or empty
			// selection still leaves `b` altered.
			if (b == null || !this.listView1.Visible || this.listView1.SelectedItems.Count == 0)
				return;
			this.listView1.BeginUpdate();
			for (int index = 0; index < this.listView1.SelectedItems.Count; ++index)
			{
				// Page 11 tab 2 is the tab that `btnRefreshVSP_Click` fills from
				// `getList_LensStyle`; here codes are joined with ", " and written back to `data`.
				if (this.current_combo == adminPage_def.cboPages.CBO_FRAMES_PAGE_VSP && this.current_tp == 2)
				{
					string s = this.listView1.SelectedItems[index].SubItems[1].Text;
					if (!s.Equals(""))
						s += ", ";
					this.listView1.SelectedItems[index].SubItems[1].Text = s + b.billid + " : " + b.description;
					int result = -1;
					// Tag holds the entry's index into `data[11][2]`, set as `numloc` in
					// `addListToLV`; rows without a parsable tag only change on screen.
					if (this.listView1.SelectedItems[index].Tag != null)
						int.TryParse(this.listView1.SelectedItems[index].Tag.ToString(), out result);
					if (result != -1)
					{
						string[] separator = new string[1] { ", " };
						StringBuilder stringBuilder = new StringBuilder();
						// Each "id : description" part is cut back to its id, and the ids are
						// joined with ",". For example, "A1 : Exam, B2 : Lens; tint" becomes
						// "A1,B2", which is stored as element b.
						string[] strArray = this.listView1.SelectedItems[index].SubItems[1].Text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
						for (int i = 0; i < strArray.Length; ++i)
						{
							int num = strArray[i].IndexOf(" : ");
							if (num != -1)
							{
								stringBuilder.Append(strArray[i].Substring(0, num));
							}
							else
							{
								stringBuilder.Append(strArray[i]);
							}
							if (i < strArray.Length - 1)
							{
								stringBuilder.Append(",");
							}
						}
						this.data[11][2][result] = CNIcomponent.updateXML(this.data[11][2][result], "b", stringBuilder.ToString());
					}
				}
				else
				{
					// Other pages separate codes with " || " and change only the visible text;
					// `data` is not updated here.
					string s = this.listView1.SelectedItems[index].SubItems[1].Text;
					if (!s.Equals(""))
						s += " || ";
					this.listView1.SelectedItems[index].SubItems[1].Text = s + b.billid + " : " + b.description;
				}
			}
			this.listView1.EndUpdate();
		}
		/// <summary>
		/// Receives results from the link dialog. A single XML string updates row `editindex`,
		/// while a string array replaces the whole list.
		/// </summary>
		private void addInfo(object sender, EventArgs e)
		{
			// Calls arriving off the UI thread are re-sent with `Invoke` so the list view is only
			// touched from its own thread.
			if (this.listView1.InvokeRequired)
			{
				this.Invoke((Delegate)new adminPage_def.addInfoDel(this.addInfo), sender, e);
			}
			else
			{
				if (sender is string)
				{
					string xml = (string)sender;
					// If the list has shrunk since `editindex` was set, the result is dropped.
					if (this.listView1.Items.Count <= this.editindex)
						return;
					this.listView1.Items[this.editindex].SubItems[0].Text = CNIcomponent.getStrFromXML(xml, "a");
					this.listView1.Items[this.editindex].SubItems[1].Text = CNIcomponent.getStrFromXML(xml, "b");
					this.listView1.Items[this.editindex].SubItems[2].Text = CNIcomponent.getStrFromXML(xml, "c");
					// Column 3 keeps the full XML so values outside the visible a, b and c columns
					// survive.
					this.listView1.Items[this.editindex].SubItems[3].Text = xml;
				}
				else
				{
					// Any sender other than a string or string array is ignored.
					if (!(sender is string[]))
						return;
					this.listView1.Items.Clear();
					foreach (string xml in (string[])sender)
					{
						// Rows are built with four cells; only a, b and the raw XML are filled, so
						// column 2 stays empty.
						this.listView1.Items.Add(new ListViewItem(new string[4] { "",
							"", "", "" }));
						this.listView1.Items[this.listView1.Items.Count - 1].SubItems[0].Text = CNIcomponent.getStrFromXML(xml, "a");
						this.listView1.Items[this.listView1.Items.Count - 1].SubItems[1].Text = CNIcomponent.getStrFromXML(xml, "b");
						this.listView1.Items[this.listView1.Items.Count - 1].SubItems[3].Text = xml;
					}
				}
			}
		}
		/// <summary>
		/// Callback from an `admin_pu` popup: `sender` is a control on it, and the popup's
		/// `textBox1` holds the new entry.
		/// </summary>
		private void addItem2(object sender, EventArgs e)
		{
			if (this.IsDisposed || this.Disposing)
				return;
			admin_pu parent = (admin_pu)((Control)sender).Parent;
			string text = parent.textBox1.Text;
			// An empty entry returns without closing the popup, so the user can keep typing.
			if (string.Equals(text, ""))
				return;
			if (this.defaultsListBox.Visible)
			{
				this.defaultsListBox.Items.Add((object)text);
				this.defaultsListBox.SelectedItem = (object)text;
			}
			else if (this.btnAddBillingCode.Visible || this.current_combo == adminPage_def.cboPages.CBO_FRAMES_PAGE)
			{
				ListViewItem listViewItem = new ListViewItem(new string[3] { text,
					"",
					"" });
				this.listView1.Items.Add(listViewItem);
				listViewItem.Selected = true;
			}
			else
			{
				// Other lists get a fourth column holding "<a>text</a>", the same layout `addInfo`
				// uses.
				ListViewItem listViewItem = new ListViewItem(new string[4] { text,
					"",
					"" ,"<a>" + text + "</a>"});
				this.listView1.Items.Add(listViewItem);
				listViewItem.Selected = true;
			}
			parent.Close();
		}
		/// <summary>
		/// Link dialog callback: `sender` is an XML string, and its c element is written into
		/// column 2 of every selected row.
		/// </summary>
		private void addLinkEH(object sender, EventArgs e)
		{
			string xml = (string)sender;
			for (int index = 0; index < this.listView1.SelectedItems.Count; ++index)
				this.listView1.SelectedItems[index].SubItems[2].Text = CNIcomponent.getStrFromXML(xml, "c");
		}
		/// <summary>
		/// Opens the link dialog for the first selected row and sends the chosen link back through
		/// `addLinkEH`.
		/// </summary>
		private void addLink_Click(object sender, EventArgs e)
		{
			if (this.listView1.SelectedItems.Count == 0)
				return;
			if (this.adl != null)
				this.adl.Close();
			this.editindex = this.listView1.SelectedIndices[0];
			// The row's three visible columns are repacked as a, b and c elements for the dialog.
			string s = CNIcomponent.makexml(this.listView1.SelectedItems[0].SubItems[0].Text, "a") +
				CNIcomponent.makexml(this.listView1.SelectedItems[0].SubItems[1].Text, "b") +
				CNIcomponent.makexml(this.listView1.SelectedItems[0].SubItems[2].Text, "c");
			// Tab picks which list of the current page supplies the link choices: tab 2 uses list
			// 1, tab 3 uses list 2, and any other tab uses list 3.
			int index = 3;
			if (this.current_tp == 2)
				index = 1;
			else if (this.current_tp == 3)
				index = 2;
			string[] links = this.data[(int)this.current_combo][index];
			this.adl = new adminPage_def_link(this.admin, s, links, new EventHandler(this.addLinkEH));
		}
		/// <summary>
		/// Fills `listView1` from helper entries. Entries whose d element is "0" are skipped, and
		/// billing ids are shown in readable form.
		/// </summary>
		private void addListToLV(List<adminPage_def.LVIhelper> values)
		{
			// The list is cleared before the empty check, so an empty input leaves an empty list.
			this.listView1.Items.Clear();
			if (values.Count == 0)
				return;
			this.listView1.BeginUpdate();
			for (int index = 0; index < values.Count; ++index)
			{
				if (!"0".Equals(CNIcomponent.getStrFromXML(values[index].xml, "d")))
				{
					string str = CNIcomponent.getStrFromXML(values[index].xml, "b");
					if (str != null)
					{
						char[] chArray = new char[1] { ',' };
						string[] strArray = str.Split(chArray, StringSplitOptions.RemoveEmptyEntries);
						// A single id is looked up with `getBill` and shown as "id : description",
						// or kept as the raw id if no bill is found. Several ids are shown
						// unresolved, so "A1,B2" becomes "A1, B2".
						if (strArray.Length == 1)
						{
							Billing bill = this.getBill(strArray[0]);
							if (bill != null)
								str = bill.billid + " : " + bill.description;
						}
						else
							str = string.Join(", ", strArray);
					}
					ListViewItem listViewItem = new ListViewItem(new string[3]
					{
						CNIcomponent.getStrFromXML(values[index].xml, "a"),
						str,
						CNIcomponent.getStrFromXML(values[index].xml, "c")
					})
					{
						// The entry's position is stored as text so `addBillCode` can find the
						// `data` row to update.
						Tag = ((object)values[index].numloc.ToString())
					};
					this.listView1.Items.Add(listViewItem);
				}
			}
			this.listView1.EndUpdate();
		}
		/// <summary>
		/// Asks for a CSV target; cancelling the dialog writes nothing.
		/// </summary>
		private void backupVspDefaults()
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.DefaultExt = "csv";
			saveFileDialog.Filter = "CSV files (*.csv)|*.csv";
			if (!saveFileDialog.ShowDialog().Equals((object)DialogResult.OK))
				return;
			this.backupVspDefaults(saveFileDialog.FileName);
		}
		/// <summary>
		/// Writes the string from `getFramesPageDefaultsString` to `toFilename`, replacing any
		/// existing file.
		/// </summary>
		public void backupVspDefaults(string toFilename)
		{
			// The wait cursor covers only building the string, not the file write.
			this.Cursor = Cursors.WaitCursor;
			string framesPageDefaultsString = this.getFramesPageDefaultsString();
			this.Cursor = Cursors.Arrow;
			try
			{
				StreamWriter streamWriter = new StreamWriter(toFilename);
				streamWriter.Write(framesPageDefaultsString);
				streamWriter.Close();
			}
			catch (Exception )
			{
				MessageBox.Show("Could not save defaults to disk at this time.", "Error");
			}
		}
		/// <summary>
		/// Restores defaults from a file. The three frames and contact RX pages load a serialized
		/// whole page; other pages load plain lines into the current tab.
		/// </summary>
		private void btnImportBackup_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			if (!openFileDialog.ShowDialog().Equals((object)DialogResult.OK))
				return;
			if (this.current_combo == adminPage_def.cboPages.CBO_FRAMES_PAGE || this.current_combo == adminPage_def.cboPages.CBO_FRAMES_PAGE_VSP || this.current_combo == adminPage_def.cboPages.CBO_CONTACT_RX)
			{
				try
				{
					string input = File.ReadAllText(openFileDialog.FileName);
					// Deserializing comes before the confirmation, so an unreadable file reports
					// "Bad File Format" without asking first.
					string[][] x = NORMETOAdmin.Deserialize<string[][]>(input, true);
					// Only Yes replaces the page; No and Cancel both leave `data` unchanged.
					if (DialogResult.Yes != MessageBox.Show("This will replace all of your current Settings.\r\n Are You Sure?", "Replace Defaults", MessageBoxButtons.YesNoCancel))
						return;
					// The whole page array is replaced, so every tab of that page takes the file's
					// values.
					if (this.current_combo == adminPage_def.cboPages.CBO_FRAMES_PAGE)
						this.data[1] = x;
					else if (this.current_combo == adminPage_def.cboPages.CBO_CONTACT_RX)
						this.data[3] = x;
					else if (this.current_combo == adminPage_def.cboPages.CBO_FRAMES_PAGE_VSP)
						this.data[11] = x;
					// `current_combo` is set to None before `redraw`, so redraw runs with no page
					// marked as current.
					this.current_combo = adminPage_def.cboPages.None;
					this.redraw(false);
				}
				catch (Exception )        // Bad File Format
				{
					MessageBox.Show("Bad File Format");
				}
			}
			else
			{
				StreamReader streamReader = new StreamReader(openFileDialog.FileName);
				string str = streamReader.ReadToEnd();
				streamReader.Close();
				char[] chArray = new char[1] { '\n' };
				// Lines are split on '\n' with empty lines dropped, and only the current tab's
				// list is replaced, without confirmation.
				string[] items = str.Split(chArray, StringSplitOptions.RemoveEmptyEntries);
				this.data[(int)this.current_combo][this.current_tp] = items;
				this.redraw(false);
			}
		}
		/// <summary>
		/// Rebuilds the selected VSP frames tab from a downloaded list and keeps any billing codes
		/// already stored against matching entries.
		/// </summary>
		private void btnRefreshVSP_Click(object sender, EventArgs e)
		{
			// On VWVelmerex this returns silently, with no message.
			if (CrystalGUI.currentVersion == CrystalGUI.Version.VWVelmerex)
				return;
			if (this.vspActive)
			{
				try
				{
					// A backup is offered only when the list has rows; a declined or failed backup
					// does not stop the refresh.
					if (this.vspPromptForBackups && this.listView1.Items.Count > 0 && MessageBox.Show("Would you like to backup the current VSP Frames Page defaults?", "Backup Defaults?", MessageBoxButtons.YesNo).Equals((object)DialogResult.Yes))
						this.backupVspDefaults();
					this.Cursor = Cursors.WaitCursor;
					int length = adminPage_def.page_values[11].Length;
					string[][] strArray1 = new string[length][];
					// Maps a tab index to the list code passed to `getPMIList`; tab 2 uses
					// `getList_LensStyle` instead.
					int[] numArray = new int[10]
					{
						2,
						4,
						5,
						9,
						12,
						24,
						25,
						28,
						27,
						0
					};
					int selectedIndex = this.defaultsTabControl.SelectedIndex;
					NORMETO.VSP.DownloadCollection downloadCollection = null;
					if (selectedIndex == 2)
						downloadCollection = this.admin.getList_LensStyle();
					else if (selectedIndex < 9)
						downloadCollection = this.admin.getPMIList(numArray[selectedIndex]);
					List<string> stringList = new List<string>();
					for (int index = 0; index < downloadCollection.Items.Count; ++index)
					{
						string itemStr = downloadCollection.Items[index].Name;
						string xmlString = null;
						string id = downloadCollection.Items[index].Id;
						string limited = null;
						// Carry-over runs only when page 11 and this tab already hold entries;
						// otherwise each item gets empty b and d.
						if (NORMETOArray.getItemAtIndex<string[][]>(this.data, 11) != null && NORMETOArray.getItemAtIndex<string[]>(this.data[11], selectedIndex) != null && this.data[11][selectedIndex].Length != 0)
						{
							if (selectedIndex == 2)
							{
								if (NORMETOArray.getItemAtIndex<string[]>(this.data[11], 2) != null)
								{
									for (int i = 0; i < this.data[11][2].Length; ++i)
									{
										string strFromXml2 = CNIcomponent.getStrFromXML(this.data[11][2][i], "c");
										// Lens entries match on c equal to the id, or c with its
										// first two characters removed; for example, c "XY123"
										// matches id "123". The first match supplies b and d.
										if (string.Equals(id, strFromXml2) || strFromXml2.Length > 2 && strFromXml2.Substring(2).Equals(id))
										{
											xmlString = CNIcomponent.getStrFromXML(this.data[11][2][i], "b");
											limited = CNIcomponent.getStrFromXML(this.data[11][2][i], "d");
											break;
										}
									}
								}
							}
							else
							{
								string strFromXml1 = null;
								string strFromXml2 = null;
								// Other tabs try the stored entry at the same position first,
								// using its a element, or the raw string when there is no a.
								if (this.data[11][selectedIndex].Length > index)
								{
									strFromXml1 = CNIcomponent.getStrFromXML(this.data[11][selectedIndex][index], "a");
									strFromXml2 = CNIcomponent.getStrFromXML(this.data[11][selectedIndex][index], "c");
									if (string.IsNullOrEmpty(strFromXml1))
										strFromXml1 = this.data[11][selectedIndex][index];
								}
								// The positional entry is used if either its c equals the id or
								// its name matches; only when both differ is the whole tab
								// scanned.
								if (!string.Equals(strFromXml2, id) && !string.Equals(itemStr, strFromXml1))
								{
									for (int i = 0; i < this.data[11][selectedIndex].Length; ++i)
									{
										strFromXml1 = CNIcomponent.getStrFromXML(this.data[11][selectedIndex][i], "a");
										if (string.IsNullOrEmpty(strFromXml1))
											strFromXml1 = this.data[11][selectedIndex][i];
										// The scan has no break, so when several stored entries
										// share the name, the last one's b wins.
										if (string.Equals(strFromXml1, itemStr))
											xmlString = CNIcomponent.getStrFromXML(this.data[11][selectedIndex][i], "b");
									}
								}
								else if (this.data[11][selectedIndex].Length > index)
									xmlString = CNIcomponent.getStrFromXML(this.data[11][selectedIndex][index], "b");
							}
						}
						if (id == null)
							id = downloadCollection.Items[index].Id;
						List<string> stringList1 = stringList;
						StringBuilder stringBuilder = new StringBuilder();
						// Each rebuilt entry is name as a, carried-over billing as b, id as c and
						// limited as d; d is only set on the lens tab.
						string xml1 = CNIcomponent.makexml(itemStr, "a");
						string xml2 = CNIcomponent.makexml(xmlString, "b");
						string str2 = CNIcomponent.makexml(id, "c");
						string xml3 = CNIcomponent.makexml(limited, "d");
						string str3 = stringBuilder.Append(xml1).Append(xml2).Append(str2)
							.Append(xml3).ToString();
						stringList1.Add(str3);
					}
					// Only the selected tab is replaced; the other tabs of page 11 keep their
					// stored lists.
					strArray1[selectedIndex] = stringList.ToArray();
					if (strArray1.Length != 0 && NORMETOArray.getItemAtIndex<string[][]>(this.data, 11) != null && this.data[11].Length > selectedIndex)
						this.data[11][selectedIndex] = strArray1[selectedIndex];
					this.redraw(false);
					this.Cursor = Cursors.Arrow;
				}
				catch (Exception ex)
				{
					// Any failure is shown through `Logger.MessageBoxShow`, and `data` keeps
					// whatever was assigned before the error.
					Logger.MessageBoxShow(ex);
				}
			}
			else
				CustomMessageBox.ShowBox("VSP Disabled", "VSP is not enabled for this office. Please check Admin->VSP settings.", true);
		}
		/// <summary>
		/// Same rebuild as `btnRefreshVSP_Click`, except lists come from `admin.getList` and lens
		/// entries match only on an exact id.
		/// </summary>
		private void btnRefreshefinity_Click(object sender, EventArgs e)
		{
			if (CrystalGUI.currentVersion == CrystalGUI.Version.VWVelmerex)
				return;
			if (this.vspActive)
			{
				try
				{
					if (this.vspPromptForBackups && this.listView1.Items.Count > 0 && MessageBox.Show("Would you like to backup the current VSP Frames Page defaults?", "Backup Defaults?", MessageBoxButtons.YesNo).Equals((object)DialogResult.Yes))
						this.backupVspDefaults();
					this.Cursor = Cursors.WaitCursor;
					int length = adminPage_def.page_values[11].Length;
					string[][] strArray1 = new string[length][];
					int[] numArray = new int[10]
					{
						2,
						4,
						5,
						9,
						12,
						24,
						25,
						28,
                        27,
                        0
					};
					int selectedIndex = this.defaultsTabControl.SelectedIndex;
					NORMETO.VSP.DownloadCollection downloadCollection = null;
					if (selectedIndex == 2)
						downloadCollection = this.admin.getList_LensStyle();
					else if (selectedIndex < 9)
						downloadCollection = this.admin.getList(numArray[selectedIndex]);
					List<string> stringList = new List<string>();
					for (int index = 0; index < downloadCollection.Items.Count; ++index)
					{
						string itemStr = downloadCollection.Items[index].Name;
						string xmlString = null;
						string id = downloadCollection.Items[index].Id;
						string limited = null;
						if (NORMETOArray.getItemAtIndex<string[][]>(this.data, 11) != null && NORMETOArray.getItemAtIndex<string[]>(this.data[11], selectedIndex) != null && this.data[11][selectedIndex].Length != 0)
						{
							if (selectedIndex == 2)
							{
								if (NORMETOArray.getItemAtIndex<string[]>(this.data[11], 2) != null)
								{
									for (int i = 0; i < this.data[11][2].Length; ++i)
									{
										string strFromXml2 = CNIcomponent.getStrFromXML(this.data[11][2][i], "c");
										if (string.Equals(id, strFromXml2))
										{
											xmlString = CNIcomponent.getStrFromXML(this.data[11][2][i], "b");
											limited = CNIcomponent.getStrFromXML(this.data[11][2][i], "d");
											break;
										}
									}
								}
							}
							else
							{
								string strFromXml1 = null;
								string strFromXml2 = null;
								if (this.data[11][selectedIndex].Length > index)
								{
									strFromXml1 = CNIcomponent.getStrFromXML(this.data[11][selectedIndex][index], "a");
									strFromXml2 = CNIcomponent.getStrFromXML(this.data[11][selectedIndex][index], "c");
									if (string.IsNullOrEmpty(strFromXml1))
										strFromXml1 = this.data[11][selectedIndex][index];
								}
								if (!string.Equals(strFromXml2, id) && !string.Equals(itemStr, strFromXml1))
								{
									for (int i = 0; i < this.data[11][selectedIndex].Length; ++i)
									{
										strFromXml1 = CNIcomponent.getStrFromXML(this.data[11][selectedIndex][i], "a");
										if (string.IsNullOrEmpty(strFromXml1))
											strFromXml1 = this.data[11][selectedIndex][i];
										if (string.Equals(strFromXml1, itemStr))
											xmlString = CNIcomponent.getStrFromXML(this.data[11][selectedIndex][i], "b");
									}
								}
								else if (this.data[11][selectedIndex].Length > index)
									xmlString = CNIcomponent.getStrFromXML(this.data[11][selectedIndex][index], "b");
							}
						}
						if (id == null)
							id = downloadCollection.Items[index].Id;
						List<string> stringList1 = stringList;
						StringBuilder stringBuilder = new StringBuilder();
						string xml1 = CNIcomponent.makexml(itemStr, "a");
						string xml2 = CNIcomponent.makexml(xmlString, "b");
						string str2 = CNIcomponent.makexml(id, "c");
						string xml3 = CNIcomponent.makexml(limited, "d");
						string str3 = stringBuilder.Append(xml1).Append(xml2).Append(str2)
							.Append(xml3).ToString();
						stringList1.Add(str3);
					}
					strArray1[selectedIndex] = stringList.ToArray();
					if (strArray1.Length != 0 && NORMETOArray.getItemAtIndex<string[][]>(this.data, 11) != null && this.data[11].Length > selectedIndex)
						this.data[11][selectedIndex] = strArray1[selectedIndex];
					this.redraw(false);
					this.Cursor = Cursors.Arrow;
				}
				catch (Exception ex)
				{
					Logger.MessageBoxShow(ex);
				}
			}
			else
				CustomMessageBox.ShowBox("VSP Disabled", "VSP is not enabled for this office. Please check Admin->VSP settings.", true);
		}
		/// <summary>
		/// Deletes the selection from whichever list or panel is showing. The branch depends on the
		/// page and tab, then on which control is visible.
		/// </summary>
		private void btnRemove_Click(object sender, EventArgs e)
		{
			// Every exception is swallowed by the empty catch, so removing from a list box with no
			// selection does nothing visible.
			try
			{
				// Marketing tab 0 holds `Market` objects. A removed one moves to `trashMarketList`
				// instead of being dropped outright.
				if (this.current_combo == adminPage_def.cboPages.CBO_MARKETING && this.current_tp == 0)
				{
					if (this.defaultsListBox.SelectedItems.Count <= 0)
						return;
					Market selectedItem = (Market)this.defaultsListBox.SelectedItem;
					this.marketCollection.trashMarketList.Add(selectedItem);
					this.marketCollection.marketList.Remove(selectedItem);
					this.defaultsListBox.Items.RemoveAt(this.defaultsListBox.SelectedIndex);
				}
				else if (this.current_combo == adminPage_def.cboPages.CBO_DRUG_RX && this.current_tp == 5)
				{
					string selectedItem = (string)this.defaultsListBox.SelectedItem;
					if (!selectedItem.StartsWith("*"))
						return;
					this.defaultsListBox.Items[this.defaultsListBox.SelectedIndex] = (object)selectedItem.Substring(1);
				}
				else if (this.defaultsListBox.Visible)
				{
					this.defaultsListBox.Items.RemoveAt(this.defaultsListBox.SelectedIndex);
				}
				else if (this.panelDrugInteractions.Visible)
				{
					// The drug interaction, formulary, systemic and SIG panels remove each
					// selected row from the database first, then from the view.
					foreach (ListViewItem listViewItem in this.interactionsListView.SelectedItems)
					{
						((drugInteractionWrapper)listViewItem.Tag).removeFromDatabase();
						this.interactionsListView.Items.Remove(listViewItem);
					}
				}
				else if (this.panelDrugFormulary.Visible)
				{
					foreach (ListViewItem listViewItem in this.f9formularyListView.SelectedItems)
					{
						formularyWrapper.removeMedication(this.admin, (MedicationOrder)listViewItem.Tag);
						this.f9formularyListView.Items.Remove(listViewItem);
					}
				}
				else if (this.panelDrugSystemic.Visible)
				{
					foreach (ListViewItem listViewItem in this.f9SysMedListView.SelectedItems)
					{
						drugF9Wrapper.removeMedication(this.admin, (Medication)listViewItem.Tag);
						this.f9SysMedListView.Items.Remove(listViewItem);
					}
				}
				else if (this.panelDrugSig.Visible)
				{
					foreach (ListViewItem listViewItem in this.f9MedSigListView.SelectedItems)
					{
						sigListWrapper.removeSIG(this.admin, (sigList)listViewItem.Tag);
						this.f9MedSigListView.Items.Remove(listViewItem);
					}
				}
				else if (this.current_combo == adminPage_def.cboPages.CBO_FRAMES_PAGE_VSP && this.current_tp == 2)
				{
					// Walking the selection backwards keeps the remaining selected indices valid
					// as rows are removed.
					for (int index = this.listView1.SelectedItems.Count - 1; index >= 0; index += -1)
					{
						string xml1 = this.listView1.SelectedItems[index].SubItems[0].Text;
						string xml2 = this.listView1.SelectedItems[index].SubItems[1].Text;
						string xml3 = this.listView1.SelectedItems[index].SubItems[2].Text;
						if (this.stylesToRemove == null)
							this.stylesToRemove = new List<string>();
						// Removed rows are rebuilt as a, b and c XML and queued in
						// `stylesToRemove` before `saveData`, which this branch calls at once.
						this.stylesToRemove.Add(CNIcomponent.makexml(xml1, "a") + CNIcomponent.makexml(xml2, "b") + CNIcomponent.makexml(xml3, "c"));
						this.listView1.Items.RemoveAt(this.listView1.SelectedIndices[index]);
					}
					this.saveData();
				}
				else
				{
					// Removing the first selected index until none remain avoids index shifts
					// during deletion.
					while (this.listView1.SelectedIndices.Count > 0)
						this.listView1.Items.RemoveAt(this.listView1.SelectedIndices[0]);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
