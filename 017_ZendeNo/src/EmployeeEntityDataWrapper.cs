/*
 * Wraps either a single employee or an employee group, together with an optional location, as one
 * sortable entity, and builds its display text. The entityType set by the constructor decides
 * whether emp or empGroup is read, and the other member stays null. Sorting goes through comparers
 * that are built on first request, cached in static fields and reused. The chained comparers call
 * the single-key CompareStatic methods in a fixed order: entity type, then employee id, then group
 * name, then location id.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZendeNo
{
    /// <summary>
    /// Inherits the date-range list from EntityDataWrapper and adds the employee or group identity
    /// and the location.
    /// </summary>
    public class EmployeeEntityDataWrapper : EntityDataWrapper
    {
        /// <summary>
        /// Set by the two populated constructors. The parameterless constructor leaves it at the
        /// enum default, Employee, because that member has underlying value 0.
        /// </summary>
        public EmployeeEntityType entityType;
        public Employee emp;
        public NORMETOGroupItem empGroup;
        /// <summary>
        /// Optional for the description. CompareLocid and the four-key chain read loc.locid
        /// directly, so any wrapper sorted with those comparers must have loc set.
        /// </summary>
        public NORMETOLocation loc;

        /// <summary>
        /// Appends the employee's ProName or the group's groupName, chosen by entityType, then the
        /// location name. A line break goes between them only when something was already appended.
        /// For example, employee "A" at location "B" gives "A", newline, "B". A group wrapper with
        /// a null empGroup but a location gives just "B", and a wrapper with nothing set gives an
        /// empty string.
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
                    // Skipping the separator when nothing was appended keeps a lone location name
                    // from starting with a blank line.
                    if (sb.Length > 0)
                    {
                        sb.Append(Environment.NewLine);
                    }
                    sb.Append(this.loc.name);
                }
                return sb.ToString();
            }
        }

        public EmployeeEntityDataWrapper()
        {
        }

        /// <summary>
        /// Marks the wrapper as an employee entity. empGroup stays null, so CompareGroupName places
        /// this wrapper after any wrapper that has a group.
        /// </summary>
        public EmployeeEntityDataWrapper(Employee emp, NORMETOLocation loc)
        {
            this.entityType = EmployeeEntityType.Employee;
            this.emp = emp;
            this.loc = loc;
        }

        /// <summary>
        /// Marks the wrapper as a group entity. emp stays null, so CompareEmpid places it after
        /// every wrapper that has an employee, and group wrappers tie with each other on that key.
        /// </summary>
        public EmployeeEntityDataWrapper(NORMETOGroupItem empGroup, NORMETOLocation loc)
        {
            this.entityType = EmployeeEntityType.EmployeeGroup;
            this.empGroup = empGroup;
            this.loc = loc;
        }

#region Comparer Class Methods

        /// <summary>
        /// Each of these fields holds a comparer that the matching Compare... method below creates
        /// on first request. The field stays null until that method is first called.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore] 
        static IComparer<EmployeeEntityDataWrapper> EntityTypeComparer;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<EmployeeEntityDataWrapper> EmpidComparer;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<EmployeeEntityDataWrapper> GroupNameComparer;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<EmployeeEntityDataWrapper> LocidComparer;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<EmployeeEntityDataWrapper> EntityTypeAndEmpidComparer;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<EmployeeEntityDataWrapper> EntityTypeAndEmpidAndGroupNameComparer;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<EmployeeEntityDataWrapper> EntityTypeAndEmpidAndGroupNameAndLocidComparer;

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<EmployeeEntityDataWrapper> CompareEntityType()
        {
            // Lazy creation: the first call stores a new comparer, and later calls return that
            // stored instance instead of allocating another.
            if (EmployeeEntityDataWrapper.EntityTypeComparer == null)
            {
                EmployeeEntityDataWrapper.EntityTypeComparer = new EmployeeEntityDataWrapper.ComparerClasses.CompareEntityType();
            }
            return EmployeeEntityDataWrapper.EntityTypeComparer;
        }

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<EmployeeEntityDataWrapper> CompareEmpid()
        {
            if (EmployeeEntityDataWrapper.EmpidComparer == null)
            {
                EmployeeEntityDataWrapper.EmpidComparer = new EmployeeEntityDataWrapper.ComparerClasses.CompareEmpid();
            }
            return EmployeeEntityDataWrapper.EmpidComparer;
        }

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<EmployeeEntityDataWrapper> CompareGroupName()
        {
            if (EmployeeEntityDataWrapper.GroupNameComparer == null)
            {
                EmployeeEntityDataWrapper.GroupNameComparer = new EmployeeEntityDataWrapper.ComparerClasses.CompareGroupName();
            }
            return EmployeeEntityDataWrapper.GroupNameComparer;
        }

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<EmployeeEntityDataWrapper> CompareLocid()
        {
            if (EmployeeEntityDataWrapper.LocidComparer == null)
            {
                EmployeeEntityDataWrapper.LocidComparer = new EmployeeEntityDataWrapper.ComparerClasses.CompareLocid();
            }
            return EmployeeEntityDataWrapper.LocidComparer;
        }

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<EmployeeEntityDataWrapper> CompareEntityTypeAndEmpid()
        {
            if (EmployeeEntityDataWrapper.EntityTypeAndEmpidComparer == null)
            {
                EmployeeEntityDataWrapper.EntityTypeAndEmpidComparer = new EmployeeEntityDataWrapper.ComparerClasses.CompareEntityTypeAndEmpid();
            }
            return EmployeeEntityDataWrapper.EntityTypeAndEmpidComparer;
        }

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<EmployeeEntityDataWrapper> CompareEntityTypeAndEmpidAndGroupName()
        {
            if (EmployeeEntityDataWrapper.EntityTypeAndEmpidAndGroupNameComparer == null)
            {
                EmployeeEntityDataWrapper.EntityTypeAndEmpidAndGroupNameComparer = new EmployeeEntityDataWrapper.ComparerClasses.CompareEntityTypeAndEmpidAndGroupName();
            }
            return EmployeeEntityDataWrapper.EntityTypeAndEmpidAndGroupNameComparer;
        }

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<EmployeeEntityDataWrapper> CompareEntityTypeAndEmpidAndGroupNameAndLocid()
        {
            if (EmployeeEntityDataWrapper.EntityTypeAndEmpidAndGroupNameAndLocidComparer == null)
            {
                EmployeeEntityDataWrapper.EntityTypeAndEmpidAndGroupNameAndLocidComparer = new EmployeeEntityDataWrapper.ComparerClasses.CompareEntityTypeAndEmpidAndGroupNameAndLocid();
            }
            return EmployeeEntityDataWrapper.EntityTypeAndEmpidAndGroupNameAndLocidComparer;
        }

        /// <summary>
        /// Comparer classes
        /// </summary>
        public class ComparerClasses
        {
            /// <summary>
            /// Orders by the enum's underlying values, so Employee (0) comes before EmployeeGroup
            /// (1) in an ascending sort.
            /// </summary>
            public class CompareEntityType : IComparer<EmployeeEntityDataWrapper>
            {
                public int Compare(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    // The instance method forwards to CompareStatic so that the chained comparers
                    // can reuse each single-key rule without creating comparer objects.
                    return EmployeeEntityDataWrapper.ComparerClasses.CompareEntityType.CompareStatic(a, b);
                }
                public static int CompareStatic(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    return a.entityType.CompareTo(b.entityType);
                }
            }
            public class CompareEmpid : IComparer<EmployeeEntityDataWrapper>
            {
                public int Compare(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    return EmployeeEntityDataWrapper.ComparerClasses.CompareEmpid.CompareStatic(a, b);
                }
                public static int CompareStatic(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    // Wrappers without an employee sort last. Both null gives 0, only a null gives
                    // 1, and only b null gives -1.
                    if (a.emp == null)
                    {
                        if (b.emp == null)
                        {
                            return 0;
                        }
                        return 1;
                    }
                    else if (b.emp == null)
                    {
                        return -1;
                    }
                    // When both employees are present, empid decides. For example, empid 3 against
                    // empid 7 gives a negative result, so 3 sorts first.
                    return a.emp.empid.CompareTo(b.emp.empid);
                }
            }
            public class CompareGroupName : IComparer<EmployeeEntityDataWrapper>
            {
                public int Compare(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    return EmployeeEntityDataWrapper.ComparerClasses.CompareGroupName.CompareStatic(a, b);
                }
                public static int CompareStatic(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    // Uses the same null-last rule as CompareEmpid, but applied to empGroup.
                    if (a.empGroup == null)
                    {
                        if (b.empGroup == null)
                        {
                            return 0;
                        }
                        return 1;
                    }
                    else if (b.empGroup == null)
                    {
                        return -1;
                    }
                    // String.Compare is culture-sensitive and ranks a null groupName before any
                    // non-null name.
                    return String.Compare(a.empGroup.groupName, b.empGroup.groupName);
                }
            }
            public class CompareLocid : IComparer<EmployeeEntityDataWrapper>
            {
                public int Compare(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    return EmployeeEntityDataWrapper.ComparerClasses.CompareLocid.CompareStatic(a, b);
                }
                public static int CompareStatic(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    // Both wrappers must have loc set, because locid is read without a null check.
                    // For example, locid 2 sorts before locid 9.
                    return a.loc.locid.CompareTo(b.loc.locid);
                }
            }
            public class CompareEntityTypeAndEmpid : IComparer<EmployeeEntityDataWrapper>
            {
                public int Compare(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    return EmployeeEntityDataWrapper.ComparerClasses.CompareEntityTypeAndEmpid.CompareStatic(a, b);
                }
                public static int CompareStatic(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    // Entity type decides first, so all employees come before all groups whatever
                    // their ids. empid only breaks ties between wrappers of the same type.
                    int tempCompare = EmployeeEntityDataWrapper.ComparerClasses.CompareEntityType.CompareStatic(a, b);
                    if (tempCompare != 0)
                    {
                        return tempCompare;
                    }
                    tempCompare = EmployeeEntityDataWrapper.ComparerClasses.CompareEmpid.CompareStatic(a, b);
                    return tempCompare;
                }
            }
            public class CompareEntityTypeAndEmpidAndGroupName : IComparer<EmployeeEntityDataWrapper>
            {
                public int Compare(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    return EmployeeEntityDataWrapper.ComparerClasses.CompareEntityTypeAndEmpidAndGroupName.CompareStatic(a, b);
                }
                public static int CompareStatic(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    // Adds group name as a third key. For two group wrappers the empid step
                    // returns 0 because both emp fields are null, so groups end up ordered by
                    // groupName.
                    int tempCompare = EmployeeEntityDataWrapper.ComparerClasses.CompareEntityType.CompareStatic(a, b);
                    if (tempCompare != 0)
                    {
                        return tempCompare;
                    }
                    tempCompare = EmployeeEntityDataWrapper.ComparerClasses.CompareEmpid.CompareStatic(a, b);
                    if (tempCompare != 0)
                    {
                        return tempCompare;
                    }
                    tempCompare = EmployeeEntityDataWrapper.ComparerClasses.CompareGroupName.CompareStatic(a, b);
                    return tempCompare;
                }
            }
            public class CompareEntityTypeAndEmpidAndGroupNameAndLocid : IComparer<EmployeeEntityDataWrapper>
            {
                public int Compare(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    return EmployeeEntityDataWrapper.ComparerClasses.CompareEntityTypeAndEmpidAndGroupNameAndLocid.CompareStatic(a, b);
                }
                public static int CompareStatic(EmployeeEntityDataWrapper a, EmployeeEntityDataWrapper b)
                {
                    // Two wrappers for the same employee, or for the same group, at different
                    // locations get through the first three steps with 0. The last step then
                    // orders them by locid.
                    int tempCompare = EmployeeEntityDataWrapper.ComparerClasses.CompareEntityType.CompareStatic(a, b);
                    if (tempCompare != 0)
                    {
                        return tempCompare;
                    }
                    tempCompare = EmployeeEntityDataWrapper.ComparerClasses.CompareEmpid.CompareStatic(a, b);
                    if (tempCompare != 0)
                    {
                        return tempCompare;
                    }
                    tempCompare = EmployeeEntityDataWrapper.ComparerClasses.CompareGroupName.CompareStatic(a, b);
                    if (tempCompare != 0)
                    {
                        return tempCompare;
                    }
                    tempCompare = EmployeeEntityDataWrapper.ComparerClasses.CompareLocid.CompareStatic(a, b);
                    return tempCompare;
                }
            }
        }
        /// <summary>
        /// Declaration order matters: CompareEntityType relies on Employee having a lower
        /// underlying value than EmployeeGroup.
        /// </summary>
        public enum EmployeeEntityType { Employee, EmployeeGroup };
        #endregion
    }
}
