/*
 * Shows a report's statistics in a form with five stacked ListViews (main, year, month, week, day)
 * and an optional item list. Double-clicking a row drills one level deeper, and Back climbs out
 * again. A subclass supplies the column definitions through getStatTypeInfo and starts its report
 * task in run. The task hands its result to runComplete, which reloads stats for the chosen
 * location, fills the first configured list and re-enables the UI. Each populated list keeps a
 * ListViewWrapper in its Tag holding its source data, so it can be rebuilt when Show Empty or the
 * column formats change. Each list also keeps an audit-log wrapper that export and print pass on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Text;

using normeto.opti.utilities;
using normeto.libs;

using Callaren;

namespace Insight3
{
	public partial class repPage_report : Form, IReportForm
	{
		/// <summary>
		/// Location filter passed to the task and to reloadStats; a combo ID of 0 is stored as
		/// null, the same as no location.
		/// </summary>
		protected int? locid = null;

		protected NORMETOAdmin admin;
		protected DateTime startDT;
		protected DateTime endDT;
		/// <summary>
		/// Its lvTypeList decides which of the five period lists get columns and UI setup and take
		/// part in navigation.
		/// </summary>
		protected ReportUISettings repUISettings;
		protected NORMETOTask repGenTask;
		/// <summary>
		/// Report task wrapper; the constructor creates it, and runComplete replaces it with the
		/// completed one whose statsOwnerList feeds the main list.
		/// </summary>
		protected Report_TaskData repProcWrap;
		protected Stats.Collection statsColl;
		/// <summary>
		/// Supplies column names, types, widths and value formats; it must be set before
		/// createColumns and every populate call, since they all read it.
		/// </summary>
		protected Stats.StatTypeInfo statTypeInfo;

		/// <summary>
		/// Stack of list indices pushed when drilling down after a TOTAL-row jump; Back pops it to
		/// return to the exact list it left.
		/// </summary>
		private List<int> lastSelectedLvIndexList;
		private enum Direction
		{
			Previous, Next
		}
		/// <summary>
		/// Audit wrapper for each list, replaced whenever that list is populated; export and
		/// print-to-file pass the wrapper of the visible list.
		/// </summary>
		private AuditLog_RecordAction.AddWrapper alAddWrapMainLV;
		private AuditLog_RecordAction.AddWrapper alAddWrapYearLV;
		private AuditLog_RecordAction.AddWrapper alAddWrapMonthLV;
		private AuditLog_RecordAction.AddWrapper alAddWrapWeekLV;
		private AuditLog_RecordAction.AddWrapper alAddWrapDayLV;

		/// <summary>
		/// Kept in a list's Tag; collObj is a List&lt;Stats.Owner&gt;, a RecordPeriod or a
		/// List&lt;RecordPeriod&gt;, and reloadLV rebuilds the rows from it.
		/// </summary>
		public class ListViewWrapper
		{
			public object collObj;
			public bool lastShowEmpty;
			public object[] lastColumnValueFormats;
		}

		protected string[] ColumnNames
		{
			get { return statTypeInfo.columnNames; }
		}
		protected string[] ColumnTypes
		{
			get { return statTypeInfo.columnTypes; }
		}
		protected int[] ColumnWidths
		{
			get { return statTypeInfo.columnLVWidths; }
		}
		protected NORMETOTask RepGenTask
		{
			get { return repGenTask; }
			set { repGenTask = value; }
		}
		/// <summary>
		/// False here, so drill-down stops at the day list; a subclass returning true lets
		/// navigation reach itemLV as index 6.
		/// </summary>
		protected virtual bool ShowItemLV
		{
			get { return false; }
		}

		public repPage_report()
		{
		}

		/// <summary>
		/// The order matters: statTypeInfo must exist before createColumns, and locid must be
		/// resolved before the task wrapper is built with it.
		/// </summary>
		public repPage_report(NORMETOAdmin admin, DateTime startDT, DateTime endDT, ReportUISettings repUISettings, NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted)
			: this()
		{
			this.admin = admin;

			this.startDT = startDT;
			this.endDT = endDT;
			this.repUISettings = repUISettings;

			// Virtual call made before the controls exist, so an override may use only the admin
			// and settings passed in.
			statTypeInfo = getStatTypeInfo(this.admin, this.repUISettings);

			List<Control> ignoreControlsList = new List<Control>();

			InitializeComponent2();
			CrystalGUI.updateGUIcolors(this);

			startDatePicker.Value = startDT;
			endDatePicker.Value = endDT;

			this.admin.setLocs(locationCmbBx, true, false);
			locid = this.admin.getLocationID(locationCmbBx);
			// Treats location ID 0 like no location, so the task sees null rather than 0.
			if (locid.HasValue) if (locid.Value == 0) locid = null;

			// An empty ignore list is passed; setReady builds its own list separately.
			repProcWrap = new Report_TaskData(taskAction, taskCompleted
				, this.admin, this.startDT, this.endDT, locid
				, ignoreControlsList, statTypeInfo);

			// Columns come before setUI so every configured list has headers before it is disabled
			// and shows the loading label.
			createColumns();

			setEventHandlers();

			setUI();
		}

		/// <summary>
		/// Virtual so a subclass can swap in its own designer layout; every control field must
		/// still be assigned, or the calls after it fail.
		/// </summary>
		public virtual void InitializeComponent2()
		{
			InitializeComponent();
		}

		/// <summary>
		/// StatsTypeInfo must be defined here (in an override) because
		/// varying report runProcs require it for proper functioning.
		/// </summary>
		protected virtual Stats.StatTypeInfo getStatTypeInfo(NORMETOAdmin admin, ReportUISettings repUISettings)
		{
			// A subclass must return a non-null value with equal-length, non-empty column arrays,
			// or createColumns cannot build the lists.
			return null;
		}

		/// <summary>
		/// Validates the column definitions and throws on empty arrays, mismatched lengths, blank
		/// names or widths below 1, then adds the headers to each configured list.
		/// </summary>
		protected void createColumns()
		{
			if (!ColumnNames.NotNullOrEmpty()
				|| !ColumnTypes.NotNullOrEmpty()
				|| !ColumnWidths.NotNullOrEmpty()
			)
				throw new Exception();

			if (ColumnNames.Length != ColumnTypes.Length
				|| ColumnTypes.Length != ColumnWidths.Length)
				throw new Exception();

			//Set up column headers to be added
			ColumnHeader[] columnHeaders = new ColumnHeader[ColumnNames.Length];
			for (int i = 0; i < ColumnNames.Length; i++)
			{
				ColumnHeader colHeader = new ColumnHeader();

				if (String.IsNullOrEmpty(ColumnNames[i]))
					throw new Exception();

				colHeader.Text = ColumnNames[i];

				if (ColumnWidths[i] < 1)
					throw new Exception();

				// Only List<string> columns keep their configured width; every other column gets
				// -2, which WinForms sizes automatically.
				if (ColumnTypes[i].Equals("List<string>"))
				{
					colHeader.Width = ColumnWidths[i];
				}
				else colHeader.Width = -2;
				colHeader.TextAlign = Stats.StatTypeInfo.getTextAlignmentForType(ColumnTypes[i]);

				// These headers are only templates: each configured list gets its own clone,
				// because one ColumnHeader can belong to only one ListView.
				columnHeaders[i] = colHeader;
			}
			//columns added to listview objects
			if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Main))
				mainLV.Columns.AddRange(NORMETOColumnHeader.clone(columnHeaders));
			if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Year))
				yearLV.Columns.AddRange(NORMETOColumnHeader.clone(columnHeaders));
			if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Month))
				monthLV.Columns.AddRange(NORMETOColumnHeader.clone(columnHeaders));
			if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Week))
				weekLV.Columns.AddRange(NORMETOColumnHeader.clone(columnHeaders));
			if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Day))
				dayLV.Columns.AddRange(NORMETOColumnHeader.clone(columnHeaders));
		}

		/// <summary>
		/// Starts in the not-ready state (controls disabled, loading label shown) until runComplete
		/// calls setReady(true).
		/// </summary>
		protected void setUI()
		{
			setReady(false);

			if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Main))
				setLvUI(mainLV);
			if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Year))
				setLvUI(yearLV);
			if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Month))
				setLvUI(monthLV);
			if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Week))
				setLvUI(weekLV);
			if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Day))
				setLvUI(dayLV);
		}

		/// <summary>
		/// Turns off automatic column resizing and enables header-click sorting on the list.
		/// </summary>
		protected static void setLvUI(NORMETOListView lv)
		{
			lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);
			lv.AllowSortByColumn = true;
		}

		/// <summary>
		/// All five period lists share one double-click handler because it always acts on whichever
		/// list is visible; Show Empty and the report label are wired in InitializeComponent.
		/// </summary>
		protected void setEventHandlers()
		{
			exportExcelBtn.Click += new EventHandler(exportExcelBtn_Click);
			printToFileBtn.Click += new EventHandler(printToFileBtn_Click);
			printBtn.Click += new EventHandler(printBtn_Click);

			//ComboBox.EventHandlers
			locationCmbBx.SelectedIndexChanged += cmbLocation_SelectedIndexChanged;

			//Button.EventHandlers
			backBtn.Click += backBtn_Click;

			//NORMETOListView.EventHandlers
			mainLV.DoubleClick += new EventHandler(lv_DoubleClick);
			yearLV.DoubleClick += new EventHandler(lv_DoubleClick);
			monthLV.DoubleClick += new EventHandler(lv_DoubleClick);
			weekLV.DoubleClick += new EventHandler(lv_DoubleClick);
			dayLV.DoubleClick += new EventHandler(lv_DoubleClick);
		}

		/// <summary>
		/// Enables or disables every control except the loading label and the two date pickers; the
		/// pickers keep their designer-set Enabled=false, so they only display the range.
		/// </summary>
		protected void setReady(bool ready)
		{
			List<Control> ignoreCtrlList = new List<Control>();
			ignoreCtrlList.Add(loadingLbl);
			ignoreCtrlList.Add(startDatePicker);
			ignoreCtrlList.Add(endDatePicker);
			// Runs on the UI thread and waits, so callers on the task's thread see the change
			// applied before they continue.
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				NORMETOAdmin.set_enableAll(this, ready, true, ignoreCtrlList);
				loadingLbl.Visible = !ready;
			});
		}

		/// <summary>
		/// Shows the form first so the loading state is visible while the subclass's run builds the
		/// report.
		/// </summary>
		protected void start()
		{
			Show();
			run();
		}

		/// <summary>
		/// Builds the report; each report overrides it with its own task.
		/// </summary>
		protected virtual void run()
		{
		}

		/// <summary>
		/// Recomputes the task's stats for the current locid; does nothing before a task wrapper
		/// exists.
		/// </summary>
		protected virtual void reloadStats()
		{
			if (repProcWrap == null) return;
			repProcWrap.reloadStats(locid);
		}

		/// <summary>
		/// Completion callback from the report task: stats are reloaded for the current location
		/// first, so the display reflects the combo, and only then is the UI enabled.
		/// </summary>
		public void runComplete(Report_TaskData repProcWrap)
		{
			this.repProcWrap = repProcWrap;

			reloadStats();

			displayReport();

			setReady(true);
		}

		/// <summary>
		/// Logs a View audit entry for the whole report, then shows and fills the first configured
		/// list in the order main, year, month, week, day.
		/// </summary>
		protected void displayReport()
		{
			if (repProcWrap != null) AuditLog_RecordAction.convertAndAdd(repProcWrap.alAddWrapList
				, NORMETOAdmin.DataActionType.View, null);

			NORMETOListView lv = null;

			// Hides all five lists, then shows only the first configured one, so exactly one
			// period list is visible afterwards.
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				mainLV.Visible = false;
				yearLV.Visible = false;
				monthLV.Visible = false;
				weekLV.Visible = false;
				dayLV.Visible = false;

				if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Main))
				{
					mainLV.Visible = true;
				}
				else if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Year))
				{
					yearLV.Visible = true;
				}
				else if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Month))
				{
					monthLV.Visible = true;
				}
				else if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Week))
				{
					weekLV.Visible = true;
				}
				else if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Day))
				{
					dayLV.Visible = true;
				}
			});

			//the mainLV is the base and is always the first to be populated.
			if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Main))
			{
				lv = mainLV;
			}
			else if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Year))
			{
				lv = yearLV;
			}
			else if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Month))
			{
				lv = monthLV;
			}
			else if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Week))
			{
				lv = weekLV;
			}
			else if (repUISettings.lvTypeList.Contains(RecordPeriod.Type.Day))
			{
				lv = dayLV;
			}

			// Visibility is already set, so with no task result or no stats owners the chosen list
			// stays visible but unfilled.
			if (repProcWrap == null) return;

			if (!repProcWrap.statsOwnerList.NotNullOrEmpty())
				return;

			// The main list gets one row per stats owner; any other first list is filled from the
			// first owner's date children.
			if (lv == mainLV)
				populateMainLV(lv, repProcWrap.statsOwnerList);
			else populateDateLV(lv, repProcWrap.statsOwnerList[0].statsColl.Date);

			// Passes true so that, with Show Empty unchecked, empty rows are removed right after
			// the first fill.
			reloadLV_showEmptyChanged(lv, true);
		}

		/// <summary>
		/// Moves from the visible list to the next or previous level, works out the dates that
		/// level should show, and hands them to setLV.
		/// </summary>
		private void setNextLV(Direction direction, RecordPeriod selectedDate, bool total)
		{
			NORMETOListView visibleLV = getVisibleListView();
			int? lvIndex = getLvIndexForLv(visibleLV);

			int? nextIndex = null;
			// Reads as Next, or Previous with an empty history; Previous with history pops the
			// stored index instead of stepping through the levels.
			if (direction.Equals(Direction.Next) || direction.Equals(Direction.Previous) && !lastSelectedLvIndexList.NotNullOrEmpty())
				nextIndex = getNextLvIndex(lvIndex, direction, total);
			else
			{
				nextIndex = lastSelectedLvIndexList[lastSelectedLvIndexList.Count - 1];
				lastSelectedLvIndexList.RemoveAt(lastSelectedLvIndexList.Count - 1);
			}

			if (nextIndex.HasValue)
			{
				visibleLV.Visible = false;

				List<RecordPeriod> dateList = null;
				if (direction.Equals(Direction.Next))
				{
					// History is recorded only for TOTAL jumps, or once history already exists, so
					// a plain step-by-step drill-down walks back through getNextLvIndex.
					if (total || lastSelectedLvIndexList.NotNullOrEmpty())
						ValneVo.Add(ref lastSelectedLvIndexList, lvIndex.Value);

					// Indices 1 to 5 are period lists: a row click expands the selected period
					// into the next type's periods.
					if (nextIndex.Value >= 1 && nextIndex.Value <= 5)
					{
						if (!total)
							dateList = getDateListForNextType(selectedDate, (RecordPeriod.Type)nextIndex.Value);
						else
						{
							List<RecordPeriod> dateListFromList = getDatesInListView(visibleLV);
							// A TOTAL click expands every period row of the visible list into its
							// days, since a total jump always lands on the day list.
							dateList = RecordPeriod.getDatesForType(dateListFromList, RecordPeriod.Type.Day);
						}
					}
					else if (nextIndex.Value > 5)
					{
						if (!total)
							ValneVo.Add(ref dateList, selectedDate);
						else
							dateList = getDatesInListView(visibleLV);
					}
				}

				// Previous passes a null date list; setLV then only refreshes the list it returns
				// to.
				setLV(direction, nextIndex, dateList);
			}
		}

		/// <summary>
		/// Shows the target list; Next fills it (period lists with the empty filter, index 6
		/// through populateItemLV), while Previous only calls reloadLV, which keeps the old rows
		/// unless Show Empty or the formats changed.
		/// </summary>
		private void setLV(Direction direction, int? lvIndex, List<RecordPeriod> dateList)
		{
			if (!lvIndex.HasValue)
				return;

			NORMETOListView lv = getLvForLvIndex(lvIndex);
			lv.Visible = true;

			if (direction.Equals(Direction.Next))
			{
				if (lvIndex >= 1 && lvIndex <= 5)
				{
					populateDateLV(lv, dateList, true);
					reloadLV_showEmptyChanged(lv, true);
				}
				else populateItemLV(lv, dateList);
			}
			else
			{
				// The rows from the earlier visit are still in the list, so only a changed setting
				// forces a rebuild.
				reloadLV(lv);
			}

			// Back is shown only when a lower-numbered configured level exists; from main (index
			// 1) stepping back reaches 0 and yields null.
			int? prevLvIndex = getNextLvIndex(lvIndex, Direction.Previous, false);
			backBtn.Visible = prevLvIndex.HasValue;
		}

		/// <summary>
		/// Indices are cast straight to RecordPeriod.Type and checked against lvTypeList. Example:
		/// configured {Main, Month, Day}, current 1, Next tries 2 (skipped), then 3, and returns 3;
		/// Previous from 3 skips 2 and returns 1. Past 5 it returns 6 only when ShowItemLV is true.
		/// </summary>
		private int? getNextLvIndex(int? currIndex, Direction direction, bool total)
		{
			if (!currIndex.HasValue) return null;

			if (!total) //this will only display a single lv at a time
			{
				if (direction.Equals(Direction.Next)) currIndex = currIndex + 1;
				else currIndex = currIndex - 1;
				while (currIndex >= 1 && currIndex <= 5)
				{
					if (repUISettings.lvTypeList.Contains((RecordPeriod.Type)currIndex))
						return currIndex;
					else
					{
						if (direction.Equals(Direction.Next)) currIndex = currIndex + 1;
						else currIndex = currIndex - 1;
					}
				}
				//processing the item lv here
				if (currIndex > 5 && ShowItemLV)
				{
					return currIndex;
				}
			}
			else
			{
				// A TOTAL jump goes from any list straight to day (5), and from day to the item
				// list (6) when enabled; from day without it, the result is null.
				if (currIndex == 5 && ShowItemLV) return 6;
				else if (currIndex != 5) return 5;
			}
			return null;
		}

		protected NORMETOListView getVisibleListView()
		{
			AuditLog_RecordAction.AddWrapper alAddWrap = null;
			return getVisibleListView(out alAddWrap);
		}

		/// <summary>
		/// Checks the deepest list first; the item list has no audit wrapper, so alAddWrap stays
		/// null for it, and both are null when no list is visible.
		/// </summary>
		private NORMETOListView getVisibleListView(out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;
			if (dayLV.Visible)
			{
				alAddWrap = alAddWrapDayLV;
				return dayLV;
			}
			else if (weekLV.Visible)
			{
				alAddWrap = alAddWrapWeekLV;
				return weekLV;
			}
			else if (monthLV.Visible)
			{
				alAddWrap = alAddWrapMonthLV;
				return monthLV;
			}
			else if (yearLV.Visible)
			{
				alAddWrap = alAddWrapYearLV;
				return yearLV;
			}
			else if (mainLV.Visible)
			{
				alAddWrap = alAddWrapMainLV;
				return mainLV;
			}
			else if (itemLV.Visible)
			{
				return itemLV;
			}
			else return null;
		}

		/// <summary>
		/// Fixed mapping used by navigation: main 1, year 2, month 3, week 4, day 5, item 6, and
		/// null for any other control.
		/// </summary>
		private int? getLvIndexForLv(NORMETOListView lv)
		{
			int? lvIndex = null;
			if (mainLV == lv)
				lvIndex = 1;
			else if (yearLV == lv)
				lvIndex = 2;
			else if (monthLV == lv)
				lvIndex = 3;
			else if (weekLV == lv)
				lvIndex = 4;
			else if (dayLV == lv)
				lvIndex = 5;
			else if (itemLV == lv)
				lvIndex = 6;
			return lvIndex;
		}

		private NORMETOListView getLvForLvIndex(int? itemLvIndex)
		{
			if (!itemLvIndex.HasValue) return null;

			if (1 == itemLvIndex.Value)
				return mainLV;
			else if (2 == itemLvIndex.Value)
				return yearLV;
			else if (3 == itemLvIndex.Value)
				return monthLV;
			else if (4 == itemLvIndex.Value)
				return weekLV;
			else if (5 == itemLvIndex.Value)
				return dayLV;
			else if (6 == itemLvIndex.Value)
				return itemLV;
			else return null;
		}

		/// <summary>
		/// Copies the child periods of the selected period for the given type into a new list.
		/// </summary>
		private List<RecordPeriod> getDateListForNextType(RecordPeriod selectedDate, RecordPeriod.Type lvType)
		{
			List<RecordPeriod> datesList = new List<RecordPeriod>();
			datesList.AddRange(RecordPeriod.getDatesForType(selectedDate, lvType));
			return datesList;
		}

		/// <summary>
		/// Changing location recomputes stats and redraws from the first configured list, dropping
		/// any drill-down position.
		/// </summary>
		protected void cmbLocation_SelectedIndexChanged(object sender, EventArgs e)
		{
			locid = admin.getLocationID(locationCmbBx);
			if (locid.HasValue) if (locid.Value == 0) locid = null;

			reloadStats();
			displayReport();

			setReady(true);
		}

		/// <summary>
		/// Exports the rows of the visible list; the TOTAL row has no tag, so it is not among the
		/// dates and its total is recomputed here.
		/// </summary>
		protected virtual void exportExcelBtn_Click(object sender, System.EventArgs e)
		{
			AuditLog_RecordAction.AddWrapper alAddWrap = null;
			List<RecordPeriod> datesList = getDatesInListView(getVisibleListView(out alAddWrap));
			Stats totalStats = RecordPeriod.getTotalStatsForDates(datesList, statTypeInfo);

			RecordPeriod.ToExcel(reportNameLbl.Text, reportNameLbl.Text
				, statTypeInfo, datesList, totalStats, startDT, endDT, alAddWrap);
		}

		/// <summary>
		/// Exports the visible period list with its audit wrapper; only one list is visible at a
		/// time, so the check order does not matter.
		/// </summary>
		protected virtual void printToFileBtn_Click(object sender, EventArgs e)
		{
			if (mainLV.Visible)
				Utilities2.printToFile(mainLV, reportNameLbl.Text, null, alAddWrapMainLV);
			else if (yearLV.Visible)
				Utilities2.printToFile(yearLV, reportNameLbl.Text, null, alAddWrapYearLV);
			else if (monthLV.Visible)
				Utilities2.printToFile(monthLV, reportNameLbl.Text, null, alAddWrapMonthLV);
			else if (weekLV.Visible)
				Utilities2.printToFile(weekLV, reportNameLbl.Text, null, alAddWrapWeekLV);
			else if (dayLV.Visible)
				Utilities2.printToFile(dayLV, reportNameLbl.Text, null, alAddWrapDayLV);
		}

		/// <summary>
		/// Prints the header controls plus the visible list. With no printer settings from admin,
		/// nothing is shown or printed; otherwise it opens the preview or prints directly, as admin
		/// decides.
		/// </summary>
		protected virtual void printBtn_Click(object sender, EventArgs e)
		{
			try
			{
				this.AutoScrollPosition = new Point(0, 0);

				//Create an instance of a PrintDocument class
				CNIPrinter myDoc;
				System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
				pd.DocumentName = "GarteLix Report";
				myDoc = new CNIPrinter((Form)null, .85F);

				myDoc.ct.Add(reportNameLbl);
				myDoc.ct.Add(startDateLbl);
				myDoc.ct.Add(startDatePicker);
				myDoc.ct.Add(endDateLbl);
				myDoc.ct.Add(endDatePicker);
				myDoc.ct.Add(showEmptyCB);
				if (locationCmbBx.Visible)
				{
					myDoc.ct.Add(locationLbl);
					myDoc.ct.Add(locationCmbBx);
				}
				if (mainLV.Visible) myDoc.ct.Add(mainLV);
				else if (yearLV.Visible) myDoc.ct.Add(yearLV);
				else if (monthLV.Visible) myDoc.ct.Add(monthLV);
				else if (weekLV.Visible) myDoc.ct.Add(weekLV);
				else if (dayLV.Visible) myDoc.ct.Add(dayLV);
				else if (itemLV.Visible) myDoc.ct.Add(itemLV);


				pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(myDoc.print_PrintPage);

				// Call ShowDailog with his PrintPreviewDialog object and set some of its properities
				PrintPreviewDialog dlg = new PrintPreviewDialog();
				dlg.Document = pd;
				dlg.FormBorderStyle = FormBorderStyle.Fixed3D;
				dlg.SetBounds(20, 20, this.Width, this.Height);

				//***SET PRINTER***
				System.Drawing.Printing.PrinterSettings printerSettings = admin.getPrinterSettings();
				if (printerSettings != null)
				{
					pd.PrinterSettings = printerSettings;
					pd.DefaultPageSettings = printerSettings.DefaultPageSettings;

					//hide print preview if auto printing report (defaultPrinter.autoPrintReport)
					if (admin.getPrintPreview())
					{
						dlg.ShowDialog();     //Show print preview
					}
					else
					{
						//automatic print
						pd.Print();
					}
				}
				//***END SET PRINTER***
			}
			catch (System.Drawing.Printing.InvalidPrinterException)
			{
				// Any other exception ends the print attempt without a message.
				Utilities.showInvalidPrinterMessageBox();
			}
			catch (Exception)
			{
			}

		}

		/// <summary>
		/// Back carries no date; setNextLV uses either the history stack or the previous configured
		/// level.
		/// </summary>
		protected void backBtn_Click(object sender, EventArgs e)
		{
			setNextLV(Direction.Previous, null, false);
		}

		/// <summary>
		/// Collects each row's period, taking the owner's date for main-list rows; untagged rows
		/// such as TOTAL are skipped.
		/// </summary>
		private static List<RecordPeriod> getDatesInListView(ListView lv)
		{
			List<RecordPeriod> recPeriodList = new List<RecordPeriod>();
			foreach (ListViewItem lvI in lv.Items)
			{
				if (lvI.Tag == null) continue;
				if (!(lvI.Tag is RecordPeriod) && !(lvI.Tag is Stats.Owner)) continue;

				if (lvI.Tag is RecordPeriod)
					recPeriodList.Add((RecordPeriod)lvI.Tag);
				else if (lvI.Tag is Stats.Owner)
					recPeriodList.Add(((Stats.Owner)lvI.Tag).statsColl.Date);
			}
			return recPeriodList;
		}

		protected void reloadCurrentLV()
		{
			//Get an object of current list view
			NORMETOListView lv = getVisibleListView();

			reloadLV(lv);
		}

		/// <summary>
		/// Rebuilds a list from its wrapper's source data, but only when the Show Empty checkbox or
		/// the column value formats differ from what the wrapper recorded at the last fill.
		/// </summary>
		protected void reloadLV(NORMETOListView lv)
		{
			if (lv.Tag == null) return;

			ListViewWrapper lvWrap = (ListViewWrapper)lv.Tag;
			// Example: filled while checked (lastShowEmpty true), now unchecked, so
			// showEmptyChanged is true and the list is rebuilt, then filtered.
			bool showEmptyChanged = (!lvWrap.lastShowEmpty.Equals(showEmptyCB.Checked));
			bool statsTypeInfoChanged = (!NORMETOArray.ArrayEquals(lvWrap.lastColumnValueFormats, statTypeInfo.columnValueFormats));
			bool reloadNeeded = showEmptyChanged || statsTypeInfoChanged;
			if (!reloadNeeded) return;

			// Recorded before repopulating, so the next call sees the current settings and skips
			// the rebuild.
			lvWrap.lastShowEmpty = showEmptyCB.Checked;
			lvWrap.lastColumnValueFormats = statTypeInfo.columnValueFormats;

			lv.Items.Clear();

			// A RecordPeriod source rebuilds from its child dates; a List<RecordPeriod> rebuilds
			// with that list saved back into the wrapper.
			if (lvWrap.collObj is List<Stats.Owner> && lv == mainLV)
				populateMainLV(lv, (List<Stats.Owner>)lvWrap.collObj);
			if (lvWrap.collObj is RecordPeriod)
				populateDateLV(lv, (RecordPeriod)lvWrap.collObj);
			if (lvWrap.collObj is List<RecordPeriod>)
				populateDateLV(lv, (List<RecordPeriod>)lvWrap.collObj, true);

			reloadLV_showEmptyChanged(lv, showEmptyChanged);
		}

		/// <summary>
		/// Applies the empty-row filter to the visible list, passing whether the wrapper's saved
		/// show-empty flag equals the checkbox.
		/// </summary>
		protected void reloadCurrentLV_showEmptyChanged()
		{
			//Get an object of current list view
			NORMETOListView lv = getVisibleListView();

			if (lv.Tag == null) return;

			ListViewWrapper lvWrap = (ListViewWrapper)lv.Tag;
			bool showEmpty_Changed = (lvWrap.lastShowEmpty.Equals(showEmptyCB.Checked));

			reloadLV_showEmptyChanged(lv, showEmpty_Changed);
		}

		/// <summary>
		/// Removes empty rows only when asked to, Show Empty is unchecked and the list has rows;
		/// checking the box again needs a full reload to bring rows back.
		/// </summary>
		protected void reloadLV_showEmptyChanged(NORMETOListView lv, bool showEmptyChanged)
		{
			bool showEmptyCB_Checked = false;
			int lv_Items_Count = 0;
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				showEmptyCB_Checked = showEmptyCB.Checked;
				lv_Items_Count = lv.Items.Count;
			});
			if (showEmptyChanged && !showEmptyCB_Checked && lv_Items_Count > 0)
			{
				UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
				{
					// Walks backwards so removing a row does not shift the rows still to be
					// checked.
					for (int i = lv.Items.Count - 1; i >= 0; i--)
					{
						ListViewItem lvi = lv.Items[i];

						if (lvi.SubItems == null)
						{
							lvi.Remove();
							continue;
						}
						if (lvi.SubItems.Count < 1)
						{
							lvi.Remove();
							continue;
						}

						// The TOTAL row is kept even though it has no tag, because it is checked
						// before the tag tests.
						if (lvi.SubItems[0].Text.Equals("TOTAL"))
							continue;

						if (lvi.Tag == null)
						{
							lvi.Remove();
							continue;
						}

						if (!(lvi.Tag is RecordPeriod) && !(lvi.Tag is Stats.Owner))
						{
							lvi.Remove();
							continue;
						}

						RecordPeriod rp = null;
						if (lvi.Tag is RecordPeriod)
							rp = (RecordPeriod)lvi.Tag;
						else if (lvi.Tag is Stats.Owner)
							rp = ((Stats.Owner)lvi.Tag).statsColl.Date;

						if (rp == null)
						{
							lvi.Remove();
							continue;
						}

						// A row is dropped when its period's stats count as empty for the current
						// column set.
						if (rp.Stats.isEmpty(statTypeInfo))
						{
							lvi.Remove();
							continue;
						}
					}
				});
			}
		}

		/// <summary>
		/// Fills the main list with one row per stats owner plus a bold TOTAL row computed over all
		/// their dates, and logs the records shown.
		/// </summary>
		protected void populateMainLV(ListView lv, List<Stats.Owner> statsOwnerList)
		{
			List<Record> recordList = null;
			foreach (Stats.Owner statsOwner in statsOwnerList)
				ValneVo.AddRange(ref recordList, statsOwner.statsColl.recList);

			// Audit logging happens before the rows are built, so it reflects the data about to be
			// displayed.
			clearAndSetAuditLogWrapListForListView(lv, recordList);

			//Saving and Setting info so when we refresh we only refresh our list and not everything
			ListViewWrapper lvWrap = setAndGetLvWrap(lv, statsOwnerList);
			lvWrap.collObj = statsOwnerList;
			lv.Tag = lvWrap;

			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				lv.Items.Clear();
			});

			List<RecordPeriod> datesList = new List<RecordPeriod>();
			List<ListViewItem> lviList = null;
			foreach (Stats.Owner statsOwner in statsOwnerList)
			{
				string[] lvItems = new string[lv.Columns.Count];
				// Main rows start stats at column 0 because the main list has no designer-made
				// date column.
				populateLVRow(lv, statsOwner.statsColl.Date.Stats, lvItems, 0, false);
				datesList.Add(statsOwner.statsColl.Date);

				ListViewItem newLVI = new ListViewItem(lvItems);
				newLVI.Tag = statsOwner;
				ValneVo.Add(ref lviList, newLVI);
			}

			string[] lvItemsTotal = new string[lv.Columns.Count];
			// Totals are recomputed from the owners' dates rather than summed from the row
			// strings.
			Stats totalStats = RecordPeriod.getTotalStatsForDates(datesList, statTypeInfo);
			populateLVRow(lv, totalStats, lvItemsTotal, 0, true);

			ListViewItem newLVITotal = new ListViewItem(lvItemsTotal);
			// The bold font is how lv_DoubleClick recognises the TOTAL row.
			newLVITotal.SubItems[0].Font = new Font(newLVITotal.SubItems[1].Font.Name, 10,
				newLVITotal.SubItems[1].Font.Style | FontStyle.Bold);
			ValneVo.Add(ref lviList, newLVITotal);

			if (lviList.NotNullOrEmpty())
			{
				UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
				{
					lv.Items.AddRange(lviList.ToArray());
				});
			}
		}

		/// <summary>
		/// Saves the parent period as the wrapper source, so a reload rebuilds from its DateList;
		/// passes false so that source is not overwritten by the child list.
		/// </summary>
		protected void populateDateLV(ListView lv, RecordPeriod date)
		{
			ListViewWrapper lvWrap = setAndGetLvWrap(lv, date);
			populateDateLV(lv, date.DateList, false);
		}

		/// <summary>
		/// Fills a list with one row per period plus a bold TOTAL row; saveSelected makes the date
		/// list itself the wrapper's reload source.
		/// </summary>
		protected void populateDateLV(ListView lv, List<RecordPeriod> dateList, bool saveSelected)
		{
			List<Record> recordList = null;
			foreach (RecordPeriod recPeriod in dateList) ValneVo.AddRange(ref recordList, recPeriod.recList);

			clearAndSetAuditLogWrapListForListView(lv, recordList);

			//Saving and Setting info so when we refresh we only refresh our list and not everything
			if (saveSelected)
				setAndGetLvWrap(lv, dateList);

			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				lv.Items.Clear();
			});

			string dateFormat = null;
			// First column text by level: year as yyyy, month as abbreviated name, week and day as
			// yyyy-MM-dd; any other list gets a null format, which is the default DateTime format.
			if (yearLV == lv) dateFormat = "yyyy";
			else if (monthLV == lv) dateFormat = "MMM";
			else if (weekLV == lv) dateFormat = "yyyy-MM-dd";
			else if (dayLV == lv) dateFormat = "yyyy-MM-dd";

			List<ListViewItem> lviList = null;
			foreach (RecordPeriod recPeriod in dateList)
			{
				string[] lvItems = new string[lv.Columns.Count];
				// Stats start at column 1 because column 0 is the period's start date.
				lvItems[0] = recPeriod.startEndDate.startTime.Value.ToString(dateFormat);
				populateLVRow(lv, recPeriod.Stats, lvItems, 1, false);

				ListViewItem newLVI = new ListViewItem(lvItems);
				newLVI.Tag = recPeriod;
				ValneVo.Add(ref lviList, newLVI);
			}

			string[] lvItemsTotal = new string[lv.Columns.Count];
			Stats totalStats = RecordPeriod.getTotalStatsForDates(dateList, statTypeInfo);
			populateLVRow(lv, totalStats, lvItemsTotal, 1, true);

			ListViewItem newLVITotal = new ListViewItem(lvItemsTotal);
			newLVITotal.SubItems[0].Font = new Font(newLVITotal.SubItems[1].Font
				, newLVITotal.SubItems[1].Font.Style | FontStyle.Bold);
			ValneVo.Add(ref lviList, newLVITotal);

			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				if (lviList.NotNullOrEmpty()) lv.Items.AddRange(lviList.ToArray());

				// After filling, every column is reset to -2 so widths fit the new content.
				foreach (ColumnHeader ch in lv.Columns) ch.Width = -2;
			});
		}

		/// <summary>
		/// Replaces the audit wrapper for a period list and logs a View entry for the accounts and
		/// data types behind the shown records; the item list and unknown controls are left alone.
		/// </summary>
		protected void clearAndSetAuditLogWrapListForListView(ListView lv, List<Record> recList)
		{
			if (lv == null) return;
			if (lv == mainLV) alAddWrapMainLV = null;
			else if (lv == yearLV) alAddWrapYearLV = null;
			else if (lv == monthLV) alAddWrapMonthLV = null;
			else if (lv == weekLV) alAddWrapWeekLV = null;
			else if (lv == dayLV) alAddWrapDayLV = null;
			else return;

			if (!recList.NotNullOrEmpty()) return;

			List<int> acctidList = null;
			List<NORMETOAdmin.DataType> typeList = null;
			foreach (Record rec in recList)
			{
				// Skips records with no object or no account ID of at least 1; objects of types
				// not listed below are skipped too.
				if (rec.obj == null || !rec.acctid.HasValue || rec.acctid.Value < 1) continue;
				NORMETOAdmin.DataType? recType = null;
				if (rec.obj is ContactOrder) recType = NORMETOAdmin.DataType.ContactLensOrder;
				else if (rec.obj is FramePageData) recType = NORMETOAdmin.DataType.FramePageData;
				else if (rec.obj is Invoice) recType = NORMETOAdmin.DataType.Invoice;
				else if (rec.obj is MedComp) recType = NORMETOAdmin.DataType.MedComp;
				else if (rec.obj is Schedule) recType = NORMETOAdmin.DataType.Appointment;
				else if (rec.obj is Trans) recType = NORMETOAdmin.DataType.TransactionData;
				if (!recType.HasValue) continue;

				ValneVo.Add(ref acctidList, rec.acctid.Value);
				ValneVo.AddValue(ref typeList, recType.Value);
			}
			if (!acctidList.NotNullOrEmpty() || !typeList.NotNullOrEmpty()) return;

			// Joins the type descriptions: two types give "A and B", three give "A, B, and C".
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < typeList.Count; i++)
			{
				if (i > 0)
				{
					if (typeList.Count > 2) sb.Append(",");
					if (i == typeList.Count - 1) sb.Append(" and");
					sb.Append(" ");
				}
				sb.Append(MeldeVo.GetEnumDescription(typeList[i]));
			}

			AuditLog_RecordAction alToRead = new AuditLog_RecordAction(0, acctidList
				, false, null, null, null, 0, null
				, typeList[0]);
			alToRead.dataTypeList = typeList;
			alToRead.subDataTypeList = null;
			alToRead.description = sb.ToString();
			AuditLog_RecordAction.AddWrapper alAddWrapList = new AuditLog_RecordAction.AddWrapper(alToRead);
			// The entry is logged here and also kept for the list, so export and print can pass
			// the same wrapper.
			AuditLog_RecordAction.convertAndAdd2(alAddWrapList, NORMETOAdmin.DataActionType.View, "Displaying", "in list");

			// Stored only after logging; on empty input the wrapper stays null, as cleared above.
			if (lv == mainLV) alAddWrapMainLV = alAddWrapList;
			else if (lv == yearLV) alAddWrapYearLV = alAddWrapList;
			else if (lv == monthLV) alAddWrapMonthLV = alAddWrapList;
			else if (lv == weekLV) alAddWrapWeekLV = alAddWrapList;
			else if (lv == dayLV) alAddWrapDayLV = alAddWrapList;
		}

		/// <summary>
		/// Empty in the base class; a subclass with ShowItemLV true fills itemLV here from the
		/// periods chosen in setNextLV.
		/// </summary>
		protected virtual void populateItemLV(ListView lv, List<RecordPeriod> recPeriodList)
		{
		}

		/// <summary>
		/// Copies the formatted stat values into the row from startIndex, stopping at whichever
		/// runs out first. Example: 4 columns, startIndex 1, 3 values fill cells 1 to 3. A null
		/// stats leaves the cells unset; a total row then gets "TOTAL" in cell 0.
		/// </summary>
		protected void populateLVRow(ListView lv, Stats stats, string[] lvItems, int startIndex, bool isTotal)
		{
			string[] statsString = stats == null ? new string[0] : stats.getStringValues(statTypeInfo);

			for (int i = 0, j = startIndex; j < lvItems.Length && i < statsString.Length; j++)
			{
				lvItems[j] = statsString[i].ToString();
				i++;
			}
			if (isTotal) lvItems[0] = "TOTAL";
		}

		/// <summary>
		/// Drills down from the selected row; a bold row is the TOTAL row and drills with no date,
		/// while any other row needs a period or owner tag.
		/// </summary>
		protected void lv_DoubleClick(object sender, EventArgs e)
		{
			//Get an object of the current LV
			NORMETOListView lv = getVisibleListView();

			//If the LV has no selected index return
			if (lv.SelectedItems.Count < 1) return;

			//Saving the font as a variable
			bool isTotal = lv.SelectedItems[0].Font.Bold;

			// Stays null for a TOTAL row; setNextLV then takes its dates from the visible list's
			// rows.
			RecordPeriod selectedDate = null;
			if (!isTotal)
			{
				//Getting the item that is currearntly selected
				ListViewItem item = lv.SelectedItems[0];
				if (item.Tag == null || (!(item.Tag is RecordPeriod) && !(item.Tag is Stats.Owner))) return;

				//Saving the selected tag as a variable
				if (item.Tag is RecordPeriod)
					selectedDate = (RecordPeriod)item.Tag;
				else if (item.Tag is Stats.Owner)
					selectedDate = ((Stats.Owner)item.Tag).statsColl.Date;
			}
			// Single-select lists, so only the first selected item matters.
			setNextLV(Direction.Next, selectedDate, isTotal);
		}

		/// <summary>
		/// Rebuilds the visible list; reloadLV skips the work if nothing it tracks has changed.
		/// </summary>
		private void showEmptyCB_CheckedChanged(object sender, EventArgs e)
		{
			reloadCurrentLV();
		}

		/// <summary>
		/// Keeps the window title in step with the report name a subclass sets.
		/// </summary>
		private void reportNameLbl_TextChanged(object sender, EventArgs e)
		{
			Text = reportNameLbl.Text;
		}

		/// <summary>
		/// Reuses the list's wrapper or creates one, records the current checkbox state, the source
		/// data and the column formats, then stores it in the Tag.
		/// </summary>
		public ListViewWrapper setAndGetLvWrap(ListView lv, object collObj)
		{
			ListViewWrapper lvWrap = null;

			//Try and open the wrapper
			if (lv.Tag == null || !(lv.Tag is ListViewWrapper)) lvWrap = new ListViewWrapper();
			else lvWrap = (ListViewWrapper)lv.Tag;

			lvWrap.lastShowEmpty = showEmptyCB.Checked;

			//Apply the collection object that was passed in so we can refresh this list
			lvWrap.collObj = collObj;

			//Saving Columns For Refresh
			lvWrap.lastColumnValueFormats = NORMETOArray.getNew(statTypeInfo.columnValueFormats);

			//Apply the wrapper to the listview
			lv.Tag = lvWrap;

			return lvWrap;
		}

		/// <summary>
		/// mainLV is visible from the designer and the other lists start hidden; all share the same
		/// bounds, so only the visible one is seen.
		/// </summary>
		protected NORMETOListView mainLV;
		protected NORMETOListView dayLV;
		private ColumnHeader dayHeader;
		protected NORMETOListView weekLV;
		private ColumnHeader weekHeader;
		protected NORMETOListView monthLV;
		private ColumnHeader monthHeader;
		protected NORMETOListView yearLV;
		private ColumnHeader yearHeader;
		private Label endDateLbl;
		private Label startDateLbl;
		private DateTimePicker startDatePicker;
		private DateTimePicker endDatePicker;
		private Button exportExcelBtn;
		private ComboBox locationCmbBx;
		private Label locationLbl;
		private Button backBtn;
		protected Label reportNameLbl;
		private Label loadingLbl;
		private NORMETOCheckBox showEmptyCB;
		private Button printToFileBtn;
		protected NORMETOListView itemLV;
		private Button printBtn;

		/// <summary>
		/// Designer container released in Dispose.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Disposes designer components only on explicit disposal, then lets the base Form release
		/// the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the year, month, week and day lists each start with one date header,
		/// which is why their stats begin at column 1. Show Empty starts checked, so no rows are
		/// filtered until it is cleared. Back starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(repPage_report));
			endDateLbl = new Label();
			startDateLbl = new Label();
			startDatePicker = new DateTimePicker();
			endDatePicker = new DateTimePicker();
			exportExcelBtn = new Button();
			locationCmbBx = new ComboBox();
			locationLbl = new Label();
			backBtn = new Button();
			reportNameLbl = new Label();
			loadingLbl = new Label();
			showEmptyCB = new NORMETOCheckBox();
			mainLV = new NORMETOListView();
			yearLV = new NORMETOListView();
			yearHeader = new ColumnHeader();
			monthLV = new NORMETOListView();
			monthHeader = new ColumnHeader();
			weekLV = new NORMETOListView();
			weekHeader = new ColumnHeader();
			dayLV = new NORMETOListView();
			dayHeader = new ColumnHeader();
			printToFileBtn = new Button();
			itemLV = new NORMETOListView();
			printBtn = new Button();
			this.SuspendLayout();
			// 
			// endDateLbl
			// 
			endDateLbl.AutoSize = true;
			endDateLbl.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			endDateLbl.ForeColor = Color.Navy;
			endDateLbl.Location = new Point(14, 42);
			endDateLbl.Name = "endDateLbl";
			endDateLbl.Size = new Size(67, 16);
			endDateLbl.TabIndex = 528;
			endDateLbl.Text = "End Date:";
			// 
			// startDateLbl
			// 
			startDateLbl.AutoSize = true;
			startDateLbl.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			startDateLbl.ForeColor = Color.Navy;
			startDateLbl.Location = new Point(12, 9);
			startDateLbl.Name = "startDateLbl";
			startDateLbl.Size = new Size(70, 16);
			startDateLbl.TabIndex = 526;
			startDateLbl.Text = "Start Date:";
			// 
			// startDatePicker
			// 
			startDatePicker.CustomFormat = "M/dd/yyyy";
			startDatePicker.Enabled = false;
			startDatePicker.Format = DateTimePickerFormat.Custom;
			startDatePicker.Location = new Point(88, 7);
			startDatePicker.MinDate = new DateTime(1902, 1, 1, 0, 0, 0, 0);
			startDatePicker.Name = "startDatePicker";
			startDatePicker.Size = new Size(96, 20);
			startDatePicker.TabIndex = 527;
			// 
			// endDatePicker
			// 
			endDatePicker.CustomFormat = "M/dd/yyyy";
			endDatePicker.Enabled = false;
			endDatePicker.Format = DateTimePickerFormat.Custom;
			endDatePicker.Location = new Point(88, 40);
			endDatePicker.MinDate = new DateTime(1902, 1, 1, 0, 0, 0, 0);
			endDatePicker.Name = "endDatePicker";
			endDatePicker.Size = new Size(96, 20);
			endDatePicker.TabIndex = 529;
			// 
			// exportExcelBtn
			// 
			exportExcelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			exportExcelBtn.BackColor = Color.Navy;
			exportExcelBtn.Font = new Font("Arial", 8F, FontStyle.Bold);
			exportExcelBtn.ForeColor = Color.White;
			exportExcelBtn.Location = new Point(847, 9);
			exportExcelBtn.Name = "exportExcelBtn";
			exportExcelBtn.Size = new Size(116, 22);
			exportExcelBtn.TabIndex = 524;
			exportExcelBtn.Text = "Export Excel (xls)";
			exportExcelBtn.UseVisualStyleBackColor = false;
			// 
			// locationCmbBx
			// 
			locationCmbBx.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			locationCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
			locationCmbBx.ForeColor = Color.Navy;
			locationCmbBx.Location = new Point(640, 9);
			locationCmbBx.Name = "locationCmbBx";
			locationCmbBx.Size = new Size(189, 21);
			locationCmbBx.TabIndex = 522;
			// 
			// locationLbl
			// 
			locationLbl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			locationLbl.AutoSize = true;
			locationLbl.ForeColor = Color.Navy;
			locationLbl.Location = new Point(586, 13);
			locationLbl.Name = "locationLbl";
			locationLbl.Size = new Size(48, 13);
			locationLbl.TabIndex = 523;
			locationLbl.Text = "Location";
			locationLbl.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// backBtn
			// 
			backBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			backBtn.BackColor = Color.Navy;
			backBtn.ForeColor = Color.White;
			backBtn.Location = new Point(754, 36);
			backBtn.Name = "backBtn";
			backBtn.Size = new Size(75, 23);
			backBtn.TabIndex = 521;
			backBtn.Text = "Back";
			backBtn.UseVisualStyleBackColor = false;
			backBtn.Visible = false;
			// 
			// reportNameLbl
			// 
			reportNameLbl.AutoSize = true;
			reportNameLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			reportNameLbl.ForeColor = Color.Navy;
			reportNameLbl.Location = new Point(364, 7);
			reportNameLbl.Name = "reportNameLbl";
			reportNameLbl.Size = new Size(109, 19);
			reportNameLbl.TabIndex = 520;
			reportNameLbl.Text = "Report Name";
			reportNameLbl.TextChanged += new EventHandler(reportNameLbl_TextChanged);
			// 
			// loadingLbl
			// 
			loadingLbl.AutoSize = true;
			loadingLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			loadingLbl.ForeColor = Color.Navy;
			loadingLbl.Location = new Point(433, 225);
			loadingLbl.Name = "loadingLbl";
			loadingLbl.Size = new Size(84, 19);
			loadingLbl.TabIndex = 534;
			loadingLbl.Text = "Loading...";
			// 
			// showEmptyCB
			// 
			showEmptyCB.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			showEmptyCB.AutoSize = true;
			showEmptyCB.Checked = true;
			showEmptyCB.CheckState = CheckState.Checked;
			showEmptyCB.ForeColor = Color.Navy;
			showEmptyCB.Location = new Point(589, 40);
			showEmptyCB.Name = "showEmptyCB";
			showEmptyCB.Size = new Size(85, 17);
			showEmptyCB.TabIndex = 535;
			showEmptyCB.Text = "Show Empty";
			showEmptyCB.UseVisualStyleBackColor = true;
			showEmptyCB.CheckedChanged += new EventHandler(showEmptyCB_CheckedChanged);
			// 
			// mainLV
			// 
			mainLV.Activation = ItemActivation.TwoClick;
			mainLV.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			mainLV.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			mainLV.ForeColor = Color.Navy;
			mainLV.FullRowSelect = true;
			mainLV.GridLines = true;
			mainLV.Location = new Point(12, 89);
			mainLV.MultiSelect = false;
			mainLV.Name = "mainLV";
			mainLV.Size = new Size(951, 368);
			mainLV.TabIndex = 525;
			mainLV.UseCompatibleStateImageBehavior = false;
			mainLV.View = View.Details;
			// 
			// yearLV
			// 
			yearLV.Activation = ItemActivation.TwoClick;
			yearLV.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			yearLV.Columns.AddRange(new ColumnHeader[] { yearHeader });
			yearLV.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			yearLV.ForeColor = Color.Navy;
			yearLV.FullRowSelect = true;
			yearLV.GridLines = true;
			yearLV.Location = new Point(12, 89);
			yearLV.MultiSelect = false;
			yearLV.Name = "yearLV";
			yearLV.Size = new Size(951, 368);
			yearLV.TabIndex = 530;
			yearLV.UseCompatibleStateImageBehavior = false;
			yearLV.View = View.Details;
			yearLV.Visible = false;
			// 
			// yearHeader
			// 
			yearHeader.Text = "Year";
			yearHeader.Width = 116;
			// 
			// monthLV
			// 
			monthLV.Activation = ItemActivation.TwoClick;
			monthLV.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			monthLV.Columns.AddRange(new ColumnHeader[] { monthHeader });
			monthLV.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			monthLV.ForeColor = Color.Navy;
			monthLV.FullRowSelect = true;
			monthLV.GridLines = true;
			monthLV.Location = new Point(12, 89);
			monthLV.MultiSelect = false;
			monthLV.Name = "monthLV";
			monthLV.Size = new Size(951, 368);
			monthLV.TabIndex = 531;
			monthLV.UseCompatibleStateImageBehavior = false;
			monthLV.View = View.Details;
			monthLV.Visible = false;
			// 
			// monthHeader
			// 
			monthHeader.Text = "Month";
			monthHeader.Width = 116;
			// 
			// weekLV
			// 
			weekLV.Activation = ItemActivation.TwoClick;
			weekLV.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			weekLV.Columns.AddRange(new ColumnHeader[] { weekHeader });
			weekLV.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			weekLV.ForeColor = Color.Navy;
			weekLV.FullRowSelect = true;
			weekLV.GridLines = true;
			weekLV.Location = new Point(12, 89);
			weekLV.MultiSelect = false;
			weekLV.Name = "weekLV";
			weekLV.Size = new Size(951, 368);
			weekLV.TabIndex = 532;
			weekLV.UseCompatibleStateImageBehavior = false;
			weekLV.View = View.Details;
			weekLV.Visible = false;
			// 
			// weekHeader
			// 
			weekHeader.Text = "Week";
			weekHeader.Width = 236;
			// 
			// dayLV
			// 
			dayLV.Activation = ItemActivation.TwoClick;
			dayLV.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dayLV.Columns.AddRange(new ColumnHeader[] { dayHeader });
			dayLV.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			dayLV.ForeColor = Color.Navy;
			dayLV.FullRowSelect = true;
			dayLV.GridLines = true;
			dayLV.Location = new Point(12, 89);
			dayLV.MultiSelect = false;
			dayLV.Name = "dayLV";
			dayLV.Size = new Size(951, 368);
			dayLV.TabIndex = 533;
			dayLV.UseCompatibleStateImageBehavior = false;
			dayLV.View = View.Details;
			dayLV.Visible = false;
			// 
			// dayHeader
			// 
			dayHeader.Text = "Day";
			dayHeader.Width = 225;
			// 
			// printToFileBtn
			// 
			printToFileBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			printToFileBtn.BackColor = Color.Navy;
			printToFileBtn.Font = new Font("Arial", 8F, FontStyle.Bold);
			printToFileBtn.ForeColor = Color.White;
			printToFileBtn.Location = new Point(847, 33);
			printToFileBtn.Name = "printToFileBtn";
			printToFileBtn.Size = new Size(116, 22);
			printToFileBtn.TabIndex = 536;
			printToFileBtn.Text = "Export (csv)";
			printToFileBtn.UseVisualStyleBackColor = false;
			// 
			// itemLV
			// 
			itemLV.Activation = ItemActivation.TwoClick;
			itemLV.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			itemLV.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			itemLV.ForeColor = Color.Navy;
			itemLV.FullRowSelect = true;
			itemLV.GridLines = true;
			itemLV.Location = new Point(12, 89);
			itemLV.MultiSelect = false;
			itemLV.Name = "itemLV";
			itemLV.Size = new Size(951, 368);
			itemLV.TabIndex = 537;
			itemLV.UseCompatibleStateImageBehavior = false;
			itemLV.View = View.Details;
			itemLV.Visible = false;
			// 
			// printBtn
			// 
			printBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			printBtn.BackColor = Color.Navy;
			printBtn.Font = new Font("Arial", 8F, FontStyle.Bold);
			printBtn.ForeColor = Color.White;
			printBtn.Location = new Point(847, 57);
			printBtn.Name = "printBtn";
			printBtn.Size = new Size(116, 22);
			printBtn.TabIndex = 538;
			printBtn.Text = "Print";
			printBtn.UseVisualStyleBackColor = false;
			// 
			// repPage_report
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(975, 469);
			this.Controls.Add(printBtn);
			this.Controls.Add(printToFileBtn);
			this.Controls.Add(showEmptyCB);
			this.Controls.Add(loadingLbl);
			this.Controls.Add(mainLV);
			this.Controls.Add(yearLV);
			this.Controls.Add(monthLV);
			this.Controls.Add(weekLV);
			this.Controls.Add(dayLV);
			this.Controls.Add(itemLV);
			this.Controls.Add(endDateLbl);
			this.Controls.Add(startDateLbl);
			this.Controls.Add(startDatePicker);
			this.Controls.Add(endDatePicker);
			this.Controls.Add(exportExcelBtn);
			this.Controls.Add(locationCmbBx);
			this.Controls.Add(locationLbl);
			this.Controls.Add(backBtn);
			this.Controls.Add(reportNameLbl);
			this.ForeColor = Color.Navy;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new Size(991, 508);
			this.Name = "repPage_report";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
