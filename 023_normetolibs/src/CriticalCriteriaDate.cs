using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.opti;
using System.Windows.Controls;
using static normeto.libs.Stats;


namespace normeto.libs
{
	//holds a date (day, week, month, or year) and other dates that may fall under it, such as days in the date or months if it's a year
	public class CriticalCriteriaDate : RecordPeriod
	{
		/// <summary>
		/// Unlike the three-argument constructor, this one creates no DateList and no stats object.
		/// </summary>
		public CriticalCriteriaDate(DateTime? startDT)
			:
			base(startDT)
		{
		}

		public CriticalCriteriaDate(RecordPeriod.Type type, DateTime? startDT, DateTime? endDT)
			:
			base(type, startDT, endDT)
		{
			this.DateList = new List<CriticalCriteriaDate>();
			this.StatsProp = new CriticalCriteriaStats();
		}

		/// <summary>
		/// The getter builds a new list on every call, so adding to the returned list does not
		/// change dateList. Assign a whole list through the setter instead.
		/// </summary>
		public List<CriticalCriteriaDate> DateList
		{
			get
			{
				IEnumerable<CriticalCriteriaDate> tempC = ValneVo.CastListToDerivedIEnum<RecordPeriod, CriticalCriteriaDate>(this.dateList);
				return new List<CriticalCriteriaDate>(tempC);
			}
			set
			{
				IEnumerable<RecordPeriod> tempR = ValneVo.CastListToBaseIEnum<CriticalCriteriaDate, RecordPeriod>(value);
				this.dateList = new List<RecordPeriod>(tempR);
			}
		}

		public CriticalCriteriaStats StatsProp
		{
			get
			{
				return (CriticalCriteriaStats)(this.stats);
			}
			set
			{
				this.stats = value;
			}
		}

		/// <summary>
		/// Counts in passes over the same records. The first registers every patient by acctid. The
		/// second counts exams, office visits, lenses and staff. The third counts walk-ins. The
		/// last works out new against previous totals from the flags the earlier passes set. The
		/// patient list lives in tempValues[0], so it carries over between calls.
		/// </summary>
		protected sealed override void calculateStats(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo, int? locid, List<Record> recList)
		{
			if (!ValneVo.NotNullOrEmpty(recList))
				return;

			//Notes
			//somehow we have to keep track of the patients and add to them for each record
			//we can't just add all the patient information and then calculate at the end because some info(patients) take into account different records to meet their conditions

			List<CriticalCriteriaPatientBasic> patients = (List<CriticalCriteriaPatientBasic>)this.StatsProp.tempValues[0];


			//critical criteria report partially based off patient visit report

			//do this 1st and store the patients because we need to keep track of some amounts and do not know if the patient is new or not til we access all information
			foreach (Record tempRec in recList)
			{
				// Records with no object or no acctid are skipped here and in every later pass.
				if (tempRec.obj == null || !tempRec.acctid.HasValue)
					continue;

				//account for the error name with a 0 acctid
				if (tempRec.acctid.Value == 0)
					continue;

				CriticalCriteriaPatientBasic tempPatient = null;

				int? indexInsertedAt = null;
				//look for patient
				if (patients.Count > 0)
				{
					List<PatientBasic> tempList = ValneVo.CastListToBase<CriticalCriteriaPatientBasic, PatientBasic>(patients);
					tempPatient = (CriticalCriteriaPatientBasic)ValneVo.SearchList_GetFirstMatching(new PatientBasic(tempRec.acctid.Value), tempList,
						PatientBasic.CompareAcctid(), false, out indexInsertedAt);
				}

				//if not found, add
				if (tempPatient == null)
				{
					// When the search misses, the new patient goes at the index it reports, or at
					// the end if it reports none.
					tempPatient = new CriticalCriteriaPatientBasic(tempRec.acctid.Value);
					if (indexInsertedAt == null || !indexInsertedAt.HasValue)
						patients.Add(tempPatient);
					else
						patients.Insert(indexInsertedAt.Value, tempPatient);
				}
			}

			// If every record was skipped there are no patients, so nothing below can be counted.
			if (!ValneVo.NotNullOrEmpty(patients))
				return;


			foreach (Record tempRec in recList)
			{
				#region BasicStuff

				// Acctid 0 is not filtered here, but the first pass never adds it, so such records
				// find no patient and are skipped at the null check.
				if (tempRec.obj == null || !tempRec.acctid.HasValue)
					continue;

				CriticalCriteriaPatientBasic tempPatient = null;

				//look for patient
				if (patients.Count > 0)
				{
					List<PatientBasic> tempList = ValneVo.CastListToBase<CriticalCriteriaPatientBasic, PatientBasic>(patients);
					tempPatient = (CriticalCriteriaPatientBasic)ValneVo.SearchList_GetFirstMatching(new PatientBasic(tempRec.acctid.Value), tempList,
						PatientBasic.CompareAcctid(), false);
				}

				//not sure why it's not found, all entries should be added in above step
				if (tempPatient == null)
				{
					continue;
				}
				#endregion

				#region frames/lenses

				// Each frame record adds one frame, whatever its quantity.
				if (tempRec.obj is FramePageData)
				{
					StatsProp.totalFrames++;
				}
				else if (tempRec.obj is Trans)
				{
					Trans transRecord = (Trans)tempRec.obj;
					// Returns, voids and records without a bill code add to no counter.
					if (String.IsNullOrEmpty(transRecord.bc) || transRecord.isReturn() || transRecord.isVoid())
						continue;

					List<Default.DefaultCategories> categories = StatTypeInfo.getCategoriesForBillCode(statTypeInfo, transRecord.bc);
					if (!ValneVo.NotNullOrEmpty(categories))
						continue;


					// Lens quantity is summed per patient, and pairs are worked out only in the
					// final pass.
					if (categories.Contains(Default.DefaultCategories.Lenses))
						tempPatient.lensesCount += transRecord.Quantity;
					{
						if (categories.Contains(Default.DefaultCategories.MedicalEyeExams))
						{
							StatsProp.medicalEyeExam++;
							tempPatient.medEyeExamAdded = true;
						}
						if (categories.Contains(Default.DefaultCategories.SpecExams))
						{
							StatsProp.newPtSpec++;
							tempPatient.newPtSpecAdded = true;
						}
						// A spectacle exam counts toward both newPtSpec and newPtSpecCl, while a
						// contact-lens exam counts only toward newPtSpecCl.
						if (categories.Contains(Default.DefaultCategories.SpecExams) || categories.Contains(Default.DefaultCategories.ClExams))
						{
							StatsProp.newPtSpecCl++;
							tempPatient.newPtSpecClAdded = true;
						}
						if (categories.Contains(Default.DefaultCategories.SpecExamsWithPrevExam))
						{
							StatsProp.prevPtSpec++;
							tempPatient.prevPtSpecAdded = true;
						}
						if (categories.Contains(Default.DefaultCategories.SpecExamsWithPrevExam) || categories.Contains(Default.DefaultCategories.ClExamsWithPrevExam))
						{
							StatsProp.prevPtSpecCl++;
							tempPatient.prevPtSpecClAdded = true;
						}
						// A patient adds one medical office visit at most, on their first
						// transaction that has categories.
						if (!tempPatient.medOfficeVisitAdded)
						{
							StatsProp.medicalofficeVisit++;
							tempPatient.medOfficeVisitAdded = true;
						}

						if (transRecord.in_empid > 0 && ValneVo.NotNullOrEmpty(statTypeInfo.empList))
						{
							Employee tempEmp = ValneVo.SearchList_GetFirstMatching(new Employee(transRecord.in_empid), statTypeInfo.empList,
								Employee.CompareEmpid(), false);
							if (tempEmp != null)
							{
								if (tempEmp.optician)
								{
									// opticians is null after resetMembers, so it is passed by
									// ref.
									ValneVo.AddValue<string>(ref StatsProp.opticians, tempEmp.getProName());

									int[] indexes = StatTypeInfo.getIndexesForCategoryForStatTypeInfo(statTypeInfo, Default.DefaultCategories.Opticians, tempEmp.empid.ToString());
									if (NORMETOArray.NotNullOrEmpty(indexes))
									{
										//just add to the value at index, which will be the opticians count
										for (int q = 0; q < indexes.Length; q++)
										{
											// The value at that index must already be a boxed int,
											// or the cast throws.
											int tempInt = (int)StatsProp.values[indexes[q]];
											tempInt++;
											StatsProp.values[indexes[q]] = tempInt;
										}
									}
								}
								if (tempEmp.doctor)
								{
									int[] indexes = StatTypeInfo.getIndexesForCategoryForStatTypeInfo(statTypeInfo, Default.DefaultCategories.Doctors, tempEmp.empid.ToString());
									if (NORMETOArray.NotNullOrEmpty(indexes))
									{
										//just add to the value at index, which will be the doctors count
										for (int q = 0; q < indexes.Length; q++)
										{
											int tempInt = (int)StatsProp.values[indexes[q]];
											tempInt++;
											StatsProp.values[indexes[q]] = tempInt;
										}
									}
								}
							}
						}
					}
				}
				#endregion
			}

			//do this lat since other values can mark the patient if they are previous
			foreach (Record tempRec in recList)
			{
				if (tempRec.obj == null || !tempRec.acctid.HasValue)
					continue;

				CriticalCriteriaPatientBasic tempPatient = null;

				//look for patient
				if (patients.Count > 0)
				{
					List<PatientBasic> tempList = ValneVo.CastListToBase<CriticalCriteriaPatientBasic, PatientBasic>(patients);
					tempPatient = (CriticalCriteriaPatientBasic)ValneVo.SearchList_GetFirstMatching(new PatientBasic(tempRec.acctid.Value), tempList,
						PatientBasic.CompareAcctid(), false);
				}

				//not sure why it's not found, all entries should be added in above step
				if (tempPatient == null)
				{
					continue;
				}

				if (tempRec.obj is Trans)
				{
					Trans transRecord = (Trans)tempRec.obj;
					if (String.IsNullOrEmpty(transRecord.bc) || transRecord.isReturn() || transRecord.isVoid())
						continue;

					List<Default.DefaultCategories> categories = StatTypeInfo.getCategoriesForBillCodeFromAll(statTypeInfo, transRecord.bc, null);
					if (!ValneVo.NotNullOrEmpty(categories))
						continue;

					// A patient becomes a walk-in once, on any positive-quantity transaction that
					// is not an exam. A patient billed an exam and also a frame still counts,
					// because the frame transaction alone qualifies.
					if (transRecord.getQuant() > 0 && !categories.Contains(Default.DefaultCategories.MedicalEyeExams) && !categories.Contains(Default.DefaultCategories.SpecExams) &&
						!categories.Contains(Default.DefaultCategories.SpecExamsWithPrevExam) && !categories.Contains(Default.DefaultCategories.ClExams) &&
						!categories.Contains(Default.DefaultCategories.ClExamsWithPrevExam) && !tempPatient.walkInAdded)
					{
						StatsProp.walkIn++;
						tempPatient.walkInAdded = true;
					}
				}
			}


			#region previous totals

			//then we check for what they should account for being prev pt
			foreach (CriticalCriteriaPatientBasic tempPatient in patients)
			{
				// Patients start as new, and any previous-patient exam flag turns them into
				// previous patients.
				if (tempPatient.prevPtSpecAdded || tempPatient.prevPtSpecClAdded)
					tempPatient.newPatient = false;
			}
			#endregion

			#region total count of lenses pairs and totals and such
			// Counts every patient in the list, not only those seen in this recList.
			foreach (CriticalCriteriaPatientBasic tempPatient in patients)
			{
				//newPt, prevPt
				StatsProp.totalPt++;
				if (tempPatient.newPatient)
					StatsProp.totalNewPt++;
				else
					StatsProp.totalPrevPt++;
				//total # of lens pairs
				//count all the patients to see if they are prevPt not just lenses
				if (tempPatient.lensesCount <= 0)
					continue;
				// Integer division drops an odd lens: 5 lenses give 2 pairs, and 1 lens gives 0.
				int lensPairCounter = tempPatient.lensesCount / 2;

				//previous only lenses patient
				if (!tempPatient.newPatient && !tempPatient.lensesOnlyPrevPtAdded)
				{
					StatsProp.lensesOnlyPrevPt++;
					tempPatient.lensesOnlyPrevPtAdded = true;
				}

				if (lensPairCounter > 0)
					StatsProp.totalPairsOfLenses += lensPairCounter;
			}
			#endregion
		}
	}
}
