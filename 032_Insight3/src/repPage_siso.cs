/*
 * Builds a sign-in/sign-out report window: one row per visit with sign-in and sign-out times,
 * total time and time spent in each room, followed by a totals row and an averages row. The
 * constructor loads the employee list, the rooms and the listed employees' schedules for the date
 * range once. Each filter change then runs reload, which copies and filters that cached list,
 * sorts it by sign-in time, rebuilds the table and appends the summary rows. Per-room times come
 * from each appointment's log, where room-change entries are credited with the time since the
 * preceding entry. Refresh and the minutes toggle query the database again; the other controls
 * only re-filter the cached list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

using normeto.libs;
using normeto.opti.utilities;
using Callaren;

namespace Insight3
{
public partial class repPage_siso : Form
{	//----------------------------------------------------------------------------
	// Variables
	//----------------------------------------------------------------------------
	private NORMETOAdmin admin;
	/// <summary>
	/// Employees the report may cover; in the restricted branch it holds only the current employee.
	/// collectRelatedSchedules runs one query per entry.
	/// </summary>
	private Employee[] empArr = null;
	private EmployeeGroup[] empGroupArr = null;
	/// <summary>
	/// Unfiltered schedules fetched for the date range; refineSchedules copies this list into
	/// schedules, so filter changes need no new query.
	/// </summary>
	private List<Schedule> allRelatedSchedules;
	private List<Schedule> schedules;
	private Frame_Log[] logs;
	/// <summary>
	/// Ticks per room for the one schedule whose row is being built, indexed like rooms;
	/// setRoomColumns replaces it for each row.
	/// </summary>
	private long[] roomTimes;
	private DateTime? sday;
	private DateTime? eday;
	private string roomXML = null;
	private List<RoomInfo> allRooms;
	private List<RoomInfo> rooms = null;
	/// <summary>
	/// Scratch value in ticks; addAveragesAndTotals reuses it for the overall average and then for
	/// each room's average.
	/// </summary>
	private long averageTimeSpent = 0;
	private long totalTimeSpent = 0;
	/// <summary>
	/// Number of rows with both a sign-in and a sign-out, the divisor for the overall average.
	/// </summary>
	private int timeSpentCounter = 0;
	private int totalSignIns = 0;
	private int totalSignOuts = 0;
	/// <summary>
	/// Room totals and visit counts summed across all rows, indexed like rooms; setRoomColumns adds
	/// to them and addAveragesAndTotals divides one by the other.
	/// </summary>
	private long[] roomTimesTotal;
	private int[] roomTimesCounter;
	private bool displayAllMin = false;
	
	private AuditLog_RecordAction.AddWrapper alAddWrapMainTable = null;
	
	// Components
	private ToolTip toot;
	
    #region Designer

    //----------------------------------------------------------------------------
    // Componentss
    //----------------------------------------------------------------------------
	private IContainer components = null;
	private System.Windows.Forms.ComboBox comboBoxEmp;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.ComboBox comboBoxLoc;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label labelDate;
	private normeto.libs.NORMETOListView mainTable;
	private System.Windows.Forms.CheckBox checkAvgCounter;
	private System.Windows.Forms.CheckBox checkHideInvalid;
	private System.Windows.Forms.Button printBtn;
	private System.Windows.Forms.Button printToFileBtn;
	private System.Windows.Forms.Button refreshBtn;
	private System.Windows.Forms.CheckBox checkBox1;
		
	//----------------------------------------------------------------------------
	// Constructor
	//----------------------------------------------------------------------------
	public repPage_siso(NORMETOAdmin _admin, DateTime? sday, DateTime? eday)
	{
		admin = _admin;
		this.sday = sday;
		this.eday = eday;
		InitializeComponent();
		CrystalGUI.updateGUIcolors(this); // This will make all the colors blue that are suppose to be blue
		schedules = new List<Schedule>();
		allRooms = new List<RoomInfo>();

		// The full employee and group list is offered unless the user has security access 1, no
		// right to view any employee's report, and schedules appointments; in that case only their
		// own entry is listed.
		if(admin.getSecurityAccess() != 1 || admin.currentEmp.getViewAnyEmployeesReport() || !admin.currentEmp.schedAppts) {
			// Retrieve info from DB and update controlls
			if(empArr == null) {
				empArr = admin.getAllEmps(false, true);
			}
			if(empGroupArr == null) {
				empGroupArr = EmployeeGroup.getAllGroupsButOnlyThoseWhoCanBeScheduled().ToArray();
			}
			foreach(Employee e in empArr) {
				// Only employees who take appointments appear as choices, but empArr keeps every
				// returned employee for the schedule query.
				if(e.schedAppts) {
					comboBoxEmp.Items.Add(e);
				}
			}
			comboBoxEmp.Sorted = false; //Will ensure that the employee groups are displayed at the bottom of the list
			for(int i = 0; i < empGroupArr.Length; i++) {
				comboBoxEmp.Items.Add(empGroupArr[i]);
			}
		} else { // User is an employee who can only see their report
			empArr = new Employee[] { admin.currentEmp };
			comboBoxEmp.Items.Add(admin.currentEmp);
		}

		// 'All Employees' is added only when there is more than one choice; as a plain string it
		// matches neither Employee nor EmployeeGroup in refineSchedules, so every employee's
		// schedules are kept. SelectedIndex is set before the change handler is attached below, so
		// this does not trigger a reload.
		if(comboBoxEmp.Items.Count > 0) {
			if(comboBoxEmp.Items.Count > 1) {
				comboBoxEmp.Items.Insert(0, "All Employees");
			}
			comboBoxEmp.SelectedIndex = 0; // Set the employee to show in case the list has changed since the last access
		}
		
		// Get the room information
		if(roomXML == null)
			roomXML = admin.getINIData(NORMETOAdmin.INI_FID_Types.REPORT_ADVANCED_ROOM_ORDERING);
		// allRooms holds the rooms of every location; collectRooms narrows it when one location is
		// picked.
		foreach(NORMETOLocation loc in admin.getLocs(false, false))
			allRooms.AddRange(RoomInfo.getRooms(roomXML, loc.locid));
		collectRooms();
		
		// Config
		if(admin.multiLocation) {
			comboBoxLoc.Visible = true;
			label3.Visible = true;
			admin.setLocs(comboBoxLoc, true, true);
		}
		labelDate.Text = "Dates: "+NORMETOAdmin.displayDate(sday)+" - "+NORMETOAdmin.displayDate(eday);
		
		// Initialize filtering lists
		collectRelatedSchedules();
		
		// Other
		toot = new ToolTip();
		setToolTips();
		// Show raises Load, which is wired to redraw, so the first table is built here; the combo
		// box handlers are attached only afterwards.
		Show();
		
		// Event Handlers
		comboBoxEmp.SelectedIndexChanged += new EventHandler(redraw);
		comboBoxLoc.SelectedIndexChanged += new EventHandler(comboBoxLoc_SelectedIndexChanged);
	}

	//----------------------------------------------------------------------------
	// Methods
	//----------------------------------------------------------------------------
	private void redraw(object sender, EventArgs e)
	{
		reload();
	}
	/// <summary>
	/// Recomputes the table from the cached schedules: the counters are zeroed, then filtering,
	/// sorting, row building and the summary rows run in that order, because the summary rows read
	/// counters that createRow increments.
	/// </summary>
	private void reload()
	{
		// Reset
		averageTimeSpent = 0;
		totalTimeSpent = 0;
		timeSpentCounter = 0;
		totalSignIns = 0;
		totalSignOuts = 0;
		
		// Copy and refine
		refineSchedules();
		sortSchedules();
		createTable();
		addAveragesAndTotals();
	}
	/// <summary>
	/// Rebuilds the cached list with one query per employee and location. It queries all locations
	/// when the location box is on its first entry, only the selected location otherwise, and
	/// location id 1 when there is a single location.
	/// </summary>
	private void collectRelatedSchedules()
	{
		allRelatedSchedules = new List<Schedule>();
		
		// Get the schedules that are at the center correctly
		if(empArr == null || comboBoxEmp.Items.Count < 1) {
			// No Schedule
		} else {
			// One audit wrapper is passed by reference through every query in this pass.
			AuditLog_RecordAction.AddWrapper alAddWrap = null;
			
			if(admin.multiLocation && comboBoxLoc.SelectedIndex == 0) {
				foreach(NORMETOLocation loc in admin.locs) {
					foreach(Employee e in empArr)
						allRelatedSchedules.AddRange(admin.getAllScheds(sday, eday, e.empid, loc.locid, ref alAddWrap));
				}
			} else if(admin.multiLocation) {
				foreach(Employee e in empArr)
					allRelatedSchedules.AddRange(admin.getAllScheds(sday, eday, e.empid, ((NORMETOLocation)comboBoxLoc.SelectedItem).locid, ref alAddWrap));
			} else {
				foreach(Employee e in empArr)
					allRelatedSchedules.AddRange(admin.getAllScheds(sday, eday, e.empid, 1, ref alAddWrap));
			}		
		}
	}
	/// <summary>
	/// Filters the copy in place; after each RemoveAt the index steps back, so the element that
	/// moved into slot i is examined next.
	/// </summary>
	private void refineSchedules()
	{
		// Filter schedules. Start by copying the list
		schedules = new List<Schedule>(allRelatedSchedules);
		
		// Step through the list deleting the ones that are invalid
		for(int i = 0; i < schedules.Count; i++) {
			// Because && binds tighter than ||, deleted, cancelled and showed schedules are always
			// removed. Schedules lacking a sign-in, a room time or a sign-out are removed only
			// when Hide invalid entries is checked.
			if(schedules[i].deleted || schedules[i].cancelled || schedules[i].showed ||
			  (!schedules[i].getSignedInDateTime().HasValue || !schedules[i].currentRoomTime.HasValue ||
			   !schedules[i].signedout) && checkHideInvalid.Checked) {
				schedules.RemoveAt(i);
				i--;
			} else if (comboBoxEmp.SelectedItem is Employee || comboBoxEmp.SelectedItem is EmployeeGroup) {
			// Employee stuff
				bool remove = false;
				if (comboBoxEmp.SelectedItem is Employee) {
					if (schedules[i].empid != ((Employee)comboBoxEmp.SelectedItem).empid) {
						remove = true;
					}
				} else {
					// A group keeps a schedule only when the group's ids contain its empid.
					if (!((EmployeeGroup)comboBoxEmp.SelectedItem).ids.Contains(schedules[i].empid)) {
						remove = true;
					}
				}
				// Employee removal
				if (remove) {
					schedules.RemoveAt(i);
					i--;
				} else {
					// Removal for location
					if(comboBoxLoc.SelectedIndex != 0) {
						// With a single location the unfilled box reports index -1, but
						// multiLocation is false then, so the cast to NORMETOLocation is never
						// reached.
						if (admin.multiLocation && schedules[i].locid != ((NORMETOLocation)comboBoxLoc.SelectedItem).locid) {
							schedules.RemoveAt(i);
							i--;
						}
					}
				}
			} else {
			// No employee -- Assume All
				if(comboBoxLoc.SelectedIndex != 0) {
					if(admin.multiLocation && schedules[i].locid != ((NORMETOLocation)comboBoxLoc.SelectedItem).locid) {
						schedules.RemoveAt(i);
						i--;
					}
				}
			}
		}
	}
	private void sortSchedules()
	{
		if(schedules == null || schedules.Count == 0) {
		} else {
			schedules.Sort(Schedule.Compare_SignInTime());
		}
	}
	/// <summary>
	/// Chooses the room columns: the selected location's rooms, re-read from roomXML, or allRooms
	/// otherwise. In the second case rooms is the same list object as allRooms, so clearing
	/// allRooms empties rooms too.
	/// </summary>
	private void collectRooms()
	{
		rooms = new List<RoomInfo>();
		if(admin.multiLocation && comboBoxLoc.SelectedItem != null && comboBoxLoc.SelectedIndex != 0) {
			rooms.AddRange(RoomInfo.getRooms(roomXML, ((NORMETOLocation)comboBoxLoc.SelectedItem).locid));
		} else {
			rooms = allRooms;
		}
	}
	/// <summary>
	/// Builds one table row: 0 date, 1 patient, 2 sign-in, 3 sign-out, 4 total time, one column per
	/// room from 5, and a last employee column filled only when the selection is not a single
	/// employee. It also increments the summary counters, so each schedule's row must be built once
	/// per reload.
	/// </summary>
	private string[] createRow(Schedule s)
	{
		string[] row = new string[6 + rooms.Count];
		
		AuditLog_RecordAction.AddWrapper alAddWrap = null;
		row[1] = admin.getPatientName(s.acctid, ref alAddWrap);
		DateTime? signinTime =  s.getSignedInDateTime();
		DateTime? signoutTime = s.getSignedOutDateTime();
		if(signinTime.HasValue) {
			row[0] = NORMETOAdmin.displayDate(s.date);
			row[2] = NORMETOAdmin.displayTime(signinTime);
			totalSignIns++;
		} else {
			row[0] = "N/A";
			row[2] = "N/A";
		}
		
		// A sign-out time counts only when the schedule is flagged as signed out.
		if(signoutTime.HasValue && s.signedout) {
			row[3] = NORMETOAdmin.displayTime(signoutTime);
			totalSignOuts++;
		} else
			row[3] = "N/A";
		
		// Room times
		if(signinTime.HasValue && signoutTime.HasValue && s.signedout) {
			setRoomColumns(s);
			
			// Calculate and add total time
			for(int i = 5; i < 5 + rooms.Count; i++) {
				if(roomTimes[i-5] > 0) {
					if(displayAllMin)
						row[i] = (roomTimes[i-5] / (decimal)TimeSpan.TicksPerMinute).ToString();
					else
						row[i] = new TimeSpan(roomTimes[i-5]).ToString();
				} else {
					row[i] = "0";
				}
			}
			// Total time is the whole span from sign-in to sign-out, not the sum of the room
			// columns.
			long totalTime = signoutTime.Value.Ticks - signinTime.Value.Ticks;
			totalTimeSpent += totalTime;
			timeSpentCounter++;
			if(displayAllMin)
				row[4] = (totalTime / (decimal)TimeSpan.TicksPerMinute).ToString();
			else
				row[4] = new TimeSpan(totalTime).ToString();
		} else {
			// Total time
			row[4] = "N/A";
			for(int i = 5; i < 5 + rooms.Count; i++) {
				row[i] = "N/A";
			}
		}
		
		// Employee
		if(!(comboBoxEmp.SelectedItem is Employee))
			row[5 + rooms.Count] = admin.getEmployee(s.empid).getProName();
		
		return row;
	}
	
	/// <summary>
	/// Appends a TOTALS row and then an AVERAGES row. The overall average divides by rows that have
	/// both times. Room averages divide by roomTimesCounter, whose meaning depends on the
	/// every-visit checkbox. A zero divisor shows N/A.
	/// </summary>
	private void addAveragesAndTotals()
	{
		// Add an average item at the bottom
		string[] avgRow = new string[6 + rooms.Count];
		string[] totalRow = new string[6 + rooms.Count];
		avgRow[0] = "AVERAGES:";
		totalRow[0] = "TOTALS:";
		totalRow[2] = totalSignIns.ToString();
		totalRow[3] = totalSignOuts.ToString();
		if(timeSpentCounter == 0) {
			avgRow[4] = "N/A";
			totalRow[4] = "N/A";
		} else {
			averageTimeSpent = totalTimeSpent/timeSpentCounter;
			if(displayAllMin) {
				avgRow[4] = (averageTimeSpent/(decimal)TimeSpan.TicksPerMinute).ToString();
				totalRow[4] = (totalTimeSpent/(decimal)TimeSpan.TicksPerMinute).ToString();
			} else {
				// Integer division truncates averages to whole seconds: 333,333,333 ticks becomes
				// 330,000,000, shown as 00:00:33. Totals are not truncated.
				avgRow[4] = new TimeSpan(averageTimeSpent/TimeSpan.TicksPerSecond*TimeSpan.TicksPerSecond).ToString();
				totalRow[4] = new TimeSpan(totalTimeSpent).ToString();
			}
		}
		for(int i = 5; i < 5 + rooms.Count; i++) {
			if(roomTimesCounter[i-5] == 0) {
				avgRow[i] = "N/A";
				totalRow[i] = "N/A";
			} else {
				averageTimeSpent = roomTimesTotal[i-5] / roomTimesCounter[i-5];
				if(displayAllMin) {
					avgRow[i] = (averageTimeSpent / (decimal)TimeSpan.TicksPerMinute).ToString();
					totalRow[i] = (roomTimesTotal[i-5] / (decimal)TimeSpan.TicksPerMinute).ToString();
				} else {
					avgRow[i] = new TimeSpan(averageTimeSpent/TimeSpan.TicksPerSecond*TimeSpan.TicksPerSecond).ToString();
					totalRow[i] = new TimeSpan(roomTimesTotal[i-5]).ToString();
				}
			}
		}
		// These two rows end up as the last two items, which mainTable_DoubleClick relies on to
		// ignore them.
		var totalLvi = new ListViewItem(totalRow);
		var avgLvi = new ListViewItem(avgRow);
		totalLvi.Font = new Font(totalLvi.Font, FontStyle.Bold);
		avgLvi.Font = new Font(totalLvi.Font, FontStyle.Bold);
		totalLvi.BackColor = Color.LightBlue;
		avgLvi.BackColor = Color.LightYellow;
		mainTable.Items.Add(totalLvi);
		mainTable.Items.Add(avgLvi).EnsureVisible(); // Without the "EnsureVisible()," this element does not show up....
	}
	
	// Sets the room time columns
	private void setRoomColumns(Schedule s)
	{
		AuditLog_RecordAction.AddWrapper alAddWrap = null;
		// Credits each room-change entry (type 24) with the time since the preceding log entry,
		// assigned to the room named before '>' in its notes. The loop skips the first and last
		// entries. The text before '>' loses its last character, so 'Room A > Room B' yields 'Room
		// A'. Names must match a room exactly; unmatched names are ignored.
		logs = admin.getApptLog(s.schedid, ref alAddWrap);
		roomTimes = new long[rooms.Count];
		for(int j = 1; j < logs.Length-1; j++) {
			// Previous room to current room switch
			if(logs[j].type == 24) {
				Frame_Log l = logs[j];
				int index = l.notes.IndexOf('>');
				if(index > -1) {
					String room = l.notes.Remove(index);
					if(room.Length > 0)
						room = room.Substring(0, room.Length-1);
					// Find the room in the list
					int roomIndex = -1;
					for(int k = 0; k < rooms.Count && roomIndex < 0; k++) {
						if(room.Equals(rooms[k].name))
							roomIndex = k;
					}
					// Unless every visit is counted, the counter grows only on a room's first
					// visit in this schedule. The total first drops this schedule's earlier amount
					// and then adds the new cumulative one, so visits of 5 and 3 minutes add 5,
					// then subtract 5 and add 8.
					if(roomIndex > -1) {
						// Add count to total count
						if(checkAvgCounter.Checked || roomTimes[roomIndex] <= 0)
							roomTimesCounter[roomIndex]++;
						if(roomTimes[roomIndex] > 0) {
							// Remove last counted time
							roomTimesTotal[roomIndex] -= roomTimes[roomIndex];
						}
						// Assume for now that this person has moved from the current room (Always assuming this)
						roomTimes[roomIndex] += logs[j].dtime.Value.Ticks - logs[j-1].dtime.Value.Ticks;
						roomTimesTotal[roomIndex] += roomTimes[roomIndex];
					}
				}
			}
		}
	}
	
	//----------------------------------------------------------------------------
	// Handlers
	//----------------------------------------------------------------------------
	private void checkAvgCounter_CheckedChanged(object sender, EventArgs e)
	{
		reload();
	}
	
	private void checkHideInvalid_CheckedChanged(object sender, EventArgs e)
	{
		reload();
	}
	
	/// <summary>
	/// A location change rebuilds the room columns and re-filters the cached schedules without a
	/// new query.
	/// </summary>
	void comboBoxLoc_SelectedIndexChanged(object sender, EventArgs e)
	{
		collectRooms();
		reload();
	}
	
	private void printBtn_Click(object sender, EventArgs e)
	{
		// Prints the table and its header controls in landscape through CNIPrinter. Nothing is
		// printed or logged when no printer settings are returned; the preview setting chooses
		// between the preview dialog and direct printing.
		try{
			// Scroll the panel to the top so the printout does not start horizontally scrolled
			AutoScrollPosition = new Point(0, 0);
			
			// Initialize
			CNIPrinter p;
			PrintDocument pd = new PrintDocument();
			PrintPreviewDialog pform = new PrintPreviewDialog();
			p = new CNIPrinter((Form)null, .90f);
			p.ct.Add(mainTable);
			p.ct.Add(label1);
			p.ct.Add(labelDate);
			p.ct.Add(comboBoxEmp);
			p.ct.Add(label2);
			p.ct.Add(checkHideInvalid);
			p.ct.Add(checkAvgCounter);
			if(comboBoxLoc.Visible) {
				p.ct.Add(comboBoxLoc);
				p.ct.Add(label3);
			}
			
			pd.PrintPage += new PrintPageEventHandler(p.print_PrintPage);
			
			pform.Document = pd;
			pform.FormBorderStyle = FormBorderStyle.Fixed3D;
			pform.SetBounds(20,20,Width,Height);
			
			PrinterSettings printSet = admin.getPrinterSettings();
			if (printSet != null) {
				AuditLog_RecordAction.convertAndAdd2(alAddWrapMainTable, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
				pd.PrinterSettings = printSet;
				pd.DefaultPageSettings = printSet.DefaultPageSettings;
				pd.DefaultPageSettings.Landscape = true;
				if(admin.getPrintPreview()) {
					pform.ShowDialog();
				}
				else { 
					pd.Print(); 
				}
			}
        } catch(InvalidPrinterException) { 
			Utilities.showInvalidPrinterMessageBox();
        } catch(Exception pex) { 
           	MessageBox.Show("Cannot Print\n" + pex.ToString(), "Print Error");
        } 
	}
	
	private void printToFileBtn_Click (object sender, EventArgs e)
	{
		Utilities2.printToFile(mainTable, "siso", null, alAddWrapMainTable);
	}
	
	void mainTable_DoubleClick(object sender, EventArgs e)
	{
		// The row index is used directly as an index into schedules, so the rows must be in
		// schedules order; the two summary rows open nothing.
		int i = mainTable.SelectedItems[0].Index;
		if(i < mainTable.Items.Count-2) {
			AuditLog_RecordAction.AddWrapper alAddWrap = null;
			logs = admin.getApptLog(schedules[i].schedid, ref alAddWrap);
			new repPage_siso_ad(admin, rooms, logs, schedules[i], alAddWrap);
		}
	}
	
	void refreshBtn_Click(object sender, EventArgs e)
	{
		// Clears any column sort, reloads rooms and re-queries schedules, then rebuilds the table
		// from them.
		mainTable.ListViewItemSorter = null;
		allRooms.Clear();
		foreach(NORMETOLocation loc in admin.getLocs(true, false))
			allRooms.AddRange(RoomInfo.getRooms(roomXML, loc.locid));
		// rooms may share the list just cleared above, so collectRooms must run before any row is
		// built.
		collectRooms();
		collectRelatedSchedules();
		reload();
	}
	
	void checkBox1_CheckedChanged(object sender, EventArgs e)
	{
		// Switching units runs a full refresh, including a new schedule query.
		displayAllMin = checkBox1.Checked;
		refreshBtn_Click(null, null);
	}
	
	//----------------------------------------------------------------------------
	// Misc.
	//---------------------------------------------------------------------------=
	private void setToolTips()
	{
		toot.SetToolTip(checkBox1, "If checked: display times in total minutes");
		toot.SetToolTip(checkHideInvalid, "If checked: entries with errors (\"N\\A\") are not counted");
		toot.SetToolTip(checkAvgCounter, "If checked: average values will consider every individual room visit as part of the denominator, as opposed to the number of patients who visited that room");
	}
	
	protected override void Dispose(bool disposing)
	{
		// The tooltip is disposed whether or not disposing is true; the designer components only
		// when it is.
		if(toot != null)
            toot.Dispose();
		if( disposing && components != null ) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_siso));
		this.comboBoxEmp = new System.Windows.Forms.ComboBox();
		this.label1 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.comboBoxLoc = new System.Windows.Forms.ComboBox();
		this.label3 = new System.Windows.Forms.Label();
		this.labelDate = new System.Windows.Forms.Label();
		this.checkAvgCounter = new System.Windows.Forms.CheckBox();
		this.checkHideInvalid = new System.Windows.Forms.CheckBox();
		this.printBtn = new System.Windows.Forms.Button();
		this.printToFileBtn = new System.Windows.Forms.Button();
		this.refreshBtn = new System.Windows.Forms.Button();
		this.mainTable = new normeto.libs.NORMETOListView();
		this.checkBox1 = new System.Windows.Forms.CheckBox();
		this.SuspendLayout();
		// 
		// comboBoxEmp
		// 
		this.comboBoxEmp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxEmp.DropDownWidth = 191;
		this.comboBoxEmp.FormattingEnabled = true;
		this.comboBoxEmp.Location = new System.Drawing.Point(96, 17);
		this.comboBoxEmp.Name = "comboBoxEmp";
		this.comboBoxEmp.Size = new System.Drawing.Size(191, 24);
		this.comboBoxEmp.TabIndex = 0;
		// 
		// label1
		// 
		this.label1.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label1.Location = new System.Drawing.Point(316, 12);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(327, 32);
		this.label1.TabIndex = 69;
		this.label1.Text = "Sign-in/Sign-out Report";
		this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label2.Location = new System.Drawing.Point(12, 19);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(78, 18);
		this.label2.TabIndex = 70;
		this.label2.Text = "Employee";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// comboBoxLoc
		// 
		this.comboBoxLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxLoc.DropDownWidth = 191;
		this.comboBoxLoc.FormattingEnabled = true;
		this.comboBoxLoc.Location = new System.Drawing.Point(96, 47);
		this.comboBoxLoc.Name = "comboBoxLoc";
		this.comboBoxLoc.Size = new System.Drawing.Size(191, 24);
		this.comboBoxLoc.TabIndex = 71;
		this.comboBoxLoc.Visible = false;
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label3.Location = new System.Drawing.Point(22, 48);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(68, 18);
		this.label3.TabIndex = 72;
		this.label3.Text = "Location";
		this.label3.Visible = false;
		// 
		// labelDate
		// 
		this.labelDate.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.labelDate.Location = new System.Drawing.Point(297, 49);
		this.labelDate.Name = "labelDate";
		this.labelDate.Size = new System.Drawing.Size(365, 23);
		this.labelDate.TabIndex = 73;
		this.labelDate.Text = "Date:";
		this.labelDate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// checkAvgCounter
		// 
		this.checkAvgCounter.AutoSize = true;
		this.checkAvgCounter.Location = new System.Drawing.Point(668, 56);
		this.checkAvgCounter.Name = "checkAvgCounter";
		this.checkAvgCounter.Size = new System.Drawing.Size(227, 20);
		this.checkAvgCounter.TabIndex = 75;
		this.checkAvgCounter.Text = "Averages divide by every room visit";
		this.checkAvgCounter.UseVisualStyleBackColor = true;
		this.checkAvgCounter.CheckedChanged += new System.EventHandler(this.checkAvgCounter_CheckedChanged);
		// 
		// checkHideInvalid
		// 
		this.checkHideInvalid.AutoSize = true;
		this.checkHideInvalid.Location = new System.Drawing.Point(668, 34);
		this.checkHideInvalid.Name = "checkHideInvalid";
		this.checkHideInvalid.Size = new System.Drawing.Size(135, 20);
		this.checkHideInvalid.TabIndex = 76;
		this.checkHideInvalid.Text = "Hide invalid entries";
		this.checkHideInvalid.UseVisualStyleBackColor = true;
		this.checkHideInvalid.CheckedChanged += new System.EventHandler(this.checkHideInvalid_CheckedChanged);
		// 
		// printBtn
		// 
		this.printBtn.BackColor = System.Drawing.Color.Navy;
		this.printBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.printBtn.ForeColor = System.Drawing.Color.White;
		this.printBtn.Location = new System.Drawing.Point(853, 9);
		this.printBtn.Name = "printBtn";
		this.printBtn.Size = new System.Drawing.Size(92, 22);
		this.printBtn.TabIndex = 77;
		this.printBtn.Text = "Print";
		this.printBtn.UseVisualStyleBackColor = false;
		this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
		// 
		// printToFileBtn
		// 
		this.printToFileBtn.BackColor = System.Drawing.Color.Navy;
		this.printToFileBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.printToFileBtn.ForeColor = System.Drawing.Color.White;
		this.printToFileBtn.Location = new System.Drawing.Point(853, 31);
		this.printToFileBtn.Name = "printToFileBtn";
		this.printToFileBtn.Size = new System.Drawing.Size(92, 22);
		this.printToFileBtn.TabIndex = 89;
		this.printToFileBtn.Text = "Print to File";
		this.printToFileBtn.UseVisualStyleBackColor = false;
		this.printToFileBtn.Click += new System.EventHandler(this.printToFileBtn_Click);
		// 
		// refreshBtn
		// 
		this.refreshBtn.BackColor = System.Drawing.SystemColors.ControlLight;
		this.refreshBtn.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.refreshBtn.ForeColor = System.Drawing.Color.Navy;
		this.refreshBtn.Location = new System.Drawing.Point(778, 8);
		this.refreshBtn.Name = "refreshBtn";
		this.refreshBtn.Size = new System.Drawing.Size(69, 22);
		this.refreshBtn.TabIndex = 90;
		this.refreshBtn.Text = "Refresh";
		this.refreshBtn.UseVisualStyleBackColor = false;
		this.refreshBtn.Click += new System.EventHandler(this.refreshBtn_Click);
		// 
		// mainTable
		// 
		this.mainTable.AllowColumnReorder = true;
		this.mainTable.AllowSortByColumn = true;
		this.mainTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.mainTable.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.mainTable.FullRowSelect = true;
		this.mainTable.GridLines = true;
		this.mainTable.Location = new System.Drawing.Point(14, 80);
		this.mainTable.Name = "mainTable";
		this.mainTable.Size = new System.Drawing.Size(931, 387);
		this.mainTable.TabIndex = 74;
		this.mainTable.UseCompatibleStateImageBehavior = false;
		this.mainTable.View = System.Windows.Forms.View.Details;
		this.mainTable.DoubleClick += new System.EventHandler(this.mainTable_DoubleClick);
		// 
		// checkBox1
		// 
		this.checkBox1.AutoSize = true;
		this.checkBox1.Location = new System.Drawing.Point(668, 10);
		this.checkBox1.Name = "checkBox1";
		this.checkBox1.Size = new System.Drawing.Size(116, 20);
		this.checkBox1.TabIndex = 91;
		this.checkBox1.Text = "Display in Mins";
		this.checkBox1.UseVisualStyleBackColor = true;
		this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
		// 
		// repPage_siso
		// 
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
		this.ClientSize = new System.Drawing.Size(958, 476);
		this.Controls.Add(this.refreshBtn);
		this.Controls.Add(this.checkBox1);
		this.Controls.Add(this.printToFileBtn);
		this.Controls.Add(this.printBtn);
		this.Controls.Add(this.checkHideInvalid);
		this.Controls.Add(this.checkAvgCounter);
		this.Controls.Add(this.mainTable);
		this.Controls.Add(this.labelDate);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.comboBoxLoc);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.comboBoxEmp);
		this.Font = new System.Drawing.Font("Arial", 9.75F);
		this.ForeColor = System.Drawing.Color.Navy;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.Name = "repPage_siso";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Sign-In/Sign-Out Report";
		this.Load += new System.EventHandler(this.redraw);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
    #endregion
}
}
