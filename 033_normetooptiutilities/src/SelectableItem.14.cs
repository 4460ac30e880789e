/*
 * Builds and caches the pick lists of SelectableItem for problem list options, screening value
 * sets, diagnostic studies, chief complaint, symptom, modifier, context, timing, duration and
 * location choices, gender, ethnicity and race. Static properties build a new array on every get.
 * The get methods build their value once under double-checked locking and then return that same
 * cached object. Cached values form chains: a source array feeds an unsorted list, that list feeds
 * a list sorted by CompareCode() and one sorted by CompareText(), and the text-sorted list feeds
 * an array. Each getter calls the one before it, so callers may use any of them in any order. Each
 * cache pairs its field with an _isInit flag and its own _lockObj.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace normeto.opti.utilities
{
	public partial class SelectableItem : SelectableObject, ICloneable
	{
		#region ProblemListOptions

		/// <summary>
		/// Returns problemlistoptions as a list ordered by CompareCode(). The list is built on the
		/// first call, and every later caller gets the same list object, so a caller that edits the
		/// returned list changes what later callers see.
		/// </summary>
		public static List<SelectableItem> getProblemlistoptionsCodeSortedList()
		{
			// Cheap check outside the lock: once the flag is true, calls return the cached list
			// without ever taking the lock.
			if (!problemlistoptionsCodeSortedList_isInit)
			{
				lock (problemlistoptionsCodeSortedList_lockObj)
				{
					// Checked again inside the lock because another thread may have finished the
					// build while this one waited; without this second check the list would be
					// built twice.
					if (!problemlistoptionsCodeSortedList_isInit)
					{
						problemlistoptionsCodeSortedList = NORMETOArray.ToList(problemlistoptions, false);
						// Sorted through the ref field, so the cached list is already ordered
						// before the flag below is raised.
						ValneVo.Sort(ref problemlistoptionsCodeSortedList, CompareCode());

						// The flag is raised last. If the conversion or the sort throws, the flag
						// stays false and the next call retries the whole build.
						problemlistoptionsCodeSortedList_isInit = true;
					}
				}
			}

			return problemlistoptionsCodeSortedList;
		}

		#endregion

		#region Fall Screening

		/// <summary>
		/// Fetches the value set named by the identifier string through getCqmValueSetCodeArr once
		/// and caches the array. Every other falls screening getter in this region starts from this
		/// array.
		/// </summary>
		public static SelectableItem[] getFallsScreeningArr()
		{
			if (!fallsScreeningArr_isInit)
			{
				lock (fallsScreeningArr_lockObj)
				{
					if (!fallsScreeningArr_isInit)
					{
						// The identifier is used exactly as written. Changing it changes what
						// every falls screening getter returns, because they all derive from this
						// array.
						fallsScreeningArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.464.1003.118.12.1028");

						fallsScreeningArr_isInit = true;
					}
				}
			}

			return fallsScreeningArr;
		}

		/// <summary>
		/// Turns the cached falls screening array into a list, once. Both the code-sorted list and
		/// the text-sorted list are built from this list.
		/// </summary>
		public static List<SelectableItem> getFallsScreeningList()
		{
			if (!fallsScreeningList_isInit)
			{
				lock (fallsScreeningList_lockObj)
				{
					if (!fallsScreeningList_isInit)
					{
						// Calls getFallsScreeningArr while holding this getter's lock, and that
						// call takes the array's own lock in turn. Each getter here takes its
						// locks from the derived value toward its source, never the other way
						// round.
						fallsScreeningList = NORMETOArray.ToList(getFallsScreeningArr(), false);
						fallsScreeningList_isInit = true;
					}
				}
			}

			return fallsScreeningList;
		}

		/// <summary>
		/// Returns the falls screening items ordered by CompareCode(), built once from the result
		/// of getFallsScreeningList.
		/// </summary>
		public static List<SelectableItem> getFallsScreeningCodeSortedList()
		{
			if (!fallsScreeningCodeSortedList_isInit)
			{
				lock (fallsScreeningCodeSortedList_lockObj)
				{
					if (!fallsScreeningCodeSortedList_isInit)
					{
						fallsScreeningCodeSortedList = ValneVo.getNewList(getFallsScreeningList());
						// Uses CompareCode(), while the text-sorted sibling below sorts the same
						// source list with CompareText().
						ValneVo.Sort(ref fallsScreeningCodeSortedList, CompareCode());

						fallsScreeningCodeSortedList_isInit = true;
					}
				}
			}

			return fallsScreeningCodeSortedList;
		}

		/// <summary>
		/// Same build as the code-sorted list, but ordered by CompareText().
		/// getFallsScreeningDescSortedArr reads from this list.
		/// </summary>
		public static List<SelectableItem> getFallsScreeningDescSortedList()
		{
			if (!fallsScreeningDescSortedList_isInit)
			{
				lock (fallsScreeningDescSortedList_lockObj)
				{
					if (!fallsScreeningDescSortedList_isInit)
					{
						fallsScreeningDescSortedList = ValneVo.getNewList(getFallsScreeningList());
						ValneVo.Sort(ref fallsScreeningDescSortedList, CompareText());

						fallsScreeningDescSortedList_isInit = true;
					}
				}
			}

			return fallsScreeningDescSortedList;
		}

		/// <summary>
		/// Returns the text-sorted falls screening items as an array, converted with
		/// ValneVo.ToArray on first use and cached after that.
		/// </summary>
		public static SelectableItem[] getFallsScreeningDescSortedArr()
		{
			if (!fallsScreeningDescSortedArr_isInit)
			{
				lock (fallsScreeningDescSortedArr_lockObj)
				{
					if (!fallsScreeningDescSortedArr_isInit)
					{
						// If nothing has been built yet, this call builds the source array, the
						// unsorted list and the text-sorted list in turn, so this getter needs no
						// earlier call.
						fallsScreeningDescSortedArr = ValneVo.ToArray(getFallsScreeningDescSortedList());

						fallsScreeningDescSortedArr_isInit = true;
					}
				}
			}

			return fallsScreeningDescSortedArr;
		}

		#endregion

		#region Depression Screening

		#region Positive Depression Screening

		/// <summary>
		/// Fetches the positive depression screening value set once through getCqmValueSetCodeArr.
		/// Its identifier differs from the negative set's identifier only in its last part, so take
		/// care when editing either one.
		/// </summary>
		public static SelectableItem[] getPositiveDepressionScreeningArr()
		{
			if (!positiveDepressionScreeningArr_isInit)
			{
				lock (positiveDepressionScreeningArr_lockObj)
				{
					if (!positiveDepressionScreeningArr_isInit)
					{
						positiveDepressionScreeningArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.1565");

						positiveDepressionScreeningArr_isInit = true;
					}
				}
			}

			return positiveDepressionScreeningArr;
		}

		/// <summary>
		/// Returns the cached positive set as a list, built once from
		/// getPositiveDepressionScreeningArr. It feeds the sorted lists below and the combined
		/// positive-and-negative lists.
		/// </summary>
		public static List<SelectableItem> getPositiveDepressionScreeningList()
		{
			if (!positiveDepressionScreeningList_isInit)
			{
				lock (positiveDepressionScreeningList_lockObj)
				{
					if (!positiveDepressionScreeningList_isInit)
					{
						positiveDepressionScreeningList = NORMETOArray.ToList(getPositiveDepressionScreeningArr(), false);
						positiveDepressionScreeningList_isInit = true;
					}
				}
			}

			return positiveDepressionScreeningList;
		}

		/// <summary>
		/// Returns the positive set ordered by CompareCode(), built once from
		/// getPositiveDepressionScreeningList.
		/// </summary>
		public static List<SelectableItem> getPositiveDepressionScreeningCodeSortedList()
		{
			if (!positiveDepressionScreeningCodeSortedList_isInit)
			{
				lock (positiveDepressionScreeningCodeSortedList_lockObj)
				{
					if (!positiveDepressionScreeningCodeSortedList_isInit)
					{
						positiveDepressionScreeningCodeSortedList = ValneVo.getNewList(getPositiveDepressionScreeningList());
						ValneVo.Sort(ref positiveDepressionScreeningCodeSortedList, CompareCode());

						positiveDepressionScreeningCodeSortedList_isInit = true;
					}
				}
			}

			return positiveDepressionScreeningCodeSortedList;
		}

		/// <summary>
		/// Returns the positive set ordered by CompareText(). It is built from the same unsorted
		/// list as the code-sorted version.
		/// </summary>
		public static List<SelectableItem> getPositiveDepressionScreeningDescSortedList()
		{
			if (!positiveDepressionScreeningDescSortedList_isInit)
			{
				lock (positiveDepressionScreeningDescSortedList_lockObj)
				{
					if (!positiveDepressionScreeningDescSortedList_isInit)
					{
						positiveDepressionScreeningDescSortedList = ValneVo.getNewList(getPositiveDepressionScreeningList());
						ValneVo.Sort(ref positiveDepressionScreeningDescSortedList, CompareText());

						positiveDepressionScreeningDescSortedList_isInit = true;
					}
				}
			}

			return positiveDepressionScreeningDescSortedList;
		}

		/// <summary>
		/// Returns the text-sorted positive set as an array, cached after the first conversion.
		/// </summary>
		public static SelectableItem[] getPositiveDepressionScreeningDescSortedArr()
		{
			if (!positiveDepressionScreeningDescSortedArr_isInit)
			{
				lock (positiveDepressionScreeningDescSortedArr_lockObj)
				{
					if (!positiveDepressionScreeningDescSortedArr_isInit)
					{
						positiveDepressionScreeningDescSortedArr = ValneVo.ToArray(getPositiveDepressionScreeningDescSortedList());

						positiveDepressionScreeningDescSortedArr_isInit = true;
					}
				}
			}

			return positiveDepressionScreeningDescSortedArr;
		}

		#endregion

		#region Negative Depression Screening

		/// <summary>
		/// Fetches the negative depression screening value set once. Its flag and lock are separate
		/// from the positive set's, so the two sets can be built independently.
		/// </summary>
		public static SelectableItem[] getNegativeDepressionScreeningArr()
		{
			if (!negativeDepressionScreeningArr_isInit)
			{
				lock (negativeDepressionScreeningArr_lockObj)
				{
					if (!negativeDepressionScreeningArr_isInit)
					{
						negativeDepressionScreeningArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.1564");

						negativeDepressionScreeningArr_isInit = true;
					}
				}
			}

			return negativeDepressionScreeningArr;
		}

		/// <summary>
		/// Returns the cached negative set as a list. It feeds the negative sorted lists and the
		/// combined list.
		/// </summary>
		public static List<SelectableItem> getNegativeDepressionScreeningList()
		{
			if (!negativeDepressionScreeningList_isInit)
			{
				lock (negativeDepressionScreeningList_lockObj)
				{
					if (!negativeDepressionScreeningList_isInit)
					{
						negativeDepressionScreeningList = NORMETOArray.ToList(getNegativeDepressionScreeningArr(), false);

						negativeDepressionScreeningList_isInit = true;
					}
				}
			}

			return negativeDepressionScreeningList;
		}

		/// <summary>
		/// Returns the negative set ordered by CompareCode(), built once from
		/// getNegativeDepressionScreeningList.
		/// </summary>
		public static List<SelectableItem> getNegativeDepressionScreeningCodeSortedList()
		{
			if (!negativeDepressionScreeningCodeSortedList_isInit)
			{
				lock (negativeDepressionScreeningCodeSortedList_lockObj)
				{
					if (!negativeDepressionScreeningCodeSortedList_isInit)
					{
						negativeDepressionScreeningCodeSortedList = ValneVo.getNewList(getNegativeDepressionScreeningList());
						ValneVo.Sort(ref negativeDepressionScreeningCodeSortedList, CompareCode());

						negativeDepressionScreeningCodeSortedList_isInit = true;
					}
				}
			}

			return negativeDepressionScreeningCodeSortedList;
		}

		/// <summary>
		/// Returns the negative set ordered by CompareText(), built from the same unsorted list.
		/// </summary>
		public static List<SelectableItem> getNegativeDepressionScreeningDescSortedList()
		{
			if (!negativeDepressionScreeningDescSortedList_isInit)
			{
				lock (negativeDepressionScreeningDescSortedList_lockObj)
				{
					if (!negativeDepressionScreeningDescSortedList_isInit)
					{
						negativeDepressionScreeningDescSortedList = ValneVo.getNewList(getNegativeDepressionScreeningList());
						ValneVo.Sort(ref negativeDepressionScreeningDescSortedList, CompareText());

						negativeDepressionScreeningDescSortedList_isInit = true;
					}
				}
			}

			return negativeDepressionScreeningDescSortedList;
		}

		/// <summary>
		/// Returns the text-sorted negative set as an array, cached after the first conversion.
		/// </summary>
		public static SelectableItem[] getNegativeDepressionScreeningDescSortedArr()
		{
			if (!negativeDepressionScreeningDescSortedArr_isInit)
			{
				lock (negativeDepressionScreeningDescSortedArr_lockObj)
				{
					if (!negativeDepressionScreeningDescSortedArr_isInit)
					{
						negativeDepressionScreeningDescSortedArr = ValneVo.ToArray(getNegativeDepressionScreeningDescSortedList());

						negativeDepressionScreeningDescSortedArr_isInit = true;
					}
				}
			}

			return negativeDepressionScreeningDescSortedArr;
		}

		#endregion

		#region Positive and Negative Depression Screening

		/// <summary>
		/// Returns the positive and negative depression screening items in one list ordered by
		/// CompareCode(). The positive items are appended first and the negative items second, and
		/// the sort then sets the final order.
		/// </summary>
		public static List<SelectableItem> getPositiveAndNegativeDepressionScreeningCodeSortedList()
		{
			if (!positiveAndNegativeDepressionScreeningCodeSortedList_isInit)
			{
				lock (positiveAndNegativeDepressionScreeningCodeSortedList_lockObj)
				{
					if (!positiveAndNegativeDepressionScreeningCodeSortedList_isInit)
					{
						// Appends directly into the cached field instead of into a local list. The
						// field is filled and sorted while the lock is held, before the flag is
						// raised.
						ValneVo.AddRange(ref positiveAndNegativeDepressionScreeningCodeSortedList, getPositiveDepressionScreeningList());
						ValneVo.AddRange(ref positiveAndNegativeDepressionScreeningCodeSortedList, getNegativeDepressionScreeningList());
						// Sorting after both appends means the order of the two AddRange calls
						// does not decide the final order; only CompareCode() does.
						ValneVo.Sort(ref positiveAndNegativeDepressionScreeningCodeSortedList, CompareCode());

						positiveAndNegativeDepressionScreeningCodeSortedList_isInit = true;
					}
				}
			}

			return positiveAndNegativeDepressionScreeningCodeSortedList;
		}

		/// <summary>
		/// Reorders the combined code-sorted list by CompareText(). Because it starts from the
		/// combined list, calling it first also builds the positive and negative caches.
		/// </summary>
		public static List<SelectableItem> getPositiveAndNegativeDepressionScreeningTextSortedList()
		{
			if (!positiveAndNegativeDepressionScreeningTextSortedList_isInit)
			{
				lock (positiveAndNegativeDepressionScreeningTextSortedList_lockObj)
				{
					if (!positiveAndNegativeDepressionScreeningTextSortedList_isInit)
					{
						positiveAndNegativeDepressionScreeningTextSortedList = ValneVo.getNewList(getPositiveAndNegativeDepressionScreeningCodeSortedList());
						ValneVo.Sort(ref positiveAndNegativeDepressionScreeningTextSortedList, CompareText());

						positiveAndNegativeDepressionScreeningTextSortedList_isInit = true;
					}
				}
			}

			return positiveAndNegativeDepressionScreeningTextSortedList;
		}

		/// <summary>
		/// Returns the combined text-sorted list as an array, built once.
		/// </summary>
		public static SelectableItem[] getPositiveAndNegativeDepressionScreeningTextSortedArr()
		{
			if (!positiveAndNegativeDepressionScreeningTextSortedArr_isInit)
			{
				lock (positiveAndNegativeDepressionScreeningTextSortedArr_lockObj)
				{
					if (!positiveAndNegativeDepressionScreeningTextSortedArr_isInit)
					{
						positiveAndNegativeDepressionScreeningTextSortedArr = ValneVo.ToArray(getPositiveAndNegativeDepressionScreeningTextSortedList());

						positiveAndNegativeDepressionScreeningTextSortedArr_isInit = true;
					}
				}
			}

			return positiveAndNegativeDepressionScreeningTextSortedArr;
		}

		#endregion

		#endregion

		#region Diagnostics Studies List

		/// <summary>
		/// Builds a new array of new items on every get, so this property caches nothing. Both
		/// items pass the same third string to the constructor.
		/// </summary>
		public static SelectableItem[] diagnosticStudyOptions
		{
			get
			{
				return new SelectableItem[]
				{
					new SelectableItem("34534-8", "EKG 12 channel panel", "2.16.840.1.113883.6.1"),
					new SelectableItem("11524-6", "EKG study", "2.16.840.1.113883.6.1")
				};
			}
		}

		/// <summary>
		/// Reads diagnosticStudyOptions once, orders the items by CompareCode() and caches the
		/// result. The cache keeps the items from that first read.
		/// </summary>
		public static List<SelectableItem> getDiagnosticStudyOptionsCodeSortedList()
		{
			if (!diagnosticStudyOptionsCodeSortedList_isInit)
			{
				lock (diagnosticStudyOptionsCodeSortedList_lockObj)
				{
					if (!diagnosticStudyOptionsCodeSortedList_isInit)
					{
						diagnosticStudyOptionsCodeSortedList = NORMETOArray.ToList(diagnosticStudyOptions, false);
						ValneVo.Sort(ref diagnosticStudyOptionsCodeSortedList, CompareCode());
						diagnosticStudyOptionsCodeSortedList_isInit = true;
					}
				}
			}
			return diagnosticStudyOptionsCodeSortedList;
		}

		/// <summary>
		/// Built from the code-sorted cache rather than from diagnosticStudyOptions directly, so
		/// building this list also builds the code-sorted one.
		/// </summary>
		public static List<SelectableItem> getDiagnosticStudyOptionsDescSortedList()
		{
			if (!diagnosticStudyOptionsDescSortedList_isInit)
			{
				lock (diagnosticStudyOptionsDescSortedList_lockObj)
				{
					if (!diagnosticStudyOptionsDescSortedList_isInit)
					{
						diagnosticStudyOptionsDescSortedList = ValneVo.getNewList(getDiagnosticStudyOptionsCodeSortedList());
						ValneVo.Sort(ref diagnosticStudyOptionsDescSortedList, CompareText());
						diagnosticStudyOptionsDescSortedList_isInit = true;
					}
				}
			}
			return diagnosticStudyOptionsDescSortedList;
		}

		/// <summary>
		/// Returns the text-sorted diagnostic study list as an array, converted once and then
		/// cached.
		/// </summary>
		public static SelectableItem[] getDiagnosticStudyOptionsDescSortedArray()
		{
			if (!diagnosticStudyOptionsDescSortedArray_isInit)
			{
				lock (diagnosticStudyOptionsDescSortedArray_lockObj)
				{
					if (!diagnosticStudyOptionsDescSortedArray_isInit)
					{
						diagnosticStudyOptionsDescSortedArray = ValneVo.ToArray(getDiagnosticStudyOptionsDescSortedList());
						diagnosticStudyOptionsDescSortedArray_isInit = true;
					}
				}
			}
			return diagnosticStudyOptionsDescSortedArray;

		}

		#endregion

		#region HPI - Chief Complaints

		/// <summary>
		/// Builds a new array on every get, and each item passes the same string as both its code
		/// and its text. None of the cached getters in this class reads this property.
		/// </summary>
		public static SelectableItem[] ChiefCcompaints
		{
			get
			{
				return new SelectableItem[]
				{
					new SelectableItem("Annual CL Exam", "Annual CL Exam"),
					new SelectableItem("Annual Exam - No Complaints", "Annual Exam - No Complaints"),
					new SelectableItem("Blurred Distance Vision", "Blurred Distance Vision"),
					new SelectableItem("Blurred Near Vision", "Blurred Near Vision"),
					new SelectableItem("Blurry vision", "Blurry vision"),
					new SelectableItem("Blurry with glasses", "Blurry with glasses"),
					new SelectableItem("Burning", "Burning"),
					new SelectableItem("CL stuck in eye", "CL stuck in eye"),
					new SelectableItem("Contact Lens F/U", "Contact Lens F/U"),
					new SelectableItem("Corneal ulcer", "Corneal ulcer"),
					new SelectableItem("Dilated pupil", "Dilated pupil"),
					new SelectableItem("Discharge", "Discharge"),
					new SelectableItem("Discomfort", "Discomfort"),
					new SelectableItem("Dispensing visit", "Dispensing visit"),
					new SelectableItem("Dizziness", "Dizziness"),
					new SelectableItem("Dry eyes", "Dry eyes"),
					new SelectableItem("Eye fatigue", "Eye fatigue"),
					new SelectableItem("Eye sting", "Eye sting"),
					new SelectableItem("Eye tears", "Eye tears"),
					new SelectableItem("Flashing light", "Flashing light"),
					new SelectableItem("Floaters", "Floaters"),
					new SelectableItem("Follow-up", "Follow-up"),
					new SelectableItem("Foreign body", "Foreign body"),
					new SelectableItem("Foreign body sensation", "Foreign body sensation"),
					new SelectableItem("Halo around lights", "Halo around lights"),
					new SelectableItem("Headaches", "Headaches"),
					new SelectableItem("History of diabetes", "History of diabetes"),
					new SelectableItem("Ingrown lash", "Ingrown lash"),
					new SelectableItem("Irritation", "Irritation"),
					new SelectableItem("Itchy eyes", "Itchy eyes"),
					new SelectableItem("Lid twitch", "Lid twitch"),
					new SelectableItem("Light sensitive", "Light sensitive"),
					new SelectableItem("Monitor glaucoma suspect as recommended", "Monitor glaucoma suspect as recommended"),
					new SelectableItem("Monitor retina as recommended", "Monitor retina as recommended"),
					new SelectableItem("Phone consultation", "Phone consultation"),
					new SelectableItem("Photophobia", "Photophobia"),
					new SelectableItem("Piece of CL lodged under lid", "Piece of CL lodged under lid"),
					new SelectableItem("Re-check glasses", "Re-check glasses"),
					new SelectableItem("Recurrent erosion", "Recurrent erosion"),

					new SelectableItem("Red eye", "Red eye"),
					new SelectableItem("Retinal image", "Retinal image"),

					new SelectableItem("Scratched cornea", "Scratched cornea"),
					new SelectableItem("Sticky sensation with CL", "Sticky sensation with CL"),
					new SelectableItem("Stye", "Stye"),
					new SelectableItem("Swollen lid", "Swollen lid"),
					new SelectableItem("Vertigo", "Vertigo"),
					new SelectableItem("Vision loss", "Vision loss"),
					new SelectableItem("Watery eyes", "Watery eyes")
				};
			}
		}

		#endregion

		#region HPI - Chief Symptoms

		/// <summary>
		/// Builds a new array on every get. The first nine items repeat their code as their text.
		/// The last five use short codes such as denypain whose text is different, so code order
		/// and text order can differ for those five.
		/// </summary>
		public static SelectableItem[] chiefCsymptoms
		{
			get
			{
				return new SelectableItem[]
				{
					new SelectableItem("Itching", "Itching"),
					new SelectableItem("Redness", "Redness"),	
					new SelectableItem("Burning", "Burning"),	
					new SelectableItem("Tearing", "Tearing"),
					new SelectableItem("Blurring", "Blurring"),	
					new SelectableItem("Discharge", "Discharge"),
					new SelectableItem("Headache", "Headache"),	
					new SelectableItem("Dizziness", "Dizziness"),
					new SelectableItem("Discomfort", "Discomfort"),
					new SelectableItem("sensitivity", "Light sensitivity"),
					new SelectableItem("denyflashes", "Denies flashes"),
					new SelectableItem("denyfloaters", "Denies floaters"),
					new SelectableItem("denyred", "Denies redness"),
					new SelectableItem("denypain", "Denies pain")
				};
			}
		}

		/// <summary>
		/// Reads chiefCsymptoms once, orders the items by CompareCode() and caches the result for
		/// all later callers.
		/// </summary>
		public static List<SelectableItem> getChiefCsymptomsCodeSortedList()
		{
			if (!chiefCsymptomsCodeSortedList_isInit)
			{
				lock (chiefCsymptomsCodeSortedList_lockObj)
				{
					if (!chiefCsymptomsCodeSortedList_isInit)
					{
						chiefCsymptomsCodeSortedList = NORMETOArray.ToList(chiefCsymptoms, false);
						ValneVo.Sort(ref chiefCsymptomsCodeSortedList, CompareCode());

						chiefCsymptomsCodeSortedList_isInit = true;
					}
				}
			}

			return chiefCsymptomsCodeSortedList;
		}

		#endregion

		#region HPI - Chief Modifiers

		/// <summary>
		/// Short codes paired with longer phrases. The codes reading and contacts also appear in
		/// chiefCcontexts with different text, so a code alone does not show which list an item
		/// came from.
		/// </summary>
		public static SelectableItem[] chiefCmodifiers
		{
			get
			{
				return new SelectableItem[]
				{
					new SelectableItem("reading", "Reading makes it worse"),			

					new SelectableItem("glasses", "Glasses help"),		
	
					new SelectableItem("contacts", "Contact lenses makes it worse"),		
	
					new SelectableItem("tears", "Artificial tears help"),		
	
					new SelectableItem("rx", "Rx meds help"),		
	
					new SelectableItem("otc", "OTC meds help"),		
	
					new SelectableItem("warm", "warm compress helps"),		
	
					new SelectableItem("cold", "cold compress helps"),		
	
					new SelectableItem("rest", "Rest helps"),		
	
					new SelectableItem("rub", "Rubbing helps"),		
	
					new SelectableItem("meds", "Controlled with meds")
				};
			}
		}

		/// <summary>
		/// Reads chiefCmodifiers once, sorts the items by CompareCode() and returns the same cached
		/// list on every later call.
		/// </summary>
		public static List<SelectableItem> getChiefCmodifiersCodeSortedList()
		{
			if (!chiefCmodifiersCodeSortedList_isInit)
			{
				lock (chiefCmodifiersCodeSortedList_lockObj)
				{
					if (!chiefCmodifiersCodeSortedList_isInit)
					{
						chiefCmodifiersCodeSortedList = NORMETOArray.ToList(chiefCmodifiers, false);
						ValneVo.Sort(ref chiefCmodifiersCodeSortedList, CompareCode());

						chiefCmodifiersCodeSortedList_isInit = true;
					}
				}
			}

			return chiefCmodifiersCodeSortedList;
		}

		#endregion

		#region HPI - Chief Contexts

		/// <summary>
		/// Short context codes such as eod and tv, each paired with a descriptive phrase. The array
		/// is rebuilt on every get.
		/// </summary>
		public static SelectableItem[] chiefCcontexts
		{
			get
			{
				return new SelectableItem[]
				{
					new SelectableItem("eod", "Worse at end of the day"),
	
					new SelectableItem("driving", "While driving"),

					new SelectableItem("reading", "While reading"),
	
					new SelectableItem("computer", "While using the computer"),
	
					new SelectableItem("tv", "While watching TV"),

					new SelectableItem("contacts", "With contact lenses"),		
	
					new SelectableItem("right", "Looking to the right"),

					new SelectableItem("left", "Looking to the left"),
	
					new SelectableItem("up", "Looking up"),
	
					new SelectableItem("down", "Looking down"),

					new SelectableItem("straight", "Looking straight ahead"),
	
					new SelectableItem("outside", "When outside")
				};
			}
		}

		/// <summary>
		/// Caches chiefCcontexts ordered by CompareCode(), built from a single read of the
		/// property.
		/// </summary>
		public static List<SelectableItem> getChiefCcontextsCodeSortedList()
		{
			if (!chiefCcontextsCodeSortedList_isInit)
			{
				lock (chiefCcontextsCodeSortedList_lockObj)
				{
					if (!chiefCcontextsCodeSortedList_isInit)
					{
						chiefCcontextsCodeSortedList = NORMETOArray.ToList(chiefCcontexts, false);
						ValneVo.Sort(ref chiefCcontextsCodeSortedList, CompareCode());

						chiefCcontextsCodeSortedList_isInit = true;
					}
				}
			}

			return chiefCcontextsCodeSortedList;
		}

		#endregion

		#region HPI - Chief Timings

		/// <summary>
		/// Each item uses the same string for code and text. Constant and Intermittent also appear
		/// in chiefCdurations with the same code and text.
		/// </summary>
		public static SelectableItem[] chiefCtimings
		{
			get
			{
				return new SelectableItem[]
				{
					new SelectableItem("Constant", "Constant"),
					new SelectableItem("Intermittent", "Intermittent"),
					new SelectableItem("Seasonal", "Seasonal"),
					new SelectableItem("Occurs Daily", "Occurs Daily"),
					new SelectableItem("Morning Only", "Morning Only"),
					new SelectableItem("Afternoon Only", "Afternoon Only"),
					new SelectableItem("Upon awakening", "Upon awakening"),
					new SelectableItem("Occurs cccasionally", "Occurs cccasionally"),
					new SelectableItem("When driving", "When driving"),
					new SelectableItem("When reading", "When reading"),
					new SelectableItem("Recurrent", "Recurrent"),
					new SelectableItem("Sudden", "Sudden"),
					new SelectableItem("Gradual", "Gradual"),
					new SelectableItem("Long Term", "Long Term")
				};
			}
		}

		/// <summary>
		/// Caches chiefCtimings ordered by CompareCode(), built once under its own lock.
		/// </summary>
		public static List<SelectableItem> getChiefCtimingsCodeSortedList()
		{
			if (!chiefCtimingsCodeSortedList_isInit)
			{
				lock (chiefCtimingsCodeSortedList_lockObj)
				{
					if (!chiefCtimingsCodeSortedList_isInit)
					{
						chiefCtimingsCodeSortedList = NORMETOArray.ToList(chiefCtimings, false);
						ValneVo.Sort(ref chiefCtimingsCodeSortedList, CompareCode());
						chiefCtimingsCodeSortedList_isInit = true;
					}
				}
			}

			return chiefCtimingsCodeSortedList;
		}

		#endregion

		#region HPI - Chief Durations

		/// <summary>
		/// Most codes join a count and a unit letter, such as 2w for 2 weeks and 6m for 6 months.
		/// Constant, Intermittent, my and lt do not follow that pattern. The declared order runs
		/// from hours to years, and the code-sorted getter replaces it with CompareCode() order.
		/// </summary>
		public static SelectableItem[] chiefCdurations
		{
			get
			{
				return new SelectableItem[]
				{
					new SelectableItem("Constant", "Constant"),
					new SelectableItem("Intermittent", "Intermittent"),
					new SelectableItem("1h", "1 hour"),
					new SelectableItem("2h", "2 hours"),
					new SelectableItem("3h", "3 hours"),
					new SelectableItem("4h", "4 hours"),
					new SelectableItem("1d", "1 day"),
					new SelectableItem("2d", "2 days"),
					new SelectableItem("3d", "3 days"),
					new SelectableItem("4d", "4 days"),
					new SelectableItem("1w", "1 week"),
					new SelectableItem("2w", "2 weeks"),
					new SelectableItem("3w", "3 weeks"),
					new SelectableItem("1m", "1 month"),
					new SelectableItem("2m", "2 months"),
					new SelectableItem("6m", "6 months"),
					new SelectableItem("1y", "1 year"),
					new SelectableItem("my", "multiple years"),
					new SelectableItem("lt", "long term")
				};
			}
		}

		/// <summary>
		/// Caches chiefCdurations ordered by CompareCode(). Apart from the lower-case get prefix in
		/// its name, it follows the same build-once pattern as the other chief getters.
		/// </summary>
		public static List<SelectableItem> getchiefCdurationsCodeSortedList()
		{
			if (!chiefCdurationsCodeSortedList_isInit)
			{
				lock (chiefCdurationsCodeSortedList_lockObj)
				{
					if (!chiefCdurationsCodeSortedList_isInit)
					{
						chiefCdurationsCodeSortedList = NORMETOArray.ToList(chiefCdurations, false);
						ValneVo.Sort(ref chiefCdurationsCodeSortedList, CompareCode());
						chiefCdurationsCodeSortedList_isInit = true;
					}
				}
			}

			return chiefCdurationsCodeSortedList;
		}

		#endregion

		#region HPI - Chief Locations

		/// <summary>
		/// Some codes are numeric strings, and others are plain words such as OU, Nasal or Right
		/// temple. Any lookup by code has to accept both forms.
		/// </summary>
		public static SelectableItem[] chiefClocations
		{
			get
			{
				return new SelectableItem[]
				{
					new SelectableItem("8966001", "Left Eye"),
					new SelectableItem("18944008", "Right Eye"),
					new SelectableItem("OU", "Both Eyes"),
					new SelectableItem("62290000", "Right upper"),
					new SelectableItem("20060009", "Right lower"),
					new SelectableItem("65820005", "Left upper"),
					new SelectableItem("76662006", "Left lower"),
					new SelectableItem("Nasal", "Nasal"),
					new SelectableItem("Temporal", "Temporal"),
					new SelectableItem("362614004", "Forehead"),
					new SelectableItem("Right temple", "Right temple"),
					new SelectableItem("Left temple", "Left temple"),
					new SelectableItem("Top of head", "Top of head"),
					new SelectableItem("Behind eye", "Behind eye"),
					new SelectableItem("182322006", "Back of head")
				};
			}
		}

		/// <summary>
		/// Caches chiefClocations ordered by CompareCode(), built from a single read of the
		/// property.
		/// </summary>
		public static List<SelectableItem> getChiefClocationsCodeSortedList()
		{
			if (!chiefClocationsCodeSortedList_isInit)
			{
				lock (chiefClocationsCodeSortedList_lockObj)
				{
					if (!chiefClocationsCodeSortedList_isInit)
					{
						chiefClocationsCodeSortedList = NORMETOArray.ToList(chiefClocations, false);
						ValneVo.Sort(ref chiefClocationsCodeSortedList, CompareCode());
						chiefClocationsCodeSortedList_isInit = true;
					}
				}
			}

			return chiefClocationsCodeSortedList;
		}

		#endregion

		#region Gender

		/// <summary>
		/// Single-letter codes, rebuilt on every get, with no cached or sorted getter in this
		/// class.
		/// </summary>
		public static SelectableItem[] gendercodes
		{
			get
			{
				return new SelectableItem[]
				{
					new SelectableItem("F", "Female"),
					new SelectableItem("M", "Male"),
					new SelectableItem("O", "Other"),
					new SelectableItem("U", "Unknown"),
					new SelectableItem("A", "Ambiguous"),
					new SelectableItem("N", "Not applicable")
				};
			}
		}

		#endregion

		#region Ethnicity

		/// <summary>
		/// Unlike the other source arrays, this one is written inline inside the lock instead of
		/// coming from a property or a value set, and it is built only once. Only the first two
		/// entries pass the third string; U and ASKU use the two-argument constructor.
		/// </summary>
		public static SelectableItem[] getEthnicityArr()
		{
			if (!ethnicityArr_isInit)
			{
				lock (ethnicityArr_lockObj)
				{
					if (!ethnicityArr_isInit)
					{
						ethnicityArr = new SelectableItem[]
						{
							new SelectableItem("2135-2", "Hispanic or Latino", "2.16.840.1.113883.6.238"),
							new SelectableItem("2186-5", "Not Hispanic or Latino", "2.16.840.1.113883.6.238"),
							new SelectableItem("U", "Unknown"),
							new SelectableItem("ASKU", "Patient Declined to Specify")
						};

						ethnicityArr_isInit = true;
					}
				}
			}

			return ethnicityArr;
		}

		/// <summary>
		/// Returns the cached ethnicity array as a list, built once. It feeds the code-sorted and
		/// text-sorted ethnicity lists.
		/// </summary>
		public static List<SelectableItem> getEthnicityList()
		{
			if (!ethnicityList_isInit)
			{
				lock (ethnicityList_lockObj)
				{
					if (!ethnicityList_isInit)
					{
						ethnicityList = NORMETOArray.ToList(getEthnicityArr(), false);
						ethnicityList_isInit = true;
					}
				}
			}

			return ethnicityList;
		}

		/// <summary>
		/// Returns the ethnicity items ordered by CompareCode(), built once from getEthnicityList.
		/// </summary>
		public static List<SelectableItem> getEthnicityCodeSortedList()
		{
			if (!ethnicityCodeSortedList_isInit)
			{
				lock (ethnicityCodeSortedList_lockObj)
				{
					if (!ethnicityCodeSortedList_isInit)
					{
						ethnicityCodeSortedList = ValneVo.getNewList(getEthnicityList());
						ValneVo.Sort(ref ethnicityCodeSortedList, CompareCode());

						ethnicityCodeSortedList_isInit = true;
					}
				}
			}

			return ethnicityCodeSortedList;
		}

		/// <summary>
		/// Returns the ethnicity items ordered by CompareText(), built from the same unsorted list.
		/// </summary>
		public static List<SelectableItem> getEthnicityDescSortedList()
		{
			if (!ethnicityDescSortedList_isInit)
			{
				lock (ethnicityDescSortedList_lockObj)
				{
					if (!ethnicityDescSortedList_isInit)
					{
						ethnicityDescSortedList = ValneVo.getNewList(getEthnicityList());
						ValneVo.Sort(ref ethnicityDescSortedList, CompareText());

						ethnicityDescSortedList_isInit = true;
					}
				}
			}

			return ethnicityDescSortedList;
		}

		/// <summary>
		/// Contains only the two entries from getEthnicityArr that carry the third string, without
		/// U and ASKU, and is rebuilt on every get.
		/// </summary>
		public static SelectableItem[] ethnicityCcdcodes
		{
			get
			{
				return new SelectableItem[]
				{
					new SelectableItem("2135-2", "Hispanic or Latino", "2.16.840.1.113883.6.238"),
					new SelectableItem("2186-5", "Not Hispanic or Latino", "2.16.840.1.113883.6.238")
				};
			}
		}

		/// <summary>
		/// Reads ethnicityCcdcodes once, sorts the items by CompareCode() and caches the result. It
		/// never contains the U or ASKU entries.
		/// </summary>
		public static List<SelectableItem> getEthnicityCcdCodeSortedList()
		{
			if (!ethnicityCcdCodeSortedList_isInit)
			{
				lock (ethnicityCcdCodeSortedList_lockObj)
				{
					if (!ethnicityCcdCodeSortedList_isInit)
					{
						ethnicityCcdCodeSortedList = NORMETOArray.ToList(ethnicityCcdcodes, false);
						ValneVo.Sort(ref ethnicityCcdCodeSortedList, CompareCode());

						ethnicityCcdCodeSortedList_isInit = true;
					}
				}
			}

			return ethnicityCcdCodeSortedList;
		}

		#endregion

		#region Race

		/// <summary>
		/// Race options built once inline under the lock. The unknown entry here uses the code UNK,
		/// while getEthnicityArr uses U, so a check for an unknown value must use the code that
		/// belongs to each list.
		/// </summary>
		public static SelectableItem[] getRaceArr()
		{
			if (!raceArr_isInit)
			{
				lock (raceArr_lockObj)
				{
					if (!raceArr_isInit)
					{
						raceArr = new SelectableItem[]
						{
							new SelectableItem("1002-5", "American Indian or Alaska Native", "2.16.840.1.113883.6.238"),
							new SelectableItem("2028-9", "Asian", "2.16.840.1.113883.6.238"),
							new SelectableItem("2054-5", "Black or African American", "2.16.840.1.113883.6.238"),
							new SelectableItem("2076-8", "Native Hawaiian or Other Pacific Islander", "2.16.840.1.113883.6.238"),
							new SelectableItem("2106-3", "White", "2.16.840.1.113883.6.238"),
							new SelectableItem("2131-1", "Other Race", "2.16.840.1.113883.6.238"),
							new SelectableItem("ASKU", "Patient Declined to Specify"),
							new SelectableItem("UNK", "Unknown")
						};

						raceArr_isInit = true;
					}
				}
			}

			return raceArr;
		}

		/// <summary>
		/// Returns the cached race array as a list, built once. Both sorted race lists start from
		/// it.
		/// </summary>
		public static List<SelectableItem> getRaceList()
		{
			if (!raceList_isInit)
			{
				lock (raceList_lockObj)
				{
					if (!raceList_isInit)
					{
						raceList = NORMETOArray.ToList(getRaceArr(), false);
						raceList_isInit = true;
					}
				}
			}

			return raceList;
		}

		/// <summary>
		/// Returns the race items ordered by CompareCode(), built once from getRaceList.
		/// </summary>
		public static List<SelectableItem> getRaceCodeSortedList()
		{
			if (!raceCodeSortedList_isInit)
			{
				lock (raceCodeSortedList_lockObj)
				{
					if (!raceCodeSortedList_isInit)
					{
						raceCodeSortedList = ValneVo.getNewList(getRaceList());
						ValneVo.Sort(ref raceCodeSortedList, CompareCode());

						raceCodeSortedList_isInit = true;
					}
				}
			}

			return raceCodeSortedList;
		}

		/// <summary>
		/// Returns the race items ordered by CompareText(), built from the same unsorted list under
		/// its own lock.
		/// </summary>
		public static List<SelectableItem> getRaceDescSortedList()
		{
			if (!raceDescSortedList_isInit)
			{
				lock (raceDescSortedList_lockObj)
				{
					if (!raceDescSortedList_isInit)
					{
						raceDescSortedList = ValneVo.getNewList(getRaceList());
						ValneVo.Sort(ref raceDescSortedList, CompareText());

						raceDescSortedList_isInit = true;
					}
				}
			}

			return raceDescSortedList;
		}

		#endregion
	}
}
