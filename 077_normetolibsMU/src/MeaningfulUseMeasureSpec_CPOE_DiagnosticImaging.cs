/*
 * Computes a CPOE diagnostic imaging measure for the Stage2_Modified and Stage3 incentive
 * programs. It gathers provider ids from the entity collection's locations and top-level
 * providers, then filters the patient data down to radiology orders in the reporting period that
 * belong to those providers and patients. For each provider and patient it counts all orders and
 * the orders with a true boolValue, writes those counts into both programs' patient sub-results,
 * and adds per-provider sums to the provider's results for both programs. Every loop checks the
 * ThreadWrapper and returns early on cancellation, leaving any results already written in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorsaNex;
using normeto.libs.MU;
using normeto.libs.MU.Result;
using normeto.opti.utilities;
using static normeto.libs.MU.EnumTypes;

namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
public class MeaningfulUseMeasureSpec_CPOE_DiagnosticImaging : MeaningfulUseMeasureSpec
{
	#region Singleton
	private static bool measureSpec_isInit = false;
	private static readonly object measureSpec_lockObj = new object();
	private static MeaningfulUseMeasureSpec_CPOE_DiagnosticImaging measureSpec = null;
	/// <summary>
	/// Double-checked lazy creation: the first caller builds the instance under the lock and sets
	/// the flag only after assigning it, and later callers skip the lock and get that same
	/// instance.
	/// </summary>
	public static MeaningfulUseMeasureSpec getMeasureSpec()
	{
		if (!measureSpec_isInit)
		{
			lock (measureSpec_lockObj)
			{
				if (!measureSpec_isInit)
				{
					measureSpec = new MeaningfulUseMeasureSpec_CPOE_DiagnosticImaging();
					measureSpec_isInit = true;
				}
			}
		}
		return measureSpec;
	}
	#endregion
	#region Override MeaningfulUseMeasureSpec Members
	public override MeasureType? MeasureTypeProp
	{
		get
		{
			return MeasureType.CpoeDiagnosticImaging;
		}
	}
	private static bool supportedIncentiveProgramList_isInit = false;
	private static readonly object supportedIncentiveProgramList_lockObj = new object();
	private static List<IncentiveProgram> supportedIncentiveProgramList = null;
	/// <summary>
	/// Built once under the same double-checked pattern, and every caller receives the same shared
	/// list instance rather than a copy.
	/// </summary>
	public override List<IncentiveProgram> getSupportedIncentiveProgramList()
	{
		if (!supportedIncentiveProgramList_isInit)
		{
			lock (supportedIncentiveProgramList_lockObj)
			{
				if (!supportedIncentiveProgramList_isInit)
				{
					supportedIncentiveProgramList = new List<IncentiveProgram>(new IncentiveProgram[] {
(IncentiveProgram.Stage2_Modified), (IncentiveProgram.Stage3)
					});
					supportedIncentiveProgramList_isInit = true;
				}
			}
		}
		return supportedIncentiveProgramList;
	}
	/// <summary>
	/// The integer values of these members are the keys used to create and later look up the two
	/// per-patient count sub-results.
	/// </summary>
	public enum PatientSubResultType
	{
		RadiologyOrdersCreatedDuringReportingPeriod = 0,
		RadiologyOrdersRecordedUsingCpoeDuringReportingPeriod = 1,
	}
	public override Type getPatientSubResultEnumType()
	{
		return typeof(PatientSubResultType);
	}
	/// <summary>
	/// The incentiveProgram argument is not read, so both programs get the same two Int count
	/// entries, each starting at 0.
	/// </summary>
	public override List<PatientMeasureSubResult> getPatientSubResultList(IncentiveProgram? incentiveProgram)
	{
		List<PatientMeasureSubResult> patientMeasureSubResultList = new List<PatientMeasureSubResult>();
		PatientMeasureSubResult patientMeasureSubResult = null;
		patientMeasureSubResult = new PatientMeasureSubResult((int) (PatientSubResultType.RadiologyOrdersCreatedDuringReportingPeriod), PatientMeasureSubResult.ResultDataType.Count, PatientMeasureSubResult.ResultValueType.Int, 0);
		patientMeasureSubResultList.Add(patientMeasureSubResult);
		patientMeasureSubResult = new PatientMeasureSubResult((int) (PatientSubResultType.RadiologyOrdersRecordedUsingCpoeDuringReportingPeriod), PatientMeasureSubResult.ResultDataType.Count, PatientMeasureSubResult.ResultValueType.Int, 0);
		patientMeasureSubResultList.Add(patientMeasureSubResult);
		return patientMeasureSubResultList;
	}
	public override void evaluate<TPatientDataContainer>(EntityCollection entityColl, List<int> patientIdList, PatientDataContainerCollection<TPatientDataContainer> patientDataContColl, List<IncentiveProgram> incentiveProgramList, ReportingPeriod reportingPeriod, ThreadWrapper bwWrap, NORMETOErrorTracker errorTracker)
	{
		if (ThreadWrapper.cancelled(bwWrap))
		{
			return;
		}
		// Providers come from two sources, each location's provider list and the collection's own
		// provider list, and are deduplicated into empidList.
		List<int> validLocationIdList = entityColl.locationList.Select(x => x.id).Distinct().ToList();
		List<int> validEmpidList = null;
		if (entityColl.locationList.NotNullOrEmpty())
		{
			foreach (var location in entityColl.locationList)
			{
				if (ThreadWrapper.cancelled(bwWrap))
				{
					return;
				}
				if (!location.providerList.NotNullOrEmpty())
				{
					continue;
				}
				// The list is passed by ref so it can begin as null and be handed to the helper
				// for every location.
				ValneVo.AddRange(ref validEmpidList, location.providerList.Select(x => x.id).Distinct().ToList());
			}
		}
		if (entityColl.providerList.NotNullOrEmpty())
		{
			ValneVo.AddRange(ref validEmpidList, entityColl.providerList.Select(x => x.id).Distinct().ToList());
		}
		List<int> empidList = null;
		// If no provider ids were collected, empidList stays null, and the filter below then
		// rejects every row, so no results are written.
		if (validEmpidList.NotNullOrEmpty())
		{
			empidList = validEmpidList.Distinct().ToList();
		}
		if (ThreadWrapper.cancelled(bwWrap))
		{
			return;
		}
		List<DataWrapper> allValidDataWrapList = null;
		if (patientDataContColl.dataWrapList.NotNullOrEmpty())
		{
			// A row is kept only if it is a RadiologyOrder, its startDate is within whichever
			// period bounds are set, its empid is in empidList and its acctid is present. If
			// either bound is set, a row without a startDate is dropped. A null or empty
			// patientIdList means no patient filter.
			allValidDataWrapList = patientDataContColl.dataWrapList.Where(d => d.dataType.HasValue && d.dataType.Value.Equals(DataType.RadiologyOrder) && (!reportingPeriod.startDate.HasValue || (d.startDate.HasValue && reportingPeriod.startDate.HasValue && d.startDate.Value >= reportingPeriod.startDate.Value)) && (!reportingPeriod.endDate.HasValue || (d.startDate.HasValue && reportingPeriod.endDate.HasValue && d.startDate.Value <= reportingPeriod.endDate.Value)) && d.empid.HasValue && empidList.NotNullOrEmpty() && empidList.Any(e => e == d.empid.Value) && d.acctid.HasValue && (!patientIdList.NotNullOrEmpty() || patientIdList.Where(p => p == d.acctid.Value).Any())).ToList();
		}
		// Evaluation needs at least one of the two supported programs to be requested, a non-empty
		// top-level provider list, and at least one matching order.
		if (incentiveProgramList.Any(x => x == IncentiveProgram.Stage2_Modified || x == IncentiveProgram.Stage3) && entityColl.providerList.NotNullOrEmpty() && allValidDataWrapList.NotNullOrEmpty())
		{
			if (ThreadWrapper.cancelled(bwWrap))
			{
				return;
			}
			// Patients are initialised only with the two programs this spec fills in, while
			// providers at the next step receive the full requested list.
			List<IncentiveProgram> stage2AndStage3IncentiveProgramList = incentiveProgramList.Where(i => i == IncentiveProgram.Stage2_Modified || i == IncentiveProgram.Stage3).ToList();
			foreach (var provider in entityColl.providerList)
			{
				if (ThreadWrapper.cancelled(bwWrap))
				{
					return;
				}
				provider.init(MeasureTypeProp.Value, incentiveProgramList);
				List<DataWrapper> providerValidDataWrapList = allValidDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(provider.id)).ToList();
				if (!providerValidDataWrapList.NotNullOrEmpty())
				{
					continue;
				}
				IncentiveProgramMeasureResult providerStage2_ModifiedResult = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, IncentiveProgram.Stage2_Modified);
				IncentiveProgramMeasureResult providerStage3Result = provider.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, IncentiveProgram.Stage3);
				int providerTotalCreatedResult = 0;
				int providerTotalDoneResult = 0;
				// Orders are grouped per distinct patient acctid so that each patient is added and
				// counted once per provider.
				List<int> providerValidPatientAcctidList = providerValidDataWrapList.Where(d => d.acctid.HasValue).Select(d => d.acctid.Value).Distinct().ToList();
				if (providerValidPatientAcctidList.NotNullOrEmpty())
				{
					foreach (var patientAcctid in providerValidPatientAcctidList)
					{
						if (ThreadWrapper.cancelled(bwWrap))
						{
							return;
						}
						List<DataWrapper> validRadiologyOrderDataWrapList = providerValidDataWrapList.Where(d => d.acctid.HasValue && d.acctid.Value.Equals(patientAcctid)).OrderBy(d => d.startDate).ToList();
						if (!validRadiologyOrderDataWrapList.NotNullOrEmpty())
						{
							continue;
						}
						Patient patient = null;
						// The patient is obtained through the provider's out parameter, and its
						// measure result is initialised before the program results are read from
						// it.
						provider.addPatient(patientAcctid, out patient);
						patient.init(MeasureTypeProp.Value, stage2AndStage3IncentiveProgramList, null);
						PatientMeasureResult patientMeasureResult = patient.getMeasureResultForMeasure(MeasureTypeProp.Value);
						PatientIncentiveProgramMeasureResult patientStage2_ModifiedResult = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, IncentiveProgram.Stage2_Modified);
						// Each program result is given a fresh pair of sub-results before they are
						// fetched by enum key, so the lookups on the following lines rely on this
						// init.
						patientStage2_ModifiedResult.init(IncentiveProgram.Stage2_Modified, getPatientSubResultList(IncentiveProgram.Stage2_Modified));
						PatientMeasureSubResult patientStage2_ModifiedResultNum = patientStage2_ModifiedResult.getSubResultForDataType((int) (PatientSubResultType.RadiologyOrdersCreatedDuringReportingPeriod));
						PatientMeasureSubResult patientStage2_ModifiedResultDen = patientStage2_ModifiedResult.getSubResultForDataType((int) (PatientSubResultType.RadiologyOrdersRecordedUsingCpoeDuringReportingPeriod));
						PatientIncentiveProgramMeasureResult patientStage3Result = patient.getMeasureResultForIncentiveProgram(MeasureTypeProp.Value, IncentiveProgram.Stage3);
						patientStage3Result.init(IncentiveProgram.Stage3, getPatientSubResultList(IncentiveProgram.Stage3));
						PatientMeasureSubResult patientStage3ResultNum = patientStage3Result.getSubResultForDataType((int) (PatientSubResultType.RadiologyOrdersCreatedDuringReportingPeriod));
						PatientMeasureSubResult patientStage3ResultDen = patientStage3Result.getSubResultForDataType((int) (PatientSubResultType.RadiologyOrdersRecordedUsingCpoeDuringReportingPeriod));
						// Example: a patient with 3 matching orders, 2 of which have boolValue
						// true, gives patientTotalDoneResult 2 and patientTotalCreatedResult 3.
						Int32 patientTotalDoneResult = validRadiologyOrderDataWrapList.Where(d => d.boolValue.HasValue && d.boolValue.Value).Count();
						Int32 patientTotalCreatedResult = CNIIEnumberable.Count(validRadiologyOrderDataWrapList);
						// With the example counts, the sub-result keyed
						// RadiologyOrdersCreatedDuringReportingPeriod is set to 3 and the one
						// keyed RadiologyOrdersRecordedUsingCpoeDuringReportingPeriod is set to 2,
						// identically for both programs.
						patientStage2_ModifiedResultNum.intValue = patientStage3ResultNum.intValue = patientTotalCreatedResult;
						patientStage2_ModifiedResultDen.intValue = patientStage3ResultDen.intValue = patientTotalDoneResult;
						// Both the patient and provider increments pass the true-flag count first
						// and the total order count second.
						PatientIncentiveProgramMeasureResult.incrementResults(patientStage2_ModifiedResult, patientTotalDoneResult, patientTotalCreatedResult);
						PatientIncentiveProgramMeasureResult.incrementResults(patientStage3Result, patientTotalDoneResult, patientTotalCreatedResult);
						// In the example, providerTotalCreatedResult grows by 2, the flagged
						// count, and providerTotalDoneResult grows by 3, the total count.
						providerTotalCreatedResult += patientTotalDoneResult;
						providerTotalDoneResult += patientTotalCreatedResult;
					}
					// Provider totals are applied once per provider, after all of its patients are
					// counted, and the same sums go to both programs.
					IncentiveProgramMeasureResult.incrementResults(providerStage2_ModifiedResult, providerTotalCreatedResult, providerTotalDoneResult);
					IncentiveProgramMeasureResult.incrementResults(providerStage3Result, providerTotalCreatedResult, providerTotalDoneResult);
				}
			}
		}
	}
	#endregion
}
}
