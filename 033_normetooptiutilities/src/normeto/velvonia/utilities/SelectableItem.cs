/*
 * Builds and caches pick-lists of code and text items for selection controls. Most lists come from
 * value sets looked up by identifier; a few are fixed in the code. Each getter builds its
 * collection on the first call, under a lock and an init flag of its own, and returns that same
 * stored instance afterwards. The combined, sorted and array forms are built on top of the simpler
 * getters, so the first call to an outer getter fills every collection beneath it, and later calls
 * reuse them.
 */
using System;
using System.Collections.Generic;

namespace normeto.opti.utilities {
	public partial class SelectableItem : SelectableObject, ICloneable {

		/// <summary>
		/// Joins the medical-reason and patient-reason lists into one list ordered by code; the two
		/// text-sorted getters below are built from it.
		/// </summary>
		public static List<SelectableItem> getMedicalAndPatientReasonCodeSortedList() {
			if (!medicalAndPatientReasonCodeSortedList_isInit) {
				lock (medicalAndPatientReasonCodeSortedList_lockObj) {
					// The flag is checked again inside the lock because a thread that waited on
					// the lock arrives after another thread has already built the list. Without
					// this second check it would run the AddRange and Sort steps again on the
					// stored list.
					if (!medicalAndPatientReasonCodeSortedList_isInit) {
						ValneVo.AddRange(ref medicalAndPatientReasonCodeSortedList, getMedicalReasonList());
						ValneVo.AddRange(ref medicalAndPatientReasonCodeSortedList, getPatientReasonList());
						ValneVo.Sort(ref medicalAndPatientReasonCodeSortedList, CompareCode());
						// The flag is set only after the list has been filled and sorted. If a
						// step throws, the flag stays false and the next call tries again.
						medicalAndPatientReasonCodeSortedList_isInit = true;
					}
				}
			}
			return medicalAndPatientReasonCodeSortedList;
		}

		/// <summary>
		/// Reorders the combined code-sorted list by text and stores the result in a separate
		/// field. Calling this first also builds the code-sorted list, taking its lock while this
		/// one is held.
		/// </summary>
		public static List<SelectableItem> getMedicalAndPatientReasonTextSortedList() {
			if (!medicalAndPatientReasonTextSortedList_isInit) {
				lock (medicalAndPatientReasonTextSortedList_lockObj) {
					if (!medicalAndPatientReasonTextSortedList_isInit) {
						medicalAndPatientReasonTextSortedList = ValneVo.getNewList(getMedicalAndPatientReasonCodeSortedList());
						ValneVo.Sort(ref medicalAndPatientReasonTextSortedList, CompareText());
						medicalAndPatientReasonTextSortedList_isInit = true;
					}
				}
			}
			return medicalAndPatientReasonTextSortedList;
		}

		/// <summary>
		/// Array form of the text-sorted combined list. The first call builds the whole chain
		/// beneath it, taking the locks in a fixed order: array, text list, code list.
		/// </summary>
		public static SelectableItem[] getMedicalAndPatientReasonTextSortedArr() {
			if (!medicalAndPatientReasonTextSortedArr_isInit) {
				lock (medicalAndPatientReasonTextSortedArr_lockObj) {
					if (!medicalAndPatientReasonTextSortedArr_isInit) {
						medicalAndPatientReasonTextSortedArr = ValneVo.ToArray(getMedicalAndPatientReasonTextSortedList());
						medicalAndPatientReasonTextSortedArr_isInit = true;
					}
				}
			}
			return medicalAndPatientReasonTextSortedArr;
		}

		/// <summary>
		/// Same pattern as the medical and patient reason list, but the second source is the
		/// patient-declined list instead of the patient-reason list.
		/// </summary>
		public static List<SelectableItem> getMedicalReasonAndPatientDeclinedCodeSortedList() {
			if (!medicalReasonAndPatientDeclinedCodeSortedList_isInit) {
				lock (medicalReasonAndPatientDeclinedCodeSortedList_lockObj) {
					if (!medicalReasonAndPatientDeclinedCodeSortedList_isInit) {
						ValneVo.AddRange(ref medicalReasonAndPatientDeclinedCodeSortedList, getMedicalReasonList());
						ValneVo.AddRange(ref medicalReasonAndPatientDeclinedCodeSortedList, getPatientDeclinedList());
						ValneVo.Sort(ref medicalReasonAndPatientDeclinedCodeSortedList, CompareCode());
						medicalReasonAndPatientDeclinedCodeSortedList_isInit = true;
					}
				}
			}
			return medicalReasonAndPatientDeclinedCodeSortedList;
		}

		/// <summary>
		/// Text-ordered form of the medical-reason and patient-declined list, derived from the
		/// code-sorted getter above.
		/// </summary>
		public static List<SelectableItem> getMedicalReasonAndPatientDeclinedTextSortedList() {
			if (!medicalReasonAndPatientDeclinedTextSortedList_isInit) {
				lock (medicalReasonAndPatientDeclinedTextSortedList_lockObj) {
					if (!medicalReasonAndPatientDeclinedTextSortedList_isInit) {
						medicalReasonAndPatientDeclinedTextSortedList = ValneVo.getNewList(getMedicalReasonAndPatientDeclinedCodeSortedList());
						ValneVo.Sort(ref medicalReasonAndPatientDeclinedTextSortedList, CompareText());
						medicalReasonAndPatientDeclinedTextSortedList_isInit = true;
					}
				}
			}
			return medicalReasonAndPatientDeclinedTextSortedList;
		}

		/// <summary>
		/// Array form of the text-sorted medical-reason and patient-declined list, built once from
		/// that list.
		/// </summary>
		public static SelectableItem[] getMedicalReasonAndPatientDeclinedTextSortedArr() {
			if (!medicalReasonAndPatientDeclinedTextSortedArr_isInit) {
				lock (medicalReasonAndPatientDeclinedTextSortedArr_lockObj) {
					if (!medicalReasonAndPatientDeclinedTextSortedArr_isInit) {
						medicalReasonAndPatientDeclinedTextSortedArr = ValneVo.ToArray(getMedicalReasonAndPatientDeclinedTextSortedList());
						medicalReasonAndPatientDeclinedTextSortedArr_isInit = true;
					}
				}
			}
			return medicalReasonAndPatientDeclinedTextSortedArr;
		}

		/// <summary>
		/// Loads the patient-refused items as an array from a value-set lookup. This array is the
		/// source for the list, code-sorted, text-sorted and array getters that follow.
		/// </summary>
		public static SelectableItem[] getPatientReasonRefusedArr() {
			if (!patientReasonRefusedArr_isInit) {
				lock (patientReasonRefusedArr_lockObj) {
					if (!patientReasonRefusedArr_isInit) {
						patientReasonRefusedArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.600.791");
						patientReasonRefusedArr_isInit = true;
					}
				}
			}
			return patientReasonRefusedArr;
		}

		/// <summary>
		/// List form of the patient-refused array. Code and text orderings are applied by the next
		/// two getters, which build their results from this list.
		/// </summary>
		public static List<SelectableItem> getPatientReasonRefusedList() {
			if (!patientReasonRefusedList_isInit) {
				lock (patientReasonRefusedList_lockObj) {
					if (!patientReasonRefusedList_isInit) {
						patientReasonRefusedList = NORMETOArray.ToList(getPatientReasonRefusedArr(), false);
						patientReasonRefusedList_isInit = true;
					}
				}
			}
			return patientReasonRefusedList;
		}

		/// <summary>
		/// Patient-refused items ordered by code, built from the unsorted patient-refused list.
		/// </summary>
		public static List<SelectableItem> getPatientReasonRefusedCodeSortedList() {
			if (!patientReasonRefusedCodeSortedList_isInit) {
				lock (patientReasonRefusedCodeSortedList_lockObj) {
					if (!patientReasonRefusedCodeSortedList_isInit) {
						patientReasonRefusedCodeSortedList = ValneVo.getNewList(getPatientReasonRefusedList());
						ValneVo.Sort(ref patientReasonRefusedCodeSortedList, CompareCode());
						patientReasonRefusedCodeSortedList_isInit = true;
					}
				}
			}
			return patientReasonRefusedCodeSortedList;
		}

		/// <summary>
		/// Despite the Desc name, this orders by CompareText, the same comparer the TextSorted
		/// getters use.
		/// </summary>
		public static List<SelectableItem> getPatientReasonRefusedDescSortedList() {
			if (!patientReasonRefusedDescSortedList_isInit) {
				lock (patientReasonRefusedDescSortedList_lockObj) {
					if (!patientReasonRefusedDescSortedList_isInit) {
						patientReasonRefusedDescSortedList = ValneVo.getNewList(getPatientReasonRefusedList());
						ValneVo.Sort(ref patientReasonRefusedDescSortedList, CompareText());
						patientReasonRefusedDescSortedList_isInit = true;
					}
				}
			}
			return patientReasonRefusedDescSortedList;
		}

		/// <summary>
		/// Array form of the text-sorted patient-refused list.
		/// </summary>
		public static SelectableItem[] getPatientReasonRefusedDescSortedArr() {
			if (!patientReasonRefusedDescSortedArr_isInit) {
				lock (patientReasonRefusedDescSortedArr_lockObj) {
					if (!patientReasonRefusedDescSortedArr_isInit) {
						patientReasonRefusedDescSortedArr = ValneVo.ToArray(getPatientReasonRefusedDescSortedList());
						patientReasonRefusedDescSortedArr_isInit = true;
					}
				}
			}
			return patientReasonRefusedDescSortedArr;
		}

		/// <summary>
		/// A single array looked up by value-set identifier and cached. No sorted or list forms are
		/// built from it in this file.
		/// </summary>
		public static SelectableItem[] getReasonDone() {
			if (!reasonDone_isInit) {
				lock (reasonDone_lockObj) {
					if (!reasonDone_isInit) {
						reasonDone = getCqmValueSetCodeArr("2.16.840.1.113883.3.600.2387");
						reasonDone_isInit = true;
					}
				}
			}
			return reasonDone;
		}

		/// <summary>
		/// Negative-finding items come from a value-set lookup and feed four derived getters,
		/// following the same pattern as the patient-refused chain.
		/// </summary>
		public static SelectableItem[] getNegativeFindingArr() {
			if (!negativeFindingArr_isInit) {
				lock (negativeFindingArr_lockObj) {
					if (!negativeFindingArr_isInit) {
						negativeFindingArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.464.1003.195.12.1002");
						negativeFindingArr_isInit = true;
					}
				}
			}
			return negativeFindingArr;
		}

		/// <summary>
		/// List form of the negative-finding array, used as the source for both sorted
		/// negative-finding lists.
		/// </summary>
		public static List<SelectableItem> getNegativeFindingList() {
			if (!negativeFindingList_isInit) {
				lock (negativeFindingList_lockObj) {
					if (!negativeFindingList_isInit) {
						negativeFindingList = NORMETOArray.ToList(getNegativeFindingArr(), false);
						negativeFindingList_isInit = true;
					}
				}
			}
			return negativeFindingList;
		}

		/// <summary>
		/// Negative-finding items ordered by code.
		/// </summary>
		public static List<SelectableItem> getNegativeFindingCodeSortedList() {
			if (!negativeFindingCodeSortedList_isInit) {
				lock (negativeFindingCodeSortedList_lockObj) {
					if (!negativeFindingCodeSortedList_isInit) {
						negativeFindingCodeSortedList = ValneVo.getNewList(getNegativeFindingList());
						ValneVo.Sort(ref negativeFindingCodeSortedList, CompareCode());
						negativeFindingCodeSortedList_isInit = true;
					}
				}
			}
			return negativeFindingCodeSortedList;
		}

		/// <summary>
		/// Negative-finding items ordered with CompareText.
		/// </summary>
		public static List<SelectableItem> getNegativeFindingDescSortedList() {
			if (!negativeFindingDescSortedList_isInit) {
				lock (negativeFindingDescSortedList_lockObj) {
					if (!negativeFindingDescSortedList_isInit) {
						negativeFindingDescSortedList = ValneVo.getNewList(getNegativeFindingList());
						ValneVo.Sort(ref negativeFindingDescSortedList, CompareText());
						negativeFindingDescSortedList_isInit = true;
					}
				}
			}
			return negativeFindingDescSortedList;
		}

		/// <summary>
		/// Array form of the text-sorted negative-finding list.
		/// </summary>
		public static SelectableItem[] getNegativeFindingDescSortedArr() {
			if (!negativeFindingDescSortedArr_isInit) {
				lock (negativeFindingDescSortedArr_lockObj) {
					if (!negativeFindingDescSortedArr_isInit) {
						negativeFindingDescSortedArr = ValneVo.ToArray(getNegativeFindingDescSortedList());
						negativeFindingDescSortedArr_isInit = true;
					}
				}
			}
			return negativeFindingDescSortedArr;
		}

		/// <summary>
		/// Unlike the array-based sources above, this value set is loaded straight into a list, so
		/// no separate array getter sits between the lookup and the sorted forms.
		/// </summary>
		public static List<SelectableItem> getPayerTypeList() {
			if (!payerTypeList_isInit) {
				lock (payerTypeList_lockObj) {
					if (!payerTypeList_isInit) {
						payerTypeList = getCqmValueSetCodeList("2.16.840.1.114222.4.11.3591");
						payerTypeList_isInit = true;
					}
				}
			}
			return payerTypeList;
		}

		/// <summary>
		/// Payer types ordered by code, built from the cached payer-type list.
		/// </summary>
		public static List<SelectableItem> getPayerTypeCodeSortedList() {
			if (!payerTypeCodeSortedList_isInit) {
				lock (payerTypeCodeSortedList_lockObj) {
					if (!payerTypeCodeSortedList_isInit) {
						payerTypeCodeSortedList = ValneVo.getNewList(getPayerTypeList());
						ValneVo.Sort(ref payerTypeCodeSortedList, CompareCode());
						payerTypeCodeSortedList_isInit = true;
					}
				}
			}
			return payerTypeCodeSortedList;
		}

		/// <summary>
		/// Payer types ordered with CompareText, built from the same cached list as the code-sorted
		/// form.
		/// </summary>
		public static List<SelectableItem> getPayerTypeDescSortedList() {
			if (!payerTypeDescSortedList_isInit) {
				lock (payerTypeDescSortedList_lockObj) {
					if (!payerTypeDescSortedList_isInit) {
						payerTypeDescSortedList = ValneVo.getNewList(getPayerTypeList());
						ValneVo.Sort(ref payerTypeDescSortedList, CompareText());
						payerTypeDescSortedList_isInit = true;
					}
				}
			}
			return payerTypeDescSortedList;
		}

		/// <summary>
		///<para/>https://www.ccdcodes.com/payer.php
		///<para/>https://www.resdac.org/cms-forms-reports-guidance/guide-medicare-claims-processing-cmsdataprocessinginstructions508c1r1
		/// </summary>
		public static List<SelectableItem> getCmsPayerGroupingCodeSortedList() {
			if (!cmsPayerGroupingCodeSortedList_isInit) {
				lock (cmsPayerGroupingCodeSortedList_lockObj) {
					if (!cmsPayerGroupingCodeSortedList_isInit) {
						// A fixed list of four grouping codes, A to D, each with its label.
						cmsPayerGroupingCodeSortedList = new List<SelectableItem>() {
							new SelectableItem("A", "Medicare"),
							new SelectableItem("B", "Medicaid"),
							new SelectableItem("C", "Private Health Insurance"),
							new SelectableItem("D", "Other"),
						};
						// The items are already written in code order, so this sort only matters
						// if entries are added out of order later.
						ValneVo.Sort(ref cmsPayerGroupingCodeSortedList, CompareCode());
						cmsPayerGroupingCodeSortedList_isInit = true;
					}
				}
			}
			return cmsPayerGroupingCodeSortedList;
		}

		/// <summary>
		/// Each read builds a new three-item array. Callers can change what they receive without
		/// affecting other callers or the cached sorted list.
		/// </summary>
		public static SelectableItem[] obvovikAnswer {
			get {
				return new SelectableItem[] {
					new SelectableItem("YES", "YES"),
					new SelectableItem("NO", "NO"),
					new SelectableItem("UNKNOWN", "UNKNOWN"),
				};
			}
		}

		/// <summary>
		/// Cached, code-ordered list of the three answer items.
		/// </summary>
		public static List<SelectableItem> getObvovikAnswerCodeSortedList() {
			if (!obvovikAnswerCodeSortedList_isInit) {
				lock (obvovikAnswerCodeSortedList_lockObj) {
					if (!obvovikAnswerCodeSortedList_isInit) {
						// Built from a single read of obvovikAnswer. Later reads of the property
						// return new arrays that are not tied to this list.
						obvovikAnswerCodeSortedList = NORMETOArray.ToList(obvovikAnswer, false);
						ValneVo.Sort(ref obvovikAnswerCodeSortedList, CompareCode());
						obvovikAnswerCodeSortedList_isInit = true;
					}
				}
			}
			return obvovikAnswerCodeSortedList;
		}

		/// <summary>
		/// Each read returns a new array of the eight question items, keyed Global1 to Global8. The
		/// getter below sorts a copy of one read by code.
		/// </summary>
		public static SelectableItem[] obvovikQuestions {
			get {
				return new SelectableItem[] {
					new SelectableItem("Global1", "Ethnicity"),
					new SelectableItem("Global2", "Patient/Partner family history of genetic condition or carrier status?"),
					new SelectableItem("Global3", "Family History: Specify Condition"),
					new SelectableItem("Global4", "Family History: Relationship to Patient"),
					new SelectableItem("Global5", "Name of Reproductive Partner"),
					new SelectableItem("Global6", "Partner Date of Birth"),
					new SelectableItem("Global7", "Has the Patient had a blood transfusion, bone marrow or organ transplant in the last 3 months?"),
					new SelectableItem("Global8", "Is the patient pregnant?"),				
				};
			}
		}

		/// <summary>
		/// The codes Global1 to Global8 have single-digit suffixes, so a plain string ordering of
		/// codes keeps the declared order. Under that ordering, an added Global10 would sort
		/// between Global1 and Global2.
		/// </summary>
		public static List<SelectableItem> getObvovikQuestionsCodeSortedList() {
			if (!obvovikQuestionsCodeSortedList_isInit) {
				lock (obvovikQuestionsCodeSortedList_lockObj) {
					if (!obvovikQuestionsCodeSortedList_isInit) {
						obvovikQuestionsCodeSortedList = NORMETOArray.ToList(obvovikQuestions, false);
						ValneVo.Sort(ref obvovikQuestionsCodeSortedList, CompareCode());
						obvovikQuestionsCodeSortedList_isInit = true;
					}
				}
			}
			return obvovikQuestionsCodeSortedList;
		}

		/// <summary>
		/// Each read returns a new array of twelve items, and each item's code and text are the
		/// same string. Ordering by code therefore gives the same result as ordering by text.
		/// </summary>
		public static SelectableItem[] obvovikEthnicity {
			get {
				return new SelectableItem[] {
					new SelectableItem("ASIAN", "ASIAN"),
					new SelectableItem("HISPANIC", "HISPANIC"),
					new SelectableItem("AFRICAN AMERICAN", "AFRICAN AMERICAN"),
					new SelectableItem("JEWISH (ASHKENAZI)", "JEWISH (ASHKENAZI)"),
					new SelectableItem("JEWISH (NON-ASHKENAZI)", "JEWISH (NON-ASHKENAZI)"),
					new SelectableItem("CAUCASIAN", "CAUCASIAN"),
					new SelectableItem("PACIFIC ISLANDER", "PACIFIC ISLANDER"),
					new SelectableItem("FRENCH CANADIAN/CAJUN", "FRENCH CANADIAN/CAJUN"),
					new SelectableItem("NATIVE AMERICAN", "NATIVE AMERICAN"),
					new SelectableItem("MIDDLE EASTERN", "MIDDLE EASTERN"),
					new SelectableItem("UNKNOWN", "UNKNOWN"),
					new SelectableItem("OTHER", "OTHER"),
				};
			}
		}

		/// <summary>
		/// Built once from a single read of obvovikEthnicity and ordered by code. UNKNOWN and
		/// OTHER, listed last in the property, move to wherever the comparer places them.
		/// </summary>
		public static List<SelectableItem> getObvovikEthnicityCodeSortedList() {
			if (!obvovikEthnicityCodeSortedList_isInit) {
				lock (obvovikEthnicityCodeSortedList_lockObj) {
					if (!obvovikEthnicityCodeSortedList_isInit) {
						obvovikEthnicityCodeSortedList = NORMETOArray.ToList(obvovikEthnicity, false);
						ValneVo.Sort(ref obvovikEthnicityCodeSortedList, CompareCode());
						obvovikEthnicityCodeSortedList_isInit = true;
					}
				}
			}
			return obvovikEthnicityCodeSortedList;
		}

	}
}
