using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.ComponentModel;
using normeto.opti.utilities;

namespace normeto.libs
{
	public partial class ClinicalQualityMeasureCalculator
	{
		/// <summary>
		/// Admits every patient with any record in the period. A patient enters the initial
		/// population only with at least one matched encounter and at least one referral entry, and
		/// enters the numerator when a consultant report is also accepted.
		/// </summary>
		private List<MeasureResult> ClosingReferralLoop2(BackgroundWorker bw, CalculateCQMArgument arg)
		{
			Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument> ccds = new Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument>();
			Dictionary<int, Patient> pats = new Dictionary<int, Patient>();
			int referralExtended = arg.MedRecFields["Referral"];
			int consultantReportExtended = arg.MedRecFields["Consultant Report"];

			AuditLog_RecordAction.AddWrapper allWrap = null;
			List<MedComp> initial = normeto.opti.utilities.NORMETOArray.ToList<MedComp>(_admin.getMedComp(arg.StartDate, arg.EndDate, out allWrap), false);
			// The per-patient search below runs over this narrowed list, so records removed here
			// never produce entries.
			initial = getMedCompList(arg.EmployeeList, initial);
			MeasureResult result = new MeasureResult();
			// Builds one Patient per distinct acctid; the ContainsKey test keeps Add from throwing
			// when a patient has several records.
			if (ValneVo.NotNullOrEmpty<MedComp>(initial))
			{
				for (int i = 0; i < initial.Count; i++)
				{
					MedComp medcomp = initial[i];
					if (!pats.ContainsKey(medcomp.acctid)) pats.Add(medcomp.acctid, this.getPatient(medcomp.acctid, out allWrap));
				}
			}
			int counter = 0;
			foreach (Patient current in pats.Values)
			{
				int acctid = current.acctid;
				MedComp key = new MedComp(acctid);
				// The key MedComp carries only the acctid, and the acctid comparer collects every
				// record of this patient from the narrowed list.
				List<MedComp> forPatient = ValneVo.SearchList_GetAllMatching<MedComp>(key, initial, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid()));
				DateTime? earliestReferral = null;
				bool inpatient = false;
				bool consultReport = false;

				var encounterEntries = new List<CCD_SDTC.POCD_MT000040Entry>();
				var procedureEntries = new List<CCD_SDTC.POCD_MT000040Entry>();
			    
				if (ValneVo.NotNullOrEmpty<MedComp>(forPatient))
				{
					// Runs from the last index to the first, which decides the referral and
					// consultant-report pairing below.
					for (int entryCounter = forPatient.Count-1; entryCounter >= 0; entryCounter--)
					{
						MedComp entry = forPatient[entryCounter];
						string cpt = null;

						// Array.Find returns the first CPT code of the record that the value set
						// contains, or null when none match. Each of the seven value sets is
						// tested on its own, so a code found in both OfficeVisit and
						// FaceToFaceInteraction yields two encounter entries from one record.
						cpt = Array.Find(CPTCodesFromMedComp(entry, dic), ValueSet.PreventiveCareInitial.Contains);
						if (!String.IsNullOrEmpty(cpt))
							encounterEntries.Add(CreateEncounter(ValueSet.PreventiveCareInitial.Text, ValueSet.PreventiveCareInitial.OID, cpt, entry.date));

						cpt = Array.Find(CPTCodesFromMedComp(entry, dic), ValueSet.PreventiveCareEstablished.Contains);
						if (!String.IsNullOrEmpty(cpt))
							encounterEntries.Add(CreateEncounter(ValueSet.PreventiveCareEstablished.Text, ValueSet.PreventiveCareEstablished.OID, cpt, entry.date));
					
						cpt = Array.Find(CPTCodesFromMedComp(entry, dic), ValueSet.PreventiveCareServicesEstablished.Contains);
						if (!String.IsNullOrEmpty(cpt))
							encounterEntries.Add(CreateEncounter(ValueSet.PreventiveCareServicesEstablished.Text, ValueSet.PreventiveCareServicesEstablished.OID, cpt, entry.date));
						
						cpt = Array.Find(CPTCodesFromMedComp(entry, dic), ValueSet.PreventiveCareServicesInitial.Contains);
						if (!String.IsNullOrEmpty(cpt))
							encounterEntries.Add(CreateEncounter(ValueSet.PreventiveCareServicesInitial.Text, ValueSet.PreventiveCareServicesInitial.OID, cpt, entry.date));

						cpt = Array.Find(CPTCodesFromMedComp(entry, dic), ValueSet.OfficeVisit.Contains);
						if (!String.IsNullOrEmpty(cpt))
							encounterEntries.Add(CreateEncounter(ValueSet.OfficeVisit.Text, ValueSet.OfficeVisit.OID, cpt, entry.date));

						cpt = Array.Find(CPTCodesFromMedComp(entry, dic), ValueSet.FaceToFaceInteraction.Contains);
						if (!String.IsNullOrEmpty(cpt))
							encounterEntries.Add(CreateEncounter(ValueSet.FaceToFaceInteraction.Text, ValueSet.FaceToFaceInteraction.OID, cpt, entry.date));

						cpt = Array.Find(CPTCodesFromMedComp(entry, dic), ValueSet.Ophthalmology.Contains);
						if (!String.IsNullOrEmpty(cpt)) 
							encounterEntries.Add(CreateEncounter(ValueSet.Ophthalmology.Text, ValueSet.Ophthalmology.OID, cpt, entry.date));
					
						// A record whose value under field id -46 is exactly "1" gets a referral
						// intervention; any other value, including null, does not.
						string isReferral = entry.getValue(-46);
						if (isReferral == "1")
						{
							// Overwritten by each referral found, so this holds the date of the
							// referral with the lowest index processed so far.
							earliestReferral = entry.date;
							inpatient = true;
							
							procedureEntries.Add(CreateIntervention("Intervention, Performed: Referral",
								"2.16.840.1.113883.3.464.1003.101.12.1046", "54395008",
								SNOMEDCT, entry.date.Value));
						}

						string isConsultantReport = entry.getValue(-57);
						// Accepts a consultant report only if a referral at a higher index was
						// already processed and this record's date is on or after that referral's
						// date. With referral at index 0 and report at index 1, the report is
						// reached first, while no referral date exists yet, so it is not counted.
						// A null entry.date makes the lifted comparison false, so entry.date.Value
						// below is only read when a date is present.
						if (isConsultantReport == "1" && earliestReferral.HasValue && entry.date >= earliestReferral.Value)
						{
							consultReport = true;
							procedureEntries.Add(CreateCommunication("Communication: From Provider to Provider: Consultant Report",
								"2.16.840.1.113883.3.464.1003.121.12.1006", "371530004",
								SNOMEDCT, entry.date.Value));
						}
					}
				}

				// Both flags are plain bools, so the non-short-circuit & gives the same result as
				// &&.
				if (encounterEntries.Count > 0 & inpatient)
				{
					// A sorted copy of the patient's records is handed to createPatientRole;
					// forPatient itself keeps its order.
					var medsSupplies = ValneVo.getNewList<MedComp>(forPatient);
					ValneVo.Sort<MedComp>(ref medsSupplies, MedComp.CompareStartDateTime(), true);

					var role = ccdWrap.createPatientRole(current, this._comp, this.currentLocation, false, medsSupplies, out allWrap);

					string race, ethnicity, gender, payer;
					// The same four resolved values feed the payer entry and both
					// AddWithDemographics calls, so the document and the counts agree.
					ResolveDemographicIds(current, role.patient, out race, out ethnicity, out gender, out payer);

					var entries = new List<CCD_SDTC.POCD_MT000040Entry>();
					entries.AddRange(encounterEntries);
					entries.AddRange(procedureEntries);
					entries.Add(CreatePatientCharacteristicPayer(payer));
					// Entries reach the document in the order encounters, procedures, then payer
					// characteristic.
					var summary = QRDACat1("50", arg, role, entries);

					// Keys in pats are unique, so each acctid is added here at most once and Add
					// does not throw.
					ccds.Add(current.acctid, summary);
					result.InitialPatientPopulation.AddWithDemographics(current, race, ethnicity, gender, payer);
					if (consultReport)
					{
						result.Numerator.AddWithDemographics(current, race, ethnicity, gender, payer);
					}
				}
				// Cancellation is checked after each patient and returns null, dropping the
				// partial result and skipping all serialization.
				if (bw.CancellationPending)
				{
					return null;
				}
				// Uses the counter before it is incremented and integer division, so four patients
				// report 0, 25, 50 and 75. The loop body only runs when the count is non-zero.
				bw.ReportProgress(counter * 100 / (pats.Values.Count));
				counter++;
			}
			// Serialization happens only after every patient has been processed.
			foreach(KeyValuePair<int, CCD_SDTC.POCD_MT000040ClinicalDocument> kvp in ccds)
			{
				result.PatientSummaries[kvp.Key] = SerializeQRDA(kvp.Value);
			}
			List<MeasureResult> results = new List<MeasureResult>();
			results.Add(result);
			return results;
		}
		
		/// <summary>
		/// Admits only patients with at least one record whose CPT code is in MedicationsEncounter.
		/// The population and numerator Values are finally set to encounter counts, not patient
		/// counts.
		/// </summary>
		private List<MeasureResult> DocumentationOfMedication2(BackgroundWorker bw, CalculateCQMArgument arg)
		{
			Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument> ccds = new Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument>();
			Dictionary<int, Patient> pats = new Dictionary<int, Patient>();
			int medExtId = arg.MedRecFields["Medications"];

			AuditLog_RecordAction.AddWrapper allWrap = null;
			// Passes null and the period start moved back 18 years as extra filters to the record
			// query.
			List<MedComp> initial = normeto.opti.utilities.NORMETOArray.ToList<MedComp>(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, null, arg.StartDate.AddYears(-18)), false);
			initial = getMedCompList(arg.EmployeeList, initial);

			MeasureResult result = new MeasureResult();
			if (ValneVo.NotNullOrEmpty<MedComp>(initial))
			{
				for (int i = 0; i < initial.Count; i++)
				{
					MedComp medcomp = initial[i];
					var med = Array.Find(CPTCodesFromMedComp(medcomp, dic), ValueSet.MedicationsEncounter.Contains);
					if (!String.IsNullOrEmpty(med))
						if (!pats.ContainsKey(medcomp.acctid)) pats.Add(medcomp.acctid, this.getPatient(medcomp.acctid, out allWrap));
				}
			}

			// The patient lookup is reported as the first half; the loop below moves progress from
			// 50 toward 100.
			bw.ReportProgress(50);
			
			int numMeets = 0;
			int numMeetsExpanded = 0;
			int counter = 0;
			foreach (Patient current in pats.Values)
			{
				int acctid = current.acctid;
				MedComp key = new MedComp(acctid);
				List<MedComp> forPatient = ValneVo.SearchList_GetAllMatching<MedComp>(key, initial, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid()));

				var encounterEntries = new List<CCD_SDTC.POCD_MT000040Entry>();
				var supplyEntries = new List<CCD_SDTC.POCD_MT000040Entry>();

				if (ValneVo.NotNullOrEmpty<MedComp>(forPatient))
				{
					for (int entryCounter = forPatient.Count-1; entryCounter >= 0; entryCounter--)
					{
						MedComp entry = forPatient[entryCounter];
						string med = Array.Find(CPTCodesFromMedComp(entry, dic), ValueSet.MedicationsEncounter.Contains);

						if (!String.IsNullOrEmpty(med))
						{
							encounterEntries.Add(CreateEncounter(ValueSet.MedicationsEncounter.Text, ValueSet.MedicationsEncounter.OID, med, entry.date));

							// Medication is counted as documented when the record is flagged as
							// having no medications or lists drugs. If neither holds, the
							// patient's medication orders dated on or before arg.EndDate are
							// counted instead.
							var medCount = entry.getMedRecDrugs(out allWrap).Count;
							var isNoMeds = entry.getBoolValue(MedComp.FID_NO_MEDICATIONS);
							var activeMedsCount = 0;

							if (!isNoMeds && medCount <= 0)
							{
								// This database query runs once for each qualifying encounter that
								// has neither drugs nor the no-medications flag, and it is not
								// limited to that encounter's date.
								var orders = orderWrapper.retrieveMedicationsFromDatabase(current.acctid, out allWrap);
								activeMedsCount = orders.FindAll(wrap => wrap.Order.Date <= arg.EndDate).Count;
							}

							// All three operands are already computed, so | and || give the same
							// result here.
							if (isNoMeds | medCount > 0 | activeMedsCount > 0)
							{
								supplyEntries.Add(CreateProcedure("Procedure, Performed: Current Medications Documented SNMD",
																  "2.16.840.1.113883.3.600.1.462", "428191000124101",
																  SNOMEDCT, entry.date));
							}
						}
					}
				}
				if (encounterEntries.Count > 0)
				{
					// Counts encounters and documentation entries, not patients. A patient with
					// three qualifying encounters, two of them documented, adds 3 and 2.
					numMeets += encounterEntries.Count;
					numMeetsExpanded += supplyEntries.Count;

					
					var medsSupplies = ValneVo.getNewList<MedComp>(forPatient);
					ValneVo.Sort<MedComp>(ref medsSupplies, MedComp.CompareStartDateTime(), true);

					var role = ccdWrap.createPatientRole(current, this._comp, this.currentLocation, false, medsSupplies, out allWrap);
					
					string race, ethnicity, gender, payer;

					ResolveDemographicIds(current, role.patient, out race, out ethnicity, out gender, out payer);

					var entries = new List<CCD_SDTC.POCD_MT000040Entry>();
					entries.AddRange(encounterEntries);
					entries.AddRange(supplyEntries);
					entries.Add(CreatePatientCharacteristicPayer(payer));
					
					var summary = QRDACat1("68", arg, role, entries);

					ccds.Add(current.acctid, summary);
					// Adds each patient to the population and the numerator at most once, even
					// though the running totals above count every encounter.
					if (!result.InitialPatientPopulation.Contains(current))
					{
						result.InitialPatientPopulation.AddWithDemographics(current, race, ethnicity, gender, payer);
					}
					if (supplyEntries.Count > 0 && !result.Numerator.Contains(current))
					{
						result.Numerator.AddWithDemographics(current, race, ethnicity, gender, payer);
					}
				}
				if (bw.CancellationPending)
				{
					return null;
				}
				bw.ReportProgress(50 + (counter * 50 / (pats.Values.Count)));
				counter++;
			}
			// Replaces the Values built up by AddWithDemographics with the encounter totals, while
			// the lists still hold one member per patient.
			result.InitialPatientPopulation.Value = numMeets;
			result.Numerator.Value = numMeetsExpanded;
			
			foreach(KeyValuePair<int, CCD_SDTC.POCD_MT000040ClinicalDocument> kvp in ccds)
			{
				result.PatientSummaries[kvp.Key] = SerializeQRDA(kvp.Value);
			}
			List<MeasureResult> results = new List<MeasureResult>();
			results.Add(result);
			return results;
		}

		/// <summary>
		/// Follows the same steps as DocumentationOfMedication2, with the same age filter, value
		/// set, documentation test and measure identifier "68".
		/// </summary>
		private List<MeasureResult> DocumentationOfMedication3(BackgroundWorker bw, CalculateCQMArgument arg)
		{
			Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument> ccds = new Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument>();
			Dictionary<int, Patient> pats = new Dictionary<int, Patient>();
			int medExtId = arg.MedRecFields["Medications"];

			AuditLog_RecordAction.AddWrapper allWrap = null;
			List<MedComp> initial = normeto.opti.utilities.NORMETOArray.ToList<MedComp>(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, null, arg.StartDate.AddYears(-18)), false);
			initial = getMedCompList(arg.EmployeeList, initial);

			MeasureResult result = new MeasureResult();
			if (ValneVo.NotNullOrEmpty<MedComp>(initial))
			{
				for (int i = 0; i < initial.Count; i++)
				{
					MedComp medcomp = initial[i];
					var med = Array.Find(CPTCodesFromMedComp(medcomp, dic), ValueSet.MedicationsEncounter.Contains);
					if (!String.IsNullOrEmpty(med))
						if (!pats.ContainsKey(medcomp.acctid)) pats.Add(medcomp.acctid, this.getPatient(medcomp.acctid, out allWrap));
				}
			}

			bw.ReportProgress(50);
			
			int numMeets = 0;
			int numMeetsExpanded = 0;
			int counter = 0;
			foreach (Patient current in pats.Values)
			{
				int acctid = current.acctid;
				MedComp key = new MedComp(acctid);
				List<MedComp> forPatient = ValneVo.SearchList_GetAllMatching<MedComp>(key, initial, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid()));

				var encounterEntries = new List<CCD_SDTC.POCD_MT000040Entry>();
				var supplyEntries = new List<CCD_SDTC.POCD_MT000040Entry>();

				if (ValneVo.NotNullOrEmpty<MedComp>(forPatient))
				{
					for (int entryCounter = forPatient.Count-1; entryCounter >= 0; entryCounter--)
					{
						MedComp entry = forPatient[entryCounter];
						string med = Array.Find(CPTCodesFromMedComp(entry, dic), ValueSet.MedicationsEncounter.Contains);

						if (!String.IsNullOrEmpty(med))
						{
							encounterEntries.Add(CreateEncounter(ValueSet.MedicationsEncounter.Text, ValueSet.MedicationsEncounter.OID, med, entry.date));

							var medCount = entry.getMedRecDrugs(out allWrap).Count;
							var isNoMeds = entry.getBoolValue(MedComp.FID_NO_MEDICATIONS);
							var activeMedsCount = 0;

							if (!isNoMeds && medCount <= 0)
							{
								var orders = orderWrapper.retrieveMedicationsFromDatabase(current.acctid, out allWrap);
								activeMedsCount = orders.FindAll(wrap => wrap.Order.Date <= arg.EndDate).Count;
							}

							if (isNoMeds | medCount > 0 | activeMedsCount > 0)
							{
								supplyEntries.Add(CreateProcedure("Procedure, Performed: Current Medications Documented SNMD",
																  "2.16.840.1.113883.3.600.1.462", "428191000124101",
																  SNOMEDCT, entry.date));
							}
						}
					}
				}
				if (encounterEntries.Count > 0)
				{
					numMeets += encounterEntries.Count;
					numMeetsExpanded += supplyEntries.Count;

					
					var medsSupplies = ValneVo.getNewList<MedComp>(forPatient);
					ValneVo.Sort<MedComp>(ref medsSupplies, MedComp.CompareStartDateTime(), true);

					var role = ccdWrap.createPatientRole(current, this._comp, this.currentLocation, false, medsSupplies, out allWrap);
					
					string race, ethnicity, gender, payer;

					ResolveDemographicIds(current, role.patient, out race, out ethnicity, out gender, out payer);

					var entries = new List<CCD_SDTC.POCD_MT000040Entry>();
					entries.AddRange(encounterEntries);
					entries.AddRange(supplyEntries);
					entries.Add(CreatePatientCharacteristicPayer(payer));
					
					var summary = QRDACat1("68", arg, role, entries);

					ccds.Add(current.acctid, summary);
					if (!result.InitialPatientPopulation.Contains(current))
					{
						result.InitialPatientPopulation.AddWithDemographics(current, race, ethnicity, gender, payer);
					}
					if (supplyEntries.Count > 0 && !result.Numerator.Contains(current))
					{
						result.Numerator.AddWithDemographics(current, race, ethnicity, gender, payer);
					}
				}
				if (bw.CancellationPending)
				{
					return null;
				}
				bw.ReportProgress(50 + (counter * 50 / (pats.Values.Count)));
				counter++;
			}
			// As in DocumentationOfMedication2, the reported Values become encounter and
			// documentation-entry totals rather than patient counts.
			result.InitialPatientPopulation.Value = numMeets;
			result.Numerator.Value = numMeetsExpanded;
			
			foreach(KeyValuePair<int, CCD_SDTC.POCD_MT000040ClinicalDocument> kvp in ccds)
			{
				result.PatientSummaries[kvp.Key] = SerializeQRDA(kvp.Value);
			}
			List<MeasureResult> results = new List<MeasureResult>();
			results.Add(result);
			return results;
		}
		/// <summary>
		/// Builds the PQRI registry submission as an XML string. It has one measure group and one
		/// provider, and it lists only measures whose Results list is non-empty. Results must
		/// already be in _cqms, and Results must not be null, because Count is read without a null
		/// check.
		/// </summary>
		private string PqriXmlData()
		{
			StringBuilder sb = new StringBuilder();
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.CloseOutput = true;
            writerSettings.Encoding = Encoding.UTF8;
		    using (XmlWriter xmlWriter = XmlWriter.Create(sb, writerSettings)) 
			{
				// The XML declaration is written explicitly as the first node, with the text given
				// here.
				xmlWriter.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");
				xmlWriter.WriteStartElement("submission");
					xmlWriter.WriteAttributeString("type", "PQRI-REGISTRY");
					xmlWriter.WriteAttributeString("option", "TEST");
					xmlWriter.WriteAttributeString("version", "2.0");
					xmlWriter.WriteStartElement("file-audit-data");
						// The date uses month-day-year with dashes, and the time uses a 24-hour
						// clock.
						xmlWriter.WriteElementString("create-date", DateTime.Today.ToString("MM-dd-yyyy"));
						xmlWriter.WriteElementString("create-time", DateTime.Now.ToString("HH:mm"));
						xmlWriter.WriteElementString("create-by", "EHR-GARTELIX");
						xmlWriter.WriteElementString("version", "1.0");
						xmlWriter.WriteElementString("file-number", "1");
						xmlWriter.WriteElementString("number-of-files", "1");
					xmlWriter.WriteEndElement();
					
					xmlWriter.WriteStartElement("registry");
						xmlWriter.WriteElementString("registry-name", "GarteLix");
						xmlWriter.WriteElementString("registry-id", "");
						xmlWriter.WriteElementString("submission-method", "A");
					xmlWriter.WriteEndElement();
					
					xmlWriter.WriteStartElement("measure-group");
						xmlWriter.WriteAttributeString("ID", "X");
						
						xmlWriter.WriteStartElement("provider");
							xmlWriter.WriteElementString("npi", npi);
							xmlWriter.WriteElementString("tin", tin);
							xmlWriter.WriteElementString("waiver-signed", "Y");
							// The encounter range comes from the calculator's _startDate and
							// _endDate fields rather than from any measure's own arguments.
							xmlWriter.WriteElementString("encounter-from-date", _startDate.ToString("MM-dd-yyyy"));
							xmlWriter.WriteElementString("encounter-to-date", _endDate.ToString("MM-dd-yyyy"));

							foreach (KeyValuePair<string, ClinicalQualityMeasure> cqm in _cqms)
							{
								if (cqm.Value.Results.Count > 0)
								{
									WritePqriMeasure(xmlWriter, cqm.Value);
								}
							}
						// Closes provider, measure-group and submission in that order, matching
						// the three open elements.
						xmlWriter.WriteEndElement();
					xmlWriter.WriteEndElement();
				xmlWriter.WriteEndElement();	
				xmlWriter.Flush();
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes one pqri-measure element per result of the measure, all carrying the same measure
		/// number.
		/// </summary>
		private void WritePqriMeasure(XmlWriter writer, ClinicalQualityMeasure cqm)
		{
			for (int i = 0; i < cqm.Results.Count; i++)
			{
				MeasureResult r = cqm.Results[i];
				writer.WriteStartElement("pqri-measure");
				writer.WriteElementString("pqri-measure-number", cqm.MeasureId);
				
				writer.WriteElementString("eligible-instances", r.Denominator.ToString());
				writer.WriteElementString("meets-performance-instances", r.Numerator.ToString());
				writer.WriteElementString("performance-exclusion-instances", r.Exclusions.ToString());
				// Not-met is denominator minus numerator, and exclusions are not subtracted; 10
				// eligible with 7 met gives 3.
				writer.WriteElementString("performance-not-met-instances", Convert.ToString(r.Denominator.Value - r.Numerator.Value));
				
				// Scales the rate by 10000 in long arithmetic, so 7 of 8 gives 70000 / 8 = 8750. A
				// zero denominator gives 0 instead of a division error.
				long reportRate = r.Numerator.Value;
				if (r.Denominator.Value == 0)
					reportRate = 0;
				else
					reportRate = ((reportRate * 10000) / r.Denominator.Value);

				writer.WriteElementString("reporting-rate", NORMETOAdmin.displayMoney(reportRate, false));
				// The performance rate is the stored Percent of the result and is not computed
				// here.
				writer.WriteElementString("performance-rate", NORMETOAdmin.displayMoney(r.Percent, false));
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Produces a plain-text version of the PQRI figures, one block per result. It skips
		/// measures whose Results list is null or empty, and the padded labels line the values up
		/// in a column.
		/// </summary>
		public string PqriMeasureStr()
		{
			StringBuilder sb = new StringBuilder();
			
			foreach (KeyValuePair<string, ClinicalQualityMeasure> kvp in _cqms)
			{
				ClinicalQualityMeasure cqm = kvp.Value;
				if (cqm.Results != null && cqm.Results.Count > 0)
				{
					sb.Append(cqm.Title).AppendLine();
					for (int i = 0; i < kvp.Value.Results.Count; i++)
					{
						MeasureResult r = cqm.Results[i];
						
						sb.Append(r.Description).AppendLine();
						sb.Append("PQRI Measure Number:      ").Append(cqm.MeasureId).AppendLine();
						sb.Append("Total Patients:           ").Append(r.Denominator).AppendLine();
						sb.Append("Meets Criteria:           ").Append(r.Numerator).AppendLine();
						sb.Append("Exclusions:               ").Append(r.Exclusions).AppendLine();
						sb.Append("Not Met:                  ").Append(r.Denominator.Value - r.Numerator.Value).AppendLine();
						
						// Same scaling as the reporting rate, 7 of 8 giving 8750, with exclusions
						// left out, as the label says.
						long overall = r.Numerator.Value;
						if (r.Denominator.Value == 0)
							overall = 0;
						else
							overall = ((overall * 10000) / r.Denominator.Value);
						
						sb.Append("Overall RATE (w/o Excl):  ").Append(NORMETOAdmin.displayMoney(overall, false)).AppendLine();
						sb.Append("Performance RATE:         ").Append(NORMETOAdmin.displayMoney(r.Percent, false)).AppendLine();
						sb.AppendLine();
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Builds the report once and caches it in _summary, so later calls return the cached text
		/// without recalculating. An empty result counts as not built and is rebuilt on the next
		/// call.
		/// </summary>
		public string Summary()
		{
			if (string.IsNullOrEmpty(_summary))
			{
				if (_stage == Standard.Stage1)
					_summary = PqriXmlData();
				else
					_summary = QRDACat3(_stage);
			}
			return _summary;
		}
	}
}
