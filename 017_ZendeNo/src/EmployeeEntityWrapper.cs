/*
 * Pairs an employee or an employee group with an optional location and provides separate name and
 * location texts as well as a combined text. Each constructor fixes entityType and leaves the
 * unused member null. clone gives a shallow copy that shares the referenced objects.
 */
using normeto.libs;
using System;
using System.Linq;
using System.Text;

namespace ZendeNo
{
    public class EmployeeEntityWrapper
    {
        public EmployeeEntityType entityType;
        public Employee emp;
        public NORMETOGroupItem empGroup;
        public NORMETOLocation loc;
        /// <summary>
        /// Returns the employee's ProName or the group's groupName, chosen by entityType, or an
        /// empty string when the chosen member is null.
        /// </summary>
        public string Description_Emp
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (this.entityType == EmployeeEntityType.Employee)
                {
                    if (this.emp != null)
                    {
                        sb.Append(this.emp.ProName);
                    }
                }
                else if (this.entityType == EmployeeEntityType.EmployeeGroup)
                {
                    if (this.empGroup != null)
                    {
                        sb.Append(this.empGroup.groupName);
                    }
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Returns an empty string when no location is set, otherwise the location's name.
        /// </summary>
        public string Description_Loc
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                
                if (this.loc != null)
                {
                    sb.Append(this.loc.name);
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Builds the name part as Description_Emp does, then adds the location name. A newline
        /// goes between them only when loc is set and the name part is non-empty, so "A" and "B"
        /// give "A", newline, "B".
        /// </summary>
        public string Description_Emp_Loc
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (this.entityType == EmployeeEntityType.Employee)
                {
                    if (this.emp != null)
                    {
                        sb.Append(this.emp.ProName);
                    }
                }
                else if (this.entityType == EmployeeEntityType.EmployeeGroup)
                {
                    if (this.empGroup != null)
                    {
                        sb.Append(this.empGroup.groupName);
                    }
                }
                if (this.loc != null)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(Environment.NewLine);
                    }
                    sb.Append(this.loc.name);
                }
                return sb.ToString();
            }
        }
        public EmployeeEntityWrapper(Employee emp)
        {
            this.entityType = EmployeeEntityType.Employee;
            this.emp = emp;
        }
        public EmployeeEntityWrapper(Employee emp, NORMETOLocation loc)
        {
            this.entityType = EmployeeEntityType.Employee;
            this.emp = emp;
            this.loc = loc;
        }
        public EmployeeEntityWrapper(NORMETOGroupItem empGroup)
        {
            this.entityType = EmployeeEntityType.EmployeeGroup;
            this.empGroup = empGroup;
        }
        public EmployeeEntityWrapper(NORMETOGroupItem empGroup, NORMETOLocation loc)
        {
            this.entityType = EmployeeEntityType.EmployeeGroup;
            this.empGroup = empGroup;
            this.loc = loc;
        }
        
        /// <summary>
        /// MemberwiseClone copies field values only, so the clone shares the same Employee, group
        /// and location objects. Changes made to those objects are seen through both wrappers,
        /// while reassigning a field on one wrapper does not affect the other.
        /// </summary>
        public EmployeeEntityWrapper clone()
        {
            return (EmployeeEntityWrapper)this.MemberwiseClone();
        }

#region Enum Methods

        /// <summary>
        /// This enum is a separate nested type from EmployeeEntityDataWrapper.EmployeeEntityType,
        /// so a value of one needs a cast to be used as the other.
        /// </summary>
        public enum EmployeeEntityType { Employee, EmployeeGroup };
        

#endregion
    }
}
