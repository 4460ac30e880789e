using System;

using System.Collections.Generic;
using System.Text;
using normeto.opti.utilities;
using System.ComponentModel;

namespace normeto.libs
{
  /// <summary>
  /// Summary description for datalib.
  /// </summary>
  public partial class DataBean
  {
    public Userlog[] getUserLog(DateTime? sdate, DateTime? edate, String station, int user, int security, int acctid, int[][] nums, String xml, BackgroundWorker bw, int maxreturn = 5000)
    {
      List<Userlog> ull = new List<Userlog>();
      int logsLength = 0;
      int.TryParse(Userlognum, out logsLength);

      // z=0 reads the current user_log table; z=1..logsLength read the archive tables user_log1,
      // user_log2 and so on. If Userlognum does not parse, logsLength stays 0 and only the current
      // table is searched.
      for (int z = 0; z <= logsLength; z++)
      {
        try
        {
          if (bw != null)
          {
            if (bw.CancellationPending)
              break;
            // The percent is left off when there are no archive tables, so there is no division by
            // zero. Example: z=2 of logsLength=4 reports "50%".
            bw.ReportProgress(0, (((logsLength == 0) ? string.Empty : ((int)((((double)z) / logsLength) * 100.0)).ToString() + "%") + " Searching User Log Table:" + z.ToString()));
          }
          String num = "";
          if (z != 0)
            num += z.ToString();//num will equal "" unless on the archived recordss

          System.Text.StringBuilder query = new System.Text.StringBuilder("select logid,day,time,action,subaction,empid,computer,notes,acctid,warn from user_log" + num);
          if ((sdate != null) || (station != null) || (user != -1) || (security != 0) || ((acctid != 0) || (nums != null)))
          {
            query.Append(" where ");
            if (sdate != null)
            {
              // Every condition ends with " and" so the last one can be cut off once the clause is
              // complete.
              query.Append(" day>=").Append(validateDate(sdate)).Append(" and day<=").Append(validateDate(edate)).Append(" and");
            }
            if (station != null)
            {
              query.Append(" computer=").Append(validateStr(station)).Append(" and");
            }
            if (user > 0)
            {
              query.Append(" empid=").Append(user).Append(" and");
            }
            if (security != 0)
            {
              //the 4 means warn greater than 1
              if (security == 4)
              {
                query.Append(" warn>1 and");
              }
              else
              {
                query.Append(" warn=").Append(security).Append(" and");
              }
            }
            if (acctid != 0)
            {
              query.Append(" acctid=").Append(acctid).Append(" and");
            }
            if (nums != null)
            {
              query.Append(" (");
              // Each pair is written as "action=x and subaction=y", joined by "or". "and" binds
              // tighter than "or", so each pair stays grouped inside the parentheses. Every
              // nums[i] needs at least two elements.
              for (int i = 0; i < nums.Length; i++)
              {
                query.Append(" action=").Append(nums[i][0]).Append(" and subaction=").Append(nums[i][1]).Append(" or");
              }
              //remove the last or
              query.Length = query.Length - 3;
              query.Append(')');
            }
            else
            {
              // Without a nums group, this drops the trailing " and" (4 characters). With a group,
              // the last " and" is kept, because "(" follows it.
              query.Length = query.Length - 4;
            }
            if (xml != null)
            {
              // This is a prefix match on notes. Backslashes and single quotes are doubled for the
              // MySQL string literal. It sits inside the filtered branch, so with no other filter
              // set the notes match is not added.
              query.Append(" and notes like '").Append(xml.Replace("\\", "\\\\").Replace("'", "''")).Append("%'");
            }
          }
          query.Append(" order by day desc, time desc");

          DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());

          // An empty or unreadable table just moves on to the next one. Any exception for a table
          // is logged and the loop continues.
          if ((dr == null) || !dr.Read())
          {
            DatabaseReader.close(dr);
            continue;
          }

          // The cap is applied per table while reading and again on the running total afterwards.
          // The total can therefore pass maxreturn. Example: with 5000, a first table giving 4999
          // rows and a second giving 5000 returns 9999.
          List<Userlog> ullTemp = new List<Userlog>();

          do
          {
            Int64 id = dr.GetInt64(0);
            DateTime? date = getDate(dr, 1);
            DateTime? time = getTime(getString(dr, 2));
            int act = 0;
            // The action column is read as text and parsed. A value that is not a number leaves
            // act at 0.
            try
            {
              String act1 = dr.getString(3);
              int.TryParse(act1, out act);
            }
            catch (Exception)
            {
            }
            int subact = dr.GetInt32(4);
            int emp = dr.GetInt32(5);
            String user1 = getString(dr, 6);
            String computer = getString(dr, 7);
            acctid = dr.GetInt32(8);
            Int16 s = dr.GetInt16(9);
            ullTemp.Add(new Userlog(id, date, time, user1, emp, act, subact, s, acctid, computer));
            if (ullTemp.Count >= maxreturn)
            {
              break;
            }

          } while (dr.Read());
          dr.Close();

          // Once the cap is reached, the remaining tables are not searched. Earlier tables
          // (current first, then archives in order) take precedence.
          ull.AddRange(ullTemp);
          if (ull.Count >= maxreturn)
          {
            break;
          }
        }
        catch (Exception e)
        {
          Logger.WriteError(e);
        }
      }

      // The else belongs to the inner if. The limit message is shown whenever the result reached
      // maxreturn.
      if (bw != null)
        if (ull.Count < maxreturn)
          bw.ReportProgress(0, "");
        else
          bw.ReportProgress(0, "Report Limited due to too many items being returned.");

      return ull.ToArray();
    }

    /// <summary>
    /// Both null and empty become the SQL literal '' rather than being passed to validateStr.
    /// </summary>
    public static string validateStrNotNull(string val)
    {
      if (string.IsNullOrEmpty(val))
        return "''";
      return validateStr(val);
    }

    #region create Schedule methods

    /// <summary>
    /// createSchedule - used by Practice Management and the Schedule Grid to create an Appointment
    /// * sets schedid to new appointment schedid for in-memory schedule
    /// </summary>
    /// <param name="sched"></param>
    /// <returns>-1 - failed, 0 - success, 1 - conflict</returns>
    public NORMETOAdmin.UpdateStatus createSchedule(Schedule sched, bool ignoreHl7Sync, bool ignoreLastModified)
    {
      bool result = false;
      try
      {
        DateTime now = NORMETOClock.getNow();

        if (sched.schedid == 0)
        {
          if (sched.createdDate == null)
          {
            sched.createdDate = NORMETOClock.getNow();
          }

          //add to db
          string query = "insert into appts ( " + getAppointmentStr() + ") values (0," +
                sched.acctid + ',' + sched.empid + ',' + validateDate(sched.date) + ',' + validateTime(sched.time) + ',' + validateStr(sched.writeXML()) + ','
                + getBool(sched.showed) + ',' + getBool(sched.signedin) + ',' + sched.reschedid + "," + getBool(sched.signedout) + "," + getBool(sched.leftMessage)
                + ",0," + sched.externalid + ',' + sched.locid + ',' + validateStr(sched.dischargeDisposition) + ',' + validateStr(sched.currentRoom) + ',' + validateDateTime(sched.currentRoomTime) + ',' + validateDateTime(sched.createdDate) + "," + validateDateTime(now) + ',' + validateStr(sched.SYEhash) + ')';
          // The values above must stay in the column order of getAppointmentStr. leftMessage goes
          // to yearout, externalid to eppointid, the literal 0 to deleted, and now to
          // last_updated. Anything other than exactly one inserted row is treated as failure.
          int ret = SqlHandler.MainDatabaseHandler().runUpdate(query);
          if (ret != 1)
          {
            return NORMETOAdmin.UpdateStatus.Failed;
          } //db error

          //need to get the schedid of new schedule, select on xml, acctid, locid, and date
          string query1 = "select max(schedid) from appts where xml=" + validateStr(sched.writeXML()) + " and acctid=" + sched.acctid + " and locid=" + sched.locid + " and mdate=" + validateDate(sched.date) + " and mtime=" + validateTime(sched.time);
          // The insert returns no id, so the new row is found again by its xml, acctid, locid,
          // date and time. max picks the highest schedid when identical rows exist.
          DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query1);
          if ((dr == null) || !dr.Read())
          {
            DatabaseReader.close(dr);
            return NORMETOAdmin.UpdateStatus.Failed;
          }
          sched.schedid = dr.GetInt32(0);
          // The same now was written to last_updated by the insert, so a later update of this
          // object matches the optimistic check.
          sched.lastModifiedDate = now;
          dr.Close();

          // The audit insert is written only after schedid is known, so the entry carries the new
          // id.
          AuditLog_RecordAction.add(sched.acctid, sched.schedid, "appts", 0, query, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.Appointment, NORMETOAdmin.DataActionType.Insert, null, sched);
          result = true;
        }
        else
        {
          Schedule origSched = null;
          AuditLog_RecordAction.AddWrapper alAddWrap = null;
          bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
          // The stored row is read before the update only when audit logging is on. It is the
          // "before" image for the audit entry.
          if (auditLogIsEnabled)
            origSched = getSched(sched.schedid, out alAddWrap);

          //sched exists, update it
          sched.saved = true;
          // Optimistic concurrency: unless ignoreLastModified is set, the row is only updated if
          // last_updated still equals the value this copy was loaded or saved with. If the row was
          // changed elsewhere in between, no row matches and the result is Conflict.
          string query = "update appts set acctid=" + sched.acctid + ", empid=" + sched.empid + ", mdate=" + validateDate(sched.date) + ",mtime=" + validateTime(sched.time) +
              ",xml=" + validateStr(sched.writeXML()) + ",si=" + getBool(sched.signedin) + ",showed=" + getBool(sched.showed) + ",reschedid=" +
              sched.reschedid + ",signedout=" + getBool(sched.signedout) + ",yearout=" + getBool(sched.leftMessage) + ",last_updated=" + validateDateTime(now) + ",eppointid=" +
              sched.externalid + ",deleted=" + getBool(sched.deleted) + ",locid=" + sched.locid + ",discharge_disp=" + validateStr(sched.dischargeDisposition) + ",room=" + validateStr(sched.currentRoom) + ", roomtime=" + validateDateTime(sched.currentRoomTime)
              + ", hash=" + validateStr(sched.SYEhash)
              + "  where schedid=" + sched.schedid
              + (ignoreLastModified ? "" : " and last_updated=" + validateDateTime(sched.lastModifiedDate));

          int x = SqlHandler.MainDatabaseHandler().runUpdate(query);
          if (x == 0)
            return NORMETOAdmin.UpdateStatus.Conflict; //conflict

          // Keeps the in-memory stamp equal to the last_updated just written, so the next save of
          // this same object passes the check above.
          sched.lastModifiedDate = now;
          result = x == 1;

          if (auditLogIsEnabled && result && origSched != null)
          {
            List<int> acctIdList = null;
            // The audit entry lists both the old and the new patient when the appointment moved
            // between patients. Ids of 0 or less are not listed.
            if (origSched.acctid > 0)
              ValneVo.Add(ref acctIdList, origSched.acctid);
            if (sched.acctid > 0 && !sched.acctid.Equals(origSched.acctid))
              ValneVo.Add(ref acctIdList, sched.acctid);

            AuditLog_RecordAction updateAction = new AuditLog_RecordAction(sched.acctid, acctIdList, false, sched.schedid, null, "appts", 0, query, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.Appointment, NORMETOAdmin.DataActionType.Update, false, null, origSched
                                    , sched);
            AuditLog_RecordAction.add(updateAction);
          }
        }
        //add a notification for the hl7 listener if there is a patient present
        if (!ignoreHl7Sync && result && sched.acctid > 0)
        {
          List<HIESystem> hieSystemListToLimit = null;
          //only sync out current hie systems if the patient is currently signed in, otherwise sync to all hie systems, in case patient is being rescheduled while in practice management which can cause FHS conflict even if signed out
          if (sched.signedin)
            ValneVo.InsertListIntoSortedList(ref hieSystemListToLimit, HIESystem.Main1HieSystemsList, HIESystem.CompareHie(), false);
          updatePatHL7Notifier(sched.acctid);
          NORMETOAdmin.hl7SyncPatient(sched.acctid, HL7Action.ActionType.Update, hieSystemListToLimit);
        }
      }
      catch (Exception)
      {
      }
      return NORMETOAdmin.UpdateStatus.Success;
    }

    /// <summary>
    /// createScheduleWS
    /// used for Booking spot holder and rescheduled appointments from siteclarity, a new appointment is inserted as a spot holder and then updated with the full appointment
    /// </summary>
    /// <param name="sched"></param>
    /// <returns></returns>
    public bool createScheduleWS(Schedule sched)
    {
      try
      {

        DateTime now = NORMETOClock.getNow();
        // New appointments are inserted as a 'Spot Holder' row first. They then fall through to
        // the same full update as existing ones.
        if (sched.schedid == 0)
        {
          if (sched.createdDate == null)
            sched.createdDate = now;
          sched.lastModifiedDate = now;

          //add to db
          string insertQuery = "insert into appts ( " + getAppointmentStr() + ") values (" + sched.schedid + ',' +
                          sched.acctid + ',' + sched.empid + ',' + validateDate(sched.date) + ',' + validateTime(sched.time) + ",'Spot Holder',"
                          + getBool(sched.showed) + ',' + getBool(sched.signedin) + ',' + sched.reschedid + "," + getBool(sched.signedout) + "," + getBool(sched.leftMessage)
                          + ",0," + sched.externalid + "," + sched.locid + "," + validateStr(sched.dischargeDisposition) + "," + validateStrNotNull(sched.currentRoom) + "," + validateDateTime(sched.currentRoomTime) + "," + validateDateTime(sched.createdDate) + "," + validateDateTime(sched.lastModifiedDate) + "," + validateStr(sched.SYEhash) + ")";
          int ret = SqlHandler.MainDatabaseHandler().runUpdate(insertQuery);
          if (ret == 0)
            return false; //db error

          //need to get the schedid of new schedule
          string query1 = "select schedid from appts where xml='Spot Holder' and acctid=" + sched.acctid + " and locid=" + sched.locid + " and mdate=" + validateDate(sched.date);
          DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query1);
          if ((dr == null) || !dr.Read())
          {
            DatabaseReader.close(dr);
            return false;
          }
          sched.schedid = dr.GetInt32(0);
          dr.Close();

          AuditLog_RecordAction.add(sched.acctid, sched.schedid, "appts", 0, insertQuery, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.Appointment, NORMETOAdmin.DataActionType.Insert, null, sched);
        }

        bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
        AuditLog_RecordAction.AddWrapper alAddWrap = null;
        Schedule origSched = null;
        if (auditLogIsEnabled)
          origSched = getSched(sched.schedid, out alAddWrap);

        //update the sched
        sched.lastModifiedDate = now;
        sched.saved = true;
        // This update has no last_updated condition, so it never reports a conflict. It also
        // stamps ws_updated. Unlike createSchedule, it leaves discharge_disp, room and roomtime as
        // they are.
        string query = "update appts set acctid=" + sched.acctid + ", empid=" + sched.empid + ", mdate=" + validateDate(sched.date) + ",mtime=" + validateTime(sched.time) +
            ",xml=" + validateStr(sched.writeXML()) + ",si=" + getBool(sched.signedin) + ",showed=" + getBool(sched.showed) + ",reschedid=" +
            sched.reschedid + ",signedout=" + getBool(sched.signedout) + ",yearout=" + getBool(sched.leftMessage) + ",last_updated=" + validateDateTime(sched.lastModifiedDate) + ",eppointid=" +
            sched.externalid + ",deleted=" + getBool(sched.deleted) + ",ws_updated=" + validateDateTime(now) + ",locid=" + sched.locid + ", hash=" + validateStr(sched.SYEhash)
            + " where schedid=" + sched.schedid;
        int x = SqlHandler.MainDatabaseHandler().runUpdate(query);

        if (auditLogIsEnabled && x == 1)
        {
          List<int> acctIdList = null;
          if (!sched.acctid.Equals(origSched.acctid))
            acctIdList = new List<int>() { origSched.acctid, sched.acctid };
          AuditLog_RecordAction updateAction = new AuditLog_RecordAction(sched.acctid, acctIdList, false, sched.schedid, null, "appts", 0, query, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.Appointment, NORMETOAdmin.DataActionType.Update, false, null, origSched, sched);
          AuditLog_RecordAction.add(updateAction);
        }

        // True only when exactly one row was updated.
        return (x == 1);

      }
      catch(Exception)
      {

      }
      return false;
    }
    #endregion

    #region query Schedule/Exam/Appointment methods
    #region query methods that don't read the result back and set some of the in memory schedule properties

    public Schedule[] getAllMissingScheds(DateTime? start, DateTime? end, int locid, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // The left join keeps appointments whose employee has no row, or whose row has a null xml.
      // Spot holders and deleted rows are left out. A locid of 0 means any location.
      StringBuilder query = new StringBuilder("select " + getAppointmentStr("a") + " from appts as a left join employees as e on e.empid=a.empid where a.mdate>=" + validateDate(start) + " and a.mdate<=" + validateDate(end) + " and a.xml!='Spot Holder' and e.xml is null and a.deleted=0");
      if (locid != 0)
        query.Append(" and locid=" + locid);
      query.Append(" order by a.mdate,a.mtime asc");
      return getScheds(query.ToString(), 0, null, out alAddWrap);
    }

    /// <summary>
    /// retrieve all schedules within the start and end date criteria with the optional criteria also specified
    /// </summary>
    /// <param name="start">optional</param>
    /// <param name="end">optional</param>
    /// <param name="empid">optional</param>
    /// <param name="locId">optional</param>
    /// <returns></returns>
    public Schedule[] getAllScheds(DateTime? start, DateTime? end, int empid, int? locid, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      return getAllScheds(start, end, default(int?), empid, locid, out alAddWrap);
    }

    /// <summary>
    /// retrieve all schedules within the start and end date criteria with the optional criteria also specified (new public method which has sync app compatibility)
    /// </summary>
    /// <param name="start">optional</param>
    /// <param name="end">optional</param>
    /// <param name="acctid">optional</param>
    /// <param name="empid">optional</param>
    /// <param name="locId">optional</param>
    /// <returns></returns>
    public Schedule[] getAllScheds(DateTime? start, DateTime? end, int? acctid, int? empid, int? locid, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      return getAllScheds(start, end, acctid, empid, locid, default(DateTime?), out alAddWrap);
    }

    /// <summary>
    /// retrieve all schedules within the start and end date criteria with the optional criteria also specified (new public method which has sync app compatibility)
    /// </summary>
    /// <param name="start">optional</param>
    /// <param name="end">optional</param>
    /// <param name="acctid">optional</param>
    /// <param name="empid">optional</param>
    /// <param name="locId">optional</param>
    /// <returns></returns>
    public Schedule[] getAllScheds(DateTime? start, DateTime? end, int? acctid, int? empid, int? locid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      return getAllScheds(start, end, acctid, empid, locid, default(DateTime?), default(DateTimeStartEnd), ignoreAuditLog, false, true, out alAddWrap);
    }

    /// <summary>
    /// retrieve all schedules within the start and end date criteria with the optional criteria also specified (new public method which has sync app compatibility)
    /// </summary>
    /// <param name="start">optional</param>
    /// <param name="end">optional</param>
    /// <param name="acctid">optional</param>
    /// <param name="empid">optional</param>
    /// <param name="locId">optional</param>
    /// <returns></returns>
    public Schedule[] getAllScheds(DateTime? start, DateTime? end, int? acctid, int? empid, int? locid, DateTime? lastUpdated, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      return getAllScheds(start, end, acctid, empid, locid, lastUpdated, default(DateTimeStartEnd), false, false, true, out alAddWrap);
    }

    /// <summary>
    /// Retrieve all schedules within the start and end date criteria with the optional criteria also specified.
    /// The conflict parameters can be used to find multple appointments at the same time that show up as 1 in the getSchedGrid method.
    /// Used for FHS Conflict Testing by the webs service, search by booking date for faster performance and will get results like 
    /// </summary>
    /// <param name="start">optional</param>
    /// <param name="end">optional</param>
    /// <param name="acctid">optional</param>
    /// <param name="empid">optional</param>
    /// <param name="locId">optional</param>
    /// <param name="lastUpdated">optional</param>
    /// <param name="conflictDtse">use to find exams that were merged into the grid view on Practice Management</param>
    /// <param name="useBookingDate">used to see how many appts were booked during the same time frame as the exam start/end</param>
    /// <returns></returns>
    public Schedule[] getAllScheds(DateTime? start, DateTime? end, int? acctid, int? empid, int? locid, DateTime? lastUpdated, DateTimeStartEnd conflictDtse, bool ignoreAuditLog, bool useBookingDate, bool ignoreDeleted, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      return getAllScheds(start, end, acctid, empid, locid, lastUpdated, conflictDtse, ignoreAuditLog, useBookingDate, ignoreDeleted, false, out alAddWrap);
    }

    public Schedule[] getAllScheds(DateTime? start, DateTime? end, int? acctid, int? empid, int? locid, DateTime? lastUpdated, DateTimeStartEnd conflictDtse, bool ignoreAuditLog, bool useBookingDate, bool ignoreDeleted, bool ignoreTemplates, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // Spot holder rows are always excluded here.
      StringBuilder query = new StringBuilder("select " + getAppointmentStr() + " from appts where xml!='Spot Holder'");
      string timeframeDateColumn = "mdate";
      // useBookingDate makes start/end filter on when the row was created instead of the
      // appointment date.
      if (useBookingDate)
        timeframeDateColumn = "created_date";
      if (ignoreDeleted)
        query.Append(" and deleted=0");
      // ignoreTemplates drops rows with acctid 1.
      if (ignoreTemplates)
        query.Append(" and acctid<>1");
        if (start != null)
      {
        query.Append(" and");
        query.Append(" " + timeframeDateColumn + ">=").Append(validateDateTime(start.Value));
      }
      if (end != null)
      {
        query.Append(" and");
        query.Append(" " + timeframeDateColumn + "<= ").Append(validateDateTime(end.Value));
      }
      // Any non-null acctid filters, including 0. For empid and locid, null or a value of 0 or
      // less means any.
      if (acctid != null)
      {
        query.Append(" and").Append(" acctid=").Append(acctid.Value);
      }
      if (empid != null && empid > 0)
      {
        query.Append(" and").Append(" empid=").Append(empid.Value);
      }
      if (locid != null)
      {
        if (locid > 0)
        {
          query.Append(" and").Append(" locid=").Append(locid.Value);
        }
      }
      if (lastUpdated != null)
      {
        query.Append(" and").Append(" last_updated>").Append(validateDateTime(lastUpdated));
      }
      // Keeps rows that overlap the conflict window. Either the row starts at or before the window
      // start and ends after it, or it starts strictly inside the window. The end is mtime plus
      // the value of xml element f, taken as minutes. Example: mtime 09:00 with f=30 ends at
      // 09:30, so it matches a 09:15-09:45 window. A row at 09:45 does not match, because the
      // comparison with the window end is strict.
      if(DateTimeStartEnd.ready(conflictDtse))
      {
        query.Append(" and");
        query.Append(" ((");
        query.Append("mtime<=").Append(validateTime(conflictDtse.startTime.Value));
        query.Append(" and ");
        query.Append("TIME_FORMAT(AddTime(mtime, SEC_TO_TIME(ExtractValue(xml, '//f')*60)), '%H:%i:%S')>");
        query.Append(validateTime(conflictDtse.startTime.Value));
        query.Append(") or (");
        query.Append("mtime>").Append(validateTime(conflictDtse.startTime.Value));
        query.Append(" and ");
        query.Append("mtime<").Append(validateTime(conflictDtse.endTime.Value));
        query.Append("))");
      }
      query.Append(" order by mdate,mtime asc");
      string qureyString = query.ToString();
      // With no acctid the audit entry is written with acctid 0.
      return getScheds(qureyString, (acctid != null) ? acctid.Value : 0, null, ignoreAuditLog, out alAddWrap);
    }

    public Schedule getApptToday(int acctid, bool getDeleted, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      return getApptToday(acctid, getDeleted, false, out alAddWrap);
    }

    public Schedule getApptToday(int acctid, bool getDeleted, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // CURRENT_DATE is the database server's date. Ordering by si desc puts a signed-in
      // appointment first, and only the first row is read.
      StringBuilder query = new StringBuilder("select " + getAppointmentStr() + " from appts where acctid=" + acctid + " and mdate=CURRENT_DATE");
      if (!getDeleted)
        query.Append(" and deleted = 0");
      query.Append(" order by si desc");

      Schedule todaySchedule = getSched(query.ToString(), acctid, null, ignoreAuditLog, out alAddWrap);
      if(!ignoreAuditLog)
        AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Patient's Today Appointment");
      return todaySchedule;
    }


    private Schedule getSched(string query, int acctid, int? schedid, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      return getSched(query, acctid, schedid, false, out alAddWrap);
    }

    /// <summary>
    /// populates a Schedule instance from a query on the appts database view
    /// </summary>
    /// <param name="query">select query that selects from the appts database table</param>
    /// <param name="schedid">if non-null then will add in an auditLog entry using the schedid.  Set acctid and schedid to 0/null if you don't want an auditLog entry to occur</param>
    /// <returns></returns>
    private Schedule getSched(string query, int acctid, int? schedid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      alAddWrap = null;
      // Looks up the patient from the schedid when no acctid is given, so the audit entry is tied
      // to that patient.
      if (acctid <= 0 && schedid != null && schedid.Value > 0)
      {
        //if we have a schedid to get a schedule by, get the acctid by schedid so we don't have to lookup the user to check their acctid
        DatabaseReader getAcctIdDr = SqlHandler.MainDatabaseHandler().runQuery("select acctid from appts where schedid=" + schedid.Value);
        if (getAcctIdDr != null && getAcctIdDr.Read())
        {
          acctid = getAcctIdDr.GetInt32(0);
        }
        DatabaseReader.close(getAcctIdDr);
      }
      if (acctid < 0)
        acctid = 0;
      AuditLog_RecordAction.AddWrapper queryAlAddWrap = null;
      // The query is audit-logged before it runs. An acctid of 0 marks the entry as covering all
      // patients.
      if (!ignoreAuditLog)
        queryAlAddWrap = AuditLog_RecordAction.add(acctid, acctid == 0, schedid == null ? default(long?) : schedid, "appts", 0, NORMETOAdmin.DataType.Appointment, query, NORMETOAdmin.DataActionType.Query);
      DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
      if ((dr == null) || !dr.Read())
      {
        DatabaseReader.close(dr);
        return null;
      }

      // Schedule columns start at offset 0 because the query selects appts columns only.
      Schedule s = getSched(dr, 0, false);
      dr.Close();

      // The wrapper is handed back only when a row was found. On an empty result alAddWrap stays
      // null even though an entry was written.
      alAddWrap = queryAlAddWrap;
      return s;
    }


    public Schedule[] getExams(int acctid)
    {
      string query = "select " + getAppointmentStr() + " from appts where acctid=" + acctid + " and deleted=0 order by mdate,mtime";
      AuditLog_RecordAction.AddWrapper alAddWrap = null;
      return getScheds(query, acctid, null, out alAddWrap);
    }

    public virtual Schedule getLastAppt(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // MySQL compares the date mdate as midnight with now(), so today's earlier appointment dates
      // count as "last". getLastExams uses CURRENT_DATE and excludes today.
      string query = "select " + getAppointmentStr() + " from appts where acctid=" + acctid + " and mdate<now() and deleted=0 order by mdate desc, mtime desc limit 1";
      Schedule s = getSched(query, acctid, null, ignoreAuditLog, out alAddWrap);
      if (!ignoreAuditLog)
        AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Patient's Last Appointment");
      return s;
    }

    public Schedule getLastExam(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      Schedule[] scheds = getLastExams(acctid, 1, out alAddWrap);
      if (scheds != null && scheds.Length > 0)
        return scheds[0];
      return null;
    }

    public Schedule[] getLastExams(int acctid, int limit, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // Sorted newest day first but by ascending time within a day. A limit of 0 or less returns
      // all rows.
      string query = "select " + getAppointmentStr() + " from appts where acctid=" + acctid + " and mdate<CURRENT_DATE and deleted=0 order by mdate desc,mtime";
      if (limit > 0)
        query += " limit " + limit;
      return getScheds(query, acctid, null, out alAddWrap);
    }

    public Schedule[] getNextExams(int acctid, DateTime? dt, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      StringBuilder query = new StringBuilder("select " + getAppointmentStr() + " from appts where acctid=" + acctid + " and mdate>=");
      // With no date, the search starts from the database server's current date, inclusive.
      if (dt == null)
        query.Append("CURRENT_DATE");
      else
        query.Append(validateDate(dt));
      query.Append(" and deleted=0 order by mdate,mtime");
      return getScheds(query.ToString(), acctid, null, out alAddWrap);
    }

    //used to get the next exam sched for a patient.  Used by the siteclarity ws when signing in the patient.
    public Schedule getNextExamSched(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // Only dates strictly after today, not yet showed, and whose xml lacks "<l>1</l>". It is
      // ordered by date only, so the order of several rows on the same day is not fixed.
      string query = "select " + getAppointmentStr() + " from appts where acctid=" + acctid + " and mdate>CURRENT_DATE and deleted=0 and showed=0 and xml not like '%<l>1</l>%' order by mdate asc limit 1";
      return getSched(query.ToString(), acctid, null, out alAddWrap);
    }
    
    public RecallReport[] getRecallAppts(DateTime? sdate, DateTime? edate, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
    {
      alAddWrapList = null;
      List<AuditLog_RecordAction.AddWrapper> alAddWrapListTmp = null;
      string query = "select " + getPatientStr("p") + ", " + getAppointmentStr("a") +
       " from appts as a, patients as p where a.mdate>=" + validateDate(sdate) + " and a.mdate<=" + validateDate(edate) +
       " and a.acctid=p.acctid and a.deleted=0";
      AuditLog_RecordAction.AddWrapper alAddWrapPart = null;
      // Both audit entries start as all-patient entries. They are narrowed to the patients
      // actually returned once the rows are read.
      alAddWrapPart = AuditLog_RecordAction.add(0, true, null, "appts", 0, NORMETOAdmin.DataType.Appointment, query, NORMETOAdmin.DataActionType.Query);
      AuditLog_RecordAction.AddWrapper.set(alAddWrapPart, "Appointment");
      ValneVo.Add(ref alAddWrapListTmp, alAddWrapPart);
      alAddWrapPart = AuditLog_RecordAction.add2(0, true, null, "patients", 0, NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics }, query, NORMETOAdmin.DataActionType.Query);
      AuditLog_RecordAction.AddWrapper.set(alAddWrapPart, "Patient");
      ValneVo.Add(ref alAddWrapListTmp, alAddWrapPart);


      DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
      if ((dr == null) || !dr.Read())
      {
        DatabaseReader.close(dr);
        // On an empty result, alAddWrapList stays null.
        return new RecallReport[0];
      }
      List<RecallReport> rrl = new List<RecallReport>();
      List<int> patientAcctIdList = null;
      do
      {

        Patient p = getPatient(dr);
        // The schedule columns follow the patient columns in each row, so reading starts at
        // getPatientStrNum().
        Schedule s = getSched(dr, getPatientStrNum(), false);
        // Deleted rows are already filtered in SQL; cancelled ones are only filtered here.
        if (!s.cancelled && !s.deleted)
        {
          rrl.Add(new RecallReport(p, s));
          ValneVo.Add(ref patientAcctIdList, p.acctid);
        }

      } while (dr.Read());
      dr.Close();

      if (AuditLog_Status.auditLogIsEnabled())
      {
        // The list is returned only when audit logging is on and at least one patient was found.
        if (ValneVo.NotNullOrEmpty(alAddWrapListTmp) && ValneVo.NotNullOrEmpty(patientAcctIdList))
        {
          foreach (AuditLog_RecordAction.AddWrapper alAddWrap in alAddWrapListTmp)
          {
            if (alAddWrap.auditLog != null)
            {
              alAddWrap.auditLog.acctid = 0;
              alAddWrap.auditLog.acctidList = patientAcctIdList;
              alAddWrap.auditLog.allPatients = false;
            }
          }
          alAddWrapList = alAddWrapListTmp;
        }
      }

      return rrl.ToArray();
    }

    /// <summary>
    /// returns all the schedules within the specified date time and locid (0 for any)
    /// </summary>
    /// <param name="date"></param>
    /// <param name="locid"></param>
    /// <returns></returns>
    public Schedule[] getSched(DateTime? date, int locid, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // Passes 0 for the two middle arguments; a locid of 0 means any location.
      return getScheds(date, 0, 0, locid, out alAddWrap);
    }

    /// <summary>
    /// this method does all the removing things after running the query, don't use only getScheds(query) method in data lib
    /// </summary>
    /// <param name="query"></param>
    /// <returns></returns>
    private Schedule[] getScheds(string query, int acctid, int? schedId, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      return getScheds(query, acctid, schedId, false, out alAddWrap);
    }

    public string getAppointmentStr()
    {
      return getAppointmentStr(string.Empty);
    }

    public string getAppointmentStr(string abbrev)
    {
      // Every column is preceded by a space so a prefix can be inserted. Example: "a" turns "
      // schedid, acctid" into "a.schedid,a.acctid". The insert in createSchedule and the row
      // readers depend on this column order.
      string s = " schedid, acctid, empid, mdate, mtime, xml, showed, si, reschedid, signedout, yearout, deleted, eppointid, locid, discharge_disp, room, roomtime, created_date, last_updated, hash";
      if (!string.IsNullOrEmpty(abbrev))
        return s.Replace(" ", abbrev + ".");
      return s;
    }
    #endregion
    #endregion
  }
}
