/*
 * Builds and caches one sorted list of meaningful-use measure specs, and looks up the spec for a
 * given MeasureType. getAllMeasureSpecList fills a shared static list on its first call, under a
 * lock, by inserting twelve subclass specs with the same CompareMeasure comparer. That comparer
 * orders specs by the integer value of MeasureTypeProp and puts specs with no type first.
 * getMeasureSpecForMeasureType maps each handled enum value to its subclass spec and throws for
 * any other. The base versions of getPatientSubResultList and evaluate do no work, so subclasses
 * supply the real behaviour.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.Linq.Expressions;
using static normeto.libs.MU.EnumTypes;
using normeto.libs.MU.Result;

namespace normeto.libs.MU {
    using normeto.libs.MU.Entity;
	[Serializable]
	public partial class MeaningfulUseMeasureSpec {

		/// <summary>
		/// Set only after every insert has finished, so a thread that reads true never sees a
		/// half-built list.
		/// </summary>
		private static bool allMeasureSpecList_isInit = false;
		private static readonly object allMeasureSpecList_lockObj = new object();
		/// <summary>
		/// Starts null and is passed by ref to each insert, so the helper may replace the
		/// reference.
		/// </summary>
		private static List<MeaningfulUseMeasureSpec> allMeasureSpecList = null;

		public static List<MeaningfulUseMeasureSpec> getAllMeasureSpecList() {
			if (!allMeasureSpecList_isInit) {
				lock (allMeasureSpecList_lockObj) {
					// Checked again inside the lock so that a thread that waited for the lock does
					// not insert the specs a second time.
					if (!allMeasureSpecList_isInit) {

						// The same cached comparer from CompareMeasure is passed to every insert
						// below.
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_ePrescribing.getMeasureSpec(),
							CompareMeasure()
						);
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_PatientElectronicAccess2a.getMeasureSpec(),
							CompareMeasure()
						);
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_PatientEducation.getMeasureSpec(),
							CompareMeasure()
						);
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_ViewDownloadTransmit4a.getMeasureSpec(),
							CompareMeasure()
						);
						// MeaningfulUseMeasureSpec_SecureMessaging.getMeasureSpec() doesn't need to be included, because it will always be the same MeasureResultStatus as MeaningfulUseMeasureSpec_ViewDownloadTransmit4a.getMeasureSpec()
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_PatientGeneratedHealthData.getMeasureSpec(),
							CompareMeasure()
						);
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_TransitionsOfCare.getMeasureSpec(),
							CompareMeasure()
						);
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_ReceiveAndIncorporate.getMeasureSpec(),
							CompareMeasure()
						);
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_MedicationClinicalInformationReconciliation.getMeasureSpec(),
							CompareMeasure()
						);
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_CPOE_Medications.getMeasureSpec(),
							CompareMeasure()
						);
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_CPOE_Laboratory.getMeasureSpec(),
							CompareMeasure()
						);
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_CPOE_DiagnosticImaging.getMeasureSpec(),
							CompareMeasure()
						);
						ValneVo.InsertIntoSortedList(
							ref allMeasureSpecList,
							MeaningfulUseMeasureSpec_ReceiveAndReconcile.getMeasureSpec(),
							CompareMeasure()
						);

						// Marked done only after all twelve inserts, so later calls skip the lock
						// entirely.
						allMeasureSpecList_isInit = true;
					}
				}
			}
			// The same list object is returned on every call, so a change made by one caller is
			// seen by all callers.
			return allMeasureSpecList;
		}

		public string title;
		public string description;

		public MeaningfulUseMeasureSpec() { }

		/// <summary>
		/// The base returns null, so callers get null from any spec whose subclass does not
		/// override this.
		/// </summary>
		public virtual List<PatientMeasureSubResult> getPatientSubResultList(IncentiveProgram? icentiveProgram) {
			return null;
		}

		/// <summary>
		/// The base does nothing, and the constraint requires a PatientDataContainer subtype that
		/// has a parameterless constructor.
		/// </summary>
		public virtual void evaluate<TPatientDataContainer>(
			EntityCollection entityColl, List<int> patientIdList,
			PatientDataContainerCollection<TPatientDataContainer> patientDataContColl,
			List<IncentiveProgram> incentiveProgramList, ReportingPeriod reportingPeriod, ThreadWrapper bwWrap,
			NORMETOErrorTracker errorTracker
		) where TPatientDataContainer : PatientDataContainer, new() { }

		/// <summary>
		/// Unlike the cached list, this lookup also covers SecureMessaging. For example,
		/// MeasureType.CpoeLaboratory yields the CPOE_Laboratory spec. Any enum value not matched
		/// here falls through to throwException with a plain Exception.
		/// </summary>
		public static MeaningfulUseMeasureSpec getMeasureSpecForMeasureType(MeasureType measureType) {
			return 
				measureType.Equals(MeasureType.ePrescribing) 
				? MeaningfulUseMeasureSpec_ePrescribing.getMeasureSpec() 
				: measureType.Equals(MeasureType.PatientElectronicAccess)
					? MeaningfulUseMeasureSpec_PatientElectronicAccess2a.getMeasureSpec()
					: measureType.Equals(MeasureType.PatientEducation)
						? MeaningfulUseMeasureSpec_PatientEducation.getMeasureSpec()
						: measureType.Equals(MeasureType.ViewDownloadAndTransmit)
							? MeaningfulUseMeasureSpec_ViewDownloadTransmit4a.getMeasureSpec()
							: measureType.Equals(MeasureType.SecureMessaging)
								? MeaningfulUseMeasureSpec_SecureMessaging.getMeasureSpec()
								: measureType.Equals(MeasureType.PatientGeneratedHealthData)
									? MeaningfulUseMeasureSpec_PatientGeneratedHealthData.getMeasureSpec()
									: measureType.Equals(MeasureType.TransitionsOfCare)
										? MeaningfulUseMeasureSpec_TransitionsOfCare.getMeasureSpec()
										: measureType.Equals(MeasureType.ReceiveAndIncorportate)
											? MeaningfulUseMeasureSpec_ReceiveAndIncorporate.getMeasureSpec()
											: measureType.Equals(MeasureType.MedicationClinicalReconciliation)
												? MeaningfulUseMeasureSpec_MedicationClinicalInformationReconciliation
													.getMeasureSpec()
												: measureType.Equals(MeasureType.CpoeMedication)
													? MeaningfulUseMeasureSpec_CPOE_Medications.getMeasureSpec()
													: measureType.Equals(MeasureType.CpoeLaboratory)
														? MeaningfulUseMeasureSpec_CPOE_Laboratory.getMeasureSpec()
														: measureType.Equals(MeasureType.CpoeDiagnosticImaging)
															? MeaningfulUseMeasureSpec_CPOE_DiagnosticImaging
																.getMeasureSpec()
															: measureType.Equals(MeasureType.ReceiveAndReconcile)
																? MeaningfulUseMeasureSpec_ReceiveAndReconcile
																	.getMeasureSpec()
																: throwException<MeaningfulUseMeasureSpec>(
																	new Exception()
																)
			;
		}

		[NonSerialized]
		private static IComparer<MeaningfulUseMeasureSpec> MeasureComparer = null;
		/// <summary>
		/// The comparer is created on the first call and reused after that, with no lock.
		/// </summary>
		public static IComparer<MeaningfulUseMeasureSpec> CompareMeasure() {
			if (MeasureComparer == null)
				MeasureComparer = new ComparerClasses.CompareMeasure();
			return MeasureComparer;
		}

		public class ComparerClasses {
			public class CompareMeasure : IComparer<MeaningfulUseMeasureSpec> {

				public int Compare(MeaningfulUseMeasureSpec a, MeaningfulUseMeasureSpec b) {
					return CompareStatic(a, b);
				}

				/// <summary>
				/// Specs are ranked by MeasureTypeProp. If both have no value the result is 0. If
				/// only a has no value the result is -1, so a sorts first, and if only b has no
				/// value the result is 1. If both have values, such as 3 and 5, the enum values are
				/// cast to int and compared with NORMETOInt.CompareNormal.
				/// </summary>
				public static int CompareStatic(MeaningfulUseMeasureSpec a, MeaningfulUseMeasureSpec b) {
					return
						!a.MeasureTypeProp.HasValue
							? (!b.MeasureTypeProp.HasValue ? 0 : -1)
							: (
								!b.MeasureTypeProp.HasValue
									? 1
									: NORMETOInt.CompareNormal().Compare(
										(int) a.MeasureTypeProp.Value,
										(int) b.MeasureTypeProp.Value
									)
							)
					;
				}
			}
		}
	}
}
