/*
 * Holds a snapshot of the company, all employees and all insurances read from NORMETOAdmin.Admin,
 * which refresh rebuilds on each call. Employees are kept in empid order. Insurances are kept
 * twice, once by id and once by HL7 payer type code, so callers can work in either order.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.MU
{
    /// <summary>
    /// 
    /// </summary>
    public class AppDataContainer_ValvaRel : AppDataContainer
    {
        #region constructors
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="shouldInit"></param>
        public AppDataContainer_ValvaRel(bool shouldInit)
            : base(shouldInit)
        {
          
        }            

        #endregion

        #region refresh		

        /// <summary>
        /// 
        /// </summary>
        public override void refresh()
        {
            // Each call reassigns the company and all three lists from NORMETOAdmin.Admin rather
            // than editing the existing lists.
            company = NORMETOAdmin.Admin.getComp();
            Employee[] emps = NORMETOAdmin.Admin.getAllEmps();
            employeeList = NORMETOArray.ToList<Employee>(emps, false);
            // Sorted by empid with Employee.CompareEmpid, so anything reading employeeList sees
            // empid order after a refresh.
            ValneVo.Sort<Employee>(ref employeeList, Employee.CompareEmpid());

            Insurance[] insurances = NORMETOAdmin.Admin.getInsurances();
            insuranceIdSortedList = NORMETOArray.ToList<Insurance>(insurances, false);
            // The id-sorted list must be built and sorted first, because the payer-type list below
            // is made from it.
            ValneVo.Sort<Insurance>(ref insuranceIdSortedList, Insurance.CompareId());

            insuranceHl7PayerTypeCodeSortedList = ValneVo.getNewList<Insurance>(insuranceIdSortedList);
            // Same insurances, now ordered by HL7 payer type code instead of by id.
            ValneVo.Sort<Insurance>(ref insuranceHl7PayerTypeCodeSortedList, Insurance.CompareHl7PayerTypeCode());            

        }		

        #endregion refresh
        
        #region member declarations
		
		/// <summary>
		/// 
		/// </summary>
		public Company company;

        /// <summary>
        /// 
        /// </summary>
        public List<Employee> employeeList;

        /// <summary>
        /// 
        /// </summary>
        public List<Insurance> insuranceIdSortedList;

        /// <summary>
        /// 
        /// </summary>
        public List<Insurance> insuranceHl7PayerTypeCodeSortedList;
		
		#endregion
    }
}
