/*
 * Breaks a RecordPeriod into child periods one level finer: Main into years, years into months,
 * months into weeks and weeks into days. Each child receives the records whose date falls in it.
 * organize2 handles one level and calls organizeSub on each child, stopping once the children are
 * days. The two-argument organize first gathers a before-date list that every organized period
 * then shares, and subclasses change where records come from through the three virtual methods.
 */
using normeto.opti.utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Net; //WebClient
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms; //Cursor...

namespace normeto.libs {
  public partial class RecordPeriodOrganizer {
    /// <summary>
    /// Records sorted by acctid and filled by addOtherRecs; the same list reference is given to
    /// every period that is organized.
    /// </summary>
    public List<Record> beforeDateRecList;


    /// <summary>
    /// Goes straight to organize2 without rebuilding beforeDateRecList, so periods get whatever
    /// list an earlier call left, or null.
    /// </summary>
    public void organize(RecordPeriod date) {
      organize2(date, null);
    }

    public void organize(RecordPeriod date, List<Record> recList2) {
      beforeDateRecList = new List<Record>();
      addOtherRecs(date, recList2, beforeDateRecList);
      ValneVo.Sort<Record>(ref beforeDateRecList, Record.CompareAcctid());

      organize2(date, recList2);
    }

    public void organize2(RecordPeriod date, List<Record> recList2) {
      List<DateTimeStartEnd_Record> subDateTimeStartEndList = null;
      RecordPeriod.Type? nextType = null;
      IComparer<RecordPeriod> nextDateCompare = null;
      IComparer<Record> compareDate = null;

      // Only Main, Year, Month and Week set nextType and the comparers; for any other type
      // nextType stays null. For example, a Year period covering one calendar year splits into its
      // months, and each month becomes a Month period holding that month's records.
      if (date.type.Equals(RecordPeriod.Type.Main)) {
        nextType = RecordPeriod.Type.Year;
        subDateTimeStartEndList = DateTimeHelpers_Record.splitDateTimeStartEndByYear(date.startEndDate.startTime, date.startEndDate.endTime);
        nextDateCompare = RecordPeriod.CompareDateTimeStartEndYear();
        compareDate = Record.CompareDateYear();
      }
      else if (date.type.Equals(RecordPeriod.Type.Year)) {
        nextType = RecordPeriod.Type.Month;
        subDateTimeStartEndList = DateTimeHelpers_Record.splitDateTimeStartEndByMonth(date.startEndDate.startTime, date.startEndDate.endTime);
        nextDateCompare = RecordPeriod.CompareDateTimeStartEndMonth();
        compareDate = Record.CompareDateMonth();
      }
      else if (date.type.Equals(RecordPeriod.Type.Month)) {
        nextType = RecordPeriod.Type.Week;
        subDateTimeStartEndList = DateTimeHelpers_Record.splitDateTimeStartEndByWeek(date.startEndDate.startTime, date.startEndDate.endTime);
        nextDateCompare = RecordPeriod.CompareDateTimeStartEndWeek();
        compareDate = Record.CompareDateWeek();
      }
      else if (date.type.Equals(RecordPeriod.Type.Week)) {
        nextType = RecordPeriod.Type.Day;
        subDateTimeStartEndList = DateTimeHelpers_Record.splitDateTimeStartEndByDay(date.startEndDate.startTime, date.startEndDate.endTime);
        nextDateCompare = RecordPeriod.CompareDateTimeStartEndDay();
        compareDate = Record.CompareDateDay();
      }

      // The split ranges are treated as Records, so they can be sorted and compared against the
      // real records with the same date comparer.
      IEnumerable<Record> subDateRecListIEnum = ValneVo.CastListToBaseIEnum<DateTimeStartEnd_Record, Record>(subDateTimeStartEndList);
      List<Record> subDateRecList = new List<Record>(subDateRecListIEnum);

      List<Record> recList = null;
      // Without an explicit list, the records come from combineChildRecLists, which by default
      // reads the period's own RecList.
      if (recList2 == null) {
        recList = new List<Record>();
        combineChildRecLists(date, recList);
      }
      else recList = recList2;

      // Both lists are sorted by this level's date comparer before the matching search, which uses
      // that same comparer.
      ValneVo.Sort<Record>(ref recList, compareDate);
      ValneVo.Sort<Record>(ref subDateRecList, compareDate);

      if (ValneVo.NotNullOrEmpty(subDateRecList)) {
        foreach (Record subDateRec in subDateRecList) {
          RecordPeriod subDate = null;
          initType(ref subDate, nextType, (DateTimeStartEnd_Record)subDateRec);
          bool foundMatch = true;
          List<Record> childRecList = new List<Record>();
          // Each child gets a new list holding every record that compares equal to its range, or
          // an empty list when none match.
          List<Record> matchingRecList = ValneVo.SearchList_GetAllMatching(subDateRec, recList, compareDate, ref foundMatch);
          if (ValneVo.NotNullOrEmpty(matchingRecList))
            childRecList.AddRange(matchingRecList);
          date.beforeDateRecList = beforeDateRecList;
          subDate.RecList = childRecList;
          subDate.beforeDateRecList = beforeDateRecList;
          date.DateList.Add(subDate);
        }
      }

      // Day children are not split further; every other child is organized in turn, which keeps
      // descending until the Day level.
      if (!nextType.Value.Equals(RecordPeriod.Type.Day)) {
        if (ValneVo.NotNullOrEmpty(date.dateList)) {
          foreach (RecordPeriod subDate in date.dateList)
            organizeSub(subDate);
        }

      }
    }


    /// <summary>
    /// A null RecList adds nothing to the list.
    /// </summary>
    protected virtual void combineChildRecLists(RecordPeriod date, List<Record> recList) {
      if (date.RecList == null)
        return;

      recList.AddRange(date.RecList);
    }

    protected virtual void addToChildRecLists(RecordPeriod date, Record rec) {
      if (date.RecList == null)
        date.RecList = new List<Record>();

      date.RecList.Add(rec);
    }

    /// <summary>
    /// Adds nothing here, so beforeDateRecList stays empty unless a subclass fills it.
    /// </summary>
    protected virtual void addOtherRecs(RecordPeriod date, List<Record> recList, List<Record> subRecList) {      
      return;
    }
  }
}
