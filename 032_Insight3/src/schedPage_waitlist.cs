/*
 * Runs the waitlist window, where staff keep a list of patients waiting for an appointment, one
 * entry per patient per location. reload pulls every entry from the database, fetches patient
 * names only for entries not seen before into a cache sorted by acctid, and hands the list to
 * populateWaitlistLV, which filters by the top location combo and adds one row per entry. The
 * left-hand group box edits a single entry held in selWlEntry, and addSave and saveEntry write it
 * back. Three allow flags stop event handlers from reacting while code itself sets combo or
 * checkbox values. The list is kept in id order between operations, and each locid/acctid search
 * re-sorts it and then sorts it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DORSAREN;
using ElteVel;
using System.Drawing.Printing;
using Callaren;
using normeto.libs;
using normeto.opti.eyecarrot;
using normeto.audio.himsa;
using Microsoft.Ink;
using normeto.opti.utilities;
using normeto.opti.codesafe;
using ZenviBex;
using normeto.opti.medlineplus;

using VelteRix;
using Patient = normeto.libs.Patient;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3
{
    public partial class schedPage_waitlist : Form
    {
        /// <summary>
        /// Gives access to the database, the patient and location lookups, printer settings and
        /// navigation to other windows.
        /// </summary>
        private NORMETOAdmin admin;
        /// <summary>
        /// Location filter for the list; null means all locations are shown. A value of 0 is turned
        /// into null in the constructor and in locationCmbBx_SelectedIndexChanged.
        /// </summary>
        private int? locid;
        /// <summary>
        /// Every waitlist entry loaded from the database, not just the rows shown. It is kept
        /// sorted by id, and methods that sort it by location for a search sort it back afterwards.
        /// </summary>
        private List<WaitlistEntry> wlEntryList;
        /// <summary>
        /// The entry shown in the edit group box. populateEntryGB sets it to a fresh blank entry
        /// when no entry is given, and addSave fills it from the form fields before saving.
        /// </summary>
        private WaitlistEntry selWlEntry;
        /// <summary>
        /// Patients whose names are already loaded, kept sorted by acctid so that new ones can be
        /// inserted at the index the search reports and no patient is fetched twice.
        /// </summary>
        private List<Patient> patList;
        /// <summary>
        /// Locations used by both combos and for the location column text; it stays null when the
        /// admin is not multi-location.
        /// </summary>
        private List<NORMETOLocation> locList;
        /// <summary>
        /// Each allow flag is cleared while code sets the matching controls itself, so their
        /// handlers do not reload or rewrite the notes halfway through a setup.
        /// </summary>
        private bool allowLocationCmbBx_SelectedIndexChanged_Event;
        private bool allowWlLocationCmbBx_SelectedIndexChanged_Event;
        private bool allowOptions_CheckedChanged_Event;

        /// <summary>
        /// Opens the window with no patient to preselect, the default location and no before date.
        /// </summary>
        public schedPage_waitlist(NORMETOAdmin admin) : this(admin, null, null, null) { }

        /// <summary>
        /// Passing both acctid and locid makes reload preselect the matching entry. A beforedate is
        /// applied to that entry only when it is later than today.
        /// </summary>
        public schedPage_waitlist(NORMETOAdmin admin, int? acctid, int? locid, DateTime? beforedate = null)
        {
            // Marks the form visible before its controls are built, so the constructor is enough
            // to show the window.
            this.Visible = true;

            InitializeComponent();

            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);

            this.admin = admin;
            // The handlers stay disabled while the combos are filled and preselected below;
            // otherwise setting SelectedItem would call reload before locid is set.
            allowLocationCmbBx_SelectedIndexChanged_Event = false;
            allowWlLocationCmbBx_SelectedIndexChanged_Event = false;
            allowOptions_CheckedChanged_Event = false;
            // Multi-location sites get both location combos. Single-location sites hide them and
            // the location column, and use admin.locid.
            if (this.admin.multiLocation)
            {
                NORMETOLocation[] locArray = this.admin.getLocs(true, false);
                if (NORMETOArray.NotNullOrEmpty(locArray)) locList = new List<NORMETOLocation>(locArray);
                if (ValneVo.NotNullOrEmpty(locList))
                {
                    // Adds a locid 0 item for the filter combo only; the loop below leaves it out
                    // of the entry combo because an entry needs a real location.
                    locList.Add(new NORMETOLocation(0, "All Locations"));
                    ValneVo.Sort(ref locList, NORMETOLocation.CompareLocid());
                    locationCmbBx.Items.AddRange(locList.ToArray());
                    foreach (NORMETOLocation l in locList)
                    {
                        if (l.locid == 0) continue;
                        wlLocationCmbBx.Items.Add(l);
                    }

                    // Preselects the admin's current location if it is in the list, and otherwise
                    // falls back to the "All Locations" item with locid 0.
                    bool locFound = false;
                    if (this.admin.locid > 0)
                    {
                        NORMETOLocation selLoc = ValneVo.SearchList_GetFirstMatching(new NORMETOLocation(this.admin.locid), locList, NORMETOLocation.CompareLocid(), false);
                        if (selLoc != null)
                        {
                            locationCmbBx.SelectedItem = selLoc;
                            locFound = true;
                        }
                    }
                    if (!locFound)
                    {
                        NORMETOLocation selLoc = ValneVo.SearchList_GetFirstMatching(new NORMETOLocation(0), locList, NORMETOLocation.CompareLocid(), false);
                        if (selLoc != null) locationCmbBx.SelectedItem = selLoc;
                    }
                }

                this.locid = admin.getLocationID(locationCmbBx);
            }
            else
            {
                // Column 2 is the location column; a width of 0 hides it because every entry has
                // the same location.
                waitlistLV.Columns[2].Width = 0;
                locationLabel.Visible = false;
                locationCmbBx.Visible = wlLocationCmbBx.Visible = locationCmbBx.Enabled = wlLocationCmbBx.Enabled = false;

                this.locid = this.admin.locid;
            }
            // A locid of 0 means all locations and is stored as null. A locid passed to the
            // constructor then overrides whatever the combo chose.
            if (this.locid.HasValue) if (this.locid.Value == 0) this.locid = null;
            if (locid.HasValue) this.locid = locid;
            allowLocationCmbBx_SelectedIndexChanged_Event = true;
            allowWlLocationCmbBx_SelectedIndexChanged_Event = true;
            allowOptions_CheckedChanged_Event = true;

            // Only active appointment types are offered. The empty first item lets an entry have
            // no type, and lookups skip it because it is not a ScheduleApptType.
            ScheduleApptType[] schedApptTypes = ScheduleApptType.getScheduleApptTypes(admin.readSchedPageDefs());
            // remove inactive types
            schedApptTypes = schedApptTypes.Where(ScheduleApptType => !ScheduleApptType.inactive).ToArray();
            comboApptTypes.Items.Add("");
            comboApptTypes.Items.AddRange(schedApptTypes);

            comboEmp.Items.AddRange(admin.getAllEmpSched());
            // Sorting the employee items once and then turning Sorted off keeps them alphabetical
            // while letting "All Employees" be inserted at index 0; the loops over employees start
            // at 1 to skip it.
            comboEmp.Sorted = true;
            comboEmp.Sorted = false;
            comboEmp.Items.Insert(0, "All Employees");

            // Clicking a column header sorts the rows through the shared column click handler.
            waitlistLV.ColumnClick += new ColumnClickEventHandler(Utilities.columnClick);
            reload(acctid, locid, beforedate);
        }


        /// <summary>
        /// Rebuilds the list and resets the edit box without preselecting an entry or applying a
        /// before date.
        /// </summary>
        private void reload()
        {
            reload(null, null, null);
        }

        /// <summary>
        /// Reloads every entry, loads patient names for entries the form has not seen before,
        /// redraws the list and refills the edit box. With acctid and locid it first swaps
        /// selWlEntry for the loaded entry with that location and patient.
        /// </summary>
        private void reload(int? acctid, int? locid, DateTime? beforedate)
        {
            bool selectEntry = ((acctid != null) && (locid != null)) ? true : false;

            // Cleared here because the audit wrapper used for printing must describe the rows
            // drawn by this reload.
            alAddWrapWaitlistLV = null;

            waitlistLV.Items.Clear();
            List<WaitlistEntry> oldEntryList = null;
            List<WaitlistEntry> newEntryList = new List<WaitlistEntry>();
            // A copy of the previous list is kept so that only entries whose ids are new trigger
            // patient lookups and audit records below.
            if (ValneVo.NotNullOrEmpty(wlEntryList)) oldEntryList = VelteRix.BasicUtilities.cloneList(wlEntryList, true, false, true, null);

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            wlEntryList = admin.selectWaitlistEntry(null, null, null, null, out alAddWrap);

            List<int> acctidList = null;
            // Example: the old list has ids 4 and 7 and the new list has 4, 7 and 9, so only entry
            // 9 goes into newEntryList. On the first load there is no old list, so every entry
            // counts as new.
            if (ValneVo.NotNullOrEmpty(oldEntryList) && ValneVo.NotNullOrEmpty(wlEntryList))
            {
                foreach (WaitlistEntry wlEntry in wlEntryList)
                {
                    WaitlistEntry oldEntry = ValneVo.SearchList_GetFirstMatching(wlEntry, oldEntryList, WaitlistEntry.CompareId(), false);
                    if (oldEntry == null) newEntryList.Add(wlEntry);
                }
            }
            else if (ValneVo.NotNullOrEmpty(wlEntryList)) newEntryList = wlEntryList;

            if (patList == null) patList = new List<Patient>();
            // sort original patList according to acctid (for compare after)
            ValneVo.Sort(ref patList, Patient.CompareAcctid());
            if (ValneVo.NotNullOrEmpty(newEntryList))
            {
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                acctidList = WaitlistEntry.getAcctidsForList(newEntryList);
                if (ValneVo.NotNullOrEmpty(acctidList))
                {
                    List<Patient> newPatList = null;
                    List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
                    // One call fetches the names for all new acctids. Patients already cached are
                    // left alone, and a failed call leaves the cache unchanged.
                    bool ok = admin.patientSelectName(out newPatList, acctidList, out alAddWrapList);
                    if (ok)
                    {
                        foreach (Patient newPat in newPatList)
                        {
                            if (patList.Count > 0)
                            {
                                int? index = null;
                                Patient searchPat = ValneVo.SearchList_GetFirstMatching(newPat, patList, Patient.CompareAcctid(), false, out index);
                                // When no cached patient matches, the reported index is where the
                                // new one is inserted, so patList stays sorted by acctid.
                                if (searchPat == null && index != null)
                                {
                                    patList.Insert(index.Value, newPat);
                                }
                                // else acctid already there
                            }
                            else patList.Add(newPat);
                        }
                    }
                }
            }

            if (selectEntry)
            {
                // A key entry carrying only the patient and location; the search below replaces it
                // with the loaded entry when one matches.
                selWlEntry = new WaitlistEntry(acctid.Value, locid.Value);
            }
            if (ValneVo.NotNullOrEmpty(wlEntryList))
            {
                // The search needs location/patient order, so the list is sorted for it and then
                // put back in id order before the rows are drawn.
                ValneVo.Sort(ref wlEntryList, WaitlistEntry.CompareLocidAcctid());
                WaitlistEntry searchWlEntry = ValneVo.SearchList_GetFirstMatching(selWlEntry, wlEntryList, WaitlistEntry.CompareLocidAcctid(), false);
                if (searchWlEntry != null) selWlEntry = searchWlEntry;

                ValneVo.Sort(ref wlEntryList, WaitlistEntry.CompareId());
                populateWaitlistLV(wlEntryList);
            }

            // Compare returns -1 only when today is earlier than the before date. Example: today
            // the 5th and a before date of the 10th sets it; a before date of the 5th is ignored.
            if (beforedate != null && System.DateTime.Compare(System.DateTime.Today, beforedate.Value.Date) == -1)
            {
                selWlEntry.expiration_date = beforedate.Value;
            }
            populateEntryGB(selWlEntry);
        }

        /// <summary>
        /// Checks that a patient is chosen and the notes are not empty, copies the form into
        /// selWlEntry, saves it, reloads and clears the form. It returns false, after one warning
        /// that lists every problem, when a check fails.
        /// </summary>
        private bool addSave()
        {
            bool invalid = false;
            StringBuilder strBld = null;

            if (patientNameTB.Tag == null)
            {
                if (strBld == null) strBld = new StringBuilder();
                // When both checks fail, the two messages end up on separate lines of the same
                // warning.
                if (invalid) strBld.Append(Environment.NewLine);
                invalid = true;
                strBld.Append("Patient has not been selected.");
            }
            if (notesRTB.Text.Equals(String.Empty))
            {
                if (strBld == null) strBld = new StringBuilder();
                if (invalid) strBld.Append(Environment.NewLine);
                invalid = true;
                strBld.Append("Notes field is empty.");
            }
            if (invalid)
            {
                MessageBox.Show(strBld.ToString(), "Warning");
                return false;
            }

            // Guards against a null selection, so a save always has an object to fill.
            if (selWlEntry == null) selWlEntry = new WaitlistEntry();

            int locidVal = 0;
            // The entry's own location combo is used when it is visible, otherwise the admin's
            // single location.
            if (wlLocationCmbBx.Visible) locidVal = admin.getLocationID(wlLocationCmbBx);
            else locidVal = admin.locid;

            int? empidVal = null;
            // The "All Employees" string at index 0 is not an Employee, so choosing it leaves
            // empid null.
            if (comboEmp.SelectedItem is Employee) empidVal = ((Employee)comboEmp.SelectedItem).empid;
            Patient selPat = (Patient)patientNameTB.Tag;
            selWlEntry.acctid = selPat.acctid;
            selWlEntry.locid = locidVal;
            selWlEntry.notes = notesRTB.Text;
            // The date is reset to now on every save, so an updated entry shows the time of its
            // last change.
            selWlEntry.date = DateTime.Now;
            selWlEntry.primaryContact = primContact.Text;
            selWlEntry.empid = empidVal;
            if (comboApptTypes.SelectedItem is ScheduleApptType) selWlEntry.appType = ((ScheduleApptType)comboApptTypes.SelectedItem).typeid;
            // The time of day is subtracted so the before date is stored as midnight. Example:
            // 03/10 14:30 becomes 03/10 00:00.
            if (checkBox1.Checked) selWlEntry.expiration_date = dateTimePicker1.Value.Subtract(dateTimePicker1.Value.TimeOfDay);
            else selWlEntry.expiration_date = null;
            selWlEntry.callstatus = callStatusRTB.Text;
            saveEntry(selWlEntry);

            // Reloading before clearing the form lets the list show the saved entry and its
            // patient name.
            reload();
            populateEntryGB(null);
            return true;
        }

        /// <summary>
        /// Inserts the entry, or updates it when it has an id or when the database already holds an
        /// entry for the same patient and location. Only when the write succeeds is the entry also
        /// placed in the cached list.
        /// </summary>
        private void saveEntry(WaitlistEntry wlEntry)
        {
            if (wlEntry == null) return;

            bool updated = false;
            bool exists = false;
            bool newWlEntry = false;
            if (wlEntry.id != null) exists = true;
            if (wlEntry.id == null)
            {
                // For an entry without an id, looks up an existing entry for the same patient and
                // location; if one exists its id is adopted, so the save becomes an update and no
                // second entry is created.
                List<WaitlistEntry> wlEntryList = admin.selectWaitlistEntry(null, wlEntry.acctid, wlEntry.locid, 1);
                if (ValneVo.NotNullOrEmpty(wlEntryList))
                {
                    exists = true;
                    wlEntry.id = wlEntryList[0].id;
                }
                if (!exists)
                {
                    newWlEntry = true;
                    updated = admin.insertWaitlistEntry(wlEntry);
                }
            }
            // An entry that was inserted above is not updated again, because newWlEntry is set on
            // that path.
            if (exists && wlEntry.id != null && !newWlEntry) updated = admin.updateWaitlistEntry(wlEntry);

            if (!updated) return;

            if (wlEntryList == null) wlEntryList = new List<WaitlistEntry>();
            // The entry is inserted at the index reported by the id search, which keeps the cached
            // list in id order. An entry that is already in the list is left where it is.
            if (ValneVo.NotNullOrEmpty(wlEntryList))
            {
                if (wlEntryList.Contains(wlEntry)) return;
                int? index = null;
                ValneVo.SearchList_GetFirstMatching(wlEntry, wlEntryList, WaitlistEntry.CompareId(), false, out index);
                wlEntryList.Insert(index.Value, wlEntry);
            }
            else wlEntryList.Add(wlEntry);
        }

        //returns true if patient found in locid
        private bool checkPatientInWaitlist(int acctid)
        {
            // Returns true when the patient already has an entry at the location chosen for the
            // new entry. It only checks when a specific location filter is active; under "All
            // Locations" it returns false.
            if (!ValneVo.NotNullOrEmpty(wlEntryList)) return false;

            // location selected for the entry
            int? locidVal = null;
            if (wlLocationCmbBx.Visible)
            {
                if (wlLocationCmbBx.SelectedItem != null)
                {
                    if (wlLocationCmbBx.SelectedItem is NORMETOLocation)
                    {
                        NORMETOLocation loc = (NORMETOLocation)wlLocationCmbBx.SelectedItem;
                        locidVal = loc.locid;
                    }
                }
            }
            else locidVal = admin.locid;

            bool inList = false;
            // The list is sorted by location and patient for the search and restored to id order
            // before returning, because other methods rely on id order.
            ValneVo.Sort(ref wlEntryList, WaitlistEntry.CompareLocidAcctid());
            if (locid != null)
            {
                if (locid.Value != 0)
                {
                    WaitlistEntry wlEntry = ValneVo.SearchList_GetFirstMatching(new WaitlistEntry(acctid, locidVal.Value), wlEntryList, WaitlistEntry.CompareLocidAcctid(), false);
                    if (wlEntry != null) inList = true;
                }
            }
            ValneVo.Sort(ref wlEntryList, WaitlistEntry.CompareId());
            return inList;
        }

        /// <summary>
        /// Rewrites the text of the row whose Tag is this entry, or adds a new row when there is
        /// none. Unlike addToWaitlistLV, the notes column does not get the primary contact in
        /// front.
        /// </summary>
        private void updateWaitlistLV(WaitlistEntry wlEntry)
        {
            ListViewItem viewItem = null;
            if (waitlistLV.Items.Count > 0)
            {
                foreach (ListViewItem item in waitlistLV.Items)
                {
                    if (item.Tag == null) continue;
                    if (!(item.Tag is WaitlistEntry)) continue;
                    WaitlistEntry currWlEntry = (WaitlistEntry)item.Tag;
                    if (wlEntry == currWlEntry)
                    {
                        viewItem = item;
                        break;
                    }
                }
            }
            if (viewItem == null) addToWaitlistLV(wlEntry);
            else
            {
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                Patient pat = null;
                // The patient is looked up in the cache first, and the database is only queried on
                // a miss; the account number is shown when neither finds the patient.
                if (ValneVo.NotNullOrEmpty(patList)) pat = ValneVo.SearchList_GetFirstMatching(new Patient(wlEntry.acctid), patList, Patient.CompareAcctid(), false);
                if (pat == null) pat = admin.getPatient(wlEntry.acctid, out alAddWrap);

                NORMETOLocation loc = null;
                if (ValneVo.NotNullOrEmpty(locList)) loc = ValneVo.SearchList_GetFirstMatching(new NORMETOLocation(wlEntry.locid), locList, NORMETOLocation.CompareLocid(), false);

                viewItem.SubItems[0].Text = wlEntry.id.Value.ToString();
                viewItem.SubItems[1].Text = wlEntry.date != null ? wlEntry.date.Value.ToString("MM/dd hh:mmtt") : "BLANK";
                viewItem.SubItems[2].Text = loc != null ? loc.ToString() : wlEntry.locid.ToString();
                viewItem.SubItems[3].Text = (pat != null) ? pat.getName(out alAddWrap) : wlEntry.acctid.ToString();
                viewItem.SubItems[4].Text = wlEntry.notes;
                viewItem.SubItems[5].Text = getApptType(wlEntry.appType);
                viewItem.SubItems[6].Text = getEmpInitials(wlEntry.empid);
                viewItem.SubItems[7].Text = NORMETOAdmin.displayDate(wlEntry.expiration_date);
                viewItem.SubItems[8].Text = wlEntry.callstatus;
            }
        }

        /// <summary>
        /// Audit record for the patient names currently listed. It is built in populateWaitlistLV
        /// and reused by the print handler to log printing of the same rows.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapWaitlistLV;
        /// <summary>
        /// Clears the rows and adds one per entry at the filtered location (all entries when locid
        /// is null). It then records one audit action for every patient whose row was added.
        /// </summary>
        private void populateWaitlistLV(List<WaitlistEntry> wlEntryList)
        {
            alAddWrapWaitlistLV = null;

            waitlistLV.Items.Clear();
            if (!ValneVo.NotNullOrEmpty(wlEntryList)) return;
            List<WaitlistEntry> wlEntryListToDisplay = null;
            // display all entries
            if (locid == null) wlEntryListToDisplay = new List<WaitlistEntry>(wlEntryList);
            else
            {
                // display entries on this location
                ValneVo.Sort(ref wlEntryList, WaitlistEntry.CompareLocid());
                bool moveToStart = true;
                // A key entry with acctid 0 carries only the location, so every entry at that
                // location matches.
                wlEntryListToDisplay = ValneVo.SearchList_GetAllMatching(new WaitlistEntry(0, locid.Value), wlEntryList, WaitlistEntry.CompareLocid(), ref moveToStart);
                // sort back to orig
                ValneVo.Sort(ref wlEntryList, WaitlistEntry.CompareId());
            }
            if (ValneVo.NotNullOrEmpty(wlEntryListToDisplay))
            {
                ValneVo.Sort(ref wlEntryListToDisplay, WaitlistEntry.CompareId(), true);
                List<int> wlID = null;
                foreach (WaitlistEntry wEl in wlEntryListToDisplay)
                {
                    // Only rows that were actually added, meaning entries with an id, put their
                    // patient into the audit list.
                    if (addToWaitlistLV(wEl)) ValneVo.Add(ref wlID, wEl.acctid);
                }
                if (ValneVo.NotNullOrEmpty(wlID))
                {
                    AuditLog_RecordAction alAddRecAct = new AuditLog_RecordAction(0, wlID, false, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.View);
                    alAddRecAct.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.Appointment });
                    alAddRecAct.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                    alAddRecAct.description = "Patient name and Appointment Waitlist";
                    alAddWrapWaitlistLV = new AuditLog_RecordAction.AddWrapper(alAddRecAct);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapWaitlistLV, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
            }
        }

        /// <summary>
        /// Adds one row for a saved entry and returns true; it returns false for a null entry or
        /// one without an id. The nine texts follow the column order set up in the designer, with
        /// the hidden id column first.
        /// </summary>
        private bool addToWaitlistLV(WaitlistEntry wlEntry)
        {
            if (wlEntry == null) return false;
            if (wlEntry.id == null) return false;

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            Patient pat = null;
            if (ValneVo.NotNullOrEmpty(patList)) pat = ValneVo.SearchList_GetFirstMatching(new Patient(wlEntry.acctid), patList, Patient.CompareAcctid(), false);
            if (pat == null) pat = admin.getPatient(wlEntry.acctid, out alAddWrap);

            NORMETOLocation loc = null;
            if (ValneVo.NotNullOrEmpty(locList)) loc = ValneVo.SearchList_GetFirstMatching(new NORMETOLocation(wlEntry.locid), locList, NORMETOLocation.CompareLocid(), false);

            // The date column uses a month/day and 12-hour time format, e.g. 03/07 02:15PM, and
            // shows "BLANK" when there is no date. The notes column puts the primary contact in
            // front of the notes.
            ListViewItem item = new ListViewItem(new String[]{
                                    wlEntry.id.Value.ToString(),
                                    wlEntry.date != null ? wlEntry.date.Value.ToString("MM/dd hh:mmtt") : "BLANK",
                                    loc != null ? loc.ToString() : wlEntry.locid.ToString(),
                                    (pat != null) ? pat.getName(out alAddWrap) :    wlEntry.acctid.ToString(),
                                    (!String.IsNullOrEmpty(wlEntry.primaryContact) ? wlEntry.primaryContact + " " : "") + wlEntry.notes,
                                    getApptType(wlEntry.appType),
                                    getEmpInitials(wlEntry.empid),
                                    NORMETOAdmin.displayDate(wlEntry.expiration_date),
                                    wlEntry.callstatus
                                });

            // High priority rows are pink and low priority rows light blue; normal priority keeps
            // the default color.
            if (wlEntry.priority == WaitlistEntry.Priority.High) item.BackColor = Color.LightPink;
            else if (wlEntry.priority == WaitlistEntry.Priority.Low) item.BackColor = Color.LightBlue;

            item.Tag = wlEntry;
            waitlistLV.Items.Add(item);
            return true;
        }

        /// <summary>
        /// Returns the type's text, or an empty string when the id is null or not among the active
        /// types in the combo.
        /// </summary>
        private string getApptType(int? typeid)
        {
            ScheduleApptType sat = getScheduleApptType(typeid);
            if (sat == null) return "";
            else return sat.text;
        }


        /// <summary>
        /// Looks for the employee in the combo, starting at 1 to skip "All Employees". A null or 0
        /// id, or an employee not in the combo, gives an empty string.
        /// </summary>
        private string getEmpInitials(int? empid)
        {
            if (empid == null || empid == 0) return "";

            for (int i = 1; i < comboEmp.Items.Count; i++)
                if ((comboEmp.Items[i] is Employee) && (((Employee)comboEmp.Items[i]).empid == empid)) return ((Employee)comboEmp.Items[i]).initials;

            return "";
        }

        /// <summary>
        /// Only ScheduleApptType items match, so the empty first item is never returned and
        /// inactive types are not found.
        /// </summary>
        private ScheduleApptType getScheduleApptType(int? typeid)
        {
            if (typeid == null) return null;

            for (int i = 0; i < comboApptTypes.Items.Count; i++)
                if ((comboApptTypes.Items[i] is ScheduleApptType) && (((ScheduleApptType)comboApptTypes.Items[i]).typeid == typeid)) return (ScheduleApptType)comboApptTypes.Items[i];

            return null;
        }

        // it will be "null" for new entry and "selWlEntry" for update entry
        private void populateEntryGB(WaitlistEntry wlEntry)
        {
            bool invalid = false;
            StringBuilder strBld = null;
            selWlEntry = wlEntry;
            deleteBtn.Visible = (wlEntry != null);
            addSaveBtn.Text = "Add";

            allowOptions_CheckedChanged_Event = false;
            // The type and employee combos go back to their blank and "All Employees" items before
            // any entry value is applied.
            if (comboApptTypes.Items.Count > 0) comboApptTypes.SelectedIndex = 0;
            if (comboEmp.Items.Count > 0) comboEmp.SelectedIndex = 0;
            if (wlEntry == null)
            {
                // A new entry gets a blank WaitlistEntry rather than null, so the location combo
                // handler and the options handler still have an object to write to.
                selWlEntry = new WaitlistEntry();
                newBtn.Visible = false;
                patientNameTB.Tag = null;
                patientNameTB.Text = String.Empty;
                primContact.Text = String.Empty;
                notesRTB.Text = String.Empty;
                callStatusRTB.Text = String.Empty;

                anyTimeCB.Checked = false;
                morningsCB.Checked = false;
                afternoonsCB.Checked = false;

                anyDayCB.Checked = false;
                mondaysCB.Checked = false;
                tuesdaysCB.Checked = false;
                wednesdaysCB.Checked = false;
                thursdaysCB.Checked = false;
                fridaysCB.Checked = false;
                saturdayCB.Checked = false;
                sundayCB.Checked = false;

                checkBox1.Checked = false;
                dateTimePicker1.Value = DateTime.Today;
            }
            else // display seleceted waitlist entry - for update
            {
                newBtn.Visible = true;
                // The button only reads "Update" for an entry that has an id. A preselected key
                // entry that matched nothing in the list keeps "Add".
                if (wlEntry.id != null) addSaveBtn.Text = "Update";

                Patient pat = null;
                int? index = null;
                bool inList = false;
                // The patient is taken from the cache or fetched and cached. The entry's primary
                // contact is then replaced with the patient's current preferred contact. If the
                // patient cannot be found at all, the form is cleared.
                if (wlEntry.acctid > 0)
                {
                    if (ValneVo.NotNullOrEmpty(patList)) // there's already some pat that has been loaded
                    {
                        pat = ValneVo.SearchList_GetFirstMatching(new Patient(wlEntry.acctid), patList, Patient.CompareAcctid(), false, out index);
                        if (pat != null) inList = true;
                    }
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    if (pat == null) pat = admin.getPatient(wlEntry.acctid, out alAddWrap);
                    if (pat != null)
                    {
                        if (!inList)
                        {
                            if (patList == null) patList = new List<Patient>();
                            if (index != null) patList.Insert(index.Value, pat);
                            else patList.Add(pat);
                        }
                        patientNameTB.Tag = pat;
                        patientNameTB.Text = pat.getName(out alAddWrap);
                        wlEntry.primaryContact = pat.getPrefInfo(false, true);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", null);
                        wlEntry.priority = WaitlistEntry.Priority.Normal;
                    }
                    else populateEntryGB(null);
                }
                // The employee combo is searched from 1 so that "All Employees" is never matched
                // by id.
                if (wlEntry.empid != null)
                {
                    for (int i = 1; i < comboEmp.Items.Count; i++)
                        if ((comboEmp.Items[i] is Employee) && (((Employee)comboEmp.Items[i]).empid == wlEntry.empid))
                        {
                            comboEmp.SelectedIndex = i;
                            break;
                        }
                }

                notesRTB.Text = wlEntry.notes;
                primContact.Text = wlEntry.primaryContact;

                callStatusRTB.Text = wlEntry.callstatus;

                // Each option checkbox is ticked when the notes contain that option's short name,
                // since the options are kept only inside the notes text.
                anyTimeCB.Checked = selWlEntry.notes.Contains(WaitlistEntry.getShortNameForOption(WaitlistEntry.NotesOptions.AnyTime));
                morningsCB.Checked = selWlEntry.notes.Contains(WaitlistEntry.getShortNameForOption(WaitlistEntry.NotesOptions.Mornings));
                afternoonsCB.Checked = selWlEntry.notes.Contains(WaitlistEntry.getShortNameForOption(WaitlistEntry.NotesOptions.Afternoons));

                anyDayCB.Checked = selWlEntry.notes.Contains(WaitlistEntry.getShortNameForOption(WaitlistEntry.NotesOptions.AnyDay));
                mondaysCB.Checked = selWlEntry.notes.Contains(WaitlistEntry.getShortNameForOption(WaitlistEntry.NotesOptions.Mondays));
                tuesdaysCB.Checked = selWlEntry.notes.Contains(WaitlistEntry.getShortNameForOption(WaitlistEntry.NotesOptions.Tuesdays));
                wednesdaysCB.Checked = selWlEntry.notes.Contains(WaitlistEntry.getShortNameForOption(WaitlistEntry.NotesOptions.Wednesdays));
                thursdaysCB.Checked = selWlEntry.notes.Contains(WaitlistEntry.getShortNameForOption(WaitlistEntry.NotesOptions.Thursdays));
                fridaysCB.Checked = selWlEntry.notes.Contains(WaitlistEntry.getShortNameForOption(WaitlistEntry.NotesOptions.Fridays));
                saturdayCB.Checked = selWlEntry.notes.Contains(WaitlistEntry.getShortNameForOption(WaitlistEntry.NotesOptions.Saturdays));
                sundayCB.Checked = selWlEntry.notes.Contains(WaitlistEntry.getShortNameForOption(WaitlistEntry.NotesOptions.Sundays));

                if (selWlEntry.appType != null)
                    for (int i = 0; i < comboApptTypes.Items.Count; i++)
                        if ((comboApptTypes.Items[i] is ScheduleApptType) && (((ScheduleApptType)comboApptTypes.Items[i]).typeid == selWlEntry.appType.Value))
                        {
                            comboApptTypes.SelectedIndex = i;
                            break;
                        }

                // An entry with a before date shows it with the checkbox ticked. Otherwise the
                // picker is reset to today and hidden through the checkbox handler.
                if (selWlEntry.expiration_date != null)
                {
                    dateTimePicker1.Value = selWlEntry.expiration_date.Value;
                    checkBox1.Checked = true;
                }
                else
                {
                    checkBox1.Checked = false;
                    dateTimePicker1.Value = DateTime.Today;
                }
            }
            setWlLocation();

            allowOptions_CheckedChanged_Event = true;
            // A call with null arguments applies the Any Time and Any Day rules to the restored
            // checkboxes and rebuilds the notes text from them.
            optionsCB_CheckedChanged(null, null);

            if (invalid && strBld != null)
            {
                if (strBld.Length > 0)
                    MessageBox.Show(strBld.ToString(), "Warning");
            }
        }

        /// <summary>
        /// Chooses the entry's location: its own locid when above 0, else the list filter when
        /// above 0. If that location is in locList, it is written to the entry and selected in the
        /// combo, with the combo handler switched off.
        /// </summary>
        private void setWlLocation()
        {
            if (selWlEntry == null) return;

            allowWlLocationCmbBx_SelectedIndexChanged_Event = false;
            bool setWl = false;
            int? locidVal = null;
            if (selWlEntry != null)
            {
                if (selWlEntry.locid > 0)
                {
                    locidVal = selWlEntry.locid;
                    setWl = true;
                }
            }
            if (locid != null && !setWl)
            {
                if (locid.Value > 0)
                {
                    locidVal = locid.Value;
                    setWl = true;
                }
            }

            if (locidVal != null)
            {
                if (locidVal > 0)
                {
                    // A location that is not in locList leaves the entry and the combo unchanged.
                    NORMETOLocation loc = ValneVo.SearchList_GetFirstMatching(new NORMETOLocation(locidVal.Value), locList, NORMETOLocation.CompareLocid(), false);
                    if (loc != null)
                    {
                        selWlEntry.locid = loc.locid;

                        if (wlLocationCmbBx.Visible)
                            wlLocationCmbBx.SelectedItem = loc;
                    }
                }
            }
            allowWlLocationCmbBx_SelectedIndexChanged_Event = true;
        }

        /// <summary>
        /// Opens the patient search; the chosen account number comes back to patSelected_target as
        /// the sender string.
        /// </summary>
        private void patSearchBtn_Click(object sender, EventArgs e)
        {
            Callaren.findPat.getPat(new EventHandler(patSelected_target), false);
        }

        private void addSaveBtn_Click(object sender, EventArgs e)
        {
            addSave();
        }

        /// <summary>
        /// Deletes the entry from the database, then from the cached list and from the list view,
        /// and finally clears the form. An entry that was never saved is ignored.
        /// </summary>
        private void deleteBtn_Click(object sender, EventArgs e)
        {
            if (selWlEntry == null) return;
            if (selWlEntry.id == null) return;
            admin.deleteWaitListEntry(selWlEntry);

            if (ValneVo.NotNullOrEmpty(wlEntryList))
            {
                if (wlEntryList.Contains(selWlEntry)) wlEntryList.Remove(selWlEntry);
            }
            if (waitlistLV.Items.Count > 0)
            {
                foreach (ListViewItem item in waitlistLV.Items)
                {
                    if (item.Tag == null) continue;
                    if (!(item.Tag is WaitlistEntry)) continue;
                    WaitlistEntry currWlEntry = (WaitlistEntry)item.Tag;
                    if (currWlEntry == selWlEntry)
                    {
                        waitlistLV.Items.Remove(item);
                        break;
                    }
                }
            }
            populateEntryGB(null);
        }

        private void newBtn_Click(object sender, EventArgs e)
        {
            populateEntryGB(null);
        }

        /// <summary>
        /// Builds a new appointment from the selected row (notes, location, patient, current date
        /// and time, the type's duration and the employee) and opens the appointment window.
        /// apptSet_target is called back when that window finishes.
        /// </summary>
        private void convertBtn_Click(object sender, EventArgs e)
        {
            WaitlistEntry wlEntry = null;
            if (waitlistLV.SelectedItems.Count > 0)
            {
                ListViewItem i = waitlistLV.SelectedItems[0];
                if (i.Tag != null) if (i.Tag is WaitlistEntry) wlEntry = (WaitlistEntry)i.Tag;
            }
            if (wlEntry == null) return;

            Schedule sched = new Schedule();
            sched.notes = wlEntry.notes;
            sched.locid = wlEntry.locid;
            sched.acctid = wlEntry.acctid;
            sched.date = DateTime.Now;
            sched.time = DateTime.Now;
            // An appointment type that is no longer active is not found here, so the appointment
            // keeps its default type and duration.
            if (wlEntry.appType != null)
            {
                ScheduleApptType schedApptType = getScheduleApptType(wlEntry.appType.Value);
                if (schedApptType != null)
                {
                    sched.Typec = schedApptType.typeid + 1;
                    sched.duration = schedApptType.duration;
                }
            }
            if (wlEntry.empid != null) if (wlEntry.empid > 0) sched.empid = wlEntry.empid.Value;

            schedPage_ma schedMA = new schedPage_ma(admin, sched, null, null, wlEntry.acctid, true, wlEntry.id, new EventHandler<schedPage_ma_EventArgs>(apptSet_target));
        }

        /// <summary>
        /// Loads the selected row into the edit box. With no selected row, the current selection is
        /// shown again.
        /// </summary>
        private void waitlistLV_DoubleClick(object sender, EventArgs e)
        {
            WaitlistEntry wlEntry = null;
            if (waitlistLV.SelectedItems.Count > 0)
            {
                ListViewItem i = waitlistLV.SelectedItems[0];
                if (i.Tag != null) if (i.Tag is WaitlistEntry) wlEntry = (WaitlistEntry)i.Tag;
            }
            if (wlEntry != null) selWlEntry = wlEntry;
            populateEntryGB(selWlEntry);
        }

        /// <summary>
        /// Keeps the option checkboxes consistent and writes the ticked options into the notes
        /// text. It does nothing while the flag is off or when no entry is being edited.
        /// </summary>
        private void optionsCB_CheckedChanged(object sender, EventArgs e)
        {
            if ((allowOptions_CheckedChanged_Event == false) || (selWlEntry == null)) return;

            // deselect everything except for ANY_TIME
            if (anyTimeCB.Checked)
            {
                morningsCB.Checked = false;
                afternoonsCB.Checked = false;
            }
            afternoonsCB.Enabled = morningsCB.Enabled = !anyTimeCB.Checked;

            // deselect everything except for ANY_Day
            if (anyDayCB.Checked)
            {
                mondaysCB.Checked = false;
                tuesdaysCB.Checked = false;
                wednesdaysCB.Checked = false;
                thursdaysCB.Checked = false;
                fridaysCB.Checked = false;
                saturdayCB.Checked = false;
                sundayCB.Checked = false;
            }
            sundayCB.Enabled = saturdayCB.Enabled = fridaysCB.Enabled = thursdaysCB.Enabled = wednesdaysCB.Enabled = tuesdaysCB.Enabled = mondaysCB.Enabled = !anyDayCB.Checked;

            // The flag is cleared while the notes are rebuilt, so that other checkbox events
            // raised in the meantime return early.
            allowOptions_CheckedChanged_Event = false;

            List<WaitlistEntry.NotesOptions> options = new List<WaitlistEntry.NotesOptions>();

            if (anyTimeCB.Checked) options.Add(WaitlistEntry.NotesOptions.AnyTime);
            if (morningsCB.Checked) options.Add(WaitlistEntry.NotesOptions.Mornings);
            if (afternoonsCB.Checked) options.Add(WaitlistEntry.NotesOptions.Afternoons);

            if (anyDayCB.Checked) options.Add(WaitlistEntry.NotesOptions.AnyDay);
            if (mondaysCB.Checked) options.Add(WaitlistEntry.NotesOptions.Mondays);
            if (tuesdaysCB.Checked) options.Add(WaitlistEntry.NotesOptions.Tuesdays);
            if (wednesdaysCB.Checked) options.Add(WaitlistEntry.NotesOptions.Wednesdays);
            if (thursdaysCB.Checked) options.Add(WaitlistEntry.NotesOptions.Thursdays);
            if (fridaysCB.Checked) options.Add(WaitlistEntry.NotesOptions.Fridays);
            if (saturdayCB.Checked) options.Add(WaitlistEntry.NotesOptions.Saturdays);
            if (sundayCB.Checked) options.Add(WaitlistEntry.NotesOptions.Sundays);

            // getNotesWithOptions combines the ticked options with the text already in the box.
            // populateEntryGB reads them back by searching the notes for each option's short name.
            notesRTB.Text = WaitlistEntry.getNotesWithOptions(options, notesRTB.Text);

            allowOptions_CheckedChanged_Event = true;
        }

        /// <summary>
        /// Changes the list filter; "All Locations" (locid 0) or no selection gives null, which
        /// shows every entry. The list is then reloaded.
        /// </summary>
        private void locationCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (allowLocationCmbBx_SelectedIndexChanged_Event == false) return;
            allowLocationCmbBx_SelectedIndexChanged_Event = false;
            NORMETOLocation loc = null;
            if (locationCmbBx.SelectedItem != null) if (locationCmbBx.SelectedItem is NORMETOLocation) loc = (NORMETOLocation)locationCmbBx.SelectedItem;
            if (loc != null)
            {
                if (loc.locid == 0) locid = null;
                else locid = loc.locid;
            }
            else locid = null;

            allowLocationCmbBx_SelectedIndexChanged_Event = true;

            reload();
        }

        /// <summary>
        /// Moves the entry being edited to the chosen location and reloads. The flag is cleared
        /// while the location is set so that setWlLocation does not trigger this handler again.
        /// </summary>
        private void wlLocationCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (allowWlLocationCmbBx_SelectedIndexChanged_Event == false || selWlEntry == null) return;

            allowWlLocationCmbBx_SelectedIndexChanged_Event = false;
            if (wlLocationCmbBx.SelectedItem != null)
            {
                if (wlLocationCmbBx.SelectedItem is NORMETOLocation)
                {
                    NORMETOLocation loc = (NORMETOLocation)wlLocationCmbBx.SelectedItem;
                    selWlEntry.locid = loc.locid;
                }
            }
            allowWlLocationCmbBx_SelectedIndexChanged_Event = true;

            reload();
        }

        /// <summary>
        /// Receives the patient chosen in the search window, caches the patient, and refuses a
        /// patient already waitlisted at the current location. Otherwise it shows the name and
        /// preferred contact, and records an audit entry for viewing them.
        /// </summary>
        private void patSelected_target(object sender, EventArgs e)
        {
            notesRTB.Focus();
            int acctid = Int32.Parse((string)sender);
            // An account number of 0 or less means no patient was chosen.
            if (acctid <= 0) return;

            Patient pat = null;
            int? index = null;
            bool inList = false;
            if (ValneVo.NotNullOrEmpty(patList))
            {
                pat = ValneVo.SearchList_GetFirstMatching(new Patient(acctid), patList, Patient.CompareAcctid(), false, out index);
                if (pat != null) inList = true;
            }
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            if (pat == null) pat = admin.getPatient(acctid, out alAddWrap);
            if (pat == null) return;
            if (!inList)
            {
                if (patList == null) patList = new List<Patient>();
                if (index != null) patList.Insert(index.Value, pat);
                else patList.Add(pat);
            }

            if (checkPatientInWaitlist(pat.acctid))
            {
                MessageBox.Show("This patient is already in the Waitlist for this location.", "Warning");
                return;
            }
            // When the patient came from the cache there is no audit wrapper yet, so a query
            // record for the patient's demographics is built before the view is logged.
            if (alAddWrap == null)
            {
                AuditLog_RecordAction alAddRecAct = new AuditLog_RecordAction(pat.acctid, null, false, null, null, "patients", 0L, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                alAddRecAct.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                alAddWrap = new AuditLog_RecordAction.AddWrapper(alAddRecAct);
            }
            AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying Patient name and preferred contact info");
            patientNameTB.Tag = pat;
            patientNameTB.Text = pat.getName(out alAddWrap);
            primContact.Text = pat.getPrefInfo(false, true);
        }

        /// <summary>
        /// Runs after the appointment window closes. If the appointment was saved, the waitlist
        /// entry with the returned id is deleted from the database, the cached list and the list
        /// view, and the form is cleared.
        /// </summary>
        private void apptSet_target(object sender, schedPage_ma_EventArgs e)
        {
            if (e == null || !ValneVo.NotNullOrEmpty(wlEntryList)) return;
            if (!e.saved) return;

            selWlEntry = null;
            admin.deleteWaitListEntry(new WaitlistEntry(e.id));
            WaitlistEntry searchWl = ValneVo.SearchList_GetFirstMatching(new WaitlistEntry(e.id), wlEntryList, WaitlistEntry.CompareId(), false);
            if (searchWl != null) wlEntryList.Remove(searchWl);
            if (waitlistLV.Items.Count < 1) return;

            foreach (ListViewItem item in waitlistLV.Items)
            {
                if (item.Tag == null) continue;
                if (!(item.Tag is WaitlistEntry)) continue;
                WaitlistEntry currWlEntry = (WaitlistEntry)item.Tag;
                if (currWlEntry.id.Equals(e.id))
                {
                    waitlistLV.Items.Remove(item);
                    break;
                }
            }
            populateEntryGB(selWlEntry);
        }

        private void comboEmp_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The before date picker is only visible while Before Date is ticked; addSave reads the
        /// picker only in that case.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            dateTimePicker1.Visible = checkBox1.Checked;
        }

        private void button1_Click(object sender, EventArgs e)
        {

            CustomMessageBox.ShowBox("Help On Before Date", "The before date informs the office that an appointment must be filled by a certain date." + "\r\n" +
                                    "For example) A patient would like an appointment ASAP, but the earliest available time slot is next week.  The office can create the week-out appointment, and then add the patient to the waitlist with a before date of their next appointment.  If a new time slot becomes available, they can book the new appointment and delete the orginal week-out appointment. However if no time slot becomes available the week-out appointment is still valid." + "\r\n" +
                                    "\r\n" + "**Waiting List Items with Before Dates will not automatically be removed after that time has passed.");
        }

        /// <summary>
        /// Deletes every listed entry whose before date is earlier than today, then reloads if any
        /// were deleted. Only rows shown under the current location filter are checked. Example:
        /// today the 10th deletes an entry dated the 9th and keeps one dated the 10th.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            bool updated = false;
            for (int i = 0; i < waitlistLV.Items.Count; i++)
            {
                if (waitlistLV.Items[i].Tag is WaitlistEntry)
                {
                    WaitlistEntry WaitlistEntry = (WaitlistEntry)waitlistLV.Items[i].Tag;
                    if (WaitlistEntry.expiration_date != null && DateTime.Today.CompareTo(WaitlistEntry.expiration_date) == 1)
                    {
                        admin.deleteWaitListEntry(WaitlistEntry);
                        updated = true;
                    }
                }
            }
            if (updated) reload();
        }

        /// <summary>
        /// Prints the list view through the printer helper, adding the location combo when it is
        /// visible, and shows a preview instead when the admin setting asks for one. The audit
        /// wrapper from populateWaitlistLV logs printing of the listed patients.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                // printout waitlist items

                PrintDocument printdocument = new PrintDocument();
                PrintPreviewDialog printPreview = new PrintPreviewDialog();

                CNIPrinter printer = new CNIPrinter(null, 0.85f);

                Point origLVLocation = waitlistLV.Location;
                Point origCMBLocation = locationCmbBx.Location;

                // The controls are moved to fixed positions for the printed page and put back at
                // their saved positions after printing.
                waitlistLV.Location = new Point(20, 20);

                printer.ct.Add(waitlistLV);

                if (locationCmbBx.Visible)
                {
                    waitlistLV.Location = new Point(20, 40);
                    locationCmbBx.Location = new Point(40, 30);
                    printer.ct.Add(locationCmbBx);
                }

                PrinterSettings printerSettings = admin.getPrinterSettings();
                // Nothing is printed or logged when no printer settings are configured.
                if (printerSettings != null)
                {
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapWaitlistLV, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    printdocument.PrintPage += new PrintPageEventHandler(printer.print_PrintPage);
                    printdocument.DefaultPageSettings = printerSettings.DefaultPageSettings;

                    //display
                    printPreview.Document = printdocument;
                    printPreview.FormBorderStyle = FormBorderStyle.Fixed3D;
                    printPreview.SetBounds(20, 20, this.Width, this.Height);

                    printdocument.PrinterSettings = printerSettings;
                    CNIPrinter.FixFPU();
                    if (admin.getPrintPreview())
                    {
                        printPreview.ShowDialog();
                    }
                    else
                    {
                        printdocument.Print();
                    }
                }

                waitlistLV.Location = origLVLocation;
                locationCmbBx.Location = origCMBLocation;
            }
            catch (InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception)
            {
                //do nothing
            }
        }

        /// <summary>
        /// A right click on the focused row opens a menu for that row's entry. The order of the
        /// items matters, because contMenu acts on each item's index: 0–3 open other windows, 4 is
        /// the separator, and 5–7 set the priority.
        /// </summary>
        private void waitlistLV_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (waitlistLV.FocusedItem != null)
                    if (waitlistLV.FocusedItem.Bounds.Contains(e.Location))
                    {
                        EventHandler eh = new EventHandler(contMenu);
                        ContextMenu cm = new ContextMenu();
                        // Sub-item 3 is the patient name column, so each menu item names the
                        // patient it acts on.
                        cm.MenuItems.Add(new MenuItem(waitlistLV.FocusedItem.SubItems[3].Text + ": View Patient", eh));
                        cm.MenuItems.Add(new MenuItem(waitlistLV.FocusedItem.SubItems[3].Text + ": View Billing", eh));
                        cm.MenuItems.Add(new MenuItem(waitlistLV.FocusedItem.SubItems[3].Text + ": View Records", eh));
                        cm.MenuItems.Add(new MenuItem("View Schedule", eh));
                        cm.MenuItems.Add("-");
                        cm.MenuItems.Add(new MenuItem("Set Priority High", eh));
                        cm.MenuItems.Add(new MenuItem("Set Priority Normal", eh));
                        cm.MenuItems.Add(new MenuItem("Set Priority Low", eh));

                        WaitlistEntry wlEntry = (WaitlistEntry)waitlistLV.FocusedItem.Tag;
                        // The entry is stored on the menu itself so that contMenu can reach it
                        // from the clicked item's parent.
                        cm.Tag = wlEntry;
                        cm.Show(this.waitlistLV, e.Location);
                    }
            }
        }

        /// <summary>
        /// Opens the patient, billing, records or schedule window for the entry's patient, or sets
        /// the entry's priority. A priority change is saved to the database and the list is
        /// reloaded so the row color changes.
        /// </summary>
        private void contMenu(object sender, EventArgs e)
        {
            WaitlistEntry wlEntry = (WaitlistEntry)((MenuItem)sender).Parent.Tag;
            try
            {
                int index = ((MenuItem)sender).Index;
                if (index == 0) admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.Patient, wlEntry.acctid));
                else if (index == 1) admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.Invoice, wlEntry.acctid));
                else if (index == 2) admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.PtMr, wlEntry.acctid));
                else if (index == 3) admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.Schedule, wlEntry.acctid));
                else if (index == 5) wlEntry.priority = WaitlistEntry.Priority.High;
                else if (index == 6) wlEntry.priority = WaitlistEntry.Priority.Normal;
                else if (index == 7) wlEntry.priority = WaitlistEntry.Priority.Low;

                if (index == 5 || index == 6 || index == 7)
                {
                    admin.updateWaitlistEntry(wlEntry);
                    reload();
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
