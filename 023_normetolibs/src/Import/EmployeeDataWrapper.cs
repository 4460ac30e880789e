/*
 * Wraps one employee for import and writes it to storage. Save ignores the import method and
 * delegates to save. save updates the employee only when there is no existing employee wrapper or
 * the stored employee differs under object.Equals. On success it records an Employee identifier
 * for the employee's empid in the caller's list. A failed update is logged and added to the
 * caller's error tracker, and save returns false without recording the identifier. The matching
 * fields are held here for other code, since nothing in this class reads them.
 */
namespace normeto.libs.Import
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using normeto.opti.utilities;
    using static normeto.libs.Import.Import;
    using normeto.opti.aims;

    public class EmployeeDataWrapper : DataWrapper
    {
        #region properties

        /// <summary>
        /// Set only by the tracker constructor; save reports through its ref parameter of the same
        /// name instead.
        /// </summary>
        protected NORMETOErrorTracker errorTracker;

        public int empid;
        public Employee emp;
        ImportType importType;
        public string idStr;

        public long? userImportMatchEmpid;
        public long? autoImportMatchEmpid;
        public string matchingLogStr;
        public List<Employee> empSelected_empidSorted_list;
        public List<Employee> empMatching_externalId_list;
        public List<Employee> empMatching_similarityScoreSorted_list;


        public Employee Emp { get { return emp; } set { emp = value; } }
        public ImportType ImportType { get { return importType; } set { importType = value; } }

        #endregion

        #region constructors

        public EmployeeDataWrapper() : base() { }
        public EmployeeDataWrapper(Employee emp, ImportType importType)
            : base()
        {
            this.emp = emp; 
            this.ImportType = importType;
        }
        /// <summary>
        /// This constructor leaves emp null, so Clone and save throw on it until Emp is assigned.
        /// </summary>
        public EmployeeDataWrapper(NORMETOErrorTracker errorTracker) { this.errorTracker = errorTracker; }

        #endregion

        #region functions

        #region IDataWrapper implementation

        /// <summary>
        /// Copies only the import type and a clone of Emp; empid, idStr and the matching fields
        /// start empty on the clone.
        /// </summary>
        public object Clone(ImportType importType)
        {
            EmployeeDataWrapper clone = new EmployeeDataWrapper();
            clone.ImportType = importType;
            clone.Emp = (Employee)Emp.Clone();
            return clone;
        }

        /// <summary>
        /// Always reports inequality, whatever other is.
        /// </summary>
        public bool Equals(DataWrapper other) 
        { 
            return false; 
        }

        /// <summary>
        /// importMethod is not passed on, and save's bool result is dropped, so a failure reaches
        /// the caller only as the entry added to errorTracker.
        /// </summary>
        public void Save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> crystalDataIdentList, ref NORMETOErrorTracker errorTracker, ImportMethod importMethod)
        {
            save(newData, existing, ref crystalDataIdentList, ref errorTracker);
        }

        #endregion IDataWrapper implementation

        public bool save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> importIdentList, ref NORMETOErrorTracker errorTracker)
        {
            StringBuilder strBuilder_err = null;
            CrystalDataIdentifier crystalDataIdent = null;

            // get new employee data
            EmployeeDataWrapper empData_new = null;
            if (newData != null && newData is EmployeeDataWrapper)
                empData_new = (EmployeeDataWrapper)newData;

            // get existing storage employee data
            EmployeeDataWrapper empData_exist = null;
            // An existing wrapper of another type counts as none, which forces the update below.
            if (existing != null && existing is EmployeeDataWrapper)
                empData_exist = (EmployeeDataWrapper)existing;

            // Writes this wrapper's emp, not newData's. An equal stored employee skips the
            // database write, but the identifier below is still recorded.
            if ((empData_exist == null) || (!object.Equals(this.emp, empData_exist.emp)))
            {
                if (this.emp.sqlUpdate<Employee>() == false)
                {
                    strBuilder_err = new StringBuilder("Failed to update employee");
                    NORMETOLog.printToLog(strBuilder_err.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, strBuilder_err.ToString(), true);
                    return false; 
                }
            }

            // Employee
            crystalDataIdent = new CrystalDataIdentifier(CrystalDataType.Employee, null, Emp.empid, null, null, null);
            // The empid goes in the patient-id slot, and table number and id are null. Under the
            // combined comparer, this entry replaces any entry with data type Employee and null
            // table number and id.
            ValneVo.ReplaceMatching(ref importIdentList, crystalDataIdent, CrystalDataIdentifier.CompareDataTypeAndTableNumberAndId());

            return true;
        }

        #endregion functions
    }

}
