/*
 * Tracks employee clock-in and clock-out times, and gathers the schedule days and time-clock
 * entries for one employee and location over a date range. TimeClock carries nullable times with
 * approval and completeness flags, compares instances by value and copies them shallowly.
 * createCollection reads schedules and schedule days through NORMETOAdmin and time-clock rows
 * through EmpTimeClock.ListContainer. It wraps each item as a Record and returns lists sorted with
 * Record.CompareDateDay. createCellStyle builds NPOI cell styles for a spreadsheet with header and
 * per-period rows.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;
using System.Windows.Forms;

namespace normeto.libs
{
  #region TimeClock
  [XmlType("tc"), XmlRoot("tc"), Serializable()]
  public class TimeClock : ICloneable
  {
    private DateTime? clockInTime;
    private DateTime? clockOutTime;
    private int approvedByEmpid;
    private bool approved;
    /// <summary>
    /// Runtime-only error state; it is not serialized and Equals does not compare it.
    /// </summary>
    [XmlIgnore]
    public ErrorType? errorType;
    private bool complete = false;

    [XmlElement(ElementName="cit")]
    public DateTime? ClockInTime { get { return clockInTime; } set { clockInTime = value; } }
    [XmlElement(ElementName="cot")]
    public DateTime? ClockOutTime { get { return clockOutTime; } set { clockOutTime = value; } }
    [XmlElement(ElementName="c")]
    public bool Complete { get { return complete; } set { complete = value; } }
    [XmlElement(ElementName="ae")]
    public int ApprovedByEmpid { get { return approvedByEmpid; } set { approvedByEmpid = value; } }
    [XmlElement(ElementName="a")]
    public bool Approved { get { return approved; } set { approved = value; } }

    public TimeClock()
    {
      complete = false;
    }

    public override int GetHashCode() { return base.GetHashCode(); }

    public override bool Equals(object obj)
    {
      if (obj == null || !(obj is TimeClock))
        return false;
      else
        return Equals((TimeClock)obj);
    }
    public bool Equals(TimeClock other)
    {
      if (other == null)
        return false;
      else
        return Equals(this,other);
    }
    /// <summary>
    /// Boxed nullable times compare null to null as equal; two DateTime values are equal when their
    /// ticks match, whatever their Kind.
    /// </summary>
    public static bool Equals(TimeClock a, TimeClock b)
    {
      if (a == null && b == null)
        return true;
      else if ((a == null && b != null) || (a != null && b == null))
        return false;
      else if (!object.Equals(a.clockInTime, b.clockInTime))
        return false;
      else if (!object.Equals(a.clockOutTime, b.clockOutTime))
        return false;
      else if (!object.Equals(a.complete, b.complete))
        return false;
      else if (!object.Equals(a.approvedByEmpid, b.approvedByEmpid))
        return false;
      else if (!object.Equals(a.approved, b.approved))
        return false;
      else
        return true;
    }

    /// <summary>
    /// Every field is a value type, so the shallow copy shares nothing with the original.
    /// </summary>
    public object Clone()
    {
      return this.MemberwiseClone();
    }

    public string printClockInTime() { return printClockTime(clockInTime); }
    public string printClockOutTime() { return printClockTime(clockOutTime); }
    public static string printClockTime(DateTime date)
    {
      Nullable<DateTime> _date1 = new Nullable<DateTime>(date);
      return printClockTime(_date1);
    }
    /// <summary>
    /// Uses a 12-hour clock: 14:05:09 prints as 02:05:09 followed by the culture's PM marker. A
    /// missing time prints "Not Set".
    /// </summary>
    public static string printClockTime(Nullable<DateTime> date)
    {
      if (date.HasValue)
        return date.Value.ToString("hh:mm:ss tt");
      else
        return "Not Set";
    }

    public enum ErrorType { ClockedInNotClockedOutToday, ClockedInNotClockedOutBeforeToday, ClockedInNotClockedOutBeforeTodayAnotherLocation };
  }
  #endregion

  #region Event Arguments
  /// <summary>
  /// Carries the time-clock wrapper being added or edited to event handlers.
  /// </summary>
  public class TimeClockAddEditArgs : EventArgs
  {
    public EmpTimeClockWrapper empTimeClockWrap;

    public TimeClockAddEditArgs() { }
    public TimeClockAddEditArgs(EmpTimeClockWrapper empTimeClockWrap) { this.empTimeClockWrap = empTimeClockWrap; }
  }
  #endregion

  #region Emp Sch Collection
  public class EmpTimeClockCollection
  {
    public enum ExcelTypeFormat { Headers, EmpStats, YearStats, MonthStats, WeekStats, DayStats };
    public enum ExcelDataFormat { Int, DateTime, TimeSpan };

    #region Utility Methods
    /// <summary>
    /// Each call creates a new style and font. Headers get a thin bottom border and bold text;
    /// employee and year rows use 14-point bold, month rows 12-point bold, and week and day rows 10
    /// and 8 points. Date and time-span formats are looked up by format string; Int, and no data
    /// type at all, leave the format unchanged.
    /// </summary>
    public static NPOI.SS.UserModel.ICellStyle createCellStyle(NPOI.SS.UserModel.IWorkbook workbook, ExcelTypeFormat type, Nullable<ExcelDataFormat> dataType)
    {
      NPOI.SS.UserModel.ICellStyle newCellStyle = workbook.CreateCellStyle();
      NPOI.SS.UserModel.IFont newFont = workbook.CreateFont();
      if (type.Equals(ExcelTypeFormat.Headers))
      {
        newCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        newFont.IsBold = true;
        newCellStyle.SetFont(newFont);
      }
      else if (type.Equals(ExcelTypeFormat.EmpStats))
      {
        newFont.FontName = "Arial";
        newFont.IsBold = true;
        newFont.FontHeightInPoints = (short)14;
      }
      else if (type.Equals(ExcelTypeFormat.YearStats))
      {
        newFont.FontName = "Calibri";
        newFont.IsBold = true;
        newFont.FontHeightInPoints = (short)14;
      }
      else if (type.Equals(ExcelTypeFormat.MonthStats))
      {
        newFont.FontName = "Calibri";
        newFont.IsBold = true;
        newFont.FontHeightInPoints = (short)12;
      }
      else if (type.Equals(ExcelTypeFormat.WeekStats))
      {
        newFont.FontName = "Calibri";
        newFont.FontHeightInPoints = (short)10;
      }
      else if (type.Equals(ExcelTypeFormat.DayStats))
      {
        newFont.FontName = "Calibri";
        newFont.FontHeightInPoints = (short)8;
      }
      
      if (dataType.HasValue)
      {
        if (dataType.Equals(ExcelDataFormat.DateTime))
        {
          newCellStyle.DataFormat = NPOI.HSSF.UserModel.HSSFDataFormat.GetBuiltinFormat("yyyy/MM/dd");
        }
        else if (dataType.Equals(ExcelDataFormat.TimeSpan))
        {
          newCellStyle.DataFormat = NPOI.HSSF.UserModel.HSSFDataFormat.GetBuiltinFormat("d.hh:mm:ss");
        }
      }

      newCellStyle.SetFont(newFont);
      return newCellStyle;
    }

    #endregion

    /// <summary>
    /// Fills schedule days computed from the schedules, then swaps in any stored schedule day whose
    /// date matches a computed one. Example: computed Mon, Tue and Wed plus a stored Tue gives the
    /// stored Tue in place of the computed one, while a stored Sat with no computed match is
    /// dropped. Time-clock entries are then loaded and returned both unsorted and as a sorted
    /// Record list.
    /// </summary>
    public static void createCollection(NORMETOAdmin admin, int empid, int locid, DateTime startDateTime, DateTime endDateTime, ref List<EmpTimeClockWrapper> etcWrapList, out List<Record> etcWrapRecList, ref List<EmpSchedDayWrapper> esdWrapList, out List<Record> esdWrapRecList)
    {
      // Lists passed in by reference are cleared, so repeated calls do not pile up earlier
      // results.
      if (etcWrapList == null) { etcWrapList = new List<EmpTimeClockWrapper>(); } else if (etcWrapList.Count > 0) { etcWrapList.Clear(); }
      if (esdWrapList == null) { esdWrapList = new List<EmpSchedDayWrapper>(); } else if (esdWrapList.Count > 0) { esdWrapList.Clear(); }

      EmpSched[] sch = admin.getEmpScheds(empid, startDateTime, endDateTime, locid, EmpSched.Mode.TimeClock);
      List<EmpSchedWrapper> esWrapList = new List<EmpSchedWrapper>();
      foreach(EmpSched es in sch) esWrapList.Add(new EmpSchedWrapper(es));

      if (esWrapList.Count > 0) esdWrapList.AddRange(EmpSchedWrapper.getEmpSchedDaysForPeriod(admin, esWrapList, startDateTime, endDateTime, empid, locid));
      EmpSchedDay[] esdWrap = admin.getEmpSchedDays(empid, startDateTime, endDateTime, locid, EmpSched.Mode.TimeClock);
      IEnumerable<Record> recList = ValneVo.CastListToBaseIEnum<EmpSchedDayWrapper, Record>(esdWrapList);
      esdWrapRecList = new List<Record>(recList);
      // The list must be sorted by CompareDateDay before the BinarySearch below can find matching
      // dates.
      ValneVo.Sort<Record>(ref esdWrapRecList, Record.CompareDateDay());
      List<EmpSchedDayWrapper> esdWrapList1 = new List<EmpSchedDayWrapper>();
      foreach (EmpSchedDay esd in esdWrap) esdWrapList1.Add(new EmpSchedDayWrapper(esd));
      foreach (EmpSchedDayWrapper esdWrap1 in esdWrapList1)
      {
        Record tempRec = esdWrap1;
        int index = esdWrapRecList.BinarySearch(tempRec, Record.CompareDateDay());
        // BinarySearch returns a negative number when no entry has the same date, so unmatched
        // stored days are skipped.
        if (index > -1)
        {
          esdWrapRecList[index] = tempRec;
          esdWrapRecList.Sort(Record.CompareDateDay());
        }
      }
      IEnumerable<EmpSchedDayWrapper> esdWrapIList = ValneVo.CastListToDerivedIEnum<Record, EmpSchedDayWrapper>(esdWrapRecList);
      // Gives the caller a new list, in the sorted order, rather than the one cleared at the
      // start.
      esdWrapList = new List<EmpSchedDayWrapper>(esdWrapIList);

      EmpTimeClock.ListContainer etcLC = new EmpTimeClock.ListContainer();
      etcLC.sqlSelect(empid, locid, startDateTime, endDateTime, null, null, false);
      if (etcLC.NotNullOrEmpty())
      {
        foreach (EmpTimeClock etc in etcLC.list) etcWrapList.Add(new EmpTimeClockWrapper(etc));
      }
      // etcWrapList keeps the order the rows were loaded in; etcWrapRecList is a separate copy
      // sorted by date.
      IEnumerable<Record> reclist = ValneVo.CastListToBaseIEnum<EmpTimeClockWrapper, Record>(etcWrapList);
      etcWrapRecList = new List<Record>(reclist);
      ValneVo.Sort<Record>(ref etcWrapRecList, Record.CompareDateDay());
    }
  }
  #endregion
}
