/*
 * Holds an appointment's cell placement in a scheduler grid whose full width is 12 columns, and
 * computes those placements for one employee's appointments. UpdatePositions gives each
 * appointment a fresh position and sets its rows from its start time and duration. It then walks
 * the list in order, placing each appointment in a column past the overlapping appointments
 * already placed and sizing its span from how many appointments share its rows. A ColumnSpan of 0
 * marks a position not yet sized, and the column calculations depend on that. The positions are
 * copied onto the appointments' own Position objects only after all of them are computed.
 */
#region

using System.Collections.Generic;
using System.Linq;
using normeto.libs;
using NORMETO_WPF_UI;

#endregion

namespace IxraRio.Models
{
    public class SchedulerPosition : ObservableObject, ICopyFrom<SchedulerPosition>
    {
        public static readonly SchedulerPosition Zero = new SchedulerPosition(0, 0, 0, 0);

        private int _column;

        private int _columnSpan;

        /// <summary>
        /// A position built with the parameterless constructor starts on row -1; Zero and the other
        /// constructor set every value explicitly.
        /// </summary>
        private int _row = -1;

        private int _rowSpan;

        public SchedulerPosition() { }

        public SchedulerPosition(int column, int columnSpan, int row, int rowSpan)
        {
            _column = column;
            _columnSpan = columnSpan;
            _row = row;
            _rowSpan = rowSpan;
        }

        public int Column
        {
            get
            {
                return _column;
            }
            set
            {
                SetField(ref _column, value, nameof(Column));
            }
        }

        public int ColumnSpan
        {
            get
            {
                return _columnSpan;
            }
            set
            {
                SetField(ref _columnSpan, value, nameof(ColumnSpan));
            }
        }

        public int Row
        {
            get
            {
                return _row;
            }
            set
            {
                SetField(ref _row, value, nameof(Row));
            }
        }

        public int RowSpan
        {
            get
            {
                return _rowSpan;
            }
            set
            {
                SetField(ref _rowSpan, value, nameof(RowSpan));
            }
        }

        /// <summary>
        /// Copies through the property setters, so the target object keeps its identity and
        /// SetField handles each change; a null source leaves it untouched.
        /// </summary>
        public void CopyFrom(SchedulerPosition obj)
        {
            if (obj == null)
            {
                return;
            }

            Column = obj.Column;
            ColumnSpan = obj.ColumnSpan;
            Row = obj.Row;
            RowSpan = obj.RowSpan;
        }

        /// <summary>
        ///   Updates each appointment's position data.
        /// </summary>
        /// <param name="companySchedule"></param>
        /// <param name="employeeSchedule"></param>
        public static void UpdatePositions(CompanySchedule companySchedule, EmployeeSchedule employeeSchedule)
        {
            if (companySchedule == null || employeeSchedule == null || employeeSchedule.ScheduledAppointments.Count == 0)
            {
                return;
            }

            var positionList = new List<AppointmentPosition>(employeeSchedule.ScheduledAppointments.Count);

            foreach (var entry in employeeSchedule.ScheduledAppointments)
            {
                // New positions start with ColumnSpan 0, which marks them as unsized for
                // CalcColumnIndex and CalcColumnSpan.
                var position = new SchedulerPosition();

                position.Row = CalcRowIndex(companySchedule, employeeSchedule, entry);

                position.RowSpan = CalcRowSpan(entry);

                positionList.Add(new AppointmentPosition(entry, position));
            }

            // A lone appointment takes the full width, column 0 spanning all 12 columns.
            if (employeeSchedule.ScheduledAppointments.Count == 1)
            {
                positionList[0].Position.Column = 0;
                positionList[0].Position.ColumnSpan = 12;
            }
            else
            {
                // Order matters: each appointment is placed relative to those before it in the
                // list, since only entries with a nonzero ColumnSpan block a column.
                foreach (var entry in positionList)
                {
                    CalcColumnIndex(positionList, entry);

                    CalcColumnSpan(positionList, entry);
                }
            }

            // Applied last so the appointments' positions change once, after all rows, columns and
            // spans are settled.
            foreach (var item in positionList)
            {
                item.Apply();
            }
        }

        private static int CalcRowIndex(CompanySchedule companySchedule, EmployeeSchedule employeeSchedule, Appointment appt)
        {
            // A visible appointment that starts before the adjusted company start is pinned to the
            // row of the employee schedule's StartTime, and one that starts after the adjusted end
            // is pinned to the row of its EndTime. Hidden appointments get row 0.
            if (appt.IsVisible)
            {
                if (appt.Schedule.time.Value.TimeOfDay < companySchedule.GetAdjustedCompanyStartTime().TimeOfDay)
                {
                    return Scheduler.GetRowIndexFromTime(employeeSchedule.StartTime, companySchedule);
                }
                else if (appt.Schedule.time.Value.TimeOfDay > companySchedule.GetAdjustedCompanyEndTime().TimeOfDay)
                {
                    return Scheduler.GetRowIndexFromTime(employeeSchedule.EndTime, companySchedule);
                }
                else
                {
                    return Scheduler.GetRowIndexFromTime(appt.Schedule.time.Value, companySchedule);
                }
            }

            return 0;
        }

        private static int CalcRowSpan(Appointment appt)
        {
            if (appt.IsVisible == false)
            {
                return 1;
            }
            else if (appt.Duration / 5 < 2)
            {
                return 1;
            }
            else
            {
                return appt.Duration / 5;
            }
        }

        private static int CalcColumnIndex(IList<AppointmentPosition> appointments, AppointmentPosition appt)
        {
            // Collects the entries whose row range overlaps this one, the appointment itself
            // included: the entry either starts at or before this row and ends on or after it, or
            // starts inside this appointment's rows.
            var sortedAppointments = appointments.Where(entry => (entry.Position.Row <= appt.Position.Row && entry.Position.Row + entry.Position.RowSpan - 1 >= appt.Position.Row) || (entry.Position.Row >= appt.Position.Row && entry.Position.Row <= appt.Position.Row + appt.Position.RowSpan - 1)).OrderBy(entry => entry.Position.Column).ToList();

            // Moves right one column at a time while any other already-sized entry covers the
            // current column. Example: if A sits at column 0 with span 6 and this unsized
            // appointment starts at column 0, the loop stops at column 6.
            while (sortedAppointments.Any(entry => entry != appt && entry.Position.ColumnSpan > 0 && ((entry.Position.Column <= appt.Position.Column && entry.Position.Column + entry.Position.ColumnSpan - 1 >= appt.Position.Column) || (entry.Position.Column >= appt.Position.Column && entry.Position.Column <= appt.Position.Column + appt.Position.ColumnSpan - 1))))
            {
                appt.Position.Column += 1;
            }

            return appt.Position.Column;
        }

        private static int CalcColumnSpan(IList<AppointmentPosition> appointments, AppointmentPosition appt)
        {
            // Hidden appointments are not sized here.
            if (appt.Appointment.IsVisible == false)
            {
                return 1;
            }

            // Visible entries that share rows with this one, itself included, ordered from the
            // narrowest span up.
            var sortedAppointments = appointments.Where(entry => (entry.Position.Row <= appt.Position.Row && entry.Position.Row + entry.Position.RowSpan - 1 >= appt.Position.Row) || (entry.Position.Row >= appt.Position.Row && entry.Position.Row <= appt.Position.Row + appt.Position.RowSpan - 1)).ToList().Where(entry => entry.Appointment.IsVisible == true).OrderBy(entry => entry.Position.ColumnSpan).ToList();

            // With more than two in the group, the span comes from group sizes. The list holds the
            // size of this group and, for each other member, the number of entries (hidden ones
            // included) that share its rows, with duplicates dropped. The second-largest count is
            // the divisor, or the only count if all of them match. Example: counts {3, 2} give 2
            // and a span of 12 / 2 = 6; a lone count of 3 gives 12 / 3 = 4.
            if (sortedAppointments.Count > 2)
            {
                int columnSpan = 0;

                List<int> existingColumnSums = new List<int>();
                existingColumnSums.Add(sortedAppointments.Count);

                foreach (var tempAppt in sortedAppointments.Where(entry => entry != appt))
                {
                    var sortedAppointments2 = appointments.Where(entry => (entry.Position.Row <= tempAppt.Position.Row && entry.Position.Row + entry.Position.RowSpan - 1 >= tempAppt.Position.Row) || (entry.Position.Row >= tempAppt.Position.Row && entry.Position.Row <= tempAppt.Position.Row + tempAppt.Position.RowSpan - 1)).ToList();

                    if (existingColumnSums.Contains(sortedAppointments2.Count) == false)
                    {
                        existingColumnSums.Add(sortedAppointments2.Count());
                    }
                }

                if (existingColumnSums.Count > 1)
                {
                    columnSpan = existingColumnSums.OrderByDescending(i => i).Distinct().Skip(1).First();
                }
                else
                {
                    columnSpan = existingColumnSums[0];
                }

                //were the appointments so densly populated that the column is split into spans of < 1?
                if ((12 - columnSpan) > 0)
                {
                    appt.Position.ColumnSpan = (12 / columnSpan);
                }
                else
                {
                    appt.Position.ColumnSpan = 1;
                }
            }
            else
            {
                // With one or two in the group, the columns left over by the members already sized
                // are shared among the unsized ones. Example: a member with span 6 and this
                // appointment unsized give (12 - 6) / 1 = 6.
                int unsetColumnSpanCount = 0;
                int setColumnSpanSum = 0;

                foreach (var entry in sortedAppointments)
                {
                    if (entry.Position.ColumnSpan > 0)
                    {
                        setColumnSpanSum += entry.Position.ColumnSpan;
                    }
                    else
                    {
                        unsetColumnSpanCount += 1;
                    }
                }

                if (unsetColumnSpanCount < 1)
                {
                    CalcColumnSpan(appointments, appt);
                }

                if (unsetColumnSpanCount > 0)
                {
                    appt.Position.ColumnSpan = (12 - setColumnSpanSum) / unsetColumnSpanCount;

                    // Shrinks the span while some other member leaves room for it neither on its
                    // right nor on its left. Example: a member at column 2 with span 6 against a
                    // span of 6 gives 2 + 6 + 6 = 14 > 12 and 2 - 6 < 0, so the divisor becomes 2
                    // and the span 3, which fits because 2 + 6 + 3 = 11.
                    while (sortedAppointments.Any(entry => entry.Position.Column + entry.Position.ColumnSpan + appt.Position.ColumnSpan > 12 && entry.Position.Column - appt.Position.ColumnSpan < 0 && entry != appt))
                    {
                        unsetColumnSpanCount += 1;

                        appt.Position.ColumnSpan = (12 - setColumnSpanSum) / unsetColumnSpanCount;
                    }
                }
            }

            if (appt.Position.ColumnSpan < 1)
            {
                CalcColumnSpan(appointments, appt);
            }

            return appt.Position.ColumnSpan;
        }

        /// <summary>
        /// Pairs an appointment with the position computed for it, so the appointment's own
        /// Position stays unchanged until Apply copies the values in.
        /// </summary>
        private class AppointmentPosition
        {
            public AppointmentPosition(Appointment appt, SchedulerPosition pos)
            {
                Appointment = appt;
                Position = pos;
            }

            public Appointment Appointment
            {
                get;
                set;
            }

            public SchedulerPosition Position
            {
                get;
                set;
            }

            public void Apply()
            {
                if (Appointment != null && Position != null)
                {
                    Appointment.Position.CopyFrom(Position);
                }
            }
        }
    }
}
