/*
 * Holds the data a report run works from: bill group strings, an insurance list, the schedule
 * increment, appointment types, and many cached lists of wrapper records. Each record kind is kept
 * in several parallel lists whose names give their sort key, such as start time alone, or
 * employee, location, or both ahead of start time. Copy builds a new model and fills it through
 * CopyFrom, which passes each list from the source to the matching list here with the ApplyTo
 * extension. Nothing in this class sorts, so the order the names promise depends on whoever fills
 * the lists.
 */
using System.Collections.Generic;
using System.Windows;
using GaldeRel;
using VelteRix;
using IxraRio;
using normeto.libs;

namespace ZendeNo {
	/// <summary>
	/// Implements ICopy so a report model can be duplicated before a run and changed without
	/// touching the source's list objects.
	/// </summary>
	public class ReportDataModel : ICopy<ReportDataModel>{
		
		/// <summary>
		/// Has no initializer, unlike the cache lists below, so it is null until assigned.
		/// </summary>
		public List<string> billGroupStrList;
		
		/// <summary>
		/// Like billGroupStrList, starts null; the name says it is ordered by insid.
		/// </summary>
		public List<Insurance> insurance_insidSorted_list;
		
		/// <summary>
		/// A plain int, so CopyFrom copies the value.
		/// </summary>
		public int schedIncrementInMinutes;
		
    /// <summary>
    /// CopyFrom gives the copy its own array, never the source's array object.
    /// </summary>
    public ScheduleApptType[] apptTypes;
    
		// ------------------------------ Here Down Is For the Caching System ------------------------------
		public List<PatientDataWrapper> patientDataWrap_acctidSorted_list = new List<PatientDataWrapper>();
		
		/// <summary>
		/// The medcomp wrappers are held in six orderings so lookups can use whichever key a report
		/// filters on; all six start as empty lists, not null.
		/// </summary>
		public List<MedcompDataWrapper> medcompDataWrap_tableNumberAndIdSorted_list = new List<MedcompDataWrapper>();
    /// <summary>
    /// Ordered by account first, then by start time within each account.
    /// </summary>
    public List<MedcompDataWrapper> medcompDataWrap_acctidAndStartDateTimeSorted_list = new List<MedcompDataWrapper>();
		public List<MedcompDataWrapper> medcompDataWrap_startDateTimeSorted_list = new List<MedcompDataWrapper>();
		public List<MedcompDataWrapper> medcompDataWrap_empidAndStartDateTimeSorted_list = new List<MedcompDataWrapper>();
		public List<MedcompDataWrapper> medcompDataWrap_locidAndStartDateTimeSorted_list = new List<MedcompDataWrapper>();
		public List<MedcompDataWrapper> medcompDataWrap_empidAndLocidAndStartDateTimeSorted_list = new List<MedcompDataWrapper>();
    
    /// <summary>
    /// Prescription wrappers get the same four time-based orderings as appointments, without the
    /// account or table-number variants.
    /// </summary>
    public List<MedcompRxDataWrapper> medcompRxDataWrap_startDateTimeSorted_list = new List<MedcompRxDataWrapper>();
    public List<MedcompRxDataWrapper> medcompRxDataWrap_empidAndStartDateTimeSorted_list = new List<MedcompRxDataWrapper>();
    public List<MedcompRxDataWrapper> medcompRxDataWrap_locidAndStartDateTimeSorted_list = new List<MedcompRxDataWrapper>();
    public List<MedcompRxDataWrapper> medcompRxDataWrap_empidAndLocidAndStartDateTimeSorted_list = new List<MedcompRxDataWrapper>();
    
		/// <summary>
		/// Employee schedules have no list ordered by start time alone, only the employee, location
		/// and combined variants.
		/// </summary>
		public List<EmpSchedDataWrapper> empSchedDataWrap_empidAndStartDateTimeSorted_list = new List<EmpSchedDataWrapper>();
		public List<EmpSchedDataWrapper> empSchedDataWrap_locidAndStartDateTimeSorted_list = new List<EmpSchedDataWrapper>();
		public List<EmpSchedDataWrapper> empSchedDataWrap_empidAndLocidAndStartDateTimeSorted_list = new List<EmpSchedDataWrapper>();
		
		/// <summary>
		/// Appointment wrappers built from Schedule rows, in four orderings that share start time
		/// as the final key.
		/// </summary>
		public List<AppointmentDataWrapper> apptDataWrap_startDateTimeSorted_list = new List<AppointmentDataWrapper>();
		public List<AppointmentDataWrapper> apptDataWrap_empidAndStartDateTimeSorted_list = new List<AppointmentDataWrapper>();
		public List<AppointmentDataWrapper> apptDataWrap_locidAndStartDateTimeSorted_list = new List<AppointmentDataWrapper>();
		public List<AppointmentDataWrapper> apptDataWrap_empidAndLocidAndStartDateTimeSorted_list = new List<AppointmentDataWrapper>();
    
    /// <summary>
    /// Invoice orderings add the record id after start time, so invoices with the same start time
    /// still have a fixed order.
    /// </summary>
    public List<InvoiceDataWrapper> invDataWrap_startDateTimeAndIdSorted_list = new List<InvoiceDataWrapper>();
    public List<InvoiceDataWrapper> invDataWrap_empidAndStartDateTimeAndIdSorted_list = new List<InvoiceDataWrapper>();
    public List<InvoiceDataWrapper> invDataWrap_locidAndStartDateTimeAndIdSorted_list = new List<InvoiceDataWrapper>();
    public List<InvoiceDataWrapper> invDataWrap_empidAndLocidAndStartDateTimeAndIdSorted_list = new List<InvoiceDataWrapper>();
    
    /// <summary>
    /// Payment orderings add the invoice id and then the record id after start time, grouping the
    /// payments of one invoice together.
    /// </summary>
    public List<TransPayDataWrapper> transPayDataWrap_startDateTimeAndInvoiceIdAndIdSorted_list = new List<TransPayDataWrapper>();
    public List<TransPayDataWrapper> transPayDataWrap_empidAndStartDateTimeAndInvoiceIdAndIdSorted_list = new List<TransPayDataWrapper>();
    public List<TransPayDataWrapper> transPayDataWrap_locidAndStartDateTimeAndInvoiceIdAndIdSorted_list = new List<TransPayDataWrapper>();
    public List<TransPayDataWrapper> transPayDataWrap_empidAndLocidAndStartDateTimeAndInvoiceIdAndIdSorted_list = new List<TransPayDataWrapper>();
		
    /// <summary>
    /// Typed as the base DataWrapper, so these two lists can hold any DataWrapper subclass.
    /// </summary>
    public List<DataWrapper> patEmpRecordDataWrap_startDateTimeSorted_list = new List<DataWrapper>();
    public List<DataWrapper> patEmpRecordDataWrap_locidAndStartDateTimeSorted_list = new List<DataWrapper>();
    
		/// <summary>
		/// Frame page wrappers use the same four orderings as appointments.
		/// </summary>
		public List<FramePageDataWrapper> framePageDataWrap_startDateTimeSorted_list = new List<FramePageDataWrapper>();
		public List<FramePageDataWrapper> framePageDataWrap_empidAndStartDateTimeSorted_list = new List<FramePageDataWrapper>();
		public List<FramePageDataWrapper> framePageDataWrap_locidAndStartDateTimeSorted_list = new List<FramePageDataWrapper>();
		public List<FramePageDataWrapper> framePageDataWrap_empidAndLocidAndStartDateTimeSorted_list = new List<FramePageDataWrapper>();
		
    /// <summary>
    /// Contact order wrappers from ContactOrderDataWrapper, again in the four start-time orderings.
    /// </summary>
    public List<ContactOrderDataWrapper> contOrderDataWrap_startDateTimeSorted_list = new List<ContactOrderDataWrapper>();
		public List<ContactOrderDataWrapper> contOrderDataWrap_empidAndStartDateTimeSorted_list = new List<ContactOrderDataWrapper>();
		public List<ContactOrderDataWrapper> contOrderDataWrap_locidAndStartDateTimeSorted_list = new List<ContactOrderDataWrapper>();
		public List<ContactOrderDataWrapper> contOrderDataWrap_empidAndLocidAndStartDateTimeSorted_list = new List<ContactOrderDataWrapper>();
		
    /// <summary>
    /// Starts from a new model whose cache lists are empty and fills it from this one, so the
    /// result holds its own list objects.
    /// </summary>
    public ReportDataModel Copy(){
      ReportDataModel reportData = new ReportDataModel();
      reportData.CopyFrom(this);
      return reportData;
    }
    
    /// <summary>
    /// Copies every field from reportData in declaration order; a null reportData returns early and
    /// leaves this model unchanged.
    /// </summary>
    public void CopyFrom(ReportDataModel reportData){
      if(reportData==null){
        return;
      }
      // Each list is read into a local and handed on only when the source list is not null, so a
      // null source leaves the matching list here as it was.
      List<string> lis = reportData.billGroupStrList;
      if(lis==null){
        
      }
      else{
        // ApplyTo is an extension from the shared libraries; the target is this model's own field,
        // and each call below follows the same pattern.
        lis.ApplyTo(this.billGroupStrList);
      }
      List<Insurance> lis2 = reportData.insurance_insidSorted_list;
      if(lis2==null){
        
      }
      else{
        lis2.ApplyTo(this.insurance_insidSorted_list);
      }
      // Copied directly with no null handling, since it is an int.
      schedIncrementInMinutes = reportData.schedIncrementInMinutes;
      // A null source array becomes an empty array, so after a copy apptTypes is never null;
      // otherwise the elements are copied into a new array through a List.
      apptTypes = reportData.apptTypes == null ? new ScheduleApptType[0] : new List<ScheduleApptType>(reportData.apptTypes).ToArray();
      // From here on the cache lists are copied in the same order they are declared, which keeps
      // each source list paired with the target of the same name.
      List<PatientDataWrapper> lis3 = reportData.patientDataWrap_acctidSorted_list;
      if(lis3==null){
        
      }
      else{
        lis3.ApplyTo(this.patientDataWrap_acctidSorted_list);
      }
      // The six medcomp orderings are copied one by one; each one is handled separately, so a null
      // source for one ordering still lets the others be copied.
      List<MedcompDataWrapper> lis4 = reportData.medcompDataWrap_tableNumberAndIdSorted_list;
      if(lis4==null){
        
      }
      else{
        lis4.ApplyTo(this.medcompDataWrap_tableNumberAndIdSorted_list);
      }
      List<MedcompDataWrapper> lis5 = reportData.medcompDataWrap_acctidAndStartDateTimeSorted_list;
      if(lis5==null){
        
      }
      else{
        lis5.ApplyTo(this.medcompDataWrap_acctidAndStartDateTimeSorted_list);
      }
      List<MedcompDataWrapper> lis6 = reportData.medcompDataWrap_startDateTimeSorted_list;
      if(lis6==null){
        
      }
      else{
        lis6.ApplyTo(this.medcompDataWrap_startDateTimeSorted_list);
      }
      List<MedcompDataWrapper> lis7 = reportData.medcompDataWrap_empidAndStartDateTimeSorted_list;
      if(lis7==null){
        
      }
      else{
        lis7.ApplyTo(this.medcompDataWrap_empidAndStartDateTimeSorted_list);
      }
      List<MedcompDataWrapper> lis8 = reportData.medcompDataWrap_locidAndStartDateTimeSorted_list;
      if(lis8==null){
        
      }
      else{
        lis8.ApplyTo(this.medcompDataWrap_locidAndStartDateTimeSorted_list);
      }
      List<MedcompDataWrapper> lis9 = reportData.medcompDataWrap_empidAndLocidAndStartDateTimeSorted_list;
      if(lis9==null){
        
      }
      else{
        lis9.ApplyTo(this.medcompDataWrap_empidAndLocidAndStartDateTimeSorted_list);
      }
      // Prescription orderings follow, with the same null check for each list.
      List<MedcompRxDataWrapper> lis10 = reportData.medcompRxDataWrap_startDateTimeSorted_list;
      if(lis10==null){
        
      }
      else{
        lis10.ApplyTo(this.medcompRxDataWrap_startDateTimeSorted_list);
      }
      List<MedcompRxDataWrapper> lis11 = reportData.medcompRxDataWrap_empidAndStartDateTimeSorted_list;
      if(lis11==null){
        
      }
      else{
        lis11.ApplyTo(this.medcompRxDataWrap_empidAndStartDateTimeSorted_list);
      }
      List<MedcompRxDataWrapper> lis12 = reportData.medcompRxDataWrap_locidAndStartDateTimeSorted_list;
      if(lis12==null){
        
      }
      else{
        lis12.ApplyTo(this.medcompRxDataWrap_locidAndStartDateTimeSorted_list);
      }
      List<MedcompRxDataWrapper> lis13 = reportData.medcompRxDataWrap_empidAndLocidAndStartDateTimeSorted_list;
      if(lis13==null){
        
      }
      else{
        lis13.ApplyTo(this.medcompRxDataWrap_empidAndLocidAndStartDateTimeSorted_list);
      }
      // Employee schedule lists: three orderings, matching the three fields.
      List<EmpSchedDataWrapper> lis14 = reportData.empSchedDataWrap_empidAndStartDateTimeSorted_list;
      if(lis14==null){
        
      }
      else{
        lis14.ApplyTo(this.empSchedDataWrap_empidAndStartDateTimeSorted_list);
      }
      List<EmpSchedDataWrapper> lis15 = reportData.empSchedDataWrap_locidAndStartDateTimeSorted_list;
      if(lis15==null){
        
      }
      else{
        lis15.ApplyTo(this.empSchedDataWrap_locidAndStartDateTimeSorted_list);
      }
      List<EmpSchedDataWrapper> lis16 = reportData.empSchedDataWrap_empidAndLocidAndStartDateTimeSorted_list;
      if(lis16==null){
        
      }
      else{
        lis16.ApplyTo(this.empSchedDataWrap_empidAndLocidAndStartDateTimeSorted_list);
      }
      // Appointment lists in their four orderings.
      List<AppointmentDataWrapper> lis17 = reportData.apptDataWrap_startDateTimeSorted_list;
      if(lis17==null){
        
      }
      else{
        lis17.ApplyTo(this.apptDataWrap_startDateTimeSorted_list);
      }
      List<AppointmentDataWrapper> lis18 = reportData.apptDataWrap_empidAndStartDateTimeSorted_list;
      if(lis18==null){
        
      }
      else{
        lis18.ApplyTo(this.apptDataWrap_empidAndStartDateTimeSorted_list);
      }
      List<AppointmentDataWrapper> lis19 = reportData.apptDataWrap_locidAndStartDateTimeSorted_list;
      if(lis19==null){
        
      }
      else{
        lis19.ApplyTo(this.apptDataWrap_locidAndStartDateTimeSorted_list);
      }
      List<AppointmentDataWrapper> lis20 = reportData.apptDataWrap_empidAndLocidAndStartDateTimeSorted_list;
      if(lis20==null){
        
      }
      else{
        lis20.ApplyTo(this.apptDataWrap_empidAndLocidAndStartDateTimeSorted_list);
      }
      // Invoice lists, each ordered by start time and id after any employee or location key.
      List<InvoiceDataWrapper> lis21 = reportData.invDataWrap_startDateTimeAndIdSorted_list;
      if(lis21==null){
        
      }
      else{
        lis21.ApplyTo(this.invDataWrap_startDateTimeAndIdSorted_list);
      }
      List<InvoiceDataWrapper> lis22 = reportData.invDataWrap_empidAndStartDateTimeAndIdSorted_list;
      if(lis22==null){
        
      }
      else{
        lis22.ApplyTo(this.invDataWrap_empidAndStartDateTimeAndIdSorted_list);
      }
      List<InvoiceDataWrapper> lis23 = reportData.invDataWrap_locidAndStartDateTimeAndIdSorted_list;
      if(lis23==null){
        
      }
      else{
        lis23.ApplyTo(this.invDataWrap_locidAndStartDateTimeAndIdSorted_list);
      }
      List<InvoiceDataWrapper> lis24 = reportData.invDataWrap_empidAndLocidAndStartDateTimeAndIdSorted_list;
      if(lis24==null){
        
      }
      else{
        lis24.ApplyTo(this.invDataWrap_empidAndLocidAndStartDateTimeAndIdSorted_list);
      }
      // Unlike the blocks around them, these four payment lists are passed to ApplyTo straight
      // from reportData, with no null check of their own.
      reportData.transPayDataWrap_startDateTimeAndInvoiceIdAndIdSorted_list.ApplyTo(this.transPayDataWrap_startDateTimeAndInvoiceIdAndIdSorted_list);
      reportData.transPayDataWrap_empidAndStartDateTimeAndInvoiceIdAndIdSorted_list.ApplyTo(this.transPayDataWrap_empidAndStartDateTimeAndInvoiceIdAndIdSorted_list);
      reportData.transPayDataWrap_locidAndStartDateTimeAndInvoiceIdAndIdSorted_list.ApplyTo(this.transPayDataWrap_locidAndStartDateTimeAndInvoiceIdAndIdSorted_list);
      reportData.transPayDataWrap_empidAndLocidAndStartDateTimeAndInvoiceIdAndIdSorted_list.ApplyTo(this.transPayDataWrap_empidAndLocidAndStartDateTimeAndInvoiceIdAndIdSorted_list);
      // The two base-typed lists are copied the same way as the typed ones.
      List<DataWrapper> lis25 = reportData.patEmpRecordDataWrap_startDateTimeSorted_list;
      if(lis25==null){
        
      }
      else{
        lis25.ApplyTo(this.patEmpRecordDataWrap_startDateTimeSorted_list);
      }
      List<DataWrapper> lis26 = reportData.patEmpRecordDataWrap_locidAndStartDateTimeSorted_list;
      if(lis26==null){
        
      }
      else{
        lis26.ApplyTo(this.patEmpRecordDataWrap_locidAndStartDateTimeSorted_list);
      }
      // Frame page lists in their four orderings.
      List<FramePageDataWrapper> lis27 = reportData.framePageDataWrap_startDateTimeSorted_list;
      if(lis27==null){
        
      }
      else{
        lis27.ApplyTo(this.framePageDataWrap_startDateTimeSorted_list);
      }
      List<FramePageDataWrapper> lis28 = reportData.framePageDataWrap_empidAndStartDateTimeSorted_list;
      if(lis28==null){
        
      }
      else{
        lis28.ApplyTo(this.framePageDataWrap_empidAndStartDateTimeSorted_list);
      }
      List<FramePageDataWrapper> lis29 = reportData.framePageDataWrap_locidAndStartDateTimeSorted_list;
      if(lis29==null){
        
      }
      else{
        lis29.ApplyTo(this.framePageDataWrap_locidAndStartDateTimeSorted_list);
      }
      List<FramePageDataWrapper> lis30 = reportData.framePageDataWrap_empidAndLocidAndStartDateTimeSorted_list;
      if(lis30==null){
        
      }
      else{
        lis30.ApplyTo(this.framePageDataWrap_empidAndLocidAndStartDateTimeSorted_list);
      }
      // Contact order lists come last.
      List<ContactOrderDataWrapper> lis31 = reportData.contOrderDataWrap_startDateTimeSorted_list;
      if(lis31==null){
        
      }
      else{
        lis31.ApplyTo(this.contOrderDataWrap_startDateTimeSorted_list);
      }
      List<ContactOrderDataWrapper> lis32 = reportData.contOrderDataWrap_empidAndStartDateTimeSorted_list;
      if(lis32==null){
        
      }
      else{
        lis32.ApplyTo(this.contOrderDataWrap_empidAndStartDateTimeSorted_list);
      }
      List<ContactOrderDataWrapper> lis33 = reportData.contOrderDataWrap_locidAndStartDateTimeSorted_list;
      if(lis33==null){
        
      }
      else{
        lis33.ApplyTo(this.contOrderDataWrap_locidAndStartDateTimeSorted_list);
      }
      List<ContactOrderDataWrapper> lis34 = reportData.contOrderDataWrap_empidAndLocidAndStartDateTimeSorted_list;
      if(lis34==null){
        // Returning here skips nothing, since this is the last list CopyFrom handles.
        return;
      }
      lis34.ApplyTo(this.contOrderDataWrap_empidAndLocidAndStartDateTimeSorted_list);
    }
    
	}
}
