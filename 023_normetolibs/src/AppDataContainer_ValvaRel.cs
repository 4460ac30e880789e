using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using VelteRix;
using normeto.libs.MU;
namespace normeto.libs
{
	/// <summary>
	/// Description of AppDataContainer_ValvaRel.
	/// </summary>
	public class AppDataContainer_ValvaRel : AppDataContainer
	{
		// this is an area to store a common (per application, but every
		// client has their own) store of commonly used information

		private long interval;
		/// <summary>
		/// When set, refreshAll does nothing. After the first attempt, each getter also returns the
		/// held value without locking unless willModify is passed.
		/// </summary>
		private bool blockRefresh;
		
		/// <summary>
		/// Each cached value has its own TimedActionHandler. Its LockObj guards that value during
		/// both reads and refreshes.
		/// </summary>
		private TimedActionHandler company_tah;
		private Company company;
		private TimedActionHandler employeeList_tah;
		private List<Employee> employeeList;
		private TimedActionHandler employeeAllList_tah;
		private List<Employee> employeeAllList;
		private TimedActionHandler insuranceIdSortedList_tah;
		private List<Insurance> insuranceIdSortedList;
		private TimedActionHandler medRecSettings_tah;
		private normeto.libs.DataBean.MedRecSettings medRecSettings;
		private TimedActionHandler billColl_tah;
		private BillingCollection billColl;
		private TimedActionHandler ralnedorUpdates_tah;
		private RALNEDORUpdates ralnedorUpdates;
		private TimedActionHandler locationList_tah;
		private List<NORMETOLocation> locationList;
		private TimedActionHandler invoiceViewList_tah;
		private List<Invoice_View> invoiceViewList;
		
		public AppDataContainer_ValvaRel(bool shouldInit = false) : this(shouldInit, false, 0)
		{
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="shouldInit">passed to base object which is generally not yet supported and should be false.</param>
		/// <param name="blockRefresh">whether of not forced refreshes will be blocked.</param>
		/// <param name="interval">the amount of time to wait between refreshes.  Multiple refresh calls that reach their time at different times, will share the retrieved data.</param>
		/// <param name="original">the AppDataContainer_ValvaRel object this is a clone of.  Used for it's time data.</param>
		public AppDataContainer_ValvaRel(bool shouldInit, bool blockRefresh, long interval,
		                                AppDataContainer_ValvaRel original = null) : base(shouldInit)
		{
			this.blockRefresh = blockRefresh;
			this.interval = interval;
			
			// Passing the original's handler lets the new handler take its timing from it. The
			// argument is null when there is no original.
			company_tah = new TimedActionHandler(refreshCompany, interval, original != null ? original.company_tah : null);
			employeeList_tah = new TimedActionHandler(refreshEmployees, interval, original != null ? original.employeeList_tah : null);
			employeeAllList_tah = new TimedActionHandler(refreshEmployeesAll, interval, original != null ? original.employeeAllList_tah : null);
			insuranceIdSortedList_tah = new TimedActionHandler(refreshInsurances, interval, original != null ? original.insuranceIdSortedList_tah : null);
			medRecSettings_tah = new TimedActionHandler(refreshMedRecSettings, interval, original != null ? original.medRecSettings_tah : null);
			billColl_tah = new TimedActionHandler(refreshBillColl, interval, original != null ? original.billColl_tah : null);
			ralnedorUpdates_tah = new TimedActionHandler(refreshRALNEDORUpdates, interval, original != null ? original.ralnedorUpdates_tah : null);
			locationList_tah = new TimedActionHandler(refreshLocations, interval, original != null ? original.locationList_tah : null);
			invoiceViewList_tah = new TimedActionHandler(refreshInvoiceViews, interval, original != null ? original.invoiceViewList_tah : null);
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="original">The AppDataContainer_ValvaRel object being cloned.</param>
		/// <param name="blockRefresh">Whether of not forced refreshes will be blocked.</param>
		/// <param name="interval">
		/// The amount of time to wait between refreshes.  Multiple refresh calls that reach their time
		/// at different times, will share the retrieved data.
		/// </param>
		/// <param name="company">The cloned data to corporond with the interval.</param>
		/// <param name="employeeList">See param company.</param>
		/// <param name="employeeAllList">See param company.</param>
		/// <param name="insuranceIdSortedList">See param company.</param>
		/// <param name="medRecSettings">See param company.</param>
		/// <param name="billColl">See param company.</param>
		/// <param name="ralnedorUpdates">See param company.</param>
		/// <param name="locationList">See param company.</param>
		/// <param name="invoiceViewList">See param company.</param>
		public AppDataContainer_ValvaRel(AppDataContainer_ValvaRel original, bool blockRefresh, long interval,
		                                 Company company, List<Employee> employeeList, List<Employee> employeeAllList,
		                                 List<Insurance> insuranceIdSortedList, DataBean.MedRecSettings medRecSettings,
		                                 BillingCollection billColl, RALNEDORUpdates ralnedorUpdates, List<NORMETOLocation> locationList,
		                                 List<Invoice_View> invoiceViewList) :
			this(false, blockRefresh, interval, original)
		{
			// These run after the chained constructor has built the handlers, so the supplied data
			// sits alongside handlers timed from original.
			this.company = company;
			this.employeeList = employeeList;
			this.employeeAllList = employeeAllList;
			this.insuranceIdSortedList = insuranceIdSortedList;
			this.medRecSettings = medRecSettings;
			this.billColl = billColl;
			this.ralnedorUpdates = ralnedorUpdates;
			this.locationList = locationList;
			this.invoiceViewList = invoiceViewList;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="blockRefresh">whether of not forced refreshes will be blocked.</param>
		/// <returns>A threadsafe clone</returns>
		public AppDataContainer_ValvaRel clone(bool blockRefresh)
		{
			// we have to ensure we don't get caught in a data fetch
			
			Company cl_company = null;
			List<Employee> cl_employeeList = null;
			List<Insurance> cl_insuranceIdSortedList = null;
			DataBean.MedRecSettings cl_medRecSettings = null;
			BillingCollection cl_billColl = null;
			RALNEDORUpdates cl_ralnedorUpdates = null;
			List<NORMETOLocation> cl_locationList = null;
			List<Invoice_View> cl_invoiceViewList = null;
			
			// Each value is read under its own handler lock so a refresh running on another thread
			// is not read halfway. The locks are taken one at a time and never nested.
			lock (company_tah.LockObj)
			{
				cl_company = company;
			}
			lock (employeeList_tah.LockObj)
			{
				// Lists go through getNewList, while Company, MedRecSettings, BillingCollection
				// and RALNEDORUpdates are passed on as the same references.
				cl_employeeList = ValneVo.getNewList<Employee>(employeeList);
			}
			lock (employeeAllList_tah.LockObj)
			{
				employeeAllList = ValneVo.getNewList<Employee>(employeeAllList);
			}
			lock (insuranceIdSortedList_tah.LockObj)
			{
				cl_insuranceIdSortedList = ValneVo.getNewList<Insurance>(insuranceIdSortedList);
			}
			lock (medRecSettings_tah.LockObj)
			{
				cl_medRecSettings = medRecSettings;
			}
			lock (billColl_tah.LockObj)
			{
				cl_billColl = billColl;
			}
			lock (ralnedorUpdates_tah.LockObj)
			{
				cl_ralnedorUpdates = ralnedorUpdates;
			}
			lock (locationList_tah.LockObj)
			{
				cl_locationList = ValneVo.getNewList<NORMETOLocation>(locationList);
			}
			lock (invoiceViewList_tah.LockObj)
			{
				cl_invoiceViewList = ValneVo.getNewList<Invoice_View>(invoiceViewList);
			}
			
			// This container is passed as original, so the clone's handlers take their timing from
			// these handlers.
			AppDataContainer_ValvaRel adc_clone = new AppDataContainer_ValvaRel(this, blockRefresh, interval,
			                                                                   cl_company,
			                                                                   cl_employeeList,
			                                                                   employeeAllList,
			                                                                   cl_insuranceIdSortedList,
			                                                                   cl_medRecSettings,
																			   cl_billColl,
																			   cl_ralnedorUpdates,
																			   cl_locationList,
																			   cl_invoiceViewList);
			return adc_clone;
		}
		
		public override void refreshAll(bool force)
		{
			if (blockRefresh)
				return;
			
			getCompany(force);
			getEmployees(force);
			getEmployeesAll(force);
			getInsurances(force);
			getMedRecSettings(force);
			getBillColl(force);
			getRALNEDORUpdates(force);
			getLocations(force);
			getInvoiceViews(force);
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="forceRefresh">true to get refreshed data or false to allow use of previously obtained data and to failover to previously obtained data when a new attempt fails.</param>
		/// <param name="willModify">True only when the current AppDataContainer_ValvaRel object was obtained with the blockRefresh flag enabled (which forces previous data to be delivered) and the company object returned will be modified</param>
		/// <returns></returns>
		public Company getCompany(bool forceRefresh, bool willModify = false)
		{
			// Fast path: once blocked and already attempted, the held value is returned without
			// the lock. willModify forces the locked path.
			if (blockRefresh && !willModify && company_tah.OutsideAttempted)
				return company;
			lock (company_tah.LockObj)
			{
				object obj = company;
				// attemptAction may call refreshCompany. A null result leaves the cached value as
				// it was, so an empty fetch never clears it.
				company_tah.attemptAction(ref obj, forceRefresh, blockRefresh);
				if (obj != null)
					company = (Company)obj;
				// Recording the attempt is what enables the unlocked fast path above on later
				// calls.
				company_tah.OutsideAttempted = true;
				return company;
			}
		}
		private void refreshCompany(ref object value, bool block)
		{
			// When blocked, a refresh hands back what is already held and fetches nothing.
			if (block)
			{
				value = company;
			}
			else
				value = NORMETOAdmin.Admin.getComp();
		}
		
		public List<Employee> getEmployees(bool forceRefresh = false, bool willModify = false)
		{
			// Both this path and the locked one return a list from getNewList rather than the
			// cached list field.
			if (blockRefresh && !willModify && employeeList_tah.OutsideAttempted)
				return ValneVo.getNewList<Employee>(employeeList);
			lock (employeeList_tah.LockObj)
			{
				object obj = employeeList;
				employeeList_tah.attemptAction(ref obj, forceRefresh, blockRefresh);
				if (obj != null)
					employeeList = (List<Employee>)obj;
				employeeList_tah.OutsideAttempted = true;
				return ValneVo.getNewList<Employee>(employeeList);
			}
		}
		private void refreshEmployees(ref object value, bool block)
		{
			if (block)
			{
				value = employeeList;
			}
			else
			{
				/*
				 currently, only emps are retrived based on the location of the
				 person... we don't per-person call
				 login_storeGetEmp to tie emp to a location... it isn't necessary in opti
				 because generally the user is not in a location that does not support their job code
				 anyway, and then we mostly don't need to know the location for that person's particular
				 action.
				*/
				Employee[] emps = NORMETOAdmin.Admin.getAllEmps();
				// The refresh writes the field itself as well as value, inside the lock held by
				// getEmployees.
				employeeList = NORMETOArray.ToList<Employee>(emps, true);
				// The list is kept in empid order.
				ValneVo.Sort<Employee>(ref employeeList, Employee.CompareEmpid());
				value = employeeList;
			}
		}
		
		public List<Employee> getEmployeesAll(bool forceRefresh, bool willModify = false)
		{
			if (blockRefresh && !willModify && employeeAllList_tah.OutsideAttempted)
				return ValneVo.getNewList<Employee>(employeeAllList);
			lock (employeeAllList_tah.LockObj)
			{
				object obj = employeeAllList;
				employeeAllList_tah.attemptAction(ref obj, forceRefresh, blockRefresh);
				if (obj != null)
					employeeAllList = (List<Employee>)obj;
				employeeAllList_tah.OutsideAttempted = true;
				return ValneVo.getNewList<Employee>(employeeAllList);
			}
		}
		private void refreshEmployeesAll(ref object value, bool block)
		{
			if (block)
			{
				value = employeeAllList;
			}
			else
			{
				/*
				 currently, only emps are retrived based on the location of the
				 person... we don't per-person call
				 login_storeGetEmp to tie emp to a location... it isn't necessary in opti
				 because generally the user is not in a location that does not support their job code
				 anyway, and then we mostly don't need to know the location for that person's particular
				 action.
				*/
				Employee[] emps = NORMETOAdmin.Admin.getAllEmps(false);
				employeeAllList = NORMETOArray.ToList<Employee>(emps, true);
				ValneVo.Sort<Employee>(ref employeeAllList, Employee.CompareEmpid());
				value = employeeAllList;
			}
		}
		
		public List<Insurance> getInsurances(bool forceRefresh = false, bool willModify = false)
		{
			if (blockRefresh && !willModify && insuranceIdSortedList_tah.OutsideAttempted)
				return ValneVo.getNewList<Insurance>(insuranceIdSortedList);
			lock (insuranceIdSortedList_tah.LockObj)
			{
				object obj = insuranceIdSortedList;
				insuranceIdSortedList_tah.attemptAction(ref obj, forceRefresh, blockRefresh);
				if (obj != null)
					insuranceIdSortedList = (List<Insurance>)obj;
				insuranceIdSortedList_tah.OutsideAttempted = true;
				return ValneVo.getNewList<Insurance>(insuranceIdSortedList);
			}
		}
		private void refreshInsurances(ref object value, bool block)
		{
			if (block)
			{
				value = insuranceIdSortedList;
			}
			else
			{
				Insurance[] insurs = NORMETOAdmin.Admin.getInsurances();
				insuranceIdSortedList = NORMETOArray.ToList<Insurance>(insurs, false);
				// The list is kept in id order, as the field name says.
				ValneVo.Sort<Insurance>(ref insuranceIdSortedList, Insurance.CompareId());
				value = insuranceIdSortedList;
			}
		}
		
		public normeto.libs.DataBean.MedRecSettings getMedRecSettings(bool forceRefresh = false, bool willModify = false)
		{
			if (blockRefresh && !willModify && medRecSettings_tah.OutsideAttempted)
				return medRecSettings;
			lock (medRecSettings_tah.LockObj)
			{
				object obj = medRecSettings;
				medRecSettings_tah.attemptAction(ref obj, forceRefresh, blockRefresh);
				if (obj != null)
					medRecSettings = (DataBean.MedRecSettings)obj;
				medRecSettings_tah.OutsideAttempted = true;
				return medRecSettings;
			}
		}
		private void refreshMedRecSettings(ref object value, bool block)
		{
			if (block)
			{
				value = medRecSettings;
			}
			else
			{
				// The settings object is created on first use. Later refreshes call getData on
				// that same instance instead of building a new one.
				if (medRecSettings == null)
					medRecSettings = new DataBean.MedRecSettings();
				medRecSettings.getData(medRecSettings.medRecTemplateId,
				                       new List<DataBean.MedRecSettings.DataType>(
				                       	new DataBean.MedRecSettings.DataType[]
				                       	{
				                       		DataBean.MedRecSettings.DataType.F9s,
				                       		DataBean.MedRecSettings.DataType.Field,
				                       		DataBean.MedRecSettings.DataType.FieldPage,
				                       		DataBean.MedRecSettings.DataType.RecTabPage,
				                       	}));
				value = medRecSettings;
			}
		}
		
		public BillingCollection getBillColl(bool forceRefresh, bool willModify = false)
		{
			if (blockRefresh && !willModify && billColl_tah.OutsideAttempted)
				return billColl;
			lock (billColl_tah.LockObj)
			{
				object obj = billColl;
				billColl_tah.attemptAction(ref obj, forceRefresh, blockRefresh);
				if (obj != null)
					billColl = (BillingCollection)obj;
				billColl_tah.OutsideAttempted = true;
				return billColl;
			}
		}
		private void refreshBillColl(ref object value, bool block)
		{
			if (block)
			{
				value = billColl;
			}
			else
			{
				// Each refresh builds a new collection, so a reference returned earlier keeps the
				// codes it had.
				billColl = new BillingCollection(true);
				billColl.reloadCodes(true); // allow empty
				value = billColl;
			}
		}
		
		public RALNEDORUpdates getRALNEDORUpdates(bool forceRefresh = false, bool willModify = false)
		{
			if (blockRefresh && !willModify && ralnedorUpdates_tah.OutsideAttempted)
				return ralnedorUpdates;
			lock (ralnedorUpdates_tah.LockObj)
			{
				object obj = ralnedorUpdates;
				ralnedorUpdates_tah.attemptAction(ref obj, forceRefresh, blockRefresh);
				if (obj != null)
					ralnedorUpdates = (RALNEDORUpdates)obj;
				ralnedorUpdates_tah.OutsideAttempted = true;
				return ralnedorUpdates;
			}
		}
		private void refreshRALNEDORUpdates(ref object value, bool block)
		{
			if (block)
			{
				value = ralnedorUpdates;
			}
			else
				value = NORMETOAdmin.Admin.getCPMU();
		}
		
		public List<NORMETOLocation> getLocations(bool forceRefresh, bool willModify = false)
		{
			if (blockRefresh && !willModify && locationList_tah.OutsideAttempted)
				return locationList;
			lock (locationList_tah.LockObj)
			{
				object obj = locationList;
				locationList_tah.attemptAction(ref obj, forceRefresh, blockRefresh);
				if (obj != null)
					locationList = (List<NORMETOLocation>)obj;
				locationList_tah.OutsideAttempted = true;
				return locationList;
			}
		}
		private void refreshLocations(ref object value, bool block)
		{
			if (block)
			{
				value = locationList;
			}
			else
			{
				// The list is sorted in a local. The field only changes in getLocations, and only
				// when the result is not null.
				List<NORMETOLocation> list = NORMETOArray.ToList<NORMETOLocation>(NORMETOAdmin.Admin.getLocs2(true), false);
				ValneVo.Sort<NORMETOLocation>(ref list, NORMETOLocation.CompareLocid());
				value = list;
			}
		}
		
		public List<Invoice_View> getInvoiceViews(bool forceRefresh, bool willModify = false)
		{
			if (blockRefresh && !willModify && invoiceViewList_tah.OutsideAttempted)
				return ValneVo.getNewList<Invoice_View>(invoiceViewList);
			lock (invoiceViewList_tah.LockObj)
			{
				object obj = invoiceViewList;
				invoiceViewList_tah.attemptAction(ref obj, forceRefresh, blockRefresh);
				if (obj != null)
					invoiceViewList = (List<Invoice_View>)obj;
				invoiceViewList_tah.OutsideAttempted = true;
				return ValneVo.getNewList<Invoice_View>(invoiceViewList);
			}
		}
		private void refreshInvoiceViews(ref object value, bool block)
		{
			if (block)
			{
				value = invoiceViewList;
			}
			else
			{
				invoiceViewList = NORMETOArray.ToList<Invoice_View>(NORMETOAdmin.Admin.getInvoiceViews(), false);
				// The list is kept in the order given by Invoice_View.CompareLocid.
				ValneVo.Sort<Invoice_View>(ref invoiceViewList, Invoice_View.CompareLocid());
				value = invoiceViewList;
			}
		}
	}
}
