/*
 * Builds a sign-in/sign-out report window. Schedules for the date range are fetched per employee
 * (and per location) into allRelatedSchedules. Each reload then filters them by status, employee
 * or group, and location, sorts them by sign-in time, and fills mainTable with one row per
 * schedule plus a totals row and an averages row. Per-room times come from each schedule's log
 * entries, which are cached in dic, and are added into roomTimesTotal and roomTimesCounter while
 * rows are built. For this to work, reload must zero the scalar counters and createTable must
 * reallocate the room arrays before any row is made, and addAveragesAndTotals must run last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using VelteRix;
using normeto.opti.utilities;
using Callaren;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3 {
    public partial class repPage_siso : Form {
        private NORMETOAdmin admin;
        /// <summary>
        /// Every employee loaded for the report, including those who do not schedule appointments;
        /// it drives the schedule fetch and the name lookup in getEmployee.
        /// </summary>
        private Employee[] empArr;
        private NORMETOGroupItem[] empGroupArr;
        /// <summary>
        /// Unfiltered schedules as fetched. They are re-fetched only in the constructor and on
        /// refresh, while refineSchedules copies from them on every reload.
        /// </summary>
        private List<Schedule> allRelatedSchedules;
        /// <summary>
        /// The filtered and sorted subset that is actually shown, one table row each.
        /// </summary>
        private List<Schedule> schedules;
        /// <summary>
        /// Per-schedule scratch holding accumulated ticks per room, indexed like rooms.
        /// setRoomColumns replaces it for each signed-out schedule, and createRow reads it right
        /// after.
        /// </summary>
        private long[] roomTimes;
        private DateTime? sday, eday;
        private string roomXML;
        /// <summary>
        /// rooms is the column set in use; it may be the very same list object as allRooms (see
        /// collectRooms).
        /// </summary>
        private List<RoomInfo> allRooms, rooms;
        /// <summary>
        /// Tick accumulators that createRow fills and addAveragesAndTotals divides; reload zeroes
        /// them first so a rebuild doesn't add onto old sums.
        /// </summary>
        private long averageTimeSpent, totalTimeSpent;
        private int timeSpentCounter, totalSignIns, totalSignOuts;
        /// <summary>
        /// Report-wide room sums in ticks and visit counts, one slot per entry in rooms;
        /// createTable reallocates both on every rebuild.
        /// </summary>
        private long[] roomTimesTotal;
        private int[] roomTimesCounter;
        private AuditLog_RecordAction.AddWrapper alAddWrapMainTable;
        private ToolTip toot;
        /// <summary>
        /// When true, durations print as decimal minutes instead of TimeSpan text.
        /// </summary>
        private bool displayAllMin = false;
        private Dictionary<int, Frame_Log[]> dic;                                         // caches the schedule's logs, so logs only pull once

        public repPage_siso(NORMETOAdmin _admin, DateTime? sday, DateTime? eday) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            admin = _admin;
            this.sday = sday;
            this.eday = eday;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            schedules = new List<Schedule>();
            allRooms = new List<RoomInfo>();

            //  ------------------- Employee & Location
            if (admin.getSecurityAccess() != 1 || admin.currentEmp.getViewAnyEmployeesReport()
                || !admin.currentEmp.schedAppts) {
                // Reached when security access is not 1, the user may view any employee's report,
                // or the user does not schedule appointments. Only employees with schedAppts are
                // listed, but the whole empArr is still used when fetching schedules. Groups are
                // appended after the employees without sorting.
                if (empArr == null) {
                    empArr = admin.getAllEmps(false, true);
                }
                if (empGroupArr == null) {
                    empGroupArr = EmployeeGroup.getAllGroups(true, null, true, null).ToArray();
                }
                foreach (Employee emp in empArr) {
                    if (emp.schedAppts) {
                        comboBoxEmp.Items.Add(emp);
                    }
                }
                comboBoxEmp.Sorted = false;
                for (int i = 0; i < empGroupArr.Length; i++) {
                    comboBoxEmp.Items.Add(empGroupArr[i]);
                }//end if
            } else {
                // Restricted case: the report covers only the signed-in employee, and that
                // employee is the only choice.
                empArr = new Employee[] { admin.currentEmp };
                comboBoxEmp.Items.Add(admin.currentEmp);
            }//end if
            
            // "All Employees" is added only when there is more than one choice; it is a plain
            // string, so refineSchedules applies no employee filter when it is selected.
            if (comboBoxEmp.Items.Count > 0) {
                if (comboBoxEmp.Items.Count > 1) {
                    comboBoxEmp.Items.Insert(0, "All Employees");
                }
                comboBoxEmp.SelectedIndex = 0;
            }//end if

            // ----- Rooms -----
            if (roomXML == null) roomXML = admin.getINIData(NORMETOAdmin.INI_FID_Types.Sched_Rooms);
            // Rooms from every location are gathered. The location combo is still empty here, so
            // the collectRooms call below falls back to allRooms.
            foreach (NORMETOLocation loc in admin.getLocs(false, false)) {
                allRooms.AddRange(RoomInfo.getRooms(roomXML, loc.locid));
            }//end foreach
            collectRooms();
            
            // ----- Locations -----
            if (admin.multiLocation) {
                comboBoxLoc.Visible = true;
                label3.Visible = true;
                // The location combo must be filled before collectRelatedSchedules, which reads
                // its SelectedIndex and SelectedItem.
                admin.setLocs(comboBoxLoc, true, true, -1, false);
            }//end if

            // ----- Date -----
            labelDate.Text = "Dates: " + NORMETOAdmin.displayDate(sday) + " - " + NORMETOAdmin.displayDate(eday);

            collectRelatedSchedules();

            toot = new ToolTip();
            setToolTips();

            // Show raises Load, which the designer wires to redraw, so the first report is built
            // here. The selection handlers are attached only afterwards, so the setup selections
            // above don't trigger extra reloads.
            Show();
            comboBoxEmp.SelectedIndexChanged += redraw;
            comboBoxLoc.SelectedIndexChanged += comboBoxLoc_SelectedIndexChanged;
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }//end constructor

        #region --------------------------------------- Dispose
        protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }
        #endregion

        /// <summary>
        /// Shared handler for Load and employee selection changes.
        /// </summary>
        private void redraw(object sender, EventArgs e) {
            reload();
        }

        /// <summary>
        /// Order matters: the counters are zeroed, the list is filtered, then sorted; createTable
        /// fills the per-room arrays and counters through createRow, and addAveragesAndTotals reads
        /// all of them last.
        /// </summary>
        private void reload() {
            averageTimeSpent = 0;
            totalTimeSpent = 0;
            timeSpentCounter = 0;
            totalSignIns = 0;
            totalSignOuts = 0;
            refineSchedules();
            sortSchedules();
            createTable();
            addAveragesAndTotals();
        }

        private void collectRelatedSchedules() {
            allRelatedSchedules = new List<Schedule>();
            // With no employees or no combo entries, the list is left empty and the report shows
            // only the totals and averages rows.
            if (empArr == null || comboBoxEmp.Items.Count < 1) {
            } else {
                AuditLog_RecordAction.AddWrapper alAddWrap = null;

                // ----- loc & emp -----
                if (admin.multiLocation && comboBoxLoc.SelectedIndex == 0) {
                    // all locs, all emps...including noshows and showed checks
                    foreach (var loc in NORMETOAdmin.Admin.locs) {
                        foreach (var emp in empArr) {
                            // Index 0 of the location combo is treated as every location, and this
                            // loop walks NORMETOAdmin.Admin.locs rather than the combo's items.
                            // Only the last out audit wrapper is kept in alAddWrap.
                            allRelatedSchedules.AddRange(admin.getAllScheds(sday, eday, emp.empid, loc.locid, out alAddWrap));
                        }
                    }//end if
                } else if (admin.multiLocation) {                                                                                // specific loc, all emps
                    foreach (var emp in empArr) {
                        allRelatedSchedules.AddRange(admin.getAllScheds(sday, eday, emp.empid, ((NORMETOLocation)comboBoxLoc.SelectedItem).locid, out alAddWrap));
                    }
                } else {                                                                                                        // no loc, all emps
                    foreach (var emp in empArr) {
                        // Without multi-location, every fetch uses location id 1.
                        allRelatedSchedules.AddRange(admin.getAllScheds(sday, eday, emp.empid, 1, out alAddWrap));
                    }
                }//end if
            }
        }

        private void refineSchedules() {
            // Works on a copy so allRelatedSchedules stays intact for later reloads with other
            // filters. Each RemoveAt is followed by i-- so the item that shifts into slot i is
            // still checked.
            schedules = new List<Schedule>(allRelatedSchedules);
            for (int i = 0; i < schedules.Count; i++) {
                // ----- removes an unuseable type of schedule -----
                bool plainType = !schedules[i].deleted && !schedules[i].cancelled && !schedules[i].showed;
                // A schedule is dropped outright if it is deleted, cancelled or showed. Lacking a
                // sign-in, a currentRoomTime or a sign-out makes it invalid, but invalid entries
                // are dropped only while "Hide invalid entries" is checked.
                bool hasSignedIn = schedules[i].getSignedInDateTime() != null;
                bool invalidCheck = !hasSignedIn || schedules[i].currentRoomTime == null || !schedules[i].signedout;

                if (!plainType || (invalidCheck && checkHideInvalid.Checked)) {
                    schedules.RemoveAt(i);
                    i--;
                } else if (comboBoxEmp.SelectedItem is Employee || comboBoxEmp.SelectedItem is NORMETOGroupItem) {
                    // Set when the schedule belongs to another employee, or to an employee outside
                    // the selected group.
                    bool contin = false;

                    if (comboBoxEmp.SelectedItem is Employee) {
                        // ----- removes unspecific emp's schedules -----
                        if (schedules[i].empid != ((Employee)comboBoxEmp.SelectedItem).empid) {
                            contin = true;
                        }
                    } else {
                        // ----- removes unspecific empgroup's employee schedules -----
                        if (!((NORMETOGroupItem)comboBoxEmp.SelectedItem).ids.Contains(schedules[i].empid)) {
                            contin = true;
                        }
                    }

                    if (contin) {
                        schedules.RemoveAt(i);
                        i--;
                    } else {
                        // ----- removes unspecific loc's schedules -----
                        if (comboBoxLoc.SelectedIndex != 0) {
                            // The location filter applies only to a multi-location setup. Without
                            // one, the hidden combo has no items, so SelectedIndex is -1, which
                            // passes the != 0 test, and the multiLocation check is what keeps
                            // everything.
                            if (admin.multiLocation && (schedules[i].locid != ((NORMETOLocation)comboBoxLoc.SelectedItem).locid)) {
                                schedules.RemoveAt(i);
                                i--;
                            }//end if
                        }//end if
                    }//end if
                } else {
                    // ----- removes unspecific loc's schedules -----
                    if (comboBoxLoc.SelectedIndex != 0) {
                        if (admin.multiLocation && (schedules[i].locid != ((NORMETOLocation)comboBoxLoc.SelectedItem).locid)) {
                            schedules.RemoveAt(i);
                            i--;
                        }//end if
                    }//end if
                }//end if
            }//end for
        }
//=============
        private void sortSchedules() {
            if (schedules == null || schedules.Count == 0) {
                return;
            }
            // The order comes from Schedule.Compare_SignInTime; empty or null lists return early.
            schedules.Sort(Schedule.Compare_SignInTime());
        }
//=============
        private void collectRooms() {                                  // can pull room times multiple times
            rooms = new List<RoomInfo>();
            // Every room is used when there is one location, no selection yet, or index 0 (all
            // locations). In that case rooms and allRooms are one list, so clearing allRooms also
            // empties rooms until collectRooms runs again.
            if (!admin.multiLocation || comboBoxLoc.SelectedItem == null || comboBoxLoc.SelectedIndex == 0) {
                rooms = allRooms;
            } else {
                rooms.AddRange(RoomInfo.getRooms(roomXML,
                ((NORMETOLocation)comboBoxLoc.SelectedItem).locid));
            }
        }

        /// <summary>
        /// Rebuilds mainTable from schedules: date, patient, sign-in, sign-out, total time, one
        /// column a room, then the employee. The room totals and counters start again from zero.
        /// </summary>
        private void createTable() {
            mainTable.BeginUpdate();
            mainTable.Items.Clear();
            mainTable.Columns.Clear();
            mainTable.Columns.Add("Date", 80);
            mainTable.Columns.Add("Patient", 150);
            mainTable.Columns.Add("Sign In", 70);
            mainTable.Columns.Add("Sign Out", 70);
            mainTable.Columns.Add("Total Time", 80);
            // Room columns sit between "Total Time" (index 4) and "Employee", so a row has 6 +
            // rooms.Count cells. With 3 rooms, the rooms fill indexes 5 to 7 and the employee is
            // at 8.
            foreach (RoomInfo room in rooms) mainTable.Columns.Add(room.name, 80);
            mainTable.Columns.Add("Employee", 120);
            roomTimesTotal = new long[rooms.Count];
            roomTimesCounter = new int[rooms.Count];
            foreach (Schedule s in schedules) {
                ListViewItem lvi = new ListViewItem(createRow(s));
                // The Tag lets the double-click handler find the schedule; the summary rows have
                // no Tag.
                lvi.Tag = s;
                mainTable.Items.Add(lvi);
            }
            mainTable.EndUpdate();
        }

        private string[] createRow(Schedule s) {
            // Column order matches createTable. Each call also updates totalSignIns,
            // totalSignOuts, totalTimeSpent, timeSpentCounter and, through setRoomColumns, the
            // per-room arrays.
            string[] row = new string[6 + rooms.Count];
            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            row[1] = admin.getPatientName(s.acctid, out alAddWrap);

            DateTime? signIn = s.getSignedInDateTime();
            DateTime? signOut = s.getSignedOutDateTime();
            if (signIn != null) {
                // The date cell shows only when there is a sign-in time; otherwise both date and
                // sign-in read "N/A".
                row[0] = NORMETOAdmin.displayDate(s.date);
                row[2] = NORMETOAdmin.displayTime(signIn);
                totalSignIns++;
            } else {
                row[0] = "N/A";
                row[2] = "N/A";
            }

            // A sign-out time counts only when the schedule's signedout flag is also set.
            if (signOut != null && s.signedout) {
                row[3] = NORMETOAdmin.displayTime(signOut);
                totalSignOuts++;
            } else row[3] = "N/A";

            if (signIn != null && signOut != null
                && s.signedout) {                       // if pt signed out, calcs total app.length
                // Room and total durations are computed only for fully signed-out schedules; only
                // these rows add to the time totals and timeSpentCounter.
                setRoomColumns(s);

                // ----- sets times for every room -----
                for (int i = 5; i < 5 + rooms.Count; i++) {
                    if (roomTimes[i - 5] > 0) {
                        // 600,000,000 ticks make one minute (10,000,000 ticks per second). For
                        // example, 900,000,000 ticks show as 1.5 in minute mode and as 00:01:30
                        // otherwise. A room with no time shows "0", not "N/A".
                        if (displayAllMin) row[i] = ((decimal)roomTimes[i - 5] / 600000000).ToString();
                        else row[i] = new TimeSpan(roomTimes[i - 5]).ToString();
                    } else row[i] = "0";
                }

                // Total time is the full span from sign-in to sign-out, independent of the room
                // sums.
                long ts = signOut.Value.Ticks - signIn.Value.Ticks;
                totalTimeSpent += ts;
                timeSpentCounter++;

                if (displayAllMin) row[4] = ((decimal)ts / 600000000).ToString();
                else row[4] = new TimeSpan(ts).ToString();
            } else {                                    // signout DNE on siso report
                row[4] = "N/A";
                for (int i = 5; i < 5 + rooms.Count; i++) {
                    row[i] = "N/A";
                }
            }//end if (siso signout)

            // The employee cell is filled only for "All Employees" or a group; with a single
            // employee selected it stays empty.
            if (!(comboBoxEmp.SelectedItem is Employee))                          //if not specific employee...add name to grid
                row[5 + rooms.Count] = getEmployee(s.empid).getProName();

            return row;
        }

        private Employee getEmployee(int empid) {
            // Falls back to a new Employee built from the id when the id isn't in empArr, so the
            // name lookup never gets null.
            Employee emp = empArr.FirstOrDefault(e => e.empid == empid);
            if (emp != null) return emp;
            return new Employee(empid);
        }

        private void addAveragesAndTotals() {
            // Same width as the data rows so the cells line up with the columns.
            string[] aRow = new string[6 + rooms.Count];                     // average row
            string[] tRow = new string[6 + rooms.Count];                     // total row
            aRow[0] = "AVERAGES:";
            tRow[0] = "TOTALS:";
            tRow[2] = totalSignIns.ToString();
            tRow[3] = totalSignOuts.ToString();

            // ----- (compute) average sign in/out time -----
            if (timeSpentCounter == 0) {                                    // if theres none, set N/A
                aRow[4] = "N/A";
                tRow[4] = "N/A";
            } else {
                // Integer tick division. Minute mode keeps decimals, while the TimeSpan text cuts
                // down to whole seconds: an average of 125,000,000 ticks (12.5 s) becomes
                // 120,000,000, shown as 00:00:12.
                averageTimeSpent = totalTimeSpent / timeSpentCounter;
                if (displayAllMin) {
                    aRow[4] = ((decimal)averageTimeSpent / 600000000).ToString();
                    tRow[4] = ((decimal)totalTimeSpent / 600000000).ToString();
                } else {
                    aRow[4] = new TimeSpan(averageTimeSpent / 10000000 * 10000000).ToString();      // rounds to a sec
                    tRow[4] = new TimeSpan(totalTimeSpent).ToString();
                }
            }

            // ----- (compute) the rooms' time (average) -----
            for (int i = 5; i < 5 + rooms.Count; i++) {
                if (roomTimesCounter[i - 5] == 0) {
                    aRow[i] = "N/A";
                    tRow[i] = "N/A";
                } else {
                    // The room average divides by roomTimesCounter, which counts either every
                    // visit or one per schedule, depending on checkAvgCounter. This reuses
                    // averageTimeSpent, so after this loop it holds the last room's average.
                    averageTimeSpent = roomTimesTotal[i - 5] / roomTimesCounter[i - 5];
                    if (displayAllMin) {
                        aRow[i] = ((decimal)averageTimeSpent / 600000000).ToString();
                        tRow[i] = ((decimal)roomTimesTotal[i - 5] / 600000000).ToString();
                    } else {
                        aRow[i] = new TimeSpan(averageTimeSpent / 10000000 * 10000000).ToString();      // rounds to a sec
                        tRow[i] = new TimeSpan(roomTimesTotal[i - 5]).ToString();
                    }
                }
            }

            // avgRow holds the totals and avgRow2 the averages. They are added totals first, and
            // EnsureVisible scrolls the table to the bottom.
            ListViewItem avgRow = new ListViewItem(tRow);
            ListViewItem avgRow2 = new ListViewItem(aRow);
            avgRow.Font = new Font(avgRow.Font, FontStyle.Bold);
            avgRow2.Font = new Font(avgRow.Font, FontStyle.Bold);
            avgRow.BackColor = Color.LightBlue;
            avgRow2.BackColor = Color.LightYellow;
            mainTable.Items.Add(avgRow);
            mainTable.Items.Add(avgRow2).EnsureVisible();
        }

        /// <summary>
        /// Needs roomTimesTotal and roomTimesCounter already sized by createTable for the current
        /// rooms. Logs are fetched filtered to types 14 and 24 and kept in dic per schedid across
        /// reloads and refreshes.
        /// </summary>
        private void setRoomColumns(Schedule s) {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            if (dic == null) dic = new Dictionary<int, Frame_Log[]>();
            Frame_Log[] frameLog;
            if (dic.ContainsKey(s.schedid)) frameLog = dic[s.schedid];
            else {
                frameLog = admin.getApptLog(s.schedid, out alAddWrap, new int[] { 14, 24 });
                dic.Add(s.schedid, frameLog);
            }

            roomTimes = new long[rooms.Count];
            // The loop bound is Length - 1, so the last log entry is never examined.
            for (int l = 0; l < frameLog.Length - 1; l++) {
                try {
                    if (frameLog[l].type == 24) {
                        Frame_Log fr = frameLog[l];

                        // ----- for room col times -----
                        int x = fr.notes.IndexOf('>');
                        if (x > -1) {
                            string s1 = fr.notes.Remove(x);
                            if (s1.Length > 0) s1 = s1.Substring(0, s1.Length - 1);                 // now = Admin Exams

                            int roomIndex = -1;                                                        // index in the rooms arr
                            for (int i = 0; i < rooms.Count && roomIndex < 0; i++) {
                                if (s1.Equals(rooms[i].name)) {
                                    roomIndex = i;
                                }
                            }

                            // ----- (set)room times and totals -----
                            if (roomIndex > -1) {
                                // With the checkbox on, every visit counts toward the average's
                                // divisor. With it off, only visits while the schedule's
                                // accumulated time for that room is still zero count, so usually
                                // once per schedule.
                                if (checkAvgCounter.Checked || roomTimes[roomIndex] <= 0)                // finds visits regardless of checkmark
                                    roomTimesCounter[roomIndex]++;
                                // The schedule's earlier time for this room is taken off and the
                                // new sum added back, so the total goes up by just the new span.
                                // For example, a 5-minute visit then a 3-minute visit gives +5,
                                // then -5 +8, for a net of 8.
                                if (roomTimes[roomIndex] > 0) {                                     // subtract old
                                    roomTimesTotal[roomIndex] -= roomTimes[roomIndex];
                                }
                                if (l > 0) {
                                    // Each span runs from the previous log entry's time to this
                                    // one and is credited to the room named in this entry. An
                                    // entry at index 0 has no previous time and adds nothing.
                                    roomTimes[roomIndex] += frameLog[l].dtime.Value.Ticks - frameLog[l - 1].dtime.Value.Ticks;          // add new
                                    roomTimesTotal[roomIndex] += roomTimes[roomIndex];
                                }
                            }//end if
                        }//end if - ">"
                    }//end if
                } catch (Exception) { }
            }//end for
        }

        private void checkAvgCounter_CheckedChanged(object sender, EventArgs e) {
            reload();
        }

        private void checkHideInvalid_CheckedChanged(object sender, EventArgs e) {
            reload();
        }

        private void comboBoxLoc_SelectedIndexChanged(object sender, EventArgs e) {
            // Only the room columns and the filtering are redone; schedules are not re-fetched, so
            // a location outside what was collected shows nothing until refresh.
            collectRooms();
            reload();
        }

        private void printBtn_Click(object sender, EventArgs e) {
            try {
                AutoScrollPosition = new Point(0, 0);

                CNIPrinter printer;
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                PrintPreviewDialog ppd = new PrintPreviewDialog();
                // The report controls are handed to CNIPrinter in this order to be drawn; the
                // location controls are added only when visible.
                printer = new CNIPrinter(null, .9f);
                printer.ct.Add(mainTable);
                printer.ct.Add(label1);
                printer.ct.Add(labelDate);
                printer.ct.Add(comboBoxEmp);
                printer.ct.Add(label2);
                printer.ct.Add(checkHideInvalid);
                printer.ct.Add(checkAvgCounter);
                if (comboBoxLoc.Visible) {
                    printer.ct.Add(comboBoxLoc);
                    printer.ct.Add(label3);
                }

                pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printer.print_PrintPage);
                ppd.Document = pd;
                ppd.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                ppd.SetBounds(20, 20, Width, Height);

                System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings();
                // Nothing is printed or previewed when no printer settings are returned. Printing
                // is always landscape.
                if (ps != null) {
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapMainTable, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    pd.PrinterSettings = ps;
                    pd.DefaultPageSettings = ps.DefaultPageSettings;
                    pd.DefaultPageSettings.Landscape = true;
                    if (admin.getPrintPreview()) {
                        ppd.ShowDialog();
                    } else {
                        pd.Print();
                    }
                }
            } catch (System.Drawing.Printing.InvalidPrinterException) {
                Utilities.showInvalidPrinterMessageBox();
            } catch (Exception printEx) {
                MessageBox.Show("Cannot Print\n" + printEx.ToString(), "Print Error");
            }//end try-catch
        }

        private void printToFileBtn_Click(object sender, EventArgs e) {
            Utilities2.printToFile(mainTable, "siso", null, alAddWrapMainTable);
        }

        private void mainTable_DoubleClick(object sender, EventArgs e) {
            // The totals and averages rows have no Tag, so double-clicking them does nothing. The
            // detail window gets the unfiltered log (null type filter), not the cached one.
            Schedule s = mainTable.SelectedItems[0].Tag as Schedule;
            if (s != null) {
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                Frame_Log[] frameLog = admin.getApptLog(s.schedid, out alAddWrap, null);
                new repPage_siso_ad(admin, rooms, frameLog, s, alAddWrap);
            }
        }

        private void refreshBtn_Click(object sender, EventArgs e) {
            // The sorter is cleared so rebuilt rows, including the summary rows, appear in
            // insertion order.
            mainTable.ListViewItemSorter = null;
            allRooms.Clear();
            // Uses getLocs(true, false), while the constructor uses getLocs(false, false), so the
            // room set may differ after a refresh. The cached logs in dic are kept.
            foreach (NORMETOLocation loc in admin.getLocs(true, false)) {
                allRooms.AddRange(RoomInfo.getRooms(roomXML, loc.locid));
            }//end foreach
            collectRooms();
            collectRelatedSchedules();
            reload();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
            // A full refresh follows, re-fetching rooms and schedules just to reformat the
            // durations.
            displayAllMin = checkBox1.Checked;
            refreshBtn_Click(null, null);
        }

        private void setToolTips() {
            toot.SetToolTip(checkBox1, "If checked: display times in total minutes");
            toot.SetToolTip(checkHideInvalid, "If checked: entries with errors (\"N\\A\") are not counted");
            toot.SetToolTip(checkAvgCounter, "If checked: average values will consider every individual room visit as part of the denominator, as opposed to the number of patients who visited that room");
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(repPage_siso));
            comboBoxEmp = new ComboBox();
            label1 = new Label();
            label2 = new Label();
            comboBoxLoc = new ComboBox();
            label3 = new Label();
            labelDate = new Label();
            checkAvgCounter = new CheckBox();
            checkHideInvalid = new CheckBox();
            printBtn = new Button();
            printToFileBtn = new Button();
            refreshBtn = new Button();
            mainTable = new NORMETOListView();
            checkBox1 = new CheckBox();
            SuspendLayout();
            comboBoxEmp.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxEmp.DropDownWidth = 191;
            comboBoxEmp.FormattingEnabled = true;
            comboBoxEmp.Location = new Point(96, 17);
            comboBoxEmp.Name = "comboBoxEmp";
            comboBoxEmp.Size = new Size(191, 24);
            comboBoxEmp.TabIndex = 0;
            label1.Font = new Font("Arial", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new Point(316, 12);
            label1.Name = "label1";
            label1.Size = new Size(327, 32);
            label1.TabIndex = 69;
            label1.Text = "Sign-in/Sign-out Report";
            label1.TextAlign = ContentAlignment.TopCenter;
            label2.AutoSize = true;
            label2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new Point(12, 19);
            label2.Name = "label2";
            label2.Size = new Size(78, 18);
            label2.TabIndex = 70;
            label2.Text = "Employee";
            label2.TextAlign = ContentAlignment.MiddleCenter;
            comboBoxLoc.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLoc.DropDownWidth = 191;
            comboBoxLoc.FormattingEnabled = true;
            comboBoxLoc.Location = new Point(96, 47);
            comboBoxLoc.Name = "comboBoxLoc";
            comboBoxLoc.Size = new Size(191, 24);
            comboBoxLoc.TabIndex = 71;
            comboBoxLoc.Visible = false;
            label3.AutoSize = true;
            label3.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label3.Location = new Point(22, 48);
            label3.Name = "label3";
            label3.Size = new Size(68, 18);
            label3.TabIndex = 72;
            label3.Text = "Location";
            label3.Visible = false;
            labelDate.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelDate.Location = new Point(297, 49);
            labelDate.Name = "labelDate";
            labelDate.Size = new Size(365, 23);
            labelDate.TabIndex = 73;
            labelDate.Text = "Date:";
            labelDate.TextAlign = ContentAlignment.TopCenter;
            checkAvgCounter.AutoSize = true;
            checkAvgCounter.Location = new Point(668, 56);
            checkAvgCounter.Name = "checkAvgCounter";
            checkAvgCounter.Size = new Size(227, 20);
            checkAvgCounter.TabIndex = 75;
            checkAvgCounter.Text = "Averages divide by every room visit";
            checkAvgCounter.UseVisualStyleBackColor = true;
            checkAvgCounter.CheckedChanged += checkAvgCounter_CheckedChanged;
            checkHideInvalid.AutoSize = true;
            checkHideInvalid.Location = new Point(668, 34);
            checkHideInvalid.Name = "checkHideInvalid";
            checkHideInvalid.Size = new Size(135, 20);
            checkHideInvalid.TabIndex = 76;
            checkHideInvalid.Text = "Hide invalid entries";
            checkHideInvalid.UseVisualStyleBackColor = true;
            checkHideInvalid.CheckedChanged += checkHideInvalid_CheckedChanged;
            printBtn.BackColor = Color.Navy;
            printBtn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            printBtn.ForeColor = Color.White;
            printBtn.Location = new Point(853, 9);
            printBtn.Name = "printBtn";
            printBtn.Size = new Size(92, 22);
            printBtn.TabIndex = 77;
            printBtn.Text = "Print";
            printBtn.UseVisualStyleBackColor = false;
            printBtn.Click += printBtn_Click;
            printToFileBtn.BackColor = Color.Navy;
            printToFileBtn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            printToFileBtn.ForeColor = Color.White;
            printToFileBtn.Location = new Point(853, 31);
            printToFileBtn.Name = "printToFileBtn";
            printToFileBtn.Size = new Size(92, 22);
            printToFileBtn.TabIndex = 89;
            printToFileBtn.Text = "Print to File";
            printToFileBtn.UseVisualStyleBackColor = false;
            printToFileBtn.Click += printToFileBtn_Click;
            refreshBtn.BackColor = SystemColors.ControlLight;
            refreshBtn.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            refreshBtn.ForeColor = Color.Navy;
            refreshBtn.Location = new Point(778, 8);
            refreshBtn.Name = "refreshBtn";
            refreshBtn.Size = new Size(69, 22);
            refreshBtn.TabIndex = 90;
            refreshBtn.Text = "Refresh";
            refreshBtn.UseVisualStyleBackColor = false;
            refreshBtn.Click += refreshBtn_Click;
            mainTable.AllowColumnReorder = true;
            mainTable.AllowSortByColumn = true;
            mainTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mainTable.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            mainTable.FullRowSelect = true;
            mainTable.GridLines = true;
            mainTable.Location = new Point(14, 80);
            mainTable.Name = "mainTable";
            mainTable.Size = new Size(931, 387);
            mainTable.TabIndex = 74;
            mainTable.UseCompatibleStateImageBehavior = false;
            mainTable.View = View.Details;
            mainTable.DoubleClick += mainTable_DoubleClick;
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(668, 10);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(116, 20);
            checkBox1.TabIndex = 91;
            checkBox1.Text = "Display in Mins";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            AutoScaleMode = AutoScaleMode.Inherit;
            ClientSize = new Size(958, 476);
            Controls.Add(refreshBtn);
            Controls.Add(checkBox1);
            Controls.Add(printToFileBtn);
            Controls.Add(printBtn);
            Controls.Add(checkHideInvalid);
            Controls.Add(checkAvgCounter);
            Controls.Add(mainTable);
            Controls.Add(labelDate);
            Controls.Add(label3);
            Controls.Add(comboBoxLoc);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(comboBoxEmp);
            Font = new Font("Arial", 9.75F);
            ForeColor = Color.Navy;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            Name = "repPage_siso";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Sign-In/Sign-Out Report";
            Load += redraw;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private ComboBox comboBoxEmp;
        private Label label1;
        private Label label2;
        private ComboBox comboBoxLoc;
        private Label label3;
        private Label labelDate;
        private NORMETOListView mainTable;
        private CheckBox checkAvgCounter;
        private CheckBox checkHideInvalid;
        private Button printBtn;
        private Button printToFileBtn;
        /// <summary>
        /// Disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button refreshBtn;
        private CheckBox checkBox1;

	private Frame_Log[] logs;
    }
}
