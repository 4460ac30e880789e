using System;

namespace IxraRio.Models
{
    /// <summary>
    /// This class is used to model any 'provider' like object that can be targeted during a schedule lookup.  In this context, a
    /// provider is someone who appointments are schedued with.  This can be for employees, treaters, or whatever else that needs
    /// to be tracked.
    /// </summary>
    public class ProviderModel : NORMETO_WPF_UI.ObservableObject
    {
        private int _empId = 0;
        private string _name = String.Empty;
        private normeto.libs.Employee _employee;

        /// <summary>
        /// Id, employee and schedule name are read once here; EmpId and Employee can't be changed
        /// later, Name can. A null employee throws here.
        /// </summary>
        public ProviderModel(normeto.libs.Employee employee)
        {
            _empId = employee.empid;
            _employee = employee;
            _name = employee.getSchedName();
        }

        public int EmpId
        {
            get
            {
                return _empId;
            }
            private set
            {
                SetField(ref _empId, value, nameof(EmpId));
            }
        }

        public normeto.libs.Employee Employee
        {
            get
            {
                return _employee;
            }
            private set
            {
                SetField(ref _employee, value, nameof(Employee));
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetField(ref _name, value, nameof(Name));
            }
        }
    }
}
