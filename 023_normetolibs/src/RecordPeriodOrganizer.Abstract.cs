namespace normeto.libs {
  using System;

  /// <summary>
  /// The members each organizer supplies: creating its own RecordPeriod type for a start date
  /// or for a sub-period, and organizing a sub-period.
  /// </summary>
  public abstract partial class RecordPeriodOrganizer {
    protected abstract void initType(ref RecordPeriod date, DateTime? startDT);

    protected abstract void initType(ref RecordPeriod date, RecordPeriod.Type? nextType, DateTimeStartEnd_Record dateTimeStartEnd);

    protected abstract void organizeSub(RecordPeriod date);
  }
}
