/*
 * Finds, for a dated file, a nearby record whose employee is flagged as a doctor, and pulls one
 * account's rows out of a bulk patient query result. getOwningDocEmpidForFile searches a
 * date-sorted list for a record on the file's calendar day, returns it at once if
 * recordEmpidSetToDoc accepts it, and otherwise scans outward by index in both directions for
 * accepted records, then picks the candidate nearest in time. recordEmpidSetToDoc needs
 * appDataCont to be set, because it looks the record's empid up in that container's employee list.
 * initFrom_MassPatDataQuery_Output copies this acctid's rows into the container's fields and
 * removes them from the shared output lists.
 */
using System;
using System.Collections.Generic;

using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
	public partial class PatientDataContainer_ValvaRel : PatientDataContainer
	{
		public partial class PatientDataRetrievalContainer
		{
			/// <summary>
			/// Returns null when the file has no date. The neighbour scans walk the list by
			/// position, so dateTimeSortedList must already be sorted by date and time.
			/// </summary>
			public T getOwningDocEmpidForFile<T>(File file, List<T> dateTimeSortedList) where T : NORMETOObject, new()
			{
				if(!file.date.HasValue) return null;

				T searchFor = new T();
				searchFor.date = file.date;
				int? firstMatchIndex = null;

				// The comparer matches on the calendar day only, so any record on the file's day
				// qualifies. firstMatchIndex receives the position of the first such record; when
				// it comes back null there is nothing to scan around.
				T rec_matchingDate = ValneVo.SearchList_GetFirstMatching(searchFor, dateTimeSortedList, NORMETOObject.CompareDateDay(), false, out firstMatchIndex);
				// A same-day record that passes the doctor check wins at once, with no time
				// comparison against its neighbours.
				if(recordEmpidSetToDoc(rec_matchingDate))
					return rec_matchingDate;

				if(!firstMatchIndex.HasValue) return null;

				T rec = ValneVo.getValueAtIndex(dateTimeSortedList, firstMatchIndex.Value);
				// The record at the first match index stays a candidate only if it passes the
				// doctor check.
				if(!recordEmpidSetToDoc(rec)) rec = null;

				// Walks backwards by index. done is never set, so the loop ends only through
				// break: when getValueAtIndex yields null or when an accepted record is found.
				// Because the walk is by index, the record found may still be on the file's own
				// day.
				int prevIndex = firstMatchIndex.Value - 1;
				bool done = false;
				T prevDay_first_rec = null;
				do
				{
					prevDay_first_rec = ValneVo.getValueAtIndex(dateTimeSortedList, prevIndex);
					if(prevDay_first_rec == null) { break; }  // no more records
					if(recordEmpidSetToDoc(prevDay_first_rec)) { break; }  // found a record
					prevDay_first_rec = null;  // clear it
					prevIndex--;
				} while(!done);

				// Same walk forwards from the first match index, with the same exit rules.
				int nextIndex = firstMatchIndex.Value + 1;
				done = false;
				T nextDay_first_rec = null;
				do
				{
					nextDay_first_rec = ValneVo.getValueAtIndex(dateTimeSortedList, nextIndex);
					if(nextDay_first_rec == null) { break; }  // no more records
					if(recordEmpidSetToDoc(nextDay_first_rec)) { break; }  // found a record
					nextDay_first_rec = null;  // clear it
					nextIndex++;
				} while(!done);

				// A missing candidate gets a null gap, and the comparisons below treat a null gap
				// as absent.
				TimeSpan? timeDif_sameday = (rec != null ? (TimeSpan?)DateTimeHelpers.GetDifference(file.date.Value, rec.date.Value) : (TimeSpan?)null);
				TimeSpan? timeDif_prevDay = (prevDay_first_rec != null ? (TimeSpan?)DateTimeHelpers.GetDifference(file.date.Value, prevDay_first_rec.date.Value) : (TimeSpan?)null);
				TimeSpan? timeDif_nextDay = (nextDay_first_rec != null ? (TimeSpan?)DateTimeHelpers.GetDifference(file.date.Value, nextDay_first_rec.date.Value) : (TimeSpan?)null);

				// Every comparison is strict, so ties lose. For example, same-day 2h, previous 2h
				// and no next candidate fail all three tests, and the method returns null.
				if(timeDif_sameday != null && (timeDif_prevDay == null || timeDif_sameday.Value < timeDif_prevDay.Value) && (timeDif_nextDay == null || timeDif_sameday.Value < timeDif_nextDay.Value))
					return rec;

				// The next candidate wins only if its gap is strictly smaller than every gap that
				// is present. The previous candidate is then tested the same way.
				if(timeDif_nextDay != null && ((timeDif_prevDay == null || timeDif_nextDay.Value < timeDif_prevDay.Value) && (timeDif_sameday == null || timeDif_nextDay.Value < timeDif_sameday.Value)))
					return nextDay_first_rec;
				else if(timeDif_prevDay != null && ((timeDif_nextDay == null || timeDif_prevDay.Value < timeDif_nextDay.Value) && (timeDif_sameday == null || timeDif_prevDay.Value < timeDif_sameday.Value)))
					return prevDay_first_rec;
				else
					return null;
			}

			public bool recordEmpidSetToDoc<T>(T rec) where T : NORMETOObject, new()
			{
				// Throws when appDataCont is not set, even if rec is null.
				if(appDataCont == null) throw new Exception();

				// Records without a date or with an empid of zero or less are never treated as
				// doctor-owned.
				if(rec == null || !rec.date.HasValue || rec.empid <= 0)
					return false;

				Employee searchFor = new Employee();
				searchFor.empid = rec.empid;
				// Fetches the employee list again on every call, including once per step of the
				// neighbour scans in getOwningDocEmpidForFile.
				List<Employee> allEmps = appDataCont.getEmployees(false, false);
				Employee emp = ValneVo.SearchList_GetFirstMatching(searchFor, allEmps, Employee.CompareEmpid());

				if(emp == null || !emp.doctor)
					return false;
				else
					return true;
			}

			private void initFrom_MassPatDataQuery_Output(MassPatientDataQuery.Output massPatDataQuery_output)
			{
				// Does nothing if the background work was cancelled or there is no output.
				if(ThreadWrapper.cancelled(bwWrap)) return;
				if(massPatDataQuery_output == null) return;

				Patient patient_searchFor = new Patient();
				patient_searchFor.acctid = this.acctid;
				this.patient = ValneVo.SearchList_GetFirstMatching(patient_searchFor, massPatDataQuery_output.output_patient_acctidSorted_list, NORMETOObject.CompareAcctid());
				// Removing this account's rows after copying them shrinks the shared output lists.
				ValneVo.RemoveAllMatching(patient_searchFor, massPatDataQuery_output.output_patient_acctidSorted_list, NORMETOObject.CompareAcctid());

				MedComp mc_searchDefault = new MedComp();
				mc_searchDefault.acctid = this.acctid;
				// The source lists are sorted by acctid first, so matching on acctid alone
				// collects this account's rows.
				this.mcs_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching(mc_searchDefault, massPatDataQuery_output.output_mcs_acctidAndStartDateTimeSorted_list, NORMETOObject.CompareAcctid());
				ValneVo.RemoveAllMatching(mc_searchDefault, massPatDataQuery_output.output_mcs_acctidAndStartDateTimeSorted_list, NORMETOObject.CompareAcctid());

				File ehrFile_miscAndDateTimeSorted_searchDefault = new File();
				ehrFile_miscAndDateTimeSorted_searchDefault.acctid = this.acctid;
				this.ehrFile_miscAndDateTimeSorted_list = ValneVo.SearchList_GetAllMatching(ehrFile_miscAndDateTimeSorted_searchDefault, massPatDataQuery_output.output_ehrFile_acctidAndMiscAndDateTimeSorted_list, NORMETOObject.CompareAcctid());
				ValneVo.RemoveAllMatching(ehrFile_miscAndDateTimeSorted_searchDefault, massPatDataQuery_output.output_ehrFile_acctidAndMiscAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

				Schedule appt_searchDefault = new Schedule();
				appt_searchDefault.acctid = this.acctid;
				this.appt_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching(appt_searchDefault, massPatDataQuery_output.output_appt_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());
				ValneVo.RemoveAllMatching(appt_searchDefault, massPatDataQuery_output.output_appt_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

				Invoice inv_searchDefault = new Invoice();
				inv_searchDefault.acctid = this.acctid;
				this.inv_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching(inv_searchDefault, massPatDataQuery_output.output_inv_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());
				ValneVo.RemoveAllMatching(inv_searchDefault, massPatDataQuery_output.output_inv_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

				//set to null, since no longer need
				massPatDataQuery_output.output_transData_invoiceIdAndTransIdSorted_list = null;
				// Unlike the lists above, these are dropped whole for every account, so any later
				// code reading this output object finds null in them.
				massPatDataQuery_output.output_patFile_acctidAndDateTimeSorted_list = null;
				massPatDataQuery_output.output_patPortalCredentialLog_acctidAndDateTimeSorted_list = null;
				massPatDataQuery_output.output_fileUsersLocal_acctidAndDateTimeSorted_list = null;
				massPatDataQuery_output.output_muRec_acctidAndDateTimeSorted_list = null;
				massPatDataQuery_output.output_muRecFile_acctidAndDateTimeSorted_list = null;
				massPatDataQuery_output.output_muRecSecureEmail_acctidAndDateTimeSorted_list = null;
				massPatDataQuery_output.output_muRecEprescribePrescription_acctidAndDateTimeSorted_list = null;
				massPatDataQuery_output.output_reminder_acctidAndDateTimeSorted_list = null;
				massPatDataQuery_output.output_patientLogPatientPortal_acctidAndDateTimeSortedList = null;
			}
		}
	}
}
