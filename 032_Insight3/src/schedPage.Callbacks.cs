/*
 * Handles the schedule page's grid clicks, settings load, reloads, color saving, legend layout and
 * view switching. A grid click reaches procMouse2, either directly or replayed by timer1_tick from
 * the saved _x, _y, _butt, _dg, _dt and doubleclick fields. procMouse2 hit-tests the grid and uses
 * the selected tab to look up the clicked slot's appointments in dailyValues or wkValues. From
 * that it opens a context menu, schedPage_ma, changeStatus or avail_Click. readIniFile fills the
 * settings fields, customButtons and the legend button colors from admin, setGroupBox lays those
 * buttons out as the legend, and save writes the colors back in the same positional order
 * readIniFile reads them.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;
using IxraRio;

namespace Insight3 {
    public partial class schedPage {
        /// <summary>
        /// Clears the slot-creation tracking fields on every UpTempo user record, increments its
        /// token and saves each one. It then asks the shared upTempoSync object to run slotsCreate;
        /// that request is made even when no users came back, as long as upTempoSync exists.
        /// </summary>
        private void upTempoCreateApptSlots(object sender, EventArgs e) {
            System.Collections.Generic.List<normeto.libs.UpTempoUser> upUsers = null;
            admin.upTempoUserSelect(ref upUsers);
            bool go = true;
            // A null list and an empty list both skip the per-user reset.
            if(upUsers == null) { go = false; } else if(upUsers.Count < 1) { go = false; }
            if(go) {
                foreach(normeto.libs.UpTempoUser upUser in upUsers) {
                    upUser.slotsCreate_in_progress = false;
                    ++upUser.token;
                    upUser.lastSlotsCreate_startDate = null;
                    upUser.lastSlotsCreate_stopDate = null;
                    upUser.lastSlotsCreate_stopDate = null;
                    upUser.lastSlotsCreate_empid = null;
                    upUser.lastSlotsCreate_complete = false;
                    upUser.nextSlotsCreate_date = null;
                    admin.upTempoUserUpdate(upUser);
                }
            }//if go=true
            if(normeto.libs.NORMETOAdmin.upTempoSync != null) {
                normeto.libs.NORMETOAdmin.upTempoSync.sync(UpTempoAppointment.UpTempoAction.slotsCreate, null, true, false);
            }
        }
        /// <summary>
        /// Passes the click position and button to getDoubleClick; a null grid ends here with
        /// nothing done.
        /// </summary>
        private void procMouse(MouseEventArgs e, DataGrid dg, DataTable table) {
            if(dg == null) { return; }
            getDoubleClick(e.X, e.Y, e.Button, dg, table);
        }
        /// <summary>
        /// Decides what a click on dg means from the selected tab (0 daily, 1 weekly, 2 monthly),
        /// the hit type, the mouse button and the appointments stored for the clicked slot.
        /// doubleclick picks between opening the appointment and changing its status or between
        /// doing nothing and adding an appointment to an empty slot.
        /// </summary>
        private void procMouse2(int x, int y, MouseButtons butt, DataGrid dg, DataTable table, bool doubleclick) {
            if(dg == null || dg.IsDisposed) { return; }
            Point p;
            DataGrid.HitTestInfo hit;
            DataGrid.HitTestType targ;
            int oldCol;
            int selTab;
            p = new Point(x, y);
            hit = dg.HitTest(p);
            targ = hit.Type;
            selTab = tabControl1.SelectedIndex;
            // row and column are fields rather than locals, so the clicked cell stays available
            // after this method returns.
            row = hit.Row;
            column = hit.Column;
            // The grid's current cell is set from the raw hit column, before the shift below.
            dg.CurrentCell = new DataGridCell(row, column);

            // On the daily and weekly tabs the value arrays and table are indexed one column to
            // the left of the grid. For example, a click in grid column 3 reads dailyValues[2]; a
            // hit outside any column (-1) becomes -2 and fails the check below.
            if(selTab != 2) {
                --column;
            }

            // Tab 2 always passes. Tabs 0 and 1 need a non-negative shifted column that is not
            // equal to the value array's length, and a button other than the middle one; header
            // clicks must pass this check too.
            if(selTab >= 2 || ((column >= 0) && !((selTab == 0) && (column == dailyValues.Length)) && !((selTab == 1) && (column == wkValues.Length)) && !(butt.Equals(MouseButtons.Middle)))) {
                if(targ.Equals(DataGrid.HitTestType.Cell)) {
                    object fieldValue = table.Rows[row][column];
                    string fieldHashed = string.Empty;
                    // Only string cell values can match "Lunch" or "Off"; any other value leaves
                    // the text empty.
                    if(fieldValue is string) { fieldHashed = (string)fieldValue; }

                    switch(selTab) {
                        case 0: //daily
                            // A menu is shown for a right click, a Lunch or Off cell, or a slot
                            // holding more than one appointment. It has one item per appointment,
                            // built by getMenuItem with its index, followed by menuItem2.
                            if(butt.Equals(MouseButtons.Right) || "Lunch".Equals(fieldHashed) || "Off".Equals(fieldHashed) || (dailyValues.Length > column && dailyValues[column].Length > row && dailyValues[column][row] != null && dailyValues[column][row].Length > 1)) {
                                ContextMenu mnu = new ContextMenu();
                                if(dailyValues[column][row] != null) {
                                    for(int i = 0; i < dailyValues[column][row].Length; i++) {
                                        mnu.MenuItems.Add(getMenuItem(dailyValues[column][row][i], i));
                                    }
                                }
                                mnu.MenuItems.Add(menuItem2);
                                if(dg.Visible) mnu.Show(dg, p);
                            } else if(dailyValues.Length > column && dailyValues[column].Length > row && dailyValues[column][row] != null && dailyValues[column][row].Length == 1 && butt.Equals(MouseButtons.Left)) {
                                if(doubleclick) {
                                    new schedPage_ma(admin, admin.getSched(dailyValues[column][row][0].schedid), allDrs, sDefs);
                                } else {
                                    changeStatus(dg, dailyValues);
                                }
                            } else if(doubleclick) {
                                avail_Click(row, column);
                            }
                            break;
                        case 1: //weekly
                            // The weekly case checks the array bounds before anything else, so a
                            // cell outside wkValues does nothing. Its menu also carries menuItem5
                            // and menuItem8.
                            if(wkValues.Length > column && wkValues[column].Length > row) {
                                if(butt.Equals(MouseButtons.Right) || "Lunch".Equals(fieldHashed) || "Off".Equals(fieldHashed) || (wkValues[column][row] != null && wkValues[column][row].Length > 1)) {
                                    ContextMenu mnu = new ContextMenu();
                                    if(wkValues[column][row] != null) {
                                        for(int i = 0; i < wkValues[column][row].Length; i++) {
                                            mnu.MenuItems.Add(getMenuItem(wkValues[column][row][i], i));
                                        }
                                    }
                                    mnu.MenuItems.Add(menuItem2);
                                    mnu.MenuItems.Add(menuItem5);
                                    mnu.MenuItems.Add(menuItem8);
                                    if(dg.Visible) {
                                        // Errors while showing the weekly menu are logged rather
                                        // than thrown to the click handler.
                                        try {
                                            mnu.Show(dg, p);
                                        } catch(Exception mnuE) {
                                            normeto.opti.utilities.Logger.WriteError(mnuE, mnu);
                                        }
                                    }
                                } else if(wkValues[column][row] != null && wkValues[column][row].Length == 1 && butt.Equals(MouseButtons.Left)) {
                                    if(doubleclick) {
                                        new schedPage_ma(admin, admin.getSched(wkValues[column][row][0].schedid), allDrs, sDefs);
                                    } else {
                                        changeStatus(dg, wkValues);
                                    }
                                } else if(doubleclick) {
                                    avail_Click(row, column);
                                }
                            }
                            break;
                        case 2:
                            // On the monthly tab every cell click, with any button, shows the same
                            // availability menu.
                            if(dg.Visible) cm_monthly_avail.Show(dg, p);
                            break;
                    }
                } else if(targ.Equals(DataGrid.HitTestType.ColumnHeader)) {
                    // Only a weekly header click acts. It opens the daily tab on the day
                    // hit.Column - 1 days after wk_sunday, so header column 1 gives Sunday and
                    // column 3 gives Tuesday; calDate_DateChanged then redraws the daily view.
                    if(tabControl1.SelectedIndex == 1) {
                        calDate.SelectionStart = wk_sunday.AddDays(hit.Column - 1);
                        tabControl1.SelectedIndex = 0;
                        calDate_DateChanged(this, null);
                    }
                }
            }
        }
        /// <summary>
        /// Loads the schedule page settings from admin into fields, using the keys "a" to "o" as
        /// they stand. A zero start hour, end hour or increment counts as unset and becomes 6, 22
        /// or 15, so a stored 0 can never take effect for those three.
        /// </summary>
        private void readIniFile() {
            sDefs = admin.readSchedPageDefs();

            start_hour = CNIcomponent.getIntFromXML(sDefs, "a");
            if(start_hour == 0) {
                start_hour = 6;
            }
            start_min = CNIcomponent.getIntFromXML(sDefs, "b");
            end_hour = CNIcomponent.getIntFromXML(sDefs, "c");
            if(end_hour == 0) {
                end_hour = 22;
            }
            end_min = CNIcomponent.getIntFromXML(sDefs, "d");
            increment_value = CNIcomponent.getIntFromXML(sDefs, "e");
            if(increment_value == 0) {
                increment_value = 15;
            }
            // Adds seven multiples of the increment to searchDur; with 15 the entries run "15
            // mins", "30 mins" up to "105 mins".
            for(int i = 1; i < 8; i++) {
                searchDur.Items.Add(increment_value * i + " mins");
            }
            currentViewType = (viewType)CNIcomponent.getIntFromXML(sDefs, "f");
            statusSingleClick = CNIcomponent.getBoolFromXML(sDefs, "g");
            // The CheckedChanged handler is detached while Checked is set from the settings, so
            // loading does not fire dispApptType_CheckedChanged. It is reattached below, and the
            // order must stay detach, set, attach.
            dispApptType.CheckedChanged -= new System.EventHandler(dispApptType_CheckedChanged);
            dispApptType.Checked = CNIcomponent.getBoolFromXML(sDefs, "h");
            checkBox8.Checked = dispApptType.Checked;
            hideCancelled = CNIcomponent.getBoolFromXML(sDefs, "i");
            // When EppointmentWindow reports it is installed, cancelled appointments are hidden
            // whatever key "i" holds.
            if(EppointmentWindow.EppointmentWindow.isInstalled()) hideCancelled = true;
            hideMissed = CNIcomponent.getBoolFromXML(sDefs , "o");
            dispApptType.CheckedChanged += new System.EventHandler(dispApptType_CheckedChanged);
            startupWeekly = CNIcomponent.getBoolFromXML(sDefs, "j");
            // customString is read only when the "fasterDB" ini value is false.
            if(!normeto.libs.NORMETOAdmin.getBoolIniVal("fasterDB")) customString = CNIcomponent.getStrFromXML(sDefs, "k");
            // Key "n" is a comma-separated list of integers, for example "3,1,2" gives {3, 1, 2}.
            // A missing key gives an empty array, and a non-numeric entry makes int.Parse throw
            // out of this method.
            string tmpOrder = CNIcomponent.getStrFromXML(sDefs, "n");
            if(tmpOrder != null) {
                string[] unparsed = tmpOrder.Split(',');
                schedEmpidOrder = new int[unparsed.Length];
                for(int i = 0; i < unparsed.Length; ++i) {
                    schedEmpidOrder[i] = int.Parse(unparsed[i]);
                }
            } else {
                schedEmpidOrder = new int[0];
            }
            // View type values above 1 are folded with modulo 2: 2 becomes 0 and 3 becomes 1.
            if((int)currentViewType > 1) {
                currentViewType = (viewType)((int)currentViewType % 2);
            }
            activeApptTypes = ScheduleApptType.getActiveScheduleApptTypes(sDefs);
            // The fixed legend buttons cover the first ten active types, and each type beyond ten
            // gets its own button. For example, 13 active types give 3 custom buttons and 10 or
            // fewer give none; each custom button routes clicks to statButt_Click.
            int numButtons = activeApptTypes.Length - 10;
            if(numButtons < 0) { numButtons = 0; }
            customButtons = new Button[numButtons];
            for(int i = 0; i < customButtons.Length; ++i) {
                customButtons[i] = new Button();
                customButtons[i].Click += new EventHandler(statButt_Click);
            }
            // Blank or missing flag labels fall back to "FLAG1" and "FLAG2".
            flagText = CNIcomponent.getStrFromXML(sDefs, "l");
            if(flagText == null || flagText.Equals("")) {
                flagText = "FLAG1";
            }
            flagText2 = CNIcomponent.getStrFromXML(sDefs, "m");
            if(flagText2 == null || flagText2.Equals("")) {
                flagText2 = "FLAG2";
            }

            displayLastAppts = normeto.libs.CNIcomponent.getBoolFromXML(sDefs, "dispLastAppts");

            // The stored colors arrive either as a string array or as one string. A string is
            // split on commas only when it contains "ApptTypes", the marker save appends; anything
            // else leaves the list empty and the buttons keep their current colors.
            string[] intColors = new string[0];
            object oColors = admin.readSchedColors();
            if(oColors != null) {
                if(oColors is string[]) intColors = (string[])oColors; else if(oColors.ToString().Contains("ApptTypes")) {
                    intColors = oColors.ToString().Split(',');
                }
            }
            // Colors are positional: 0 to 11 go to the fixed buttons in this order and 12 onward
            // go to the custom buttons, matching the order save writes. Entries 0 to 6 are
            // required; a shorter list or a non-numeric entry throws, which is logged, and the
            // buttons already set keep their new colors.
            if(intColors.Length != 0) {
                try {
                    confirmButt.BackColor = Color.FromArgb(int.Parse(intColors[0]));  //confirm
                    unConButt.BackColor = Color.FromArgb(int.Parse(intColors[1]));  //unconfirmed
                    availButt.BackColor = Color.FromArgb(int.Parse(intColors[2]));  //available
                    offButt.BackColor = Color.FromArgb(int.Parse(intColors[3]));  //off
                    blockButt.BackColor = Color.FromArgb(int.Parse(intColors[4]));  //blocked
                    siButt.BackColor = Color.FromArgb(int.Parse(intColors[5]));  //si
                    missedButt.BackColor = Color.FromArgb(int.Parse(intColors[6]));  //missed
                    if(intColors.Length > 7) {
                        soButt.BackColor = Color.FromArgb(int.Parse(intColors[7]));  //so
                    }
                    if(intColors.Length > 8) {
                        // An empty entry 8 gives the temp button white.
                        if (!string.IsNullOrEmpty(intColors[8]))
                        {
                            tempButt.BackColor = Color.FromArgb(int.Parse(intColors[8]));  //temp
                        }
                        else
                        {
                            tempButt.BackColor = Color.White;
                        }
                        
                    }
                    if(intColors.Length > 9) {
                        leftMessButt.BackColor = Color.FromArgb(int.Parse(intColors[9]));  //LeftMess
                    }
                    if(intColors.Length > 10) {
                        canButt.BackColor = Color.FromArgb(int.Parse(intColors[10]));      //cancelled
                    }
                    if(intColors.Length > 11) {
                        yearOutButt.BackColor = Color.FromArgb(int.Parse(intColors[11]));  //year Out
                    }
                    // A custom button with no stored color copies the unconfirmed color. For
                    // example, with 14 entries and 3 custom buttons, buttons 0 and 1 take entries
                    // 12 and 13 and button 2 takes unConButt's color.
                    for(int i = 0; i < customButtons.Length; ++i) {
                        if(i + 12 < intColors.Length) {
                            customButtons[i].BackColor = Color.FromArgb(int.Parse(intColors[i + 12]));
                        } else {
                            customButtons[i].BackColor = unConButt.BackColor;
                        }
                    }
                } catch(Exception e) {
                    normeto.opti.utilities.Logger.WriteError(e);
                }
            }
        }
        /// <summary>
        /// Does nothing until initialized. Otherwise it refreshes the external schedule and redraws
        /// the daily (for calDate's date), weekly and monthly views, keeping the active grid on the
        /// row it was on.
        /// </summary>
        public override void reload() {
            if(!initialized) return;
            admin.refreshExternalSchedule();
            int row = 0;
            if(tabControl1.SelectedIndex == 0) {
                row = dataGrid3.CurrentRowIndex;
            } else if(tabControl1.SelectedIndex == 1) {
                row = dataGrid1.CurrentRowIndex;
            } else if(tabControl1.SelectedIndex == 2) {
                row = dataGrid2.CurrentRowIndex;
            }
            displayDate(normeto.libs.NORMETOAdmin.convertDTtoSQL(calDate.SelectionStart));
            display_Week();
            display_Month();
            try {
                // -1 means no current row, so nothing is restored. Otherwise the grid is first set
                // 13 rows past the saved row and then back to it, for example 5 becomes 18 and
                // then 5. The inner try lets the second assignment still run if the grid now has
                // fewer rows than that.
                if(row != -1) {
                    row += 13;
                    try {
                        if(tabControl1.SelectedIndex == 0) {
                            dataGrid3.CurrentRowIndex = row;
                        } else if(tabControl1.SelectedIndex == 1) {
                            dataGrid1.CurrentRowIndex = row;
                        } else if(tabControl1.SelectedIndex == 2) {
                            dataGrid2.CurrentRowIndex = row;
                        }
                    } catch(Exception e) {
                        normeto.opti.utilities.Logger.WriteError(e);//just in case the number of rows change (because of some reload) 
                    }
                    row -= 13;
                    if(tabControl1.SelectedIndex == 0) {
                        dataGrid3.CurrentRowIndex = row;
                    } else if(tabControl1.SelectedIndex == 1) {
                        dataGrid1.CurrentRowIndex = row;
                    } else if(tabControl1.SelectedIndex == 2) {
                        dataGrid2.CurrentRowIndex = row;
                    }
                }
            } catch(Exception e2) {
                normeto.opti.utilities.Logger.WriteError(e2);
            }
        }


        /// <summary>
        /// Unlike reload(), this refreshes the external schedule even before initialization. num
        /// picks a single view (0 daily, 1 weekly, 2 monthly), and any other value redraws nothing.
        /// </summary>
        public virtual void reload(int num) {
            admin.refreshExternalSchedule();
            if(!initialized) return;
            if(num == 0) {
                displayDate(normeto.libs.NORMETOAdmin.convertDTtoSQL(calDate.SelectionStart));
            } else if(num == 1) {
                display_Week();
            } else if(num == 2) {
                display_Month();
            }
        }
        /// <summary>
        /// Event-handler form of reload() so it can be attached to control events.
        /// </summary>
        public virtual void reload(object sender, EventArgs f) {
            reload();
        }
        /// <summary>
        /// From the employee-switch dialog it redraws the daily and weekly views only if
        /// appointments were modified. From a Button it hides the button's parent and redraws the
        /// week for dview, and a null sender also redraws that week; any other sender does nothing.
        /// </summary>
        private void reload_Week(object sender, EventArgs e) {
            if(sender != null) {
                if(sender is Callaren.schedPage_switchEmp) {
                    Callaren.schedPage_switchEmp ssw = (Callaren.schedPage_switchEmp)sender;
                    if(ssw.modifiedAppts) {
                        reload(0);
                        reload(1);
                    }
                } else if(sender is Button) {
                    ((Button)sender).Parent.Visible = false;
                    display_Week(show_warn, normeto.libs.NORMETOAdmin.convertDTtoSQL(dview));
                }
            } else display_Week(show_warn, normeto.libs.NORMETOAdmin.convertDTtoSQL(dview));
        }
        /// <summary>
        /// Writes the schedule colors and always returns true. When the legend colors changed, they
        /// are joined as ARGB integers in the order readIniFile reads them, then custom buttons. A
        /// changed appointment-type color in Scheduler.Settings replaces that string with 12 status
        /// slots, each type's color and two XML blocks. Nothing is written when the result is
        /// empty.
        /// </summary>
        public override bool save() {
            string intcolors = "";
            if(color_changed) {
                try {
                    intcolors = confirmButt.BackColor.ToArgb() + "," +
                        unConButt.BackColor.ToArgb() + ',' +
                        availButt.BackColor.ToArgb() + ',' +
                        offButt.BackColor.ToArgb() + ',' +
                        blockButt.BackColor.ToArgb() + ',' +
                        siButt.BackColor.ToArgb() + ',' +
                        missedButt.BackColor.ToArgb() + ',' +
                        soButt.BackColor.ToArgb() + ',' +
                        tempButt.BackColor.ToArgb() + ',' +
                        leftMessButt.BackColor.ToArgb() + ',' +
                        canButt.BackColor.ToArgb() + ',' +
                        yearOutButt.BackColor.ToArgb();
                } catch(Exception) { }

                if(customButtons != null) {
                    for(int i = 0; i < customButtons.Length; ++i) {
                        intcolors += "," + customButtons[i].BackColor.ToArgb();
                    }
                }
            }
            // This branch overrides the button-based string built above.
            if (Scheduler.Settings != null && Scheduler.Settings.Scheduler != null && Scheduler.Settings.Scheduler.ApptTypeColorChanged) {
                intcolors = "";
                string colorsXML = "";
                string statusesXML = "";
                // One slot per fixed legend button, filled by updateOldStatusInfo. A slot no
                // status fills stays null and joins as empty text, leaving an empty entry between
                // commas.
                string[] oldStatusInfo = new string[12];
                System.Collections.Generic.List<string> temp = new System.Collections.Generic.List<string>();
                foreach (IxraRio.ScheduleApptStatus SAS in Scheduler.Settings.AppointmentStatuses) {
                    if (SAS.Color != null) {
                        // Each status with a color adds a makexml element named "Type" plus its
                        // type.
                        statusesXML += ScheduleApptType.ConvertBrushToStr(SAS.Color).makexml("Color").makexml("Type" + SAS.Type.ToString());
                        updateOldStatusInfo(ref oldStatusInfo, SAS.Type, ScheduleApptType.ConvertBrushToStr(SAS.Color));
                    }
                }
                foreach (normeto.libs.ScheduleApptType apptType in Scheduler.Settings.AllAppointmentTypes) {
                    try { 
                        colorsXML += ScheduleApptType.ConvertBrushToStr(apptType.Color).makexml("Color").makexml("Type" + apptType.typeid.ToString());
                        // The hex digits of the type's color become a signed ARGB integer; any
                        // failure stores white's ARGB instead, so every type keeps its own
                        // position in the list.
                        temp.Add(int.Parse(nabColorString(ScheduleApptType.ConvertBrushToStr(apptType.Color)), System.Globalization.NumberStyles.HexNumber).ToString());
                    } catch(Exception) {
                        temp.Add(System.Drawing.Color.White.ToArgb().ToString());
                    }
                }

                // Every entry is followed by a comma, so the numeric list ends with a comma and
                // the XML follows right after it; the "ApptTypes" wrapper is what readIniFile
                // tests for.
                for (int i = 0; i < oldStatusInfo.Length; i++)
                {
                    intcolors += oldStatusInfo[i];
                    intcolors += ",";
                }
                for (int i = 0; i < temp.Count; i++)
                {
                    intcolors += temp[i];
                    intcolors += ",";
                }
                intcolors += statusesXML.makexml("StatusTypes");
                intcolors += colorsXML.makexml("ApptTypes");
            }
            if(!string.IsNullOrEmpty(intcolors)) admin.writeSchedColors(intcolors);
            return true;
        }
        /// <summary>
        /// Puts a status color into the slot its legend button uses in readIniFile, 0 confirmed to
        /// 11 year out. A type with no slot leaves index -1, and that failure and any parse failure
        /// are swallowed, so the slot is left unchanged.
        /// </summary>
        private void updateOldStatusInfo(ref string[] oldStatusInfo, IxraRio.ScheduleApptStatus.StatusType type, string partialXML) {
            try {
                int color = int.Parse(nabColorString(partialXML), System.Globalization.NumberStyles.HexNumber);
                int index = -1;
                if (type == IxraRio.ScheduleApptStatus.StatusType.Confirmed) { index = 0; }
                if (type == IxraRio.ScheduleApptStatus.StatusType.Unconfirmed) { index = 1; }
                if (type == IxraRio.ScheduleApptStatus.StatusType.Available) { index = 2; }
                if (type == IxraRio.ScheduleApptStatus.StatusType.UnavailableLunch) { index = 3; }
                if (type == IxraRio.ScheduleApptStatus.StatusType.Conflict) { index = 4; }
                if (type == IxraRio.ScheduleApptStatus.StatusType.SignedIn) { index = 5; }
                if (type == IxraRio.ScheduleApptStatus.StatusType.Missed) { index = 6; }
                if (type == IxraRio.ScheduleApptStatus.StatusType.SignedOut) { index = 7; }
                if (type == IxraRio.ScheduleApptStatus.StatusType.Template) { index = 8; }
                if (type == IxraRio.ScheduleApptStatus.StatusType.LeftMessage) { index = 9; }
                if (type == IxraRio.ScheduleApptStatus.StatusType.Cancelled) { index = 10; }
                if (type == IxraRio.ScheduleApptStatus.StatusType.YearOut) { index = 11; }
                oldStatusInfo[index] = color.ToString();
            } catch(Exception) {
            }
        }
        /// <summary>
        /// Returns the text after the first '#' up to the nearer following '&lt;' or '"'. For
        /// example, "&lt;Color&gt;#FF00FF00&lt;/Color&gt;" has '#' at 7 and '&lt;' at 16, giving
        /// "FF00FF00", which parses in hex to a negative ARGB value. With no '#' or no end mark an
        /// exception is thrown, which both callers catch.
        /// </summary>
        private string nabColorString(string partialXML) {
            int firstNum = partialXML.IndexOf('#');
            int tagEnd = partialXML.IndexOf('<', firstNum);
            int xmlEnd = partialXML.IndexOf('"', firstNum);
            if(xmlEnd != -1 && xmlEnd < tagEnd || tagEnd == -1) tagEnd = xmlEnd;
            return partialXML.Substring(firstNum + 1, tagEnd - firstNum - 1);
        }
        /// <summary>
        /// Copies the scroll position of the event onto panel1's matching scroll bar.
        /// </summary>
        private void scroll_event(object sender, ScrollEventArgs e) {
            if(e.ScrollOrientation.Equals(ScrollOrientation.HorizontalScroll)) {
                panel1.HorizontalScroll.Value = e.NewValue;
            } else {
                panel1.VerticalScroll.Value = e.NewValue;
            }
        }
        /// <summary>
        /// Keeps the clicked button in b, then checks permission before changeColor runs. With
        /// security access 0, the company's registered employee is checked for master admin or the
        /// color permission; without it an admin-password prompt is shown with buttColor_changed as
        /// its callback. With access 1 the current employee's permission decides. Any other access
        /// value does nothing.
        /// </summary>
        private void setButtonColor(Button b) {
            this.b = b;
            if(admin.getSecurityAccess() == 0) {
                normeto.libs.Company c = admin.getComp();
                normeto.libs.Employee e1 = new normeto.libs.Employee(1, c.regEmp, true);
                if(e1.master_admin || e1.getChangeSchedColors()) {
                    changeColor();
                } else {
                    normeto.libs.admin_pu.find_admin_pu(admin, "Change Schedule Colors", "To change the schedule colors, you must have an Admin Password:", true, new EventHandler(buttColor_changed), false);
                }
            } else if(admin.getSecurityAccess() == 1) {
                if(admin.currentEmp != null && admin.currentEmp.getChangeSchedColors()) {
                    changeColor();
                } else {
                    normeto.opti.utilities.Logger.MessageBoxShow("This user does not have access to change schedule colors.", "User Access Restricted");
                }
            }
        }
        /// <summary>
        /// Rebuilds the legend inside panel1. getLegendText is looked up by position, so the button
        /// order here must match it.
        /// </summary>
        public virtual void setGroupBox(bool vertical) {
            Button[] buttons = {
                availButt, offButt, siButt, soButt, confirmButt, leftMessButt,
                unConButt, blockButt, missedButt, tempButt, canButt, yearOutButt
            };
            if(dispApptType.Checked) {
                // With appointment types shown, the legend holds the active types plus two. Fewer
                // than 12 keeps the first ones, for example 5 types give 7 buttons ending at
                // unConButt; otherwise all 12 plus the custom buttons, which fill barr exactly
                // since there are activeApptTypes.Length - 10 of them (13 types give 12 + 3 = 15).
                num = activeApptTypes.Length + 2;//un-confirmed + blocked
                Button[] barr = new Button[num];
                if(activeApptTypes.Length + 2 < buttons.Length) {
                    Array.Copy(buttons, barr, activeApptTypes.Length + 2);
                    buttons = barr;
                } else {
                    if(customButtons.Length != 0) {
                        Array.Copy(buttons, barr, buttons.Length);
                        Array.Copy(customButtons, 0, barr, buttons.Length, customButtons.Length);
                        buttons = barr;
                    }
                }
            }
            // Controls are cleared and re-added on each call, so moving buttons between layouts
            // leaves no stale labels.
            panel1.Controls.Clear();
            // Side layout: one 28-pixel row per entry, so entry 2 has its button at y 62 and its
            // label at y 64.
            if(!vertical) {
                panel1.Size = new Size(135, form.Height - 413);
                panel1.Location = new Point(5, 240);
                for(int i = 0; i < buttons.Length; ++i) {
                    Label label = new Label();
                    label.Text = getLegendText(i, dispApptType.Checked, true);
                    label.AutoSize = true;
                    label.Location = new Point(28, 8 + 28 * i);
                    panel1.Controls.Add(label);
                    buttons[i].Size = new Size(24, 20);
                    buttons[i].Location = new Point(0, 6 + 28 * i);
                    panel1.Controls.Add(buttons[i]);
                }
            } else {
                // Bottom strip sized from tabPage1: 1010 wide when the page is 1005 wide, at y 544
                // when the page is 590 high.
                panel1.Size = new Size(1010 + tabPage1.Size.Width - 1005, 37);
                panel1.Location = new Point(0, 544 + tabPage1.Size.Height - 590);
                int curr_loc = 2;
                panel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                // Each 16-pixel button is followed by a label as wide as its measured text plus
                // 10, with curr_loc advancing past both.
                for(int i = 0; i < buttons.Length; ++i) {
                    buttons[i].Size = new Size(16, 16);
                    buttons[i].Location = new Point(curr_loc, 2);
                    curr_loc += 16;
                    panel1.Controls.Add(buttons[i]);
                    Label label = new Label();
                    label.Text = getLegendText(i, dispApptType.Checked, true);
                    label.Width = (int)label.CreateGraphics().MeasureString(label.Text, panel1.Font).Width + 10;
                    label.Height = 16;
                    label.Location = new Point(curr_loc, 2);
                    curr_loc += label.Width;
                    panel1.Controls.Add(label);
                }
            }
        }
        /// <summary>
        /// Opens the daily view on the weekly grid's current column, counting column 1 as
        /// wk_sunday.
        /// </summary>
        private void showDailyFromWeekly(object sender, EventArgs e) {
            int col = dataGrid1.CurrentCell.ColumnNumber;
            calDate.SelectionStart = wk_sunday.AddDays(col - 1);
            calDate_DateChanged(this, null);
            tabControl1.SelectedIndex = 0;
        }
        private void statButt_Click(object sender, EventArgs e) {
            setButtonColor((Button)sender);
        }
        /// <summary>
        /// panel1 has one parent, so it is moved into whichever tab page is selected. The daily tab
        /// lays it out according to isViewHorizontal and the weekly tab always uses the bottom
        /// strip.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
            switch(tabControl1.SelectedIndex) {
                case 0:
                    tabPage1.Controls.Add(panel1);
                    setGroupBox(isViewHorizontal());
                    dataGrid3.Focus();
                    break;
                case 1:
                    setGroupBox(true);
                    // A future date in the daily picker is copied to the weekly picker only when
                    // the two fall in different weeks. Each week is found by stepping back
                    // DayOfWeek days to its Sunday, so a Wednesday steps back three days.
                    if(DateTime.Today < dateTimePicker1.Value.Date && !weeklyDatePicker.Value.Date.AddDays(-(int)weeklyDatePicker.Value.DayOfWeek).Equals(dateTimePicker1.Value.Date.AddDays(-(int)dateTimePicker1.Value.DayOfWeek))) weeklyDatePicker.Value = dateTimePicker1.Value;
                    tabPage2.Controls.Add(panel1);
                    dataGrid1.Focus();
                    break;
            }
            // A pending refresh runs one date-change redraw and clears itself.
            if(refresh) {
                refresh = false;
                calDate_DateChanged(null, null);
            }
        }
        private void tabPage4_Click(object sender, EventArgs e) {
        }
        /// <summary>
        /// One-shot: the timer is stopped and dropped, then the saved click is replayed with the
        /// stored doubleclick flag.
        /// </summary>
        private void timer1_tick(object sneder, EventArgs e) {
            timer1.Stop(); timer1 = null;
            procMouse2(_x, _y, _butt, _dg, _dt, doubleclick);
        }
        /// <summary>
        /// Each toggle flips its hide flag and redraws all views through reload.
        /// </summary>
        private void toggleHideCancelled(object sender, EventArgs e) {
            hideCancelled = !hideCancelled;
            reload();
        }
        private void toggleHideDescriptions(object sender, EventArgs e) {
            hideDescriptions = !hideDescriptions;
            // Keeps the menu item's check mark in step with the flag.
            if(hideDescriptions) ((MenuItem)sender).Checked = true; else ((MenuItem)sender).Checked = false;
            reload();
        }
        private void toggleHideMissed(object sender, EventArgs e) {
            hideMissed = !hideMissed;
            reload();
        }
        private void toggleHideYearOut(object sender, EventArgs e) {
            hideYearOut = !hideYearOut;
            reload();
        }
        /// <summary>
        /// Stores the view type and moves the controls. The calendar layout stacks them in a left
        /// column beside calDate, and the schedule layout puts them in a single top row and hides
        /// calDate. Both end by rebuilding the legend and reloading.
        /// </summary>
        public virtual void view(viewType vtype) {
            currentViewType = vtype;
            OperatingSystem OS = Environment.OSVersion;

            if(vtype.Equals(viewType.calendar)) {
                // When the OS major version is below 6, the calendar layout hides dateTimePicker1
                // and moves calDate to the top, and the schedule layout shows dateTimePicker1
                // again.
                if(OS.Version.Major < 6) {
                    dateTimePicker1.Visible = false; calDate.Location = new Point(4, 5);
                } else {
                    calDate.Location = new Point(4, 33);
                }
                button5.Location = new Point(160, 240);
                button5.Size = new Size(56, 40);
                // Each check box sits 5 pixels below the one above: dispApptType at 240 + 40 + 5 =
                // 285, checkBox9 at 285 + 72 + 5 = 362 and checkBoxYearOut at 362 + 50 + 5 = 417.
                dispApptType.Location = new Point(144, button5.Size.Height + button5.Location.Y + 5);
                dispApptType.Size = new Size(88, 72);
                dispApptType.TextAlign = ContentAlignment.MiddleCenter;
                dispApptType.CheckAlign = ContentAlignment.BottomCenter;
                dispApptType.Text = "Display Appointment Type";
                checkBox9.Location = new Point(144, dispApptType.Size.Height + dispApptType.Location.Y + 5);
                checkBox9.Size = new Size(88, 50);
                checkBox9.TextAlign = ContentAlignment.MiddleCenter;
                checkBox9.CheckAlign = ContentAlignment.BottomCenter;
                checkBox9.Text = "Display Invoices";
                checkBoxYearOut.Location = new Point(144, checkBox9.Size.Height + checkBox9.Location.Y + 5);
                checkBoxYearOut.Size = new Size(88, 50);
                checkBoxYearOut.TextAlign = ContentAlignment.MiddleCenter;
                checkBoxYearOut.CheckAlign = ContentAlignment.BottomCenter;
                checkBoxYearOut.Text = "Display Year Out";
                dataGrid3.Location = new Point(232, 4);
                dataGrid3.Size = getSize(currentViewType);
                calDate.Visible = true;
                button3.Location = new Point(144, 200);
                button2.Location = new Point(8, 200);
                dateTimePicker1.Location = new Point(4, 8);
                dateTimePicker1.ShowUpDown = true;
                dateTimePicker1.Size = new Size(227, 22);
                button7.Size = new Size(80, 50);
                button7.Location = new Point(144, 475);
                button10.Location = new Point(144, 525);
                button10.Size = new Size(80, 50);
            } else {
                dispApptType.Location = new Point(758, 6);
                dispApptType.Size = new Size(192, 24);
                dispApptType.CheckAlign = ContentAlignment.MiddleLeft;
                dispApptType.TextAlign = ContentAlignment.MiddleLeft;
                dispApptType.Text = "Appt Type";
                checkBox9.Location = new Point(840, 6);
                checkBox9.Size = new Size(192, 24);
                checkBox9.CheckAlign = ContentAlignment.MiddleLeft;
                checkBox9.TextAlign = ContentAlignment.MiddleLeft;
                checkBox9.Text = "Invoices";
                checkBoxYearOut.Location = new Point(910, 6);
                checkBoxYearOut.Size = new Size(192, 24);
                checkBoxYearOut.CheckAlign = ContentAlignment.MiddleLeft;
                checkBoxYearOut.TextAlign = ContentAlignment.MiddleLeft;
                checkBoxYearOut.Text = "Year Out";

                dateTimePicker1.Location = new Point(0, 8);
                dateTimePicker1.ShowUpDown = false;
                dateTimePicker1.Size = new Size(240, 22);
                daily_width = 862;
                dataGrid3.Location = new Point(2, 32);
                dataGrid3.Size = getSize(currentViewType);
                if(OS.Version.Major < 6) {
                    dateTimePicker1.Visible = true;
                }
                calDate.Visible = false;
                button2.Location = new Point(246, 6);
                button3.Location = new Point(368, 6);
                button5.Location = new Point(445, 6);
                button5.Size = new Size(96, 23);
                button7.Size = new Size(106, 23);
                button7.Location = new Point(543, 6);
                button10.Location = new Point(652, 6);
                button10.Size = new Size(106, 23);
            }
            // The legend uses the bottom strip on the daily tab in schedule view and on the weekly
            // tab (&& binds before ||), and the side column otherwise.
            setGroupBox(tabControl1.SelectedIndex == 0 && currentViewType.Equals(viewType.schedule) || tabControl1.SelectedIndex == 1);
            reload();
        }
    }
}
