/*
 * Holds time ranges for one day. The key is either a weekday number or a calendar date: each
 * constructor sets one key and leaves the other null.
 */
namespace normeto.libs {
  using System;
  using System.Collections.Generic;

  public class Day {

    public int? dayOfWeek;

    public DateTime? date;

    public List<DateTimeStartEnd> startEndTimeList;

    public Day(int? dayOfWeek, List<DateTimeStartEnd> startEndTimeList) {
      this.dayOfWeek = dayOfWeek;

      this.startEndTimeList = startEndTimeList;
    }

    public Day(DateTime? date, List<DateTimeStartEnd> startEndTimeList) {
      this.date = date;

      this.startEndTimeList = startEndTimeList;
    }
  }
}
