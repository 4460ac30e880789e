/*
 * Holds the scheduling page's event handlers: the open-slot search, mail-merge exports, sign-in
 * toggling on a grid cell, and building the weekly and monthly grids. The grid layout rests on the
 * shared fields start_hour, start_min, increment_value and num_count. convertTime_num,
 * convertMin_num and convertNum_mins map between clock times and row indices, and createDayArray
 * fills each day's Off/Lunch/Available pattern from those rows. display_Week then lays the visible
 * appointments over the same rows in wkValues. Each path that shows appointments gathers their
 * positive account ids into a sorted list and, if any were found, records a View entry through
 * AuditLog_RecordAction. calDate, dateTimePicker1 and the calDateMouseDown flag keep the day
 * view's two date controls in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using normeto.word;

using normeto.libs;
using normeto.libs.Interface;
using normeto.opti.utilities;

namespace Insight3
{
	/// <summary>
	/// Summary description for schedPage.
	/// </summary>
	public partial class schedPage : Callaren.mainPage_win, ISchedPage
	{

        #region event handling
        /// <summary>
        /// Runs a slot search: reads the employee, start date, duration, checked weekdays and
        /// time-of-day spans, and stops with a message unless at least one span and one day are
        /// chosen. It then lists each returned Schedule in searchDisp and logs a View entry for the
        /// accounts shown.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Employee emp = (Employee)empSearchComboBox.SelectedItem;
            DateTime? theDate = NORMETOAdmin.convertDTtoSQL(searchDate.Value);
            // The duration is the dropdown position times the row increment; with increment_value
            // 15, index 2 gives (2+1)*15 = 45 minutes.
            int dur = (searchDur.SelectedIndex + 1) * increment_value;

            
            // Index 0 to 6 follow checkBox1 to checkBox7 in that order and are passed to
            // getSearchSched as they stand.
            bool[] days = new bool[7];
            days[0] = checkBox1.Checked;
            days[1] = checkBox2.Checked;
            days[2] = checkBox3.Checked;
            days[3] = checkBox4.Checked;
            days[4] = checkBox5.Checked;
            days[5] = checkBox6.Checked;
            days[6] = checkBox7.Checked;

            //timespans
            List<NORMETOTimeSpan> spans = new List<NORMETOTimeSpan>();
            // Spans may overlap, for example Morning–Noon and Morning–EndEarly; every checked span
            // is passed on.
            if (this.checkBoxTimeAM.Checked)
                spans.Add(new NORMETOTimeSpan(NORMETOTimeSpan.Morning, NORMETOTimeSpan.Noon));
            if (this.checkBoxTimePM.Checked)
                spans.Add(new NORMETOTimeSpan(NORMETOTimeSpan.Noon, NORMETOTimeSpan.Evening));
            if (this.checkBoxTimeEarly.Checked)
                spans.Add(new NORMETOTimeSpan(NORMETOTimeSpan.Morning, NORMETOTimeSpan.EndEarly));
            if (this.checkBoxTimeLunch.Checked)
                spans.Add(new NORMETOTimeSpan(NORMETOTimeSpan.BeginLunch, NORMETOTimeSpan.EndLunch));
            if (this.checkBoxTimeLate.Checked)
                spans.Add(new NORMETOTimeSpan(NORMETOTimeSpan.BeginLate, NORMETOTimeSpan.Evening));
            // Spans are checked before days, so when both are empty only the time message appears.
            if (spans.Count < 1)
            {
                Logger.MessageBoxShow("You must select at least 1 time");
                return;
            }

            bool none = true;
            for (int i = 0; i < 7; i++)
            {
                if (days[i])
                {
                    none = false;
                    break;
                }
            }

            if (none)
            {
                Logger.MessageBoxShow("You must select at least 1 day");
                return;
            }
                
            // Cleared first so that a search which shows no accounts leaves no wrapper from an
            // earlier search.
            alAddWrapSearchListView = null;

            searchDisp.Items.Clear();
            AuditLog_RecordAction.AddWrapper alAddWrapApptSearch = null;
            Schedule[] ss = admin.getSearchSched(emp, theDate, dur, days, increment_value, getLocationID(), spans.ToArray(), out alAddWrapApptSearch);
            
            List<int> acctsList = null;
            searchDisp.Items.Clear();
            for (int i = 0; i < ss.Length; i++)
            {
                String[] s = new String[4];
                s[0] = NORMETOAdmin.displayDate(ss[i].date);
                s[1] = NORMETOAdmin.displayTime(ss[i].time);
                s[2] = admin.getEmployee(ss[i].empid).ToString();
                s[3] = ss[i].duration + " min";
                searchDisp.Items.Add(new ListViewItem(s));
                // Only positive account ids are collected. acctsList starts null and is passed by
                // ref, so the NotNullOrEmpty check below covers the case where no id was found.
                if (ss[i].acctid > 0) ValneVo.InsertIntoSortedList(ref acctsList, ss[i].acctid, NORMETOInt.CompareNormal());
            }
            
            if (ValneVo.NotNullOrEmpty(acctsList))
            {
                // An audit entry is built only when at least one account appeared in the list.
                AuditLog_RecordAction alar = new AuditLog_RecordAction(0, acctsList, false, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataActionType.View);
                alar.description = "Appointment details";
                alAddWrapSearchListView = new AuditLog_RecordAction.AddWrapper(alar);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapSearchListView, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }
        }


        /// <summary>
        /// Sends patient appointment values to an email merge. A leading "*" on the chosen file
        /// path is stripped and turns on instant print. After the export, each row's value at index
        /// 65 is parsed and passed to addCorrespondanceNotes.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            string file = admin.getOfficeFilePrompt(false);
            if (String.IsNullOrEmpty(file)) return;
            bool instantPrint = false;
            if (file.StartsWith("*"))
            {
                file = file.Substring(1);
                instantPrint = true;
            }

            try
            {
                AuditLog_RecordAction.AddWrapper alAddWrapPatAppt;
                string[][] s = getPatApptValues(true, instantPrint, out alAddWrapPatAppt);
                // The audit entry is written before the export call, so it is recorded even when
                // the export then throws.
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPatAppt, NORMETOAdmin.DataActionType.Copy, "Copying", "to Word via Email Merge");
                ExportToWord ex = new normeto.word.ExportToWord();
                ex.sendToWord_emailMerge(file, LinkedFields.getPatApptCols(), s, NORMETOAdmin.rootDir, admin.getComp().name);
                int[] ii = new int[s.Length];
                for (int i = 0; i < ii.Length; i++)
                {
                    // int.Parse throws on a non-numeric value; the catch below then shows the
                    // error, and no correspondence notes are added.
                    ii[i] = int.Parse(s[i][65]);
                }
                Callaren.Utilities3.addCorrespondanceNotes(ii, "");


            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow("Error Sending office document.  Make sure the latest version of Microsoft Word or OpenOffice is properly installed on this computer");
                Logger.WriteError(ex);
            }

            // This sits outside the try, so it shows whether or not the export failed.
            Logger.MessageBoxShow("Please verify the emails are not waiting in the outbox of your mail client.");
        }
		/// <summary>
		/// Sets num to 0 before printing; button4_Click_2 prints without the reset.
		/// </summary>
		private void button2_Click_1(object sender, System.EventArgs e)
		{
			num = 0;
			print();
		}

        /// <summary>
        /// Refreshes the daily tab: drops the customStringDataCont cache, forces an external
        /// schedule refresh and reloads view 0, then checks sync status when eppointmentInstalled
        /// is set or an external sync object exists.
        /// </summary>
        private void button3_RefreshDailyTab_Click(object sender, System.EventArgs e)
        {
            customStringDataCont = null;
            admin.refreshForceExternalSchedule();
            reload(0);
            if (this.eppointmentInstalled || admin.getExternalAppointmentSync() != null)
            {
                this.checkExternalSyncStatus(sender, e);
            }
        }

		private void button4_Click_2(object sender, System.EventArgs e)
		{
			print();
		}
		/// <summary>
		/// Adding 1 modulo 2 flips between the viewType values with integer values 0 and 1: 0
		/// becomes 1 and 1 becomes 0.
		/// </summary>
		private void button5_Click_1(object sender, System.EventArgs e)
		{
			// change calendar view
			viewType vType  = (viewType)(((int)currentViewType+1)%2);
			view(vType);
		}

        private void button6_RefreshWeeklyTab_Click(object sender, System.EventArgs e)
        {
            customStringDataCont = null;
            admin.refreshForceExternalSchedule();
            reload(1);
            if (this.eppointmentInstalled  || admin.getExternalAppointmentSync() != null)
            {
                this.checkExternalSyncStatus(sender, e);
            }
        }
        /// <summary>
        /// Mail-merges patient appointment values into the chosen file. File names ending in odt or
        /// ott, compared case-insensitively, go to ExportToOpenOffice and all other names go to
        /// ExportToWord. A leading "*" is stripped and turns on instant print, as in
        /// button10_Click.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            string file = admin.getOfficeFilePrompt(false);
            bool instantPrint = false;
            // An empty or null result ends the handler, so no export and no audit entry happen.
            if (String.IsNullOrEmpty(file)) return;
            if (file.StartsWith("*"))
            {
                file = file.Substring(1);
                instantPrint = true;
            }

            try
            {
                AuditLog_RecordAction.AddWrapper alAddWrapPatAppt;
                string[][] s = getPatApptValues(false, instantPrint, out alAddWrapPatAppt);
                if (file.EndsWith("odt", StringComparison.CurrentCultureIgnoreCase) || file.EndsWith("ott", StringComparison.CurrentCultureIgnoreCase))
                {
                    // As in the other branch, the audit entry is logged before the export is
                    // attempted.
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapPatAppt, NORMETOAdmin.DataActionType.Copy, "Copying", "to OpenOffice via Mail Merge");
                    ExportToOpenOffice ex = new normeto.word.ExportToOpenOffice();
                    ex.sendToWord_mailMerge(file, LinkedFields.getPatApptCols(), s, NORMETOAdmin.rootDir);
                }
                else
                {
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapPatAppt, NORMETOAdmin.DataActionType.Copy, "Copying", "to Word via Mail Merge");
                    ExportToWord ex = new normeto.word.ExportToWord();
                    ex.sendToWord_mailMerge(file, LinkedFields.getPatApptCols(), s, NORMETOAdmin.rootDir);
                }
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow("Error Sending office document.  Make sure the latest version of Microsoft Word or OpenOffice is properly installed on this computer");
                Logger.WriteError(ex);
            }
        }
		/// <summary>
		/// Moves the weekly picker forward one week; the day of the week does not change.
		/// </summary>
		private void button8_Click(object sender, System.EventArgs e)
		{
			//Next
			weeklyDatePicker.Value = weeklyDatePicker.Value.AddDays(7);
		}
		private void button9_Click(object sender, System.EventArgs e)
		{
			//Previous
			weeklyDatePicker.Value = weeklyDatePicker.Value.AddDays(-7);
		}
		/// <summary>
		/// In schedule view, the day is reloaded only when the selected calendar date differs from
		/// dview. Dates are compared as ddMMyyyy strings, so the time part is ignored. In the other
		/// view, the work is deferred to calDate_ChangeDate through BeginInvoke, which runs it
		/// after the current event, and only once calDate has a window handle.
		/// </summary>
		private void calDate_DateChanged(object sender, DateRangeEventArgs e)
		{
			if (currentViewType == viewType.schedule)
			{
				// schedule is left view
				if (!dview.ToString("ddMMyyyy").Equals(calDate.SelectionStart.ToString("ddMMyyyy")))
				{ 
					dview = calDate.SelectionStart;
					reload(0);			
				}
				this.dateTimePicker1.Value = dview;
			}
			else
			{
				// monthly is left view
                if (calDate != null && calDate.IsHandleCreated) BeginInvoke(new EventHandler(this.calDate_ChangeDate));
			}
        }

        /// <summary>
        /// Set by a mouse press on calDate and cleared by calDate_ChangeDate. It tells a user click
        /// apart from a selection change made in code.
        /// </summary>
        private bool calDateMouseDown;
        private void calDate_MouseDown(object sender, MouseEventArgs e)
        {
            calDateMouseDown = true;
        }

        /// <summary>
        /// A change that followed a click moves dview and reloads when the day differs. Any other
        /// change puts the calendar back to dateTimePicker1's value. The flag is reset in both
        /// cases.
        /// </summary>
        private void calDate_ChangeDate(object sender, EventArgs e)
        {
            if (calDateMouseDown)
            {
                if (!dview.ToString("ddMMyyyy").Equals(calDate.SelectionStart.ToString("ddMMyyyy")))
                {
                    dview = calDate.SelectionStart;
                    reload(0);
                    this.dateTimePicker1.Value = dview;
                }
            }
            else calDate.SelectionStart = dateTimePicker1.Value;

            calDateMouseDown = false;
        }
		/// <summary>
		/// color_changed is set before the dialog opens, so it stays true even when the user
		/// cancels. reload runs in either case.
		/// </summary>
		private void changeColor()
		{
			// change the appt colour
			color_changed=true;
			if (colorDialog1.ShowDialog().Equals(DialogResult.OK))
			{
				b.BackColor = colorDialog1.Color;
			}
			reload();
		}
		/// <summary>
		/// Cycles the sign-in state of the single appointment in the current cell when
		/// statusSingleClick is on. Column 0 and row 0 are skipped, and so are cells holding zero
		/// or several appointments and appointments not dated today. The cycle runs from neither to
		/// signed in, from signed in to signed out, and from signed out back to neither.
		/// </summary>
		public virtual void changeStatus(DataGrid dg, Schedule[][][] ss)
		{
			if (statusSingleClick)
			{
				// The grid's first column is not a day, so grid column 1 maps to ss[0].
				int x = dg.CurrentCell.ColumnNumber - 1;
				int y = dg.CurrentCell.RowNumber;
				if (y > 0 && x >= 0)
				{
					if (ss[x][y] != null && ss[x][y].Length == 1)
					{
						Schedule s = ss[x][y][0];
						// The clone keeps the values from before the change, for updateSched to
						// use as the old record.
						Schedule oldS = s.Clone();
						// Dates are compared through ToString, so any difference in the text,
						// including the time part, counts as not today.
						if (!s.date.ToString().Equals(today.ToString())) 
						{
							return;
						}
						// A Schedule with both flags set takes the signedin branch and ends signed
						// out.
						if(!s.signedin && !s.signedout)
						{
							s.signedin = true;
						}
						else if (s.signedin)
						{
							s.signedin = false;
							s.signedout = true;
						}
						else
						{
							s.signedout = false;
						}
						// showed is reset to false on every step of the cycle.
						s.showed = false;
						admin.updateSched(s, oldS, false, true);
						reload();
					}

				}
				dg.CurrentCell = new DataGridCell(y, x);
			}
		}
		/// <summary>
		/// checkBox8 and dispApptType mirror each other. A CheckBox raises CheckedChanged only when
		/// its value actually changes, so the pair settles after one round.
		/// </summary>
		private void checkBox8_CheckedChanged(object sender, System.EventArgs e)
		{
			dispApptType.Checked = checkBox8.Checked;
		}
		
		private void checkBox9_CheckedChanged(object sender, System.EventArgs e)
		{
			reload(0);
		}
        /// <summary>
        /// Builds a printable ListView from a grid whose DataSource is a DataTable; any other
        /// source gives an empty list and a null alAddWrapList. The DataTable's last column moves
        /// to the front. Column 0 is 130 wide, or 170 when the font is over 20 points, and the
        /// list's last column is 0 wide. The middle columns share 1400 evenly, so 9 columns give
        /// 1400/7 = 200 each.
        /// </summary>
        private ListView convertDGtoLV(DataGrid dg, Schedule[][][] scheds, Font f, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            ListView rtn = new ListView();
            rtn.Font = f;
            rtn.Location = new Point(10, 60);
            alAddWrapList = null;
            Object o1 = dg.DataSource;
            if (o1 is DataTable)
            {
                DataTable dt = (DataTable)o1;
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    if (i == dt.Columns.Count - 1)
                    {
                        // Inserting at 0 puts the DataTable's last column first, matching
                        // convertObjtoStrSched, which puts each row's last value into slot 0.
                        rtn.Columns.Insert(0, dt.Columns[i].ColumnName);
                    }
                    else
                    {
                        rtn.Columns.Add(dt.Columns[i].ColumnName);
                    }
                }
                for (int i = 0; i < rtn.Columns.Count; i++)
                {
                    if (i == 0)
                    {
                        rtn.Columns[i].Width = 130;
                        if (f.Size > 20) rtn.Columns[i].Width = 170;
                    }
                    else if (i == rtn.Columns.Count - 1)
                    {
                        rtn.Columns[i].Width = 0;
                    }
                    else
                    {
                        rtn.Columns[i].Width = 1400 / (rtn.Columns.Count - 2);
                    }
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Object[] o = dt.Rows[i].ItemArray;
                    ListViewItem lvi = new ListViewItem(this.convertObjtoStrSched(o));
                    for (int j = 0; j < scheds.Length; j++)
                    {
                        // scheds[j] is a day and maps to list column j+1, because column 0 holds
                        // the moved time column.
                        if (scheds[j][i] != null)
                        {
                            StringBuilder sb = new StringBuilder(lvi.SubItems[j + 1].Text);
                            for (int jj = 0; jj < scheds[j][i].Length; jj++)
                            {
                                if (jj != 0 && !sb.ToString().Equals("")) sb.Append(" / ");

                                // An appointment found by reference in the row above spans several
                                // rows. It is skipped here, so its name appears only on its first
                                // row and its audit wrappers are gathered once.
                                bool appointmentHasBeenCounted = false;
                                if (i >= 1)
                                {
                                    if (scheds[j][i - 1] != null && scheds[j][i][jj] != null)
                                    {
                                        List<Schedule> aboveAppointments = new List<Schedule>(scheds[j][i - 1]);
                                        foreach (Schedule aboveApp in aboveAppointments)
                                        {                                            
                                            if (aboveApp == scheds[j][i][jj])
                                            {
                                                appointmentHasBeenCounted = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (!appointmentHasBeenCounted)
                                {
                                    List<AuditLog_RecordAction.AddWrapper> tempList;
                                    // getName supplies the display text and its own audit
                                    // wrappers; these are merged into alAddWrapList for the
                                    // caller.
                                    sb.Append(getName(scheds[j][i][jj], customString, activeApptTypes, drsList.ToArray(), flagText, flagText2, out tempList));
                                    ValneVo.AddRange(ref alAddWrapList, tempList);
                                }
                            }
                            if (sb.Length > 0)
                                lvi.SubItems[j + 1].Text = sb.ToString();
                        }
                    }
                    rtn.Items.Add(lvi);
                }
            }
            return rtn;
        }
		/// <summary>
		/// Rounds minutes up to whole rows. With increment_value 15, 40 minutes gives 2 with
		/// remainder 10, so 3 rows; 0 minutes gives 0.
		/// </summary>
		public virtual int convertMin_num(int min)
		{
		
			int num = (min / increment_value);
			if((min % increment_value)!= 0)
			{
				num++;
			}
			return num;
		}
		/// <summary>
		/// With start 8:00 and increment 15, row 4 gives 480 + 60 = 540, which is 9:00.
		/// </summary>
		public virtual int convertNum_mins(int num)
		{
			// Convert number of cell rows into minutes in military time
			return (start_hour * 60 + (start_min + num * increment_value));
		}
		/// <summary>
		/// Puts the last value into slot 0 and shifts each other value up one slot. "Available"
		/// values are left null, so free cells print blank. For example,
		/// {"Off","Available","x","9:00"} becomes {"9:00","Off",null,"x"}.
		/// </summary>
		private String[] convertObjtoStrSched(Object[] o)
		{
			String[] s = new String[o.Length];
			for(int i=0 ; i<o.Length ; i++)
			{
				if(i==o.Length-1)
				{
					s[0] = o[i].ToString();
				}
				else if(!"Available".Equals(o[i]))
				{
					s[i+1] = o[i].ToString();
				}
			}
			return s;
		}
		/// <summary>
		/// Counts minutes from the grid's start and rounds up to the next row. A negative result is
		/// raised to 0, but nothing caps it at the top, so callers clamp it themselves. With start
		/// 8:00 and increment 15, 9:10 gives 70 minutes: 4 rows remainder 10, so row 5. 7:30 gives
		/// -30 minutes, which becomes 0.
		/// </summary>
		public virtual int convertTime_num(DateTime time)
		{
			// Convert DateTime into number to specify location in Datagrid
			int numMin = (((time.Hour-start_hour)*60) + (time.Minute-start_min));
			int num = numMin/increment_value;
			if(numMin % increment_value != 0)
			{
				num++;
			}
			if(num<0)
			{
				num=0;
			}
			return num;
		}
		public virtual int convertTime_num(DateTime? time)
		{
			// Convert DateTime into number to specify location in Datagrid
			if (!time.HasValue)
			{
				// A missing time maps to the first row.
				return 0;
			}
			return convertTime_num(time.Value);
		}
		/// <summary>
		/// Returns num_count row labels for one day. A null day gives all nulls. Rows before the
		/// start row or at or after the end row are Off, rows in the lunch range are Lunch, and the
		/// rest are Available. With start 8:00, increment 15, shift 9:00–17:00 and a 30-minute
		/// lunch at 12:00, start is 4, end is 36, lunch is 16 and dur is 2. That gives Off for rows
		/// 0–3, Lunch for rows 16–17, and Off from row 36 on.
		/// </summary>
		private String[] createDayArray(EmpSchedDay e)
		{		
			// create an array that defines whether an employee is scheduled to work on a day at that times
			int min;
			if(e == null)
			{
				min = num_count;
				return new String[min];
				
				
			}
			int start = convertTime_num(e.getsTime());
			int end = convertTime_num(e.geteTime());
			int lunch_start = convertTime_num(e.getlTime());
			int dur = convertMin_num(e.getlmin());
			min = num_count;
			String[] s = new String[min];
			for (int i=0 ; i<s.Length ; i++)
			{
				
				// Off is tested first, so a lunch lying outside the working rows never shows.
				if(i < start || !(i<end))
				{
					s[i] = "Off";
				}
				else if((i>=lunch_start) &&(i < (lunch_start+dur)))
				{
					s[i] = "Lunch";
				}
				else
				{
					s[i] = "Available";
				}
			}
			// if start==end
			if(s.Length != 0 && start == end && start < s.Length)
			{
				s[start] = "Off";
			}
				
			return s;
		}
		private void DataGrid1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			procMouse(e,dataGrid1,dataTable1);
		}
        /// <summary>
        /// The seven day columns share the grid width less 143. In 5-day mode the width is divided
        /// by 5, and columns 1 and 7, which display_Week heads with Sunday and Saturday, get width
        /// -1. A 7-day grid 843 wide gives 700/7 - 1 = 99 per column.
        /// </summary>
        private void dataGrid1_SizeChanged(object sender, EventArgs e)
        {
            int colCount = this.checkBoxWeek5.Checked ? 5 : 7; 
            int newWidth = dataGrid1.Width -143;
            int newerWidth = newWidth / colCount - 1;
            for (int i = 1; i < 8; i++)
            {
                dataGrid1.TableStyles[0].GridColumnStyles[i].Width = newerWidth;
            }
            if (checkBoxWeek5.Checked)
            {
                dataGrid1.TableStyles[0].GridColumnStyles[1].Width = -1;
                dataGrid1.TableStyles[0].GridColumnStyles[7].Width = -1;
            }
        }
		/// <summary>
		/// A right click goes to procMouse. A left double-click moves the day view to the date in
		/// the clicked cell: if monthPicker holds the 14th and the cell holds day 3, AddDays(3-14)
		/// gives the 3rd. calDate_DateChanged is then called directly and the first tab is
		/// selected.
		/// </summary>
		private void DataGrid2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// monthly datagrid
			if(e.Button.Equals(MouseButtons.Right))
			{
				procMouse(e,dataGrid2,dataTable2);
			}
			if(e.Button.Equals(MouseButtons.Left) && e.Clicks ==2)
			{
                DateTime? date = NORMETOAdmin.convertDTtoSQL(monthPicker.Value);
				date = date.Value.AddDays(getMonthDate(dataGrid2.CurrentCell)-date.Value.Day);
				calDate.SelectionStart = date.GetValueOrDefault();
				calDate_DateChanged(this,null);
				this.tabControl1.SelectedIndex=0;
			}
		}
		private void DataGrid3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// list datagrid
			procMouse(e,dataGrid3,dataTable3);
		}
		/// <summary>
		/// The first and last columns keep their width, and the columns between them share the
		/// width less 143. Five styles in a grid 743 wide give 600/3 - 1 = 199.
		/// </summary>
		private void dataGrid3_SizeChanged(object sender, System.EventArgs e)
		{
			// schedule list
			int colCount = dataGrid3.TableStyles[0].GridColumnStyles.Count;
			int newWidth = dataGrid3.Width-143;
			int newerWidth = newWidth/(colCount-2) -1;
			for(int i = 1; i < colCount-1; i++)
			{
				dataGrid3.TableStyles[0].GridColumnStyles[i].Width = newerWidth;
			}
		}

        /// <summary>
        /// Focuses the picker and sends Alt+Down ("%" means Alt in SendKeys), which opens its
        /// drop-down calendar while the mouse hovers. Failures are only logged.
        /// </summary>
        private void dateTimePicker1_MouseEnter(object sender, EventArgs e)
        {
            dateTimePicker1.Focus();
            try
            {
                SendKeys.Send("%{DOWN}");
            }
            catch (Exception ex) { Logger.WriteError(ex); }
        }

        private void dateTimePicker1_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Setting calDate.SelectionStart raises calDate's DateChanged, which reloads the day view
        /// when the day differs.
        /// </summary>
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            calDate.SelectionStart = dateTimePicker1.Value;
        }

        private void dispApptType_CheckedChanged(object sender, System.EventArgs e)
        {
            checkBox8.Checked = dispApptType.Checked;
            this.view(this.currentViewType);
        }
        /// <summary>
        /// Builds the month grid with Sunday in column 0. monthStart is the weekday of the 1st,
        /// with Sunday as 0, and the month takes (daysInMonth + monthStart - 1)/7 + 1 rows. A
        /// 31-day month starting on Friday gives 35/7 + 1 = 6 rows, and day 31 lands at index 35,
        /// which is row 5, column 0.
        /// </summary>
        private void display_Month()
        {
            alAddWrapMonthlyDataGrid = null;

            DateTime theMonth = monthPicker.Value;
            theMonth = new DateTime(theMonth.Year, theMonth.Month, 1);
            int daysInMonth = DateTime.DaysInMonth(theMonth.Year, theMonth.Month);
            int monthStart = (int)theMonth.DayOfWeek;
            int numRows = (daysInMonth + monthStart - 1) / 7;
            monValues = new String[numRows + 1][];
            for (int i = 0; i < numRows + 1; i++)
                monValues[i] = new String[7];

            Employee emp = (Employee)empMonthlyComboBox.SelectedItem;
            int empnum = ((Employee)empMonthlyComboBox.SelectedItem).empid;
            
            Schedule[] ss = admin.getMonthlySchedule(NORMETOAdmin.convertDTtoSQL(theMonth), empnum, getLocationID(), out alAddWrapApptMonth);
            int[] appts = new int[daysInMonth];

            List<int> acctsList = null;
            // Appointments are counted only for employees with schedAppts set. noShowApt entries
            // are left out, and cancelled, showed and yearOut entries are left out when their hide
            // flag is set.
            if (emp.schedAppts)
            {
                for (int i = 0; i < ss.Length; i++)
                {
                    if (ss[i].acctid != AccountID.noShowApt &&
                        !((ss[i].cancelled && hideCancelled) ||
                        (ss[i].showed && hideMissed) ||
                        (ss[i].yearOut && hideYearOut)))
                    {
                        // appts is indexed by day of the month minus 1.
                        appts[ss[i].date.Value.Day - 1]++;
                        if (ss[i].acctid > 0) ValneVo.InsertIntoSortedList(ref acctsList, ss[i].acctid, NORMETOInt.CompareNormal());
                    }
                }
            }

            if (ValneVo.NotNullOrEmpty(acctsList))
            {
                AuditLog_RecordAction alar = new AuditLog_RecordAction(0, acctsList, false, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataActionType.View);
                alar.description = "Appointment";
                alAddWrapMonthlyDataGrid = new AuditLog_RecordAction.AddWrapper(alar);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapMonthlyDataGrid, NORMETOAdmin.DataActionType.View, "Displaying", "in grid");
            }


            EmpSched wk = null;
            for (int i = 1; i <= daysInMonth; i++)
            {
                // The week schedule is fetched for the 1st and again at each Sunday, then reused
                // for the rest of that week.
                if (wk == null || theMonth.AddDays(i - 1).DayOfWeek == DayOfWeek.Sunday)
                    wk = admin.getEmpSchedWeek((Employee)empMonthlyComboBox.SelectedItem, theMonth.AddDays(i - 1), getLocationID(), EmpSched.Mode.Schedule);
                int index = i + monthStart - 1;
                // index / 7 is the week row and index % 7 the weekday column. Each cell holds the
                // day number, the working hours and an appointment count, with "s" added unless
                // the count is 1.
                monValues[index / 7][index % 7] = i + "\r\n" + displayDayXML(EmpSched.getDay(wk, theMonth.AddDays(i - 1)));
                if (appts[i - 1] != 0)
                {
                    monValues[index / 7][index % 7] += "\r\n " + appts[i - 1] + " appointment";
                    if (appts[i - 1] != 1) monValues[index / 7][index % 7] += "s";
                }
            }
            try
            {
                // Any exception from clearing the rows is ignored, and new rows are added after
                // the old ones.
                if (dataTable2.Rows.Count > 0)
                {
                    dataTable2.Rows.Clear();
                }
            }
            catch (Exception)
            {
            }
            for (int i = 0; i <= numRows; i++)
            {
                dataTable2.Rows.Add(monValues[i]);
            }
        }
		/// <summary>
		/// Gives an empty string for a non-working day; otherwise start and end as "h:mm tt - h:mm
		/// tt". A lunch line is added only when the lunch time lies strictly between start and end.
		/// For a 30-minute lunch at 12:00 this reads "lun:12:00 PM - 12:30 PM".
		/// </summary>
		private string displayDayXML(EmpSchedDay eday)
		{
			if(!eday.isWorking()) return "";
			String rtn;
            rtn = eday.getsTime().Value.ToString("h:mm tt") + " - " + eday.geteTime().Value.ToString("h:mm tt");
			
			if(DateTime.Compare(eday.getsTime().Value,eday.getlTime().Value) == -1 && DateTime.Compare(eday.geteTime().Value,eday.getlTime().Value) == 1)
			{
				//there's a lunch
				rtn = rtn + "\r\nlun:" + eday.getlTime().Value.ToString("h:mm tt") + " - " + eday.getlTime().Value.AddMinutes((double)(eday.getlmin())).ToString("h:mm tt");
			}

			
			return rtn;
		}


        /// <summary>
        /// Draws the weekly grid. With nothing selected, it selects entry 0 (first adding a blank
        /// Employee to an empty list) and draws nothing on this call. Otherwise it resets each
        /// DGTableStyle's old value, builds the day patterns, places visible appointments over
        /// their rows, logs the audit entry, fills dataTable1 and restores the current row.
        /// </summary>
        private void display_Week()
		{
			// Used called to show a weeks information
            int rowtemp = row;
			object o = empWeeklyComboBox.SelectedItem;

			int employeeId=0;
			if(o==null)
			{
				if(empWeeklyComboBox.Items.Count==0)
				{
					empWeeklyComboBox.Items.Add(new Employee());
				}
				empWeeklyComboBox.SelectedIndex=0;
			}
			// get the current employee schedule information
			else
			{
                Employee emp = (Employee)o;
			    employeeId = ((Employee)o).empid;
			    // re initialise the pattern array prior to initialising it
			    for (int i=0 ; i<dataGrid1.TableStyles[0].GridColumnStyles.Count ; i++)
			    {
				    if(dataGrid1.TableStyles[0].GridColumnStyles[i] is DGTableStyle)
				    {((DGTableStyle)dataGrid1.TableStyles[0].GridColumnStyles[i]).old = null;}
				
			    }
			    DateTime? s = NORMETOAdmin.convertDTtoSQL(weeklyDatePicker.Value);
			    EmpSched w = admin.getEmpSchedWeek(emp,s,getLocationID());
            
			    // Header dates are written only when getLocationID() is 0. They start from the
			    // Sunday of the picked week, so column 1 is Sunday and column 7 is Saturday.
			    if (getLocationID()==0)
			    {
				    DateTime newdate = weeklyDatePicker.Value;
				    int dayofweek = (int)newdate.DayOfWeek;
				    if(dayofweek!=0) {newdate = newdate.AddDays(-dayofweek);}
				    DataGridTableStyle tableStyle = dataGrid1.TableStyles[0];
                    for (int i = 1; i < 8; i++)
				    {
                        tableStyle.GridColumnStyles[i].HeaderText = getLocationConcatName(w, i - 1) + newdate.ToString("ddd    (M/d)");
                        newdate = newdate.AddDays(1);
				    }
                }
                for (sbyte i = 0; i < 7; i++)
                {
                    wkPattern[i] = this.createDayArray(w.getDay(i));
                }

                // Old appointment arrays are cleared for all seven days and num_count rows before
                // the new schedules are placed.
                if (NORMETOArray.NotNullOrEmpty(this.wkValues))
                {
                    for (int i = 0; i < 7; i++)
                    {
                        for (int j = 0; j < num_count; j++)
                        {
                            wkValues[i][j] = null;
                        }
                    }
                }

                // An empid of 0, for example the blank Employee added above, loads missing
                // schedules instead of one employee's. Both queries start from wk_sunday, not from
                // the picker's value.
                if (employeeId == 0)
                {
                    //if no employee selected, changed to displaying Missing schedules-- ERROR#AUG# 2009-08-05
                    wkScheds = admin.getWeeklyMissingScheds(NORMETOAdmin.convertDTtoSQL(wk_sunday), getLocationID(), out alAddWrapApptWeek);
                }
                else
                {
                    wkScheds = admin.getWeeklySchedule(NORMETOAdmin.convertDTtoSQL(wk_sunday), employeeId, getLocationID(), out alAddWrapApptWeek);
                }

                List<int> acctsList = null;
			    alAddWrapWeeklyDataGrid = null;
			    for (int i=0 ; i< wkScheds.Length ; i++) 
			    {
				    if (!(hideCancelled && wkScheds[i].cancelled)
					    && !(hideMissed && wkScheds[i].showed)
					    && !(hideYearOut && wkScheds[i].yearOut))
				    {
					    int time = convertTime_num(wkScheds[i].time);
					    int day = (int)wkScheds[i].date.GetValueOrDefault().DayOfWeek;
					    // Duration is rounded up to whole rows with a minimum of 1. With increment
					    // 15, 50 minutes gives 3 remainder 5, so 4 rows; starting at 9:00 with an
					    // 8:00 start, it covers rows 4 to 7.
					    int duration = wkScheds[i].duration/increment_value;
					    if((wkScheds[i].duration%increment_value)!=0)
					    {
						    duration++;
					    }
					    if(duration<=0)
					    {
						    duration = 1;
					    }
					    if (time > wkValues[day].Length)
					    {
						    time = wkValues[day].Length -1;
					    }
					    if (time < 0)
					    {
						    time = 0;
					    }
					    for(int j=0 ; j<duration ; j++)
					    {
						    // Rows past the end of the day are dropped, so an appointment running
						    // past the last row is cut off.
						    if(!((time+j)<wkValues[day].Length))
						    {
							    break;
						    }
						    if(wkValues[day][time+j]==null || wkValues[day][time+j].Length==0)
						    {
							    wkValues[day][time+j] = new Schedule[1];
							    wkValues[day][time+j][0] = wkScheds[i];
                                if (wkScheds[i].acctid > 0) ValneVo.InsertIntoSortedList(ref acctsList, wkScheds[i].acctid, NORMETOInt.CompareNormal());
						    }
						    else
						    {
							    // A cell that already holds appointments gets a copy one element
							    // longer, so overlapping appointments share the cell in arrival
							    // order.
							    Schedule[] ssss = wkValues[day][time+j];
							    wkValues[day][time+j] = new Schedule[ssss.Length+1];
							    for(int k=0 ; k<ssss.Length ; k++)
							    {
								    wkValues[day][time+j][k] = ssss[k];
							    }
							    wkValues[day][time+j][ssss.Length] = wkScheds[i];
                                if (wkScheds[i].acctid > 0) ValneVo.InsertIntoSortedList(ref acctsList, wkScheds[i].acctid, NORMETOInt.CompareNormal());
						    }
					    }
				    }
			    }

                if (ValneVo.NotNullOrEmpty(acctsList))
                {
                    AuditLog_RecordAction alar = new AuditLog_RecordAction(acctsList);
                    // When descriptions are shown, the entry is recorded as Patient with
                    // Appointment data and Demographics, because names appear in the grid;
                    // otherwise it is recorded as Appointment only.
                    if (!hideDescriptions)
                    {
                        alar.dataType = NORMETOAdmin.DataType.Patient;
                        alar.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.Appointment });
                        alar.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                        alar.description = "Patient name and Appointment details";
                    }
                    else
                    {
                        alar.dataType = NORMETOAdmin.DataType.Appointment;
                        alar.description = "Appointment";
                    }
                    alAddWrapWeeklyDataGrid = new AuditLog_RecordAction.AddWrapper(alar);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapWeeklyDataGrid, NORMETOAdmin.DataActionType.View, "Displaying", "in grid");
                }

			    dataTable1.Rows.Clear();
			    for (int j=0 ; j< num_count ; j++) 
			    {
				    // Each row holds the seven day patterns, then times[j] twice, in the last two
				    // columns.
				    String[] temp = new String[9];
                    int i = 0;
				    for (; i<7 ; i++) 
				    {
					    temp[i] = wkPattern[i][j];
				    }
				    temp[7] = times[j];
				    temp[8] = times[j];
				    dataTable1.Rows.Add(temp);
			    }
			    // A negative saved row means the grid scrolls to the row for the current time; any
			    // row is capped at the last row.
			    if (rowtemp < 0)
			    {
				    rowtemp = convertTime_num(DateTime.Now);
			    }
			    if (rowtemp >= dataTable1.Rows.Count)
			    {
				    rowtemp = dataTable1.Rows.Count-1;
			    }
                // Any exception from this first assignment is only logged; the current row is then
                // set to rowtemp in every case.
                try
                {
                    if (dataTable1.Rows.Count < rowtemp + 13)
				    dataGrid1.CurrentRowIndex = rowtemp + 13;
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                }
			    dataGrid1.CurrentRowIndex = rowtemp;
            }

		}
		#endregion
	}
}
