/*
 * Schedules appointments for an admin object: it searches for open template slots, passes queries
 * through to Data, and saves appointments with change logging and external sync. updateSched saves
 * through Data.createSchedule and then compares the new copy with the old one field by field. For
 * each difference it sends a schedsync notification and writes an appointment log. For a patient
 * who is signed in or newly signed out today, it calls updateRDX. updateRDX reads the settings
 * lazily and caches them in _rdx_settings and _rdx_installed, posts the patient and queue states
 * through RDX, and on sign-in writes an HL7 order file through saveORM_Message. The store number
 * is padded once and cached in _storenum, so the queue patient id and the HL7 patient id share the
 * same prefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Net.NetworkInformation;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

using normeto.opti.utilities;
using normeto.opti.allscript;
using normeto.opti.aims;
using normeto.opti.topconrdx;

using normeto.opti.uts;

using NORMETO.VSP.Interface;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using HL7Listener;
using System.Text.RegularExpressions;

namespace normeto.libs {
	public partial class NORMETOAdmin : IAdmin {
        #region canded create methods
        /// <summary>
        /// Walks up to 31 consecutive days from date. For each day listed in days, it takes the
        /// employee's working blocks and gathers the non-cancelled, non-deleted schedules that
        /// start inside them. It returns fresh Schedule copies of event templates (acctid 1 with
        /// apptType.TypeID_Sched) that start in a requested interval and are not overlapped by a
        /// regular appointment. date must have a value. alWrap is reassigned by Data.getScheds on
        /// each examined day, so the caller receives the wrapper from the last examined day.
        /// </summary>
        public Schedule[] getSearchTemplates(Employee emp, DateTime? date, ScheduleApptType apptType, System.Collections.Generic.List<DayOfWeek> days, int locid, NORMETOTimeSpan[] times, out AuditLog_RecordAction.AddWrapper alWrap) {
            alWrap = null;
			EmpSched.Mode mode = EmpSched.Mode.Schedule;
            // Starts one day early because the loop advances before use, so the first pass
            // examines date itself; e.g. date Monday the 5th gives dt Sunday the 4th, and the
            // first iteration checks Monday the 5th.
            DateTime dt = date.Value.AddDays(-1);
            List<Schedule> res = new List<Schedule>(10);
            // When the employee's schedAppts flag is false the loop never runs and an empty array
            // is returned.
            if(emp.schedAppts)
            for(int i=0;i<31;++i) {
                dt=dt.AddDays(1);
                if(!days.Contains(dt.DayOfWeek)) continue;
                // DayOfWeek casts to 0 for Sunday through 6 for Saturday, and this index selects
                // the weekday entry in each EmpSched's dayxmls.
                int daynum = (int)dt.DayOfWeek;
                List<EmpSchedDay> dayScheds = data.getDayEmpScheds(emp.empid, dt, dt, locid, mode).ToList();
                // Day-specific schedule records win; the recurring EmpSched patterns are consulted
                // only when no day record exists for this date, and a pattern is used only if its
                // entry for this weekday has content.
                if(dayScheds==null || dayScheds.Count==0) { 
                    EmpSched[] sched = data.getEmpScheds(emp.empid, dt, dt, locid, mode);
                    foreach(EmpSched sch in sched) {
                        if(sch.dayxmls[daynum]==null || sch.dayxmls[daynum].Length==0) continue;
                        dayScheds.Add(sch.getDay(dt));
                    }
                }
                List<Schedule> scheds=new List<Schedule>();
                // Loads every schedule for this employee, date and location once per day, so the
                // per-block filters below run in memory.
                List<Schedule> allscheds = Data.getScheds(dt, emp.empid, 0, locid, out alWrap).ToList();
                foreach(EmpSchedDay sd in dayScheds) {
                    DateTime? start = sd.getsTime();
                    DateTime? end = sd.geteTime();
                    // Blocks lacking either a start or an end time are ignored, so they contribute
                    // no slots.
                    if(!start.HasValue || !end.HasValue) continue;
                    // A schedule belongs to a block when its start time of day lies within the
                    // block, inclusive at both ends; a schedule inside two overlapping blocks is
                    // added twice.
                    if(allscheds.Any(s => (s.time.Value.TimeOfDay>=start.Value.TimeOfDay && s.time.Value.TimeOfDay<=end.Value.TimeOfDay && !s.cancelled && !s.deleted)))
                        scheds.AddRange(allscheds.Where(s => (s.time.Value.TimeOfDay>=start.Value.TimeOfDay && s.time.Value.TimeOfDay<=end.Value.TimeOfDay && !s.cancelled && !s.deleted)));
                }
                // Duplicates from overlapping blocks are dropped according to Schedule's equality.
                // The remaining schedules are split into event templates (acctid 1 of the searched
                // type) and regular appointments (any acctid other than 1), so acctid 1 schedules
                // of other types land in neither list.
                scheds=scheds.Distinct().ToList();
                //use end checks as these events will end early
                List<Schedule> eventScheds=scheds.Where(s => (s.acctid==1 && s.Typec==apptType.TypeID_Sched)).ToList();
                List<Schedule> regularScheds=scheds.Where(s => (s.acctid!=1)).ToList();
                foreach(Schedule template in eventScheds) {
                    // The template must start inside at least one requested interval, inclusive;
                    // with 09:00–12:00 a template at 12:00 passes and one at 12:05 is skipped.
                    if(!times.Any(t => (template.time.Value.TimeOfDay>=t.intervalStart && template.time.Value.TimeOfDay<=t.intervalEnd))) continue;
                    // A regular appointment blocks the template if it starts in [template start,
                    // template end) or starts at or before the template and ends after its start.
                    // E.g. with a template at 10:00 for 30 minutes, a 10:15 appointment blocks it,
                    // while a 09:30 appointment of 30 minutes ends at exactly 10:00 and does not.
                    if(regularScheds.Any(a => (a.time.Value.TimeOfDay>=template.time.Value.TimeOfDay && a.time.Value.TimeOfDay<template.time.Value.AddMinutes(template.duration).TimeOfDay) || (a.time.Value.TimeOfDay<=template.time.Value.TimeOfDay && a.time.Value.AddMinutes(a.duration).TimeOfDay>template.time.Value.TimeOfDay)))
                        continue;
                    //only show selectable times and ignore double-booked stuff
                    res.Add(new Schedule() { empid = emp.empid, date=template.date, time=template.time, duration=template.duration, Typec=template.Typec });
                }
                // res began with capacity 10, so the search stops after the day in which Count
                // exactly reaches the capacity. If one day pushes Count past it, e.g. 8 plus 3
                // gives 11, the list grows, the capacity becomes 20, and the search continues.
                if(res.Count==res.Capacity) break;
            }
			return res.ToArray();
        }
        #endregion
        #region create methods
        /// <summary>
        /// These members hand the request straight to Data with no extra filtering or logging.
        /// </summary>
        public Schedule[] getFuturePatientScheds() {
            return Data.getFuturePatientScheds();
        }
        public Schedule[] getSchedsWithBadTABNotes() {
            return Data.getSchedsWithBadTABNotes();
        }
        public Patient[] getPatientsWithBadTABNotes() {
            return Data.getPatientsWithBadTABNotes();
        }
        public Schedule[] getSkippedScheds() {
            // Skipped schedules come first and skipped events follow in the same array.
            List<Schedule> l = new List<Schedule>(Data.getSkippedScheds());
            l.AddRange(Data.getSkippedEvents());
            return l.ToArray();
        }
        /// <summary>
        /// True when Data returns at least one record for this schedid matching the status text.
        /// The enum is converted with Schedule.statusString because Data matches on the string;
        /// this overload passes null where the next one passes d.
        /// </summary>
        public Boolean getStatusChanged(Schedule a, Schedule.SchedStatus status) {
            String status_str = Schedule.statusString(status);
            Schedule[] scheds = Data.getStatusChangedScheds(status_str, a.schedid, null);
            return scheds.Length>0;
        }
        public Boolean getStatusChanged(Schedule a, Schedule.SchedStatus status, DateTime d) {
            String status_str = Schedule.statusString(status);
            Schedule[] scheds = Data.getStatusChangedScheds(status_str, a.schedid, d);
            return scheds.Length>0;
        }
        public Schedule[] getDeletedScheds(DateTime d) {
            return Data.getDeletedScheds(d);
        }
        public Schedule[] getCanceledScheds(DateTime d) {
            return Data.getCanceledScheds(d);
        }
        public Schedule[] getWSupdates(DateTime d) {
            return Data.getWSupdates(d);
        }
        public int createPatientWS(Patient pat) {
            return Data.createPatWS(pat);
        }
        public bool updatePatientEppointId(Patient p) {
            return Data.updatePatientEppointId(p.acctid, p.eppointid);
        }
        /// <summary>
        /// The user log entry is written before the update, so it is recorded whether or not
        /// Data.updatePatWS succeeds.
        /// </summary>
        public bool updatePatientWS(Patient pat) {
            addUserLog(LogCategory.Patient, LogDetail.Update, null, LogSpec.Patient, pat.getAcctid());
            bool res = Data.updatePatWS(pat);
            return res;
        }
        #endregion
        #region core calls
        public Schedule[] getWeeklyMissingScheds(DateTime? dt, int locid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            // Covers dt through dt plus 6 days, seven calendar days, e.g. Monday the 1st to Sunday
            // the 7th. dt.Value throws on null, while getWeeklySchedule below substitutes
            // DateTime.MinValue.
            return Data.getAllMissingScheds(dt, dt.Value.AddDays(6), locid, out alAddWrap);
        }
        public Schedule[] getWeeklySchedule(DateTime? dt, int empid, int locid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getAllScheds(dt, dt.GetValueOrDefault().AddDays(6), empid, locid, out alAddWrap);
        }
        /// <summary>
        /// Normalises the appointment and saves it through Data.createSchedule. On Failed or
        /// Conflict it stops there. Otherwise it logs and syncs each changed field against old,
        /// pushes RDX states for today's sign-ins and sign-outs, and may prompt to clear a matching
        /// waitlist entry. Every save that passes the early return reports Success.
        /// </summary>
        public UpdateStatus updateSched(Schedule sched, Schedule old,  bool ignoreHl7Sync, bool allowPrompts, bool ignoreLastModified = false) {
            // newSched is captured before the save because afterwards schedid alone can no longer
            // tell a new appointment from an existing one.
            bool newSched = false;
            if(sched.schedid==0) { // call to Data.createSchedule may change this schedid property
                addUserLog(LogCategory.Appointment, LogDetail.New, DataBean.validateDate(sched.date)+" at "+DataBean.validateTime(sched.time), LogSpec.Patient, sched.acctid);
                newSched = true;
            } else {
                addUserLog(LogCategory.Appointment, LogDetail.Update, DataBean.validateDate(sched.date)+" at "+DataBean.validateTime(sched.time), LogSpec.Patient, sched.acctid);
            }
            // status_xml is made non-null so the XML helpers and the string concatenation below
            // always operate on a string.
            if(sched.status_xml == null) sched.status_xml = "";
            
            // Fills tags t1 to t4 of status_xml from the admit reason (code, description, class,
            // code system). A tag that already exists is updated in place, while each missing tag
            // is built into b and appended once, after all four checks.
            if (sched.admitReasonCode != null && !string.IsNullOrEmpty(sched.admitReasonCode.CodeStr)) {
                
                StringBuilder b = new StringBuilder();
                if(CNIcomponent.getStrFromXML(sched.status_xml, "t1") == null)
                    b.Append(sched.admitReasonCode.CodeStr).Append(CNIcomponent.makexml(sched.admitReasonCode.CodeStr, "t1")).ToString();
                else
                    sched.status_xml = CNIcomponent.updateXML(sched.status_xml, "t1", sched.admitReasonCode.CodeStr);
                if(CNIcomponent.getStrFromXML(sched.status_xml, "t2") == null)
                    b.Append(sched.admitReasonCode.CodeStr).Append(CNIcomponent.makexml(sched.admitReasonCode.Description, "t2")).ToString();
                else
                    sched.status_xml = CNIcomponent.updateXML(sched.status_xml, "t2", sched.admitReasonCode.Description);
                if(CNIcomponent.getStrFromXML(sched.status_xml, "t3") == null)
                    b.Append(sched.admitReasonCode.CodeStr).Append(CNIcomponent.makexml(sched.admitReasonCode.codeClass, "t3")).ToString();
                else
                    sched.status_xml = CNIcomponent.updateXML(sched.status_xml, "t3", sched.admitReasonCode.codeClass);

                if(CNIcomponent.getStrFromXML(sched.status_xml, "t4") == null)
                    b.Append(sched.admitReasonCode.CodeStr).Append(CNIcomponent.makexml(sched.admitReasonCode.CodeSystem, "t4")).ToString();
                else
                    sched.status_xml = CNIcomponent.updateXML(sched.status_xml, "t4", sched.admitReasonCode.CodeSystem);
                // b is non-empty only when at least one of the four tags was missing.
                if(b.ToString() != "")
                    sched.status_xml += b.ToString();
            }


            if(sched.easyappt_xml == null)
                sched.easyappt_xml = "";

            // Sign-out clears the room and stamps the time, so the room check that follows is
            // skipped because currentRoom is now null.
            if(sched.signedout) {
                sched.currentRoom = null;
                sched.currentRoomTime = DateTime.Now;
            }
            // The room time restarts when a room is set and either no time is recorded yet or the
            // room differs from the old copy's room.
            if(!String.IsNullOrEmpty(sched.currentRoom) && 
                (!sched.currentRoomTime.HasValue || (old!=null && old.currentRoom!=sched.currentRoom)))
                sched.currentRoomTime = DateTime.Now;
            // An existing createdDate from the old copy is carried over; only when neither copy
            // has one does the save time become the creation date.
            if(!sched.createdDate.HasValue && old!=null)
                sched.createdDate = old.createdDate;
            if(!sched.createdDate.HasValue)
                sched.createdDate = DateTime.Now;
            
            // Returning on Failed or Conflict keeps logs, sync calls, RDX and the waitlist prompt
            // from acting on an appointment that was not stored.
            UpdateStatus uus = Data.createSchedule(sched, ignoreHl7Sync, ignoreLastModified);
            if(uus==UpdateStatus.Failed || uus==UpdateStatus.Conflict) return uus;

            // ps and po record whether this save moves the appointment into signed-in or
            // signed-out. For a new appointment, the current flags count as transitions.
            bool ps = false;
            bool po = false;

			// A new appointment gets one schedsync add and one New log entry carrying its date,
			// time and status; no per-field comparison is done.
			if(newSched) {
                if(schedsync!=null) schedsync.appointmentAdd(sched);
				addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.New, DataBean.validateDate(sched.date)+" at "+DataBean.validateTime(sched.time)+" "+sched.getSchedStatusStr());
                if(sched.signedin) ps = true;
                if(sched.signedout) po = true;
			} else if(old!=null) {
				if(old.acctid!=sched.acctid) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Patient);
					addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Patient, old.acctid+" to "+sched.acctid);
                    // Only account ids above 1 get a user log entry, so a change from or to
                    // account 0 or 1 is logged just on the other patient.
                    if(old.acctid>1) addUserLog(LogCategory.Appointment, LogDetail.Change, "to "+sched.acctid, LogSpec.Patient, old.acctid);
                    if(sched.acctid>1) addUserLog(LogCategory.Appointment,LogDetail.Change, "from "+ old.acctid, LogSpec.Patient, sched.acctid);
                }
				// Dates are compared by calendar day only, and a null date counts as DateTime's
				// default value.
				if(!old.date.GetValueOrDefault().Date.Equals(sched.date.GetValueOrDefault().Date)) {
					if(!old.date.GetValueOrDefault().Date.Equals(sched.date.GetValueOrDefault().Date)) {
                        if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Date);
						addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Date, displayDate(sched.date));
					}
				}
                if(!old.time.GetValueOrDefault().TimeOfDay.Equals(sched.time.GetValueOrDefault().TimeOfDay)) {
                    if(!old.time.GetValueOrDefault().TimeOfDay.Equals(sched.time.GetValueOrDefault().TimeOfDay)) {
                        if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Time);
                        addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Time, displayTime(sched.time));
                    }
                }
                if(!areEqual(old.alerts, sched.alerts)) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Alerts);
                    addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Alerts, sched.alerts);
                }
				if(old.duration!=sched.duration) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Duration);
					addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Duration, sched.duration.ToString());
				}
				if(old.empid!=sched.empid) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Employee);
					if(!String.IsNullOrEmpty(sched.initals))
						addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Employee, sched.initals);
					else
						{ string s = getEmployee(sched.empid).first+" "+getEmployee(sched.empid).last; addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Employee, s); }
				}
                if(old.deleted!=sched.deleted) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Deleted);
                    addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Deleted, displayYesNo(sched.deleted));
                }
                if(old.externalid!=sched.externalid) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.ExternalID);
                    addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.ExternalID, sched.externalid.ToString());
                }
                if(old.flag!=sched.flag) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Flag);
                    addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Flag, displayYesNo(sched.flag));
                }
                // The room change is logged only when at least one side is non-empty, so null
                // versus "" is ignored. '>' in room names is replaced so that " > " stays the only
                // separator between the old and new values.
                if((!String.IsNullOrEmpty(old.currentRoom) || !String.IsNullOrEmpty(sched.currentRoom)) && old.currentRoom!=sched.currentRoom) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Room);
                    addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Room, (old.currentRoom!=null ? old.currentRoom.Replace('>', ')') : " ")+" > "+(sched.currentRoom!=null ? sched.currentRoom.Replace('>', ')') : " "));
                }
                // Billing codes are compared through their string form, so a difference in that
                // string counts as a change.
                if(!Schedule.getBillingCodesStr(old).Equals(Schedule.getBillingCodesStr(sched))) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.BillCodes);
                    addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.BillCodes, Schedule.getBillingCodesStr(sched));
                }
				if(old.getSchedStatus()!=sched.getSchedStatus()) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Status);
					addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Status, sched.getSchedStatusStr());
				}
				if(old.leftMessage!=sched.leftMessage) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.LeftMessage);
					addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.LeftMessage, displayYesNo(sched.leftMessage));
				}
				if(!string.Equals(old.notes, sched.notes)) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Notes);
					addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Notes, sched.notes);
				}
				if(old.reschedid!=sched.reschedid) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Recurring);
					addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Recurring, sched.reschedid.ToString());
				}
				if(old.Typec!=sched.Typec) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Type);
					addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Type, sched.Typec.ToString());
				}
				if(old.yearOut!=sched.yearOut) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.YearOut);
					addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.YearOut, displayYesNo(sched.signedout));
				}
                if (old.flag2 != sched.flag2) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Flag2);
                    addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Flag2, displayYesNo(sched.flag2));
                }
                // Like the room check, a referral going between null and "" is not treated as a
                // change.
                if((!String.IsNullOrEmpty(old.referral) || !String.IsNullOrEmpty(sched.referral)) && !string.Equals(old.referral, sched.referral)) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Referral);
                    addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Referral, sched.referral);
                }
                // Diffs the marketing id lists. E.g. old {2,5} and new {5,7} log "2 Removed ...",
                // then id 5's old > new value if that text differs, then "7 Added ...".
                if((!String.IsNullOrEmpty(old.marketing) || !String.IsNullOrEmpty(sched.marketing)) && !string.Equals(old.marketing, sched.marketing)) {
                    if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.Marketing);
                    int[] oldvals = SchedMarketing.getMarketIds(old.marketing);
                    int[] newvals = SchedMarketing.getMarketIds(sched.marketing);
                    foreach(int i in oldvals) {
                        if(!newvals.Contains(i)) addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Marketing, i+" Removed "+SchedMarketing.getMarketValue(i, old.marketing));
                        else {   string oldstring=SchedMarketing.getMarketValue(i, old.marketing); string newstring=SchedMarketing.getMarketValue(i, sched.marketing);
                            if(!string.Equals(oldstring, newstring)) addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Marketing, oldstring+" > "+ newstring); }
                    } foreach(int i in newvals) if(!oldvals.Contains(i)) addApptLog(sched.schedid, sched.acctid, Schedule.ApptLogChange.Marketing, i+" Added "+SchedMarketing.getMarketValue(i, sched.marketing));
                }
                // A final NONE notification goes out for every existing appointment that has an
                // old copy, even when no field changed.
                if(schedsync!=null) schedsync.appointmentUpdate(sched, Schedule.ApptLogChange.NONE);

                // Only false-to-true changes count, so saving an already signed-in appointment
                // does not resend CHECK_IN.
                if(!old.signedin && sched.signedin) ps = true;
                if(!old.signedout && sched.signedout) po = true;
			}
			// RDX is updated only for patient accounts above 1, for an appointment dated today,
			// and when it is currently signed in or was signed out in this save.
			if(sched.acctid>1 && System.DateTime.Today.CompareTo(sched.date.Value.Date)==0 && (sched.signedin || po))
				updateRDX(sched, ps, po);

            // The waitlist is checked after every successful save. The prompt appears only when
            // allowPrompts is set, shows the first entry's notes, and deletes only that first
            // entry on Yes.
            List<WaitlistEntry> wl = selectWaitlistEntry(null, sched.acctid, sched.locid, 1);
            if(allowPrompts && ValneVo.NotNullOrEmpty(wl))
                if(MessageBox.Show("This patient selected in the appointment is in the Waitlist for this location. Would you like to remove them from the Waitlist, now that an appointment has been created for them?\n\nNotes: "+wl[0].notes, "Question", MessageBoxButtons.YesNo).Equals(DialogResult.Yes))
                    deleteWaitListEntry(wl[0]);
            return UpdateStatus.Success;
        }
        /// <summary>
        /// Reads the schedule page settings once and caches the installed flag. When RDX is not
        /// installed the settings are dropped; because _rdx_installed stays false, later calls
        /// return here without rereading anything.
        /// </summary>
        private void updateRDX(Schedule sched, bool signedin, bool signedout) {
            if(!_rdx_installed.HasValue) {
                _rdx_settings = readSchedPageDefs();
                _rdx_installed = getRDXinstalled(_rdx_settings);
            }
            if(!_rdx_installed.Value) {
                _rdx_settings = null;
                return;
            }
            // RDX6 holds a comma-separated list of employee ids; only appointments whose empid is
            // in that list are sent to RDX.
            String s = CNIcomponent.getStrFromXML(_rdx_settings, "RDX6");
            AuditLog_RecordAction.AddWrapper alw=null;
            // The patient is loaded before the RDX6 check because the HL7 worklist step at the end
            // needs it even when RDX posting is skipped.
            Patient pat = getPatient(sched.acctid, out alw);
            if(!String.IsNullOrEmpty(s)) {
                List<int> titleIds = new List<int>();
                String[] values = s.Split(',');
                foreach(String value in values)
                    titleIds.Add(int.Parse(value));
                if(titleIds.Contains(sched.empid)) { // only doctors will show up in RDX
                    try {
                        if(pat!=null) {
                            string token=admin.getINIData(INI_FID_Types.RDX);
                            // The client is built from the token kept in INI data plus settings
                            // RDX1, RDX2 and RDX4. The patient is registered under the padded
                            // store number before any queue state is sent.
                            RDX rdx = new RDX(token, CNIcomponent.getStrFromXML(_rdx_settings, "RDX1"), CNIcomponent.getStrFromXML(_rdx_settings, "RDX2"), CNIcomponent.getStrFromXML(_rdx_settings, "RDX4"));
                            normeto.opti.topconrdx.Patient p = rdx.addPatient(convertRDX(pat), storenumStr(_rdx_settings));

                            // Queue states are sent only after RDX returns the patient.
                            if(p!=null) {
                                List<String> queueState=new List<String>();
                                // Sign-in sends CHECK_IN and sign-out sends DONE. Otherwise the
                                // state mapped from the current room is sent, except a CHECK_IN
                                // just sent by the sign-in. E.g. signed in and placed in a room
                                // with no RDX name gives CHECK_IN again, which is skipped.
                                if(signedin) sendRDXState("CHECK_IN", sched, rdx, _rdx_settings);
                                if(signedout) sendRDXState("DONE", sched, rdx, _rdx_settings);
                                else {
                                    // The room definitions are read from INI data once and kept in
                                    // _rdx_roomXML for later saves.
                                    if(_rdx_roomXML==null)
                                        _rdx_roomXML = admin.getINIData(INI_FID_Types.Sched_Rooms);
                                    RoomInfo[] rm = RoomInfo.getRooms(_rdx_roomXML, sched.locid);
                                    String state = getRDXroomState(sched.currentRoom, rm);
                                    if(!String.IsNullOrEmpty(state)) {
                                        if(!signedin || !state.Equals("CHECK_IN")) sendRDXState(state, sched, rdx, _rdx_settings);
                                    }
                                }
                            }
                            // A refreshed token is written back to INI data, so the next RDX
                            // client starts with it.
                            if(rdx.tokenchanged && rdx.token!=null)
                                admin.writeINIData(INI_FID_Types.RDX, rdx.token.toJSON());
                        }
                    } catch(Exception ex) {
                        Logger.WriteError(ex);
                        CustomMessageBox.ShowBox("Unable to save in RDX", "Unable to Save in RDX");
                    }
                }
            }

            // if their schedule has turned status to CHECKED_IN
            if(signedin) saveORM_Message(sched, pat, getEmployee(sched.empid), _rdx_settings);
        }
        /// <summary>
        /// Builds an HL7 v2.5 ORM^O01 order (MSH, PID, NTE, PV1, IN1, ORC, OBR) and writes it as a
        /// .hl7 file in the worklist subfolder under rdxfolder. Missing employee names are filled
        /// with placeholder text on the Employee object passed in. Errors are logged and shown, not
        /// thrown.
        /// </summary>
        private void saveORM_Message(Schedule s, Patient p, Employee e, String sDefs) {
            try {
                Logger.Write("Saving to worklist");
                if(string.IsNullOrEmpty(e.last)) e.last= "RDX";
                if(string.IsNullOrEmpty(e.first)) e.first= "Doctor";
                // dt, precise to the second, serves as the placer and filler order numbers in ORC
                // and OBR. stime, precise to the minute, fills the visit and request times.
                String dt = DateTime.Now.ToString("yyyyMMddHHmmss");
                String stime = DateTime.Now.ToString("yyyyMMddHHmm");
                String storenum = storenumStr(sDefs);           
                // The PID patient id is the store number prefixed to acctid, e.g. "0042" and 1234
                // give "00421234", matching the id sendRDXState uses. A blank sex character is
                // sent as M.
                String msg = "MSH|^~\\&|GarteLix|RALNEDOR|IgGMachine|IgG|" + DateTime.Now.ToString("yyyyMMddHHmm") + "||ORM^O01|1041970042|T|2.5|||AL\r\n" +
                    "PID|1|3|" + storenum + p.acctid.ToString() + "||" + p.patient_last_name.ToUpper() + "^" + p.patient_first_name.ToUpper() + "^" + p.patient_middle_name.ToUpper() + "^^" + p.patient_title +
                        "||"+ (!p.birthday.HasValue ? "" : p.birthday.Value.ToString("yyyyMMdd")) + "|" +
                        (p.patient_sex==' '?'M': p.patient_sex).ToString() + "|||" + p.patient_address1 + "^" + p.patient_address2 + "^" + p.patient_city.ToUpper() + "^" + p.patient_state.ToUpper() + "^" + p.patient_zip + "|||||||66665^^^T\r\n" +
                    "NTE|1|P|Patient comment\r\n" +
                    "PV1|1|O|" + storenum + "^^^" + storenum + "||||9^" + e.last + "^" + e.first + "^V|||||||||||||||||||||||||||||||||||||" +
                                     stime + "\r\n" +
                    "IN1|1|1|1|MEDICARE CLAIMS|P.O.BOX 1465^^NASHVILLE^TN^37202|Pusher^Pencil^F|(800)342-8900X9998^^^^800^3428900^9998|Group 1|||||||MD|Sample^Insured|1|1921-10-12 00:00:00.000|1 Example Street^^Anytown^MA^00000||||||||||||N|||||151515151|||||||||||T\r\n" +
                    "ORC|NW|" + dt + "|" + dt + "||||||200301071459|0071^supruser^supruser||9^" + e.last + "^" + e.first + "^V\r\n" +
                    "OBR|1|" + dt + "|" + dt + "|005009^TeleHealth^L||" + stime + "|" + stime + "||||N|||||9^" + e.last + "^" + e.first + "^V|||||||||||^^^^^R\r\n";
                Logger.Write(msg);
                // The file name is stamped to the second, and the worklist folder is created on
                // first use before writing.
                String fileName = rdxfolder(sDefs) + "\\worklist\\pat" + DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss") + ".hl7";
                if(!Directory.Exists(rdxfolder(sDefs) + "\\worklist")) {
                    Directory.CreateDirectory(rdxfolder(sDefs) + "\\worklist");
                }
                Logger.Write(fileName);
                System.IO.File.WriteAllText(fileName, msg);
            } catch(Exception ex2) {
                Logger.WriteError(ex2);
                CustomMessageBox.ShowBox("Unable to save in RDX Worklist", "Unable to Save in RDX Worklist");
            }
        }
        /// <summary>
        /// Returns the RDX name of the first room whose name equals room and has a non-empty
        /// rdxName. Otherwise, including a null room or an empty room list, it falls back to
        /// CHECK_IN.
        /// </summary>
        public string getRDXroomState(String room, RoomInfo[] rm) {
            foreach(RoomInfo r in rm)
                if(String.Equals(r.name, room))
                    if(!String.IsNullOrEmpty(r.rdxName))
                        return r.rdxName;
            return "CHECK_IN";
        }
        /// <summary>
        /// Posts one queue entry. The appointment time is in round-trip "o" format with "Z"
        /// appended, the patient id is the store number plus acctid, and the store id is the raw
        /// RDX3 setting.
        /// </summary>
        private void sendRDXState(String state, Schedule s, RDX rdx, String sDefs) {
            Queue q = new Queue();
            q.appointmentDateTime = s.getDateTime().Value.ToString("o") + "Z";
            q.patientId = storenumStr(sDefs)+s.acctid.ToString();
            q.state = state;
            q.transactionDateTime = DateTime.Now;
            q.storeId = CNIcomponent.getStrFromXML(sDefs, "RDX3");
            rdx.addQueue(q);
        }
        /// <summary>
        /// Left-pads RDX3 with zeros to at least four characters, e.g. "42" gives "0042" and
        /// "12345" stays as is, and caches the result. A missing RDX3 returns "NONE" without
        /// caching, so the lookup is retried on the next call.
        /// </summary>
        private String storenumStr(String sDefs) {
            if(_storenum==null) {
                String s = CNIcomponent.getStrFromXML(sDefs, "RDX3");
                if(s==null) return "NONE";
                while(s.Length<4) s="0"+s;
                _storenum=s;
            }
            return _storenum;
        }
        #endregion
    }
}
