/*
 * A display summary of one Schedule record. The constructor copies the record's account, date,
 * time, initials and ids, turns its status values into description text, and turns its type code
 * into a type name. ToString formats these into one line. The parameterless constructor leaves the
 * defaults in place.
 */
using normeto.libs;
using NORMETO_WPF_UI.ViewModels;
using normeto.opti.utilities;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace IxraRio.ViewModels
{
    public class AppointmentRefViewModel : ViewModelBase
    {
        #region Fields

        private int _accountId;
        private DateTime? _date;
        private string _employeeInitials = string.Empty;
        /// <summary>
        /// -1 here and in _typeCode marks an instance that was never filled from a Schedule. String
        /// fields start empty rather than null.
        /// </summary>
        private int _schedId = -1;
        private string _status = string.Empty;
        private string _status2 = string.Empty;
        private DateTime? _time;
        private string _type = string.Empty;
        private int _typeCode = -1;
        #endregion Fields

        #region Properties
        #region AccountId

        public int AccountId
        {
            get { return _accountId; }
            set { SetField(ref _accountId, value, "AccountId"); }
        }

        #endregion AccountId

        #region Date

        public DateTime? Date
        {
            get { return _date; }
            set { SetField(ref _date, value, "Date"); }
        }

        #endregion Date

        #region EmployeeInitials

        public string EmployeeInitials
        {
            get { return _employeeInitials; }
            set { SetField(ref _employeeInitials, value, "EmployeeInitials"); }
        }

        #endregion EmployeeInitials

        #region SchedId

        public int SchedId
        {
            get { return _schedId; }
            set { SetField(ref _schedId, value, "SchedId"); }
        }

        #endregion SchedId

        #region Status

        public string Status
        {
            get { return _status; }
            set { SetField(ref _status, value, "Status"); }
        }

        #endregion Status

        #region Status2

        public string Status2
        {
            get { return _status2; }
            set { SetField(ref _status2, value, "Status2"); }
        }

        #endregion Status2

        #region Time

        public DateTime? Time
        {
            get { return _time; }
            set { SetField(ref _time, value, "Time"); }
        }

        #endregion Time

        #region Type

        public string Type
        {
            get { return _type; }
            set { SetField(ref _type, value, "Type"); }
        }

        #endregion Type

        #region TypeCode

        public int TypeCode
        {
            get { return _typeCode; }
            set { SetField(ref _typeCode, value, "TypeCode"); }
        }

        #endregion TypeCode

        #endregion Properties

        #region Public Methods

        public AppointmentRefViewModel()
        {

        }

        /// <summary>
        /// sched and Scheduler.Settings must be non-null. Null initials become an empty string.
        /// </summary>
        public AppointmentRefViewModel(Schedule sched)
        {
            AccountId = sched.acctid;
            Date = sched.date;
            EmployeeInitials = sched.initals ?? string.Empty;
            SchedId = sched.schedid;

            var statusType = ScheduleApptStatus.GetStatusType(sched);
            // Status is filled only when the status value carries a DescriptionAttribute,
            // otherwise it stays empty. Status2 below follows the same rule.
            if (statusType != null && statusType.GetAttribute<DescriptionAttribute>() != null)
            {
                Status = statusType.GetAttribute<DescriptionAttribute>().Description;
            }

            var status2Type = ScheduleApptStatus.GetStatus2Type(sched);
            if (status2Type != null && status2Type.GetAttribute<DescriptionAttribute>() != null)
            {
                Status2 = status2Type.GetAttribute<DescriptionAttribute>().Description;
            }

            Time = sched.time;

            // Type gets a display name only when a configured type matches Typec. TypeCode keeps
            // the raw code either way.
            ScheduleApptType type = Scheduler.Settings.AllAppointmentTypes.FirstOrDefault(s => s.TypeID_Sched == sched.Typec);
            if (type != null)
            {
                Type = type.DisplayName;
            }

            TypeCode = sched.Typec;
        }

        /// <summary>
        /// Formats as "date - time - initials", with " - type" appended only when Type is
        /// non-empty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            str.Append(NORMETOAdmin.displayDate(Date));
            str.Append(" - ");
            str.Append(NORMETOAdmin.displayTime(Time));
            str.Append(" - ");
            str.Append(EmployeeInitials);

            if (!string.IsNullOrEmpty(Type))
            {
                str.Append(" - ");
                str.Append(Type);
            }
            return str.ToString();
        }

        #endregion Public Methods
    }
}
