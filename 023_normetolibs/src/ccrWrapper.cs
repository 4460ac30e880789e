/*
 * Builds a Continuity of Care Record for one account and reads data back out of such records. Load
 * creates an empty record, adds header and actors, then fills the body from
 * medication-reconciliation entries, stored EHR files and HL7 procedures, merging audit data into
 * alAddWrap. Add methods create body lists on demand, draw entry IDs from static counters shared
 * by all instances, and register each actor once by ID. Static helpers diff records by
 * CCRDataObjectID and convert new entries into orders, codes and lab results, resolving RxNorm
 * codes. Medications and results are saved as EHR files: inserted while their ID keeps its
 * generated prefix, updated otherwise.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Web;

using CCR;
using normeto.libs;
using normeto.libs.RxNorm;
using normeto.opti.utilities;

namespace normeto.libs {
	/// <summary>
	/// acctid, provider, addToDatabase and the byte-conversion helpers come from Wrapper. The
	/// record held in ccr is the single object that every add method in this class mutates.
	/// </summary>
	public class ccrWrapper : Wrapper {
		/// <summary>
		/// The record being built or read. After the private constructor it stays null until Load
		/// assigns an empty record.
		/// </summary>
		private CCR.ContinuityOfCareRecord ccr;
		private Company company;
		/// <summary>
		/// Fetched from the admin layer on first use and then cached. The object cast makes this a
		/// plain reference null check, bypassing any == overload on Company.
		/// </summary>
		private Company Company { get { if ((object)this.company == null) this.company = NORMETOAdmin.Admin.getComp(); return this.company; } }
		/// <summary>
		/// Cached information-system actor, built by getCCRInformationSystem. Some builders read
		/// this field directly, so they see null until that method has run.
		/// </summary>
		private CCR.ActorType garteLix;
		/// <summary>
		/// Actor for the instance's own provider, built once by getProvider. It is the default
		/// source for entries added without one.
		/// </summary>
		private CCR.ActorType provactor;
		/// <summary>
		/// Patient actor, built once by createCCRPatientReference. Its ID is what getCCRPatient
		/// writes into the Patient element.
		/// </summary>
		private CCR.ActorType patientactor;
		/// <summary>
		/// These counters are static, so every instance in the process draws from the same
		/// sequence: if an earlier record made five problems, the next record's first problem gets
		/// Problem5. The Medication and Result prefixes they produce also mark entries as unsaved
		/// for saveMed and saveDiagTest.
		/// </summary>
		private static int numProb = 0;
		private static int numMed = 0;
		private static int numAlert = 0;
		private static int numLab = 0;
		private static int numTest = 0;
		private static int numImmunization = 0;
		private static int numProcedures = 0;
		private static int numProviders = 0;
		/// <summary>
		/// Audit data gathered while loading, merged step by step in loadMedHistory and handed out
		/// by getCCR. The public constructors do not set it.
		/// </summary>
		private AuditLog_RecordAction.AddWrapper alAddWrap;

		/// <summary>
		/// Wraps an existing record as is. No actors or body are built, so the cached actor fields
		/// stay null until a builder needs them.
		/// </summary>
		public ccrWrapper(CCR.ContinuityOfCareRecord ccr, int acctid, Employee provider)
			: base(acctid, provider) {
			this.ccr = ccr;
		}

		/// <summary>
		/// Deserializes the CCR XML text into a record, then delegates to the object constructor.
		/// </summary>
		public ccrWrapper(string ccr, int acctid, NORMETOAdmin admin, Employee provider)
			: this(NORMETOAdmin.Deserialize<CCR.ContinuityOfCareRecord>(ccr, true), acctid, provider) { }

		/// <summary>
		/// Returns the record held in the field itself, so changes made through it change this
		/// wrapper's record, together with the audit data gathered during Load.
		/// </summary>
		public CCR.ContinuityOfCareRecord getCCR(out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap = this.alAddWrap;
			return ccr;
		}
		/// <summary>
		/// Serializes the record as it stands at the time of the call. Later changes are not
		/// reflected in a string already returned.
		/// </summary>
		public string getCCRxmlString(out AuditLog_RecordAction.AddWrapper alAddWrap) {
			return NORMETOAdmin.Serialize2<CCR.ContinuityOfCareRecord>(this.getCCR(out alAddWrap));
		}
		/// <summary>
		/// Converts the XML text to bytes through the base helper; the audit wrapper passes
		/// straight through.
		/// </summary>
		public byte[] getCCRbytes(out AuditLog_RecordAction.AddWrapper alAddWrap) {
			return Wrapper.StrToByteArray(this.getCCRxmlString(out alAddWrap));
		}
		#region CCR Query Overloads
		/// <summary>
		/// Load uses this constructor and assigns ccr right after; an instance made here has no
		/// record until then.
		/// </summary>
		private ccrWrapper(int acctid, Employee provider) : base(acctid, provider) { }

		/// <summary>
		/// Reports whether anything after the patient section differs. The cut offset comes from
		/// orig and is applied to both strings: for orig "X&lt;/Patient&gt;Y" the offset is 1, and
		/// both strings are compared from index 1 on. Without the tag, the whole strings are
		/// compared. Null or empty input on either side returns false.
		/// </summary>
		public static bool EPrescribeChangedBetween(string orig, string final) {
			if (string.IsNullOrEmpty(orig))
				return false;
			if (string.IsNullOrEmpty(final))
				return false;
			int idx = orig.IndexOf("</Patient>");
			if (idx == -1)
				idx = 0;
			if (orig.Length < idx)
				return false;
			if (final.Length < idx)
				return false;

			string origSub = orig.Substring(idx);
			string finalSub = final.Substring(idx);

			// string.Compare is culture-sensitive here. Any nonzero result, of either sign, counts
			// as a change.
			int ans = string.Compare(origSub, finalSub);

			if (ans != 0)
				return true;
			return false;
		}
		/// <summary>
		/// Turns a CCR timestamp into a DateTime and defers to the DateTime overload, which
		/// compares only the date part. The pattern expects the time without colons. Text that does
		/// not match throws, the catch swallows the exception, and exactDT stays MaxValue. An empty
		/// ExactDateTime means thirty minutes before now instead.
		/// </summary>
		public MedicationOrder[] getPrescriptionsSince(CCR.DateTimeType origDT) {
			DateTime exactDT = DateTime.MaxValue;
			try {
				// A null ExactDateTime also takes this branch. ParseExact then throws, and the
				// catch leaves MaxValue.
				if (!String.Empty.Equals(origDT.ExactDateTime)) {
					exactDT = DateTime.ParseExact(origDT.ExactDateTime, "yyyy-MM-ddTHHmmssZ", System.Globalization.CultureInfo.InvariantCulture);
				} else {
					exactDT = DateTime.Now;
					exactDT = exactDT.AddMinutes(-30);
				}
			} catch (Exception) { }
			return this.getPrescriptionsSince(exactDT);
		}
		/// <summary>
		/// Returns the record's own problem list, so changes to it change the record.
		/// </summary>
		public List<CCR.ProblemType> getProblems() {
			AuditLog_RecordAction.AddWrapper alAddWrap;
			return this.getCCR(out alAddWrap).Body.Problems;
		}
		public List<CCR.StructuredProductType> getMedications() {
			AuditLog_RecordAction.AddWrapper alAddWrap;
			return this.getCCR(out alAddWrap).Body.Medications;
		}
		/// <summary>
		/// Scans every actor and keeps the result from the last information-system actor typed
		/// Pharmacy; with none, the empty string is returned. That actor's first address is
		/// formatted through Patient.getInfo with account 0. When the actor has no address, only
		/// its name comes back.
		/// </summary>
		public string getPharmacy() {
			AuditLog_RecordAction.AddWrapper alAddWrap;
			string ret = "";
			foreach (CCR.ActorType act in this.getCCR(out alAddWrap).Actors) {
				if (act.Item is CCR.ActorTypeInformationSystem && ((CCR.ActorTypeInformationSystem)act.Item).Type == "Pharmacy") {
					ret = this.getAddress(0, ((CCR.ActorTypeInformationSystem)act.Item).Name, act.Address, out alAddWrap);
				}
			}
			return ret;
		}
		private string getAddress(int acctid, string name, List<CCR.ActorTypeAddress> list, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			// Cleared first so callers get null on the name-only path.
			alAddWrap = null;
			if (list == null || list.Count < 1)
				return name;
			return Patient.getInfo(acctid, name, list[0].Line1, list[0].Line2, list[0].City, list[0].State, list[0].PostalCode, out alAddWrap);
		}
		/// <summary>
		/// Compares the other wrapper's medications with this one's. The static overload holds the
		/// rules.
		/// </summary>
		public List<CCR.StructuredProductType> getNewPrescriptions(ccrWrapper old, string user) {
			return getNewPrescriptions(old.getMedications(), this.getMedications(), user);
		}
		public List<CCR.StructuredProductType> getNewPrescriptions(List<CCR.StructuredProductType> old, string user) {
			return getNewPrescriptions(old, this.getMedications(), user);
		}
		/// <summary>
		/// A medication counts as the user's when some source actor ID contains user as a substring
		/// and that reference carries the role Prescribed User, Created User or Authorized User.
		/// Because this is a substring match, user "7" also matches an actor ID "17".
		/// </summary>
		private static bool fromUser(string user, CCR.StructuredProductType med) {
			foreach (CCR.SourceType s in med.Source)
				foreach (CCR.ActorReferenceType ar in s.Actor)
					if (ar.ActorID.Contains(user))
						foreach (CCR.CodedDescriptionType cdt in ar.ActorRole)
							if (!string.IsNullOrEmpty(cdt.Text) && (cdt.Text.Equals("Prescribed User") || cdt.Text.Equals("Created User") || cdt.Text.Equals("Authorized User")))
								return true;
			return false;
		}
		/// <summary>
		/// An entry of final is new when no entry of orig shares its CCRDataObjectID. New entries
		/// are kept only if fromUser accepts them. For final IDs A, B, C and orig IDs A, C, only B
		/// is checked against the user. The nested scan costs the orig count times the final count
		/// in comparisons.
		/// </summary>
		public static List<CCR.StructuredProductType> getNewPrescriptions(List<CCR.StructuredProductType> orig, List<CCR.StructuredProductType> final, string user) {
			List<CCR.StructuredProductType> newl = new List<CCR.StructuredProductType>();

			foreach (CCR.StructuredProductType f in final) {
				bool isnew = true;

				foreach (CCR.StructuredProductType o in orig) {
					if (f.CCRDataObjectID == o.CCRDataObjectID) {
						isnew = false;
						break;
					}
				}
				if (isnew) {
					if (fromUser(user, f)) 
						newl.Add(f);
				}
			}
			return newl;
		}
		public static BasicOrder[] getNewMedOrders(ccrWrapper orig, ccrWrapper final, string user) {
			return getNewMedOrders(orig.getMedications(), final.getMedications(), user);
		}
		/// <summary>
		/// Turns the user's new medications into medication orders. Entries that resolve to a drug
		/// become BasicOrders: they start Inactive, take their date from the Prescription Date
		/// entry, and turn Active when that date falls within the last year. Entries whose
		/// Prescription Date does not parse are dropped. Entries that resolve to no drug are
		/// reported in a message box and skipped.
		/// </summary>
		public static BasicOrder[] getNewMedOrders(List<CCR.StructuredProductType> orig, List<CCR.StructuredProductType> final, string user) {
			List<BasicOrder> newl = new List<BasicOrder>();
			List<CCR.StructuredProductType> newmeds = getNewPrescriptions(orig, final, user);

			foreach (CCR.StructuredProductType m in newmeds) {
				MedicationOrder mo = convertMedOrder(m);
				if (mo.Drug != null) {
					BasicOrder bo = BasicOrder.create();
					bo.Type = "Medication";
					bo.Status = "Inactive";
					bo.Item = mo;

					// pdt only records whether a Prescription Date parsed; it gates the add below.
					DateTime pdt = DateTime.MinValue;
					DateTime edt = DateTime.MinValue;
					foreach (DateTimeType dt in m.DateTime) {
						try {
							string str = dt.ExactDateTime;
							if (str != null) {
								// With the suffix in place, TryParse would read the Z as UTC and
								// convert to local time, which can move the date to the previous
								// day west of UTC. Cutting it leaves only the date part.
								if (str.EndsWith("T00:00:00Z"))
									str = str.Substring(0, str.IndexOf("T00:00:00Z"));
							}
							if (string.Equals(dt.Type.Text, "Prescription Date")) {
								DateTime stTime = DateTime.MinValue;
								// stTime and pdt parse the same text. A failed parse leaves both
								// at MinValue, so bo.Date becomes MinValue and the order is not
								// added.
								DateTime.TryParse(str, out stTime);
								DateTime.TryParse(str, out pdt);
								bo.Date = stTime;
								// Now minus one year, compared with stTime, is negative when
								// stTime is later. A date eleven months old therefore gives
								// Active, and one thirteen months old stays Inactive.
								if (0 > DateTime.Now.AddYears(-1).CompareTo(stTime))
									bo.Status = "Active";
							} else if (string.Equals(dt.Type.Text, "Expiration Date")) {
								DateTime.TryParse(str, out edt);
							}
						} catch (Exception) { }
					}
					if (pdt != DateTime.MinValue)
						newl.Add(bo);
				} else {
					// The fallback label is the 1-based position in newmeds, e.g. Medication 3 for
					// the third new entry. The first product name replaces it when one is present.
					string s = "Medication " + (newmeds.IndexOf(m) + 1).ToString();
					try {
						if (m.Product != null) {
							if (m.Product.Count > 0) {
								if (m.Product[0].ProductName != null) {
									if (m.Product[0].ProductName.Text != null) {
										s = m.Product[0].ProductName.Text;
									}
								}
							}
						}
					} catch (Exception) {  }
					// Shows a modal Windows Forms dialog that blocks until the user closes it,
					// once per medication that has no drug.
					System.Windows.Forms.MessageBox.Show("Unable to Import Medication " + s + " (cannot link to RxNorm Code)");
				}
			}
			return newl.ToArray();
		}
		/// <summary>
		/// Uses the same ID-based difference as getNewPrescriptions, without the user filter. Every
		/// problem of final whose CCRDataObjectID is absent from orig is returned, in final's
		/// order.
		/// </summary>
		public static List<CCR.ProblemType> getNewProblems(List<CCR.ProblemType> orig, List<CCR.ProblemType> final) {
			List<CCR.ProblemType> newl = new List<CCR.ProblemType>();

			foreach (CCR.ProblemType f in final) {
				bool isnew = true;

				foreach (CCR.ProblemType o in orig) {
					if (f.CCRDataObjectID == o.CCRDataObjectID) {
						isnew = false;
						break;
					}
				}
				if (isnew) newl.Add(f);
			}
			return newl;
		}
		public static DiagCode[] getNewProblemList(ccrWrapper orig, ccrWrapper final) {
			return getNewProblemList(orig.getProblems(), final.getProblems());
		}
		/// <summary>
		/// Collects ICD9 codes from new problems only. Any coding system starting with ICD9
		/// qualifies. A code value already collected is skipped, so two new problems with the same
		/// code yield one DiagCode carrying the first problem's description text.
		/// </summary>
		public static DiagCode[] getNewProblemList(List<CCR.ProblemType> orig, List<CCR.ProblemType> final) {
			List<DiagCode> codeList = new List<DiagCode>();
			List<CCR.ProblemType> newprobs = getNewProblems(orig, final);
			foreach (CCR.ProblemType p in newprobs) {
				if (p.Description.Code != null) {
					foreach (CCR.CodeType code in p.Description.Code) {
						if (!String.IsNullOrEmpty(code.CodingSystem) && code.CodingSystem.StartsWith("ICD9")
							 ){
							 bool match = false;
							 DiagCode dc = new DiagCode(code.Value, p.Description.Text, false, false, "", DiagCode.diagType.icd9);
							 foreach (DiagCode dc2 in codeList) {
								 if (dc2.Code.Equals(dc.Code)) {
									 match = true;
									 break;
								 }
							 }
							 if(!match)
								codeList.Add(dc);
						}
					}
				}
			}
			return codeList.ToArray();
		}
		public List<MedRecProblem> extractProb(List<CCR.ProblemType> probs) {
			List<MedRecProblem> ret = new List<MedRecProblem>();

			return ret;
		}
		/// <summary>
		/// Keeps each medication whose Prescription Date falls on the same calendar day as origDT;
		/// earlier and later days do not match. Only the first ten characters are parsed, as
		/// yyyy-MM-dd, so any time part or zone is ignored. A medication is added once per matching
		/// date entry. An entry that fails to parse keeps MaxValue and matches only an origDT on
		/// that same last day.
		/// </summary>
		public MedicationOrder[] getPrescriptionsSince(DateTime origDT) {
			List<MedicationOrder> list = new List<MedicationOrder>();
			foreach (CCR.StructuredProductType med in this.ccr.Body.Medications) {
				foreach (CCR.DateTimeType dt in med.DateTime) {
					if (!dt.Type.Text.Equals("Prescription Date"))
						continue;
					DateTime exactDT = DateTime.MaxValue;
					try {
						if (!String.Empty.Equals(dt.ExactDateTime)) {
							exactDT = DateTime.ParseExact(dt.ExactDateTime.Substring(0, 10), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
						}
					} catch (Exception) {
					}
					if (origDT.Date == exactDT.Date) {
						list.Add(convertMedOrder(med));
					}
				}
			}
			return list.ToArray();
		}
		#endregion
		#region LOAD CCR
		/// <summary>
		/// The private constructor leaves ccr null, so the empty record must be assigned before
		/// loadCCR writes into it. After loading, the gathered audit data is tagged as a copy to
		/// CCR and returned through the out parameter along with the wrapper.
		/// </summary>
		public static ccrWrapper Load(int acctid, Employee provider, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			ccrWrapper ccre = new ccrWrapper(acctid, provider);
			ccre.ccr = new CCR.ContinuityOfCareRecord();
			ccre.loadCCR();
			AuditLog_RecordAction.convertAndAdd2(ccre.alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to CCR");
			alAddWrap = ccre.alAddWrap;
			return ccre;
		}
		/// <summary>
		/// Fills the header before the body. Actors is created before From and To because
		/// getCCRActorReference registers each actor in that list. The provider is referenced
		/// before the patient. When a provider is set, building it first builds the
		/// information-system actor, so the patient actor's source can point at it. The document ID
		/// is acctid, then -CCR-, then the version: account 42 gives 42-CCR-V1.0.
		/// </summary>
		private void loadCCR() {
			ccr.Version = "V1.0";
			ccr.Language = getCCRCodedDescType("English");
			ccr.Body = createCCRBodyShell();
			ccr.Actors = new List<CCR.ActorType>();
			ccr.CCRDocumentObjectID = acctid + "-CCR-" + ccr.Version;
			// Exact form: the current time converted to UTC.
			ccr.DateTime = getCCRDate(DateTime.Now, true);
			
			ccr.From = new List<CCR.ActorReferenceType>();
			ccr.From.Add(getCCRActorReference(this.getProvider()));
			ccr.To = new List<CCR.ActorReferenceType>();
			// The patient actor is built here. When the account has no patient, this shows the
			// error popup.
			ccr.To.Add(getCCRActorReference(this.getPatient()));
			ccr.Purpose = new List<CCR.PurposeType>();
			CCR.PurposeType pt = new CCR.PurposeType();
			pt.Description = new List<CCR.CodedDescriptionType>();
			pt.Description.Add(getCCRCodedDescType("Summary Information provided to Patient"));
			ccr.Purpose.Add(pt);
			ccr.Patient = new List<CCR.ContinuityOfCareRecordPatient>();
			// getCCRPatient reuses the actor already built for To.
			ccr.Patient.Add(getCCRPatient());

			loadMedHistory();
		}
		/// <summary>
		/// Pulls the account's stored data into the body in three passes: medication-reconciliation
		/// entries, stored EHR files by kind, then HL7 procedures. Each data call's audit wrapper
		/// is merged into this.alAddWrap, so the result covers every source that was read.
		/// </summary>
		private void loadMedHistory() {
			AuditLog_RecordAction.AddWrapper dataAlAddWrap, alAddWrap;

			if (ccr.Body == null)
				ccr.Body = createCCRBodyShell();
			List<MedRecProblem> probs = new List<MedRecProblem>();
			List<MedRecProblem> mrList;

			MedComp[] mcList = NORMETOAdmin.Admin.getMedComp(acctid, out alAddWrap);
			// Template fields are read once per distinct templateid. Employees are fetched in one
			// batch for all nonzero empids rather than once per entry. The map values start null
			// and are filled from the batch result.
			Dictionary<string, Field[]> fieldMap = new Dictionary<string, Field[]>();
			Dictionary<int, Employee> empMap = new Dictionary<int, Employee>();
			for (int i = 0; i < mcList.Length; i++) {
				if (!fieldMap.ContainsKey(mcList[i].templateid))
					fieldMap.Add(mcList[i].templateid, NORMETOAdmin.Admin.readFieldsFile(NORMETOAdmin.MedRecDataType.All, mcList[i].templateid));
				if (mcList[i].empid != 0)
					if (!empMap.ContainsKey(mcList[i].empid))
						empMap.Add(mcList[i].empid, null);
			}
			int[] enos = new int[empMap.Keys.Count];
			empMap.Keys.CopyTo(enos, 0);
			Employee[] empList = NORMETOAdmin.Admin.getEmployees(enos);
			foreach (Employee emp in empList) {
				empMap[emp.empid] = emp;
			}

			// For each entry: medications first, then that entry's diagnoses, then the accumulated
			// problems.
			for (int i = 0; i < mcList.Length; i++) {
				Field[] fields = fieldMap[mcList[i].templateid];
				Employee emp = empMap[mcList[i].empid];
				// This provider actor is the source for the problems below. Medications take their
				// provider from each order instead.
				CCR.ActorType provactor = this.createCCRProvider(emp);
				List<BasicOrder> bo = mcList[i].getMedRecDrugs(out dataAlAddWrap);
				AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, dataAlAddWrap);
				foreach (BasicOrder b in bo) {
					MedicationOrder m = (MedicationOrder)b.Item;
					if (m.Drug != null) {
						// addCCRMedication reads drug.Strength.Value and med.Directions without
						// checks, so empty defaults are filled in first. Orders with no drug are
						// skipped.
						if (m.Drug.Strength == null) m.Drug.Strength = new Amount();
						if (m.Directions == null) {
							m.Directions = new List<MedOrderSIG>();
							m.Directions.Add(new MedOrderSIG());
						}
						this.addCCRMedication(b);
					}
				}
				List<MedRecProblem> md = mcList[i].getMedRecDiags(fields, out dataAlAddWrap);
				AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, dataAlAddWrap);

				// Diagnoses are deduplicated by Equals within this entry only, so the same
				// diagnosis in two entries is added twice. Each is dated by its entry's start
				// time. An unset start time becomes MinValue, which addCCRProblem leaves undated.
				List<MedRecProblem> unique = new List<MedRecProblem>();
				foreach (MedRecProblem mrd in md) {
					if (!unique.Exists(delegate(MedRecProblem a) { return a.Equals(mrd); })) {
						unique.Add(mrd);
						this.addCCRProblem(mrd.type, mrd.status, mcList[i].startDateTime.GetValueOrDefault(), mrd.code, provactor);
					}
				}
				// probs accumulates across all entries, deduplicated by code. After each entry,
				// the whole list is scanned again for problems starting at that entry's start
				// time, so a problem can be added more than once when several entries share a
				// start time. A problem whose date matches no entry is never added.
				mrList = mcList[i].getMedRecProblems(out dataAlAddWrap);
				AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, dataAlAddWrap);
				foreach (MedRecProblem mrd in mrList) {
					if (!probs.Exists(delegate(MedRecProblem a) { return ((SelectableObject)a.code).Equals((SelectableObject)mrd.code); }))
						probs.Add(mrd);
				}
				foreach (MedRecProblem mrd in probs) {
					if (mcList[i].startDateTime.Equals(mrd.startDate))
						this.addCCRProblem(mrd.type, mrd.status, mcList[i].startDateTime.GetValueOrDefault(), mrd.code, provactor);
				}
			}
			// Stored files are dispatched on f.misc: 1 lab result, 2 immunization, 4 CCR
			// medication, 5 CCR result, 8 drug allergy. Other values are ignored. Each kind
			// handled is noted in SortedFileNumbers for the read audit below.
			File[] ehrFiles = NORMETOAdmin.Admin.getEHRFiles(this.acctid, -1, out alAddWrap);
			List<int> SortedFileNumbers = null;
			foreach (File f in ehrFiles) {
				try {
					// The payload bytes hold text. The outer catch absorbs an
					// InvalidOperationException from one file, so the remaining files still load.
					string fdata = Wrapper.ByteArrayToStr(f.data);
					switch (f.misc) {
						case 2:
							Immunization vax = NORMETOAdmin.Deserialize<Immunization>(fdata, true);
							this.addCCRImmunization(vax);
							ValneVo.InsertIntoSortedList<int>(ref SortedFileNumbers, 2, NORMETOInt.CompareNormal());
							break;
						case 1:
							LabResult result = NORMETOAdmin.Deserialize<LabResult>(fdata, true);
							this.addCCRResult(result, false);
							ValneVo.InsertIntoSortedList<int>(ref SortedFileNumbers, 1, NORMETOInt.CompareNormal());
							break;
						case 4:
							if (this.ccr.Body.Medications == null)
								this.ccr.Body.Medications = new List<StructuredProductType>();
							StructuredProductType med = NORMETOAdmin.Deserialize<StructuredProductType>(fdata, true);
							// The stored file ID replaces the CCR ID. This is how saveMed later
							// tells this entry apart from new ones and updates the same file
							// instead of adding another.
							med.CCRDataObjectID = f.fid.ToString();
							this.ccr.Body.Medications.Add(med);
							ValneVo.InsertIntoSortedList<int>(ref SortedFileNumbers, 4, NORMETOInt.CompareNormal());
							break;
						case 5:
							if (this.ccr.Body.Results == null)
								this.ccr.Body.Results = new List<ResultType>();
							ResultType results = NORMETOAdmin.Deserialize<ResultType>(fdata, true);
							// The stored file ID becomes the CCR ID, so saveDiagTest updates this
							// file rather than inserting a new one.
							results.CCRDataObjectID = f.fid.ToString();
							this.ccr.Body.Results.Add(results);
							ValneVo.InsertIntoSortedList<int>(ref SortedFileNumbers, 5, NORMETOInt.CompareNormal());
							break;
						case 8:
							// Any failure here, such as a missing drug, is swallowed and the
							// allergy is left out. The alert is coded with the drug's RxCode and
							// has no explicit source, so addCCRAlert falls back to this record's
							// provider.
							try {
								DrugAllergy da = NORMETOAdmin.Deserialize<DrugAllergy>(fdata, true);
								string ad_type = "Drug Allergy";
								string ad_code = da.Drug.RxCode;
								string ad_desc = da.Drug.ToString();
								string ad_react = SelectableObject.ToString(SelectableItem.allergyreaction, da.Reaction);
								string ad_severe = SelectableObject.ToString(SelectableItem.problemseverity, da.Severity);
								DateTime ad_date = da.StartDate;
								string ad_stat = SelectableObject.ToString(SelectableItem.medstatus, da.Status);
								addCCRAlert(ad_type, ad_code, ad_desc, ad_react, ad_severe, ad_date, ad_stat, null);
								ValneVo.InsertIntoSortedList<int>(ref SortedFileNumbers, 8, NORMETOInt.CompareNormal());
							} catch (Exception) { }
							break;
					}
				} catch (InvalidOperationException) { }
			}
			// A read audit record is built only when at least one file kind was handled. The base
			// helper maps the file kind numbers to data types.
			if (ValneVo.NotNullOrEmpty<int>(SortedFileNumbers)) {
				AuditLog_RecordAction readLog = new AuditLog_RecordAction(acctid, null, false, NORMETOAdmin.DataType.None, NORMETOAdmin.DataActionType.None);
				Wrapper.getDataTypeForFileNumbers(SortedFileNumbers, out readLog.dataTypeList, out readLog.subDataTypeList);
				dataAlAddWrap = new AuditLog_RecordAction.AddWrapper(readLog);
				AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, dataAlAddWrap);
			}
			// Procedures come last. Each is added with CPT coding and the company address as its
			// location.
			Trans[] procs = NORMETOAdmin.Admin.getHL7ProceduresForPatient(this.acctid, out dataAlAddWrap);
			AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, dataAlAddWrap);
			foreach (Trans proc in procs) {
				this.addCCRProcedure(proc);
			}

		}
		/// <summary>
		/// Shared creator for the body; the add methods that check Body call it when Body is null.
		/// </summary>
		private static CCR.ContinuityOfCareRecordBody createCCRBodyShell() {
			CCR.ContinuityOfCareRecordBody body = new CCR.ContinuityOfCareRecordBody();
			return body;
		}
		/// <summary>
		/// Ensures the patient actor exists, then returns a new Patient element pointing at its ID.
		/// The actor itself is shared; only the element is new.
		/// </summary>
		private CCR.ContinuityOfCareRecordPatient getCCRPatient() {
			CCR.ContinuityOfCareRecordPatient patient = new CCR.ContinuityOfCareRecordPatient();
			if (this.patientactor == null) {
				this.createCCRPatientReference();
			}
			patient.ActorID = this.patientactor.ActorObjectID;
			return patient;
		}
		/// <summary>
		/// The patient actor is built only once per instance, with ID "RALNEDOR" plus acctid (42 gives
		/// "RALNEDOR42"). Each call still returns a new reference with role "Patient". When the patient
		/// is not found, a placeholder with the same ID and empty fields is registered, a 5000 ms
		/// popup is shown, and the failure is logged.
		/// </summary>
		private CCR.ActorReferenceType createCCRPatientReference() {
			CCR.ActorReferenceType reff;
			if (this.patientactor == null) {
				AuditLog_RecordAction.AddWrapper alAddWrap;
				Patient p = NORMETOAdmin.Admin.getPatient(this.acctid, out alAddWrap);

				if (p != null) {
					// Audit is tagged as copying demographics only on this path; the not-found
					// path logs a failure instead.
					AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying Patient Demographics to CCR", new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics }, null);

					CCR.ActorTypePerson person = new CCR.ActorTypePerson();
					person.Name = new CCR.ActorTypePersonName();
					person.Name.CurrentName = new CCR.PersonNameType();
					person.Name.CurrentName.Family = new List<string>();
					person.Name.CurrentName.Family.Add(p.patient_last_name);
					person.Name.CurrentName.Given = new List<string>();
					person.Name.CurrentName.Given.Add(p.patient_first_name);
					person.Name.CurrentName.Middle = new List<string>();
					person.Name.CurrentName.Middle.Add(p.patient_middle_name);
					person.Name.CurrentName.NickName = new List<object>();
					person.Name.CurrentName.NickName.Add(p.patient_nickname);
					person.Name.CurrentName.Suffix = new List<string>();
					person.Name.CurrentName.Suffix.Add(p.patient_suffix);
					// DisplayName joins first name, last name and suffix with spaces, so an empty
					// suffix leaves a trailing space. The middle name is not part of it.
					person.Name.DisplayName = p.patient_first_name + " " + p.patient_last_name + " " + p.patient_suffix;

					person.Gender = getCCRCodedDescType(getGenderDisplay(p.patient_sex));
					// A missing birthday becomes MinValue and is still written, as approximate
					// date text.
					person.DateOfBirth = getCCRDate(p.birthday.GetValueOrDefault(), false);

					CCR.ActorType nactor = new CCR.ActorType();
					nactor.Item = person;

					CCR.ActorTypeAddress naddress = new CCR.ActorTypeAddress();
					naddress.Line1 = p.patient_address1;
					naddress.Line2 = p.patient_address2;
					naddress.City = p.patient_city;
					naddress.State = p.patient_state;
					naddress.PostalCode = p.patient_zip;
					nactor.Address = new List<CCR.ActorTypeAddress>();
					nactor.Address.Add(naddress);

					CCR.CommunicationType nphone = new CCR.CommunicationType();
					nphone.Value = p.patient_work_phone;
					nphone.Type = getCCRCodedDescType("Work Phone");
					CCR.CommunicationType nhomephone = new CCR.CommunicationType();
					nhomephone.Value = p.patient_home_phone;
					nhomephone.Type = getCCRCodedDescType("Home Phone");
					nactor.Telephone = new List<CCR.CommunicationType>();
					nactor.Telephone.Add(nphone);
					nactor.Telephone.Add(nhomephone);
					nactor.EMail = new List<CCR.CommunicationType>();
					CCR.CommunicationType email = new CCR.CommunicationType();
					email.Value = p.getEmailAddress();
					nactor.EMail.Add(email);

					CCR.IDType nssn = new CCR.IDType();
					nssn.ID = p.ssn;
					nssn.Type = getCCRCodedDescType("SSN");
					nssn.Source = new List<CCR.SourceType>();
					nssn.Source.Add(new CCR.SourceType());
					nactor.IDs = new List<CCR.IDType>();
					nactor.IDs.Add(nssn);
					CCR.SourceType source = new CCR.SourceType();
					source.Actor = new List<CCR.ActorReferenceType>();
					// garteLix is read directly here, so the source reference is null unless the
					// information-system actor was already built.
					source.Actor.Add(this.getCCRActorReference(this.garteLix));
					nactor.Source = new List<CCR.SourceType>();
					nactor.Source.Add(source);

					nactor.ActorObjectID = "RALNEDOR" + this.acctid;

					this.patientactor = nactor;
					this.addActor(this.patientactor);
				} else {
					// The placeholder mirrors the found-patient actor's structure, with empty name
					// lists and blank address, phone, email and SSN entries.
					CCR.ActorTypePerson person = new CCR.ActorTypePerson();
					person.Name = new CCR.ActorTypePersonName();
					person.Name.CurrentName = new CCR.PersonNameType();
					person.Name.CurrentName.Family = new List<string>();
					person.Name.CurrentName.Given = new List<string>();
					person.Name.CurrentName.Middle = new List<string>();
					person.Name.CurrentName.NickName = new List<object>();
					person.Name.CurrentName.Suffix = new List<string>();

					CCR.ActorType nactor = new CCR.ActorType();
					nactor.Item = person;

					CCR.ActorTypeAddress naddress = new CCR.ActorTypeAddress();
					nactor.Address = new List<CCR.ActorTypeAddress>();
					nactor.Address.Add(naddress);

					CCR.CommunicationType nphone = new CCR.CommunicationType();
					nphone.Type = getCCRCodedDescType("Work Phone");
					CCR.CommunicationType nhomephone = new CCR.CommunicationType();
					nhomephone.Type = getCCRCodedDescType("Home Phone");
					nactor.Telephone = new List<CCR.CommunicationType>();
					nactor.Telephone.Add(nphone);
					nactor.Telephone.Add(nhomephone);
					nactor.EMail = new List<CCR.CommunicationType>();
					CCR.CommunicationType email = new CCR.CommunicationType();
					nactor.EMail.Add(email);

					CCR.IDType nssn = new CCR.IDType();
					nssn.Type = getCCRCodedDescType("SSN");
					nssn.Source = new List<CCR.SourceType>();
					nssn.Source.Add(new CCR.SourceType());
					nactor.IDs = new List<CCR.IDType>();
					nactor.IDs.Add(nssn);
					CCR.SourceType source = new CCR.SourceType();
					source.Actor = new List<CCR.ActorReferenceType>();
					source.Actor.Add(this.getCCRActorReference(this.garteLix));
					nactor.Source = new List<CCR.SourceType>();
					nactor.Source.Add(source);

					nactor.ActorObjectID = "RALNEDOR" + this.acctid;

					this.patientactor = nactor;
					this.addActor(this.patientactor);
					System.Text.StringBuilder sb = new System.Text.StringBuilder("Failed to retrieve patient with ID: " + this.acctid);
					PopupNotifier.Popup(null, "Error", sb.ToString(), null, null, null, 5000, true);
					NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + sb.ToString());
				}
			}
			reff = this.getCCRActorReference(this.patientactor);
			reff.ActorRole = new List<CCR.CodedDescriptionType>();
			reff.ActorRole.Add(getCCRCodedDescType("Patient"));
			return reff;
		}
		/// <summary>
		/// Built once per instance with ActorObjectID GarteLix and registered in Actors. The
		/// version comes from NORMETOAdmin.version, and the contact fields are fixed literals.
		/// Later calls return the cached actor.
		/// </summary>
		private CCR.ActorType getCCRInformationSystem() {
			if (this.garteLix == null) {
				CCR.ActorTypeInformationSystem crystalInfoSys = new CCR.ActorTypeInformationSystem();
				crystalInfoSys.Name = "GarteLix by Solvator Solutions";
				crystalInfoSys.Type = "HIS";
				crystalInfoSys.Version = NORMETOAdmin.version;

				this.garteLix = new CCR.ActorType();
				this.garteLix.ActorObjectID = "GarteLix";
				this.garteLix.Status = getCCRCodedDescType("Active");
				this.garteLix.Item = crystalInfoSys;

				this.garteLix.Address = new List<CCR.ActorTypeAddress>();
				CCR.ActorTypeAddress cadd = new CCR.ActorTypeAddress();
				cadd.City = "Springfield";
				cadd.Country = "USA";
				cadd.County = "Example County";
				cadd.Line1 = "100 Example Street";
				cadd.PostalCode = "00000";
				cadd.State = "ST";
				cadd.Type = getCCRCodedDescType("Mailing");
				this.garteLix.Address.Add(cadd);
				this.garteLix.EMail = new List<CCR.CommunicationType>();
				CCR.CommunicationType caddem = new CCR.CommunicationType();
				caddem.Value = "info@vendor.example";
				this.garteLix.EMail.Add(caddem);
				this.garteLix.URL = new List<CCR.CommunicationType>();
				CCR.CommunicationType caddurl = new CCR.CommunicationType();
				caddurl.Value = "http://www.vendor.example";
				this.garteLix.URL.Add(caddurl);
				this.garteLix.Telephone = new List<CCR.CommunicationType>();
				CCR.CommunicationType cphone = new CCR.CommunicationType();
				cphone.Value = "(555)555-0100";
				this.garteLix.Telephone.Add(cphone);
				this.garteLix.Source = new List<CCR.SourceType>();
				this.garteLix.Source.Add(new CCR.SourceType());

				this.addActor(this.garteLix);
			}

			return this.garteLix;
		}
		/// <summary>
		/// Returns null when there is no employee, and callers pass that on as no source. The ID is
		/// CrystalProvider plus empid, so empid 7 gives CrystalProvider7. A new actor is built on
		/// every call, but addActor keeps only the first per ID. The name is first and last, then
		/// the postscript if present; otherwise doctors get a Dr. prefix, so first X, last Y gives
		/// Dr. X Y. The phone is the company's. The information-system actor is built as this
		/// actor's source.
		/// </summary>
		private CCR.ActorType createCCRProvider(Employee provider) {
			if (provider == null) return null;
			CCR.ActorTypePerson prov = new CCR.ActorTypePerson();
			prov.Name = new CCR.ActorTypePersonName();
			prov.Name.DisplayName = provider.first + " " + provider.last;
			if (!string.IsNullOrEmpty(provider.postscript)) prov.Name.DisplayName += " " + provider.postscript;
			else if (provider.doctor) prov.Name.DisplayName = "Dr. " + prov.Name.DisplayName;

			CCR.ActorType cprov = new CCR.ActorType();
			cprov.ActorObjectID = "CrystalProvider" + provider.empid;
			cprov.Item = prov;

			CCR.ActorTypeAddress cadd = new CCR.ActorTypeAddress();
			cadd.Line1 = provider.address;
			cadd.City = provider.city;
			cadd.State = provider.state;
			cadd.PostalCode = provider.zip;
			cprov.Address = new List<CCR.ActorTypeAddress>();
			cprov.Address.Add(cadd);

			CCR.CommunicationType cphone = new CCR.CommunicationType();
			cphone.Value = Company.phone;
			cprov.Telephone = new List<CCR.CommunicationType>();
			cprov.Telephone.Add(cphone);
			if (!string.IsNullOrEmpty(provider.email)) {
				cprov.EMail = new List<CCR.CommunicationType>();
				CCR.CommunicationType cemail = new CCR.CommunicationType();
				cemail.Value = provider.email;
				cprov.EMail.Add(cemail);
			}
			CCR.SourceType source = new CCR.SourceType();
			source.Actor = new List<CCR.ActorReferenceType>();
			source.Actor.Add(this.getCCRActorReference(this.getCCRInformationSystem()));
			cprov.Source = new List<CCR.SourceType>();
			cprov.Source.Add(source);
			return cprov;
		}
		/// <summary>
		/// The counter ID is replaced by p.Provider.ID whenever p.Provider is present, but the
		/// counter still advances. If p.Provider.ID is empty, no reference is made and nothing is
		/// added to HealthCareProviders. garteLix is read directly, so the source reference is
		/// null if that actor has not been built yet.
		/// </summary>
		private CCR.ActorType createCCRProvider(ProviderType p) {
			CCR.ActorTypePerson cp = new CCR.ActorTypePerson();
			cp.Name = new CCR.ActorTypePersonName();
			CCR.ActorType cprov = new CCR.ActorType();
			cprov.ActorObjectID = "provider" + numProviders++;
			cprov.Address = new List<CCR.ActorTypeAddress>();
			cprov.Telephone = new List<CCR.CommunicationType>();
			cprov.Source = new List<CCR.SourceType>();
			if (p != null && p.Provider != null) {
				if (p.Provider.Name != null) {
					// Prefix, given name, family name and suffix are joined with single spaces
					// even when some are empty, so gaps and outer spaces can appear.
					cp.Name.DisplayName = p.Provider.Name.Prefix + " " + p.Provider.Name.GivenName + " " + p.Provider.Name.FamilyName + " " + p.Provider.Name.Suffix;
				}
				cprov.Item = cp;

				if (p.Provider.Address != null) {
					CCR.ActorTypeAddress cadd = new CCR.ActorTypeAddress();
					cadd.Line1 = p.Provider.Address.Street;
					cadd.City = p.Provider.Address.City;
					cadd.State = p.Provider.Address.State;
					cadd.PostalCode = p.Provider.Address.Zip;
					cprov.Address.Add(cadd);
				}

				if (p.Provider.PhoneNumber != null) {
					CCR.CommunicationType cphone = new CCR.CommunicationType();
					// The area code goes in parentheses directly before the number, with no space.
					cphone.Value = "(" + p.Provider.PhoneNumber.AreaCode + ")" + p.Provider.PhoneNumber.Number;
					cprov.Telephone.Add(cphone);
				}
				CCR.SourceType source = new CCR.SourceType();
				source.Actor = new List<CCR.ActorReferenceType>();
				source.Actor.Add(this.getCCRActorReference(this.garteLix));
				cprov.Source.Add(source);

				cprov.ActorObjectID = p.Provider.ID;
			}

			// Besides making the reference, getCCRActorReference registers cprov in Actors. The
			// reference gets the Ordering Physician role before going into HealthCareProviders.
			CCR.ActorReferenceType reff = this.getCCRActorReference(cprov);
			if (reff != null) {
				reff.ActorRole = new List<CCR.CodedDescriptionType>();
				reff.ActorRole.Add(getCCRCodedDescType("Ordering Physician"));
				this.addProvider(reff);
			}

			return cprov;
		}
		/// <summary>
		/// Builds the employee's actor and lists a reference to it among the body's providers under
		/// the given role. addProvider skips a later reference with the same actor ID, so the first
		/// role recorded stays.
		/// </summary>
		private CCR.ActorReferenceType createCCRProviderReference(Employee provider, string relationship) {
			CCR.ActorType cprov = createCCRProvider(provider);

			CCR.ActorReferenceType reff = this.getCCRActorReference(cprov);
			reff.ActorRole = new List<CCR.CodedDescriptionType>();
			reff.ActorRole.Add(getCCRCodedDescType(relationship));
			this.addProvider(reff);
			return reff;
		}
		/// <summary>
		/// A null actor gives a source with an empty actor list. With an actor, making the
		/// reference also registers that actor in Actors.
		/// </summary>
		private CCR.SourceType getCCRSource(CCR.ActorType a) {
			CCR.SourceType source = new CCR.SourceType();
			source.Actor = new List<CCR.ActorReferenceType>();
			if (a == null) {
				return source;
			}
			source.Actor.Add(this.getCCRActorReference(a));
			return source;
		}
		/// <summary>
		/// Builds the instance's provider actor on first use. With no provider the result is null
		/// and is rebuilt on each call, so entries then get a source with no actor.
		/// </summary>
		private CCR.ActorType getProvider() {
			if (this.provactor == null) {
				this.provactor = createCCRProvider(this.provider);
			}
			return this.provactor;
		}
		/// <summary>
		/// Builds the patient actor on first use. Unlike getCCRPatient, this returns the actor
		/// itself.
		/// </summary>
		private CCR.ActorType getPatient() {
			if (this.patientactor == null) {
				this.createCCRPatientReference();
			}
			return this.patientactor;
		}
		/// <summary>
		/// Has a side effect: every actor that gets a reference is also registered in Actors, so
		/// referencing is how most actors enter the record. Null actors and actors without an ID
		/// yield null and are not registered.
		/// </summary>
		private CCR.ActorReferenceType getCCRActorReference(CCR.ActorType a) {
			CCR.ActorReferenceType r;

			if (a == null) {
				return null;
			}
			if (string.IsNullOrEmpty(a.ActorObjectID)) return null;
			this.addActor(a);
			r = new CCR.ActorReferenceType();
			r.ActorID = a.ActorObjectID;
			return r;
		}
		/// <summary>
		/// No name gives null. The code becomes the actor ID only when present. Without one,
		/// getCCRActorReference later returns null for this actor, and it never enters Actors.
		/// </summary>
		private CCR.ActorType getCCROrganizationActor(string name, string code) {
			if (String.IsNullOrEmpty(name)) return null;
			CCR.ActorTypeOrganization aor = new CCR.ActorTypeOrganization();
			aor.Name = name;
			CCR.ActorType ret = new CCR.ActorType();
			if (!String.IsNullOrEmpty(code)) {
				ret.ActorObjectID = code;
			}
			ret.Item = aor;
			return ret;
		}

		/// <summary>
		/// Keeps Actors unique by ActorObjectID: an actor with an existing ID is dropped even if
		/// its contents differ. Every actor already in the list needs a non-null ID for the Equals
		/// call.
		/// </summary>
		private void addActor(CCR.ActorType a) {
			if (this.ccr.Actors.Find(delegate(CCR.ActorType t) { return t.ActorObjectID.Equals(a.ActorObjectID); }) == null) {
				this.ccr.Actors.Add(a);
			}
		}

		/// <summary>
		/// Creates the body and the provider list on demand. A reference whose ActorID is already
		/// listed is skipped, so the first role recorded for an actor wins.
		/// </summary>
		private void addProvider(CCR.ActorReferenceType a) {
			if (this.ccr.Body == null)
				this.ccr.Body = createCCRBodyShell();
			if (this.ccr.Body.HealthCareProviders == null) {
				this.ccr.Body.HealthCareProviders = new List<CCR.ActorReferenceType>();
			}
			if (this.ccr.Body.HealthCareProviders.Find(delegate(CCR.ActorReferenceType t) { return t.ActorID.Equals(a.ActorID); }) == null) {
				this.ccr.Body.HealthCareProviders.Add(a);
			}
		}
		// PROBLEM TYPE CODES
		// External -> Allergy, Medical, Social
		// Internal -> Condition, Diagnosis, Risk, Symptom
		// Other
		// Undocumented
		public void addCCRProblem(SelectableItem type, SelectableItem status, DateTime date, SelectableItem code, CCR.ActorType source) {
			// Returns quietly when no type is given. status and code must be non-null, since their
			// Text and Code are read. The code's text becomes the problem description, and its
			// coding system is turned into display text through the codeSystems list.
			if ((object)type == null) return;
			this.addCCRProblem(type.Text, status.Text, date, code.Text, ((SelectableObject)code).Code, SelectableObject.ToString(SelectableItem.codeSystems, ((SelectableObject)code).CodingSystem), source);
		}
		/// <summary>
		/// Each problem gets the next ID from the shared counter: Problem0, Problem1 and so on. A
		/// MinValue date leaves DateTime empty; other dates are stored as approximate short date
		/// text. The code is attached only when a description exists, because the code list hangs
		/// off Description. Without a source, the record's provider is used.
		/// </summary>
		public void addCCRProblem(string type, string status, DateTime date, string desc, string code, string codeSystem, CCR.ActorType source) {
			CCR.ProblemType p = new CCR.ProblemType();
			p.CCRDataObjectID = "Problem" + numProb++;

			if (!String.IsNullOrEmpty(type)) {
				p.Type = getCCRCodedDescType(type);
			}
			if (!String.IsNullOrEmpty(status)) {
				p.Status = getCCRCodedDescType(status);
			}
			p.DateTime = new List<CCR.DateTimeType>();
			if (date != DateTime.MinValue) {
				p.DateTime.Add(getCCRDate(date, false));
			}
			if (!String.IsNullOrEmpty(desc)) {
				p.Description = getCCRCodedDescType(desc);
				p.Description.Code = new List<CCR.CodeType>();
				if (!String.IsNullOrEmpty(code)) {
					p.Description.Code.Add(getCCRCodeType(code, codeSystem));
				}
			}

			p.Source = new List<CCR.SourceType>();
			if (source == null) p.Source.Add(this.getCCRSource(this.getProvider())); else p.Source.Add(this.getCCRSource(source));
			if (this.ccr.Body == null)
				this.ccr.Body = createCCRBodyShell();
			if (this.ccr.Body.Problems == null)
				this.ccr.Body.Problems = new List<CCR.ProblemType>();
			this.ccr.Body.Problems.Add(p);
		}
		/// <summary>
		/// A null or empty system leaves CodingSystem unset rather than empty.
		/// </summary>
		private static CCR.CodeType getCCRCodeType(string code, string system) {
			CCR.CodeType c = new CCR.CodeType();
			c.Value = code;
			if (!String.IsNullOrEmpty(system)) {
				c.CodingSystem = system;
			}
			return c;
		}
		private static CCR.CodedDescriptionType getCCRCodedDescType(string text) {
			CCR.CodedDescriptionType ret = new CCR.CodedDescriptionType();
			ret.Text = text;
			return ret;
		}
		/// <summary>
		/// Exact dates are converted to UTC and written with a Z suffix. Approximate dates keep
		/// local time and use the current culture's short date text, so that text depends on the
		/// machine's culture settings.
		/// </summary>
		private static CCR.DateTimeType getCCRDate(DateTime dt, bool exact) {
			CCR.DateTimeType ret = new CCR.DateTimeType();
			if (exact) {
				DateTime utc = dt.ToUniversalTime();
				ret.ExactDateTime = utc.ToString("yyyy-MM-ddTHH:mm:ssZ");
			} else {
				ret.ApproximateDateTime = getCCRCodedDescType(dt.ToShortDateString());
			}
			return ret;
		}
		// MEDICATION TYPE CODES
		// Prescription, Non-Prescription
		// Inpatient, Outpatient, Community
		// Discharge, Continuing, Other
		// Expanded
		// Other, Undocumented

		public void addCCRMedication(BasicOrder b) {
			// Expects a MedicationOrder whose drug has Strength set, as loadMedHistory ensures.
			// The source is the employee named by ProviderEmpID; when no actor results,
			// addCCRMedication falls back to the record's provider. Entries added here are never
			// saved.
			MedicationOrder med = (MedicationOrder)b.Item;
			Medication drug = med.Drug;

			string rx = drug.RxCode;
			string type = med.Type;
			// brand carries the drug's display text with free text allowed, while drug.Generic
			// becomes the product name.
			string brand = drug.ToString(Medication.DisplayText.FreeTextEnabled);
			string form = drug.Form;
			string strength = drug.Strength.Value.ToString();
			string strengthu = drug.Strength.Units;
			List<MedOrderSIG> doses = med.Directions;
			DateTime dateWritten = b.Date;

			this.addCCRMedication(rx, type, brand, form, strength, strengthu, doses, dateWritten, SelectableObject.ToString(SelectableItem.medstatus, b.Status), drug.Generic, this.createCCRProvider(NORMETOAdmin.Admin.getEmployee(b.ProviderEmpID)), false);
		}
		/// <summary>
		/// Medication IDs come from the shared counter as Medication0, Medication1 and so on;
		/// saveMed reads that prefix as not yet stored. A product is added only when a brand or
		/// generic name exists, and directions only when a dose value exists. The date is written
		/// as exact UTC.
		/// </summary>
		public void addCCRMedication(string code, string type, string brand, string form, string strengthval, string strengthunits, string doseval, string doseunits, string route, string freq, DateTime date, string status, string generic, CCR.ActorType source, bool save) {
			CCR.StructuredProductType med = new CCR.StructuredProductType();
			med.CCRDataObjectID = "Medication" + numMed++;

			med.Product = new List<CCR.StructuredProductTypeProduct>();
			if (brand != null || generic != null) {
				med.Product.Add(getCCRMedProduct(brand, form, strengthval, strengthunits, code, generic));
			}

			if (type != null) {
				med.Type = getCCRCodedDescType(type);
			}
			if (status != null) {
				med.Status = getCCRCodedDescType(status);
			}
			if (doseval != null) {
				med.Directions = new List<CCR.Direction>();
				med.Directions.Add(getCCRMedDirection(doseval, doseunits, route, freq));
			}
			if (date != DateTime.MinValue) {
				med.DateTime = new List<CCR.DateTimeType>();
				med.DateTime.Add(getCCRDate(date, true));
			}
			med.Source = new List<CCR.SourceType>();
			if (source == null) med.Source.Add(this.getCCRSource(this.getProvider())); else med.Source.Add(this.getCCRSource(source));

			if (this.ccr.Body == null)
				this.ccr.Body = createCCRBodyShell();
			if (this.ccr.Body.Medications == null)
				this.ccr.Body.Medications = new List<CCR.StructuredProductType>();
			this.ccr.Body.Medications.Add(med);
			// Saving happens after the entry is in the body. A new entry keeps its generated ID,
			// so saveMed adds it rather than updating.
			if (save) this.saveMed(med);
		}
		/// <summary>
		/// Works like the single-dose overload but adds one direction per SIG in siglist, using the
		/// same counter and save rule.
		/// </summary>
		public void addCCRMedication(string code, string type, string brand, string form, string strengthval, string strengthunits, List<MedOrderSIG> siglist, DateTime date, string status, string generic, CCR.ActorType source, bool save) {
			CCR.StructuredProductType med = new CCR.StructuredProductType();
			med.CCRDataObjectID = "Medication" + numMed++;

			med.Product = new List<CCR.StructuredProductTypeProduct>();
			if (brand != null || generic != null) {
				med.Product.Add(getCCRMedProduct(brand, form, strengthval, strengthunits, code, generic));
			}

			if (type != null) {
				med.Type = getCCRCodedDescType(type);
			}
			if (status != null) {
				med.Status = getCCRCodedDescType(status);
			}
			if (siglist != null) {
				med.Directions = new List<CCR.Direction>();
				foreach (MedOrderSIG sig in siglist) {
					// A SIG with zero amount, no route and zero rate carries only free text. That
					// text is moved into the amount units, which changes the caller's SIG object,
					// so it survives as the unit of a zero dose. The frequency text comes from
					// rateShortString.
					if (sig.PeriodicAmount.Value == 0 && String.IsNullOrEmpty(sig.Route) && sig.Rate.Occurances == 0)
						sig.PeriodicAmount.Units = sig.FreeText;
					med.Directions.Add(getCCRMedDirection(sig.PeriodicAmount.Value.ToString(), sig.PeriodicAmount.Units, sig.Route, MedicationOrder.rateShortString(sig.Rate)));
				}
			}
			if (date != DateTime.MinValue) {
				med.DateTime = new List<CCR.DateTimeType>();
				med.DateTime.Add(getCCRDate(date, true));
			}
			med.Source = new List<CCR.SourceType>();
			if (source == null) med.Source.Add(this.getCCRSource(this.getProvider())); else med.Source.Add(this.getCCRSource(source));

			if (this.ccr.Body == null)
				this.ccr.Body = createCCRBodyShell();
			if (this.ccr.Body.Medications == null)
				this.ccr.Body.Medications = new List<CCR.StructuredProductType>();
			this.ccr.Body.Medications.Add(med);
			if (save) this.saveMed(med);
		}
		/// <summary>
		/// All three lists are always created, and are left empty when the matching input is null
		/// or empty. Readers such as convertMedOrder can therefore loop over them without null
		/// checks.
		/// </summary>
		private static CCR.Direction getCCRMedDirection(string doseval, string doseunits, string route, string freq) {
			CCR.Direction dir = new CCR.Direction();
			dir.Frequency = new List<CCR.FrequencyType>();
			if (!String.IsNullOrEmpty(freq)) {
				dir.Frequency.Add(getCCRMedFrequency(freq));
			}
			dir.Route = new List<CCR.DirectionRoute>();
			if (!String.IsNullOrEmpty(route)) {
				dir.Route.Add(getCCRMedRoute(route));
			}
			dir.Dose = new List<CCR.DirectionDose>();
			if (!String.IsNullOrEmpty(doseval)) {
				dir.Dose.Add(getCCRMedDose(doseval, doseunits));
			}
			return dir;
		}
		private static CCR.DirectionDose getCCRMedDose(string value, string units) {
			CCR.DirectionDose dd = new CCR.DirectionDose();
			dd.Value = value;
			if (!String.IsNullOrEmpty(units)) {
				dd.Units = new CCR.MeasureTypeUnits();
				dd.Units.Unit = units;
			}
			return dd;
		}
		private static CCR.DirectionRoute getCCRMedRoute(string route) {
			CCR.DirectionRoute dd = new CCR.DirectionRoute();
			dd.Text = route;
			return dd;
		}
		private static CCR.FrequencyType getCCRMedFrequency(string freq) {
			CCR.FrequencyType dd = new CCR.FrequencyType();
			dd.Value = freq;
			return dd;
		}
		/// <summary>
		/// Unlike getCCRMedDose, the units object is always created; it has no unit when none is
		/// given.
		/// </summary>
		private static CCR.QuantityType getCCRQuantity(string value, string units) {
			CCR.QuantityType dd = new CCR.QuantityType();
			dd.Value = value;
			dd.Units = new CCR.MeasureTypeUnits();
			if (!String.IsNullOrEmpty(units)) {
				dd.Units.Unit = units;
			}
			return dd;

		}
		/// <summary>
		/// The RxNorm code is attached under the product name even when there is no generic text,
		/// so getRXNorm can find it. Brand goes to BrandName, and generic becomes ProductName.Text.
		/// The Strength and Form lists always exist, with at most one entry each.
		/// </summary>
		private static CCR.StructuredProductTypeProduct getCCRMedProduct(string brand, string form, string strengthval, string strengthunits, string code, string generic) {
			CCR.StructuredProductTypeProduct prod = new CCR.StructuredProductTypeProduct();
			if (!String.IsNullOrEmpty(brand)) {
				prod.BrandName = getCCRCodedDescType(brand);
			}

			//set the CodedDescriptionType and assign the code section
			prod.ProductName = new CodedDescriptionType();
			prod.ProductName.Code = new List<CCR.CodeType>();
			//to be safe, assign the RxNorm code here first
			if (!String.IsNullOrEmpty(code)) {
				prod.ProductName.Code.Add(getCCRCodeType(code, "RxNorm"));
			}
			//then assign the genericName as the main text
			if (generic != null && !String.Empty.Equals(generic)) {
				prod.ProductName.Text = generic;
			}

			prod.Strength = new List<StructuredProductTypeProductStrength>();
			if (!String.IsNullOrEmpty(strengthval)) {
				prod.Strength.Add(getCCRMedStrength(strengthval, strengthunits));
			}

			prod.Form = new List<StructuredProductTypeProductForm>();
			if (!String.IsNullOrEmpty(form)) {
				prod.Form.Add(getCCRMedForm(form));
			}

			return prod;
		}
		private static CCR.StructuredProductTypeProductForm getCCRMedForm(string text) {
			CCR.StructuredProductTypeProductForm form = new CCR.StructuredProductTypeProductForm();
			form.Text = text;
			return form;
		}
		private static CCR.StructuredProductTypeProductStrength getCCRMedStrength(string value, string units) {
			CCR.StructuredProductTypeProductStrength stength = new CCR.StructuredProductTypeProductStrength();
			stength.Value = value;
			if (!String.IsNullOrEmpty(units)) {
				stength.Units = new CCR.MeasureTypeUnits();
				stength.Units.Unit = units;
			}
			return stength;
		}

		// ALERT TYPE CODES
		// Allergy, Medical, Pregnancy, Organ Damage, Social, Family
		public void addCCRAlert(string type, string code, string agent, string reaction, string severity, DateTime date, string status, CCR.ActorType source) {
			// Alert IDs run Alert0, Alert1 and so on from the shared counter. A reaction is
			// recorded only when its text is given, with severity attached even if empty. The
			// agent becomes the description, and the code is kept under coding system RXNORM only
			// when an agent exists. Dates are approximate, and a missing source falls back to the
			// record's provider.
			CCR.AlertType al = new CCR.AlertType();
			al.CCRDataObjectID = "Alert" + numAlert++;

			if (!String.IsNullOrEmpty(type)) {
				al.Type = getCCRCodedDescType(type);
			}
			if (!String.IsNullOrEmpty(status)) {
				al.Status = getCCRCodedDescType(status);
			}
			al.DateTime = new List<CCR.DateTimeType>();
			if (date != DateTime.MinValue) {
				al.DateTime.Add(getCCRDate(date, false));
			}
			al.Reaction = new List<CCR.Reaction>();
			if (!String.IsNullOrEmpty(reaction)) {
				al.Reaction.Add(getCCRReaction(reaction, severity));
			}
			if (!String.IsNullOrEmpty(agent)) {
				al.Description = getCCRCodedDescType(agent);
				al.Description.Code = new List<CCR.CodeType>();
				if (!String.IsNullOrEmpty(code)) {
					al.Description.Code.Add(getCCRCodeType(code, "RXNORM"));
				}
			}
			al.Source = new List<CCR.SourceType>();
			if (source == null) al.Source.Add(this.getCCRSource(this.getProvider())); else al.Source.Add(this.getCCRSource(source));

			if (this.ccr.Body == null)
				this.ccr.Body = createCCRBodyShell();
			if (this.ccr.Body.Alerts == null)
				this.ccr.Body.Alerts = new List<AlertType>();
			this.ccr.Body.Alerts.Add(al);
		}
		/// <summary>
		/// Severity is wrapped even when null, giving a coded description with no text.
		/// </summary>
		private static CCR.Reaction getCCRReaction(string reaction, string severity) {
			CCR.Reaction r = new CCR.Reaction();
			r.Description = getCCRCodedDescType(reaction);
			r.Severity = getCCRCodedDescType(severity);
			return r;
		}

		//make sure to check that String within the DateTimeType is within a proper DateTime structure
		public static DateTime? extractCCRDateTime(CCR.DateTimeType dtt) {
			// Tries the exact text first, then the approximate text, each with culture-sensitive
			// TryParse. A failed exact parse falls through to the approximate one. Exact text
			// ending in Z comes back converted to local time. Null means neither parsed.
			DateTime ret = DateTime.MinValue;
			if(!string.IsNullOrEmpty(dtt.ExactDateTime))
				if (DateTime.TryParse(dtt.ExactDateTime, out ret))
					return ret;
			if (dtt.ApproximateDateTime != null && !string.IsNullOrEmpty(dtt.ApproximateDateTime.Text))
				if (DateTime.TryParse(dtt.ApproximateDateTime.Text, out ret))
					return ret;
			return null;

		}

		#region Addition of lab results
		/// <summary>
		/// Adds one Result per observation request, with one Test per observation inside it. The
		/// request's provider, when present, becomes the source of the result, each test and each
		/// test ID. Without a provider, or with an empty actor ID, those get a blank source entry
		/// instead. Unlike the other add methods, the result is saved before it joins the body.
		/// </summary>
		public void addCCRResult(LabResult r, bool save) {

			foreach (ObservationRequest o in r.ObservationRequests) {

				CCR.ActorType source;
				if(o.Provider!=null)
					source = this.createCCRProvider(o.Provider);
				else
					source = null;


				CCR.ResultType ret = new CCR.ResultType();
				ret.CCRDataObjectID = "Result" + numLab++;
				ret.DateTime = new List<CCR.DateTimeType>();
				// The time is used only when it is flagged as specified and is not MinValue.
				if (o.ObsTimeSpecified && o.ObsTime != DateTime.MinValue) {
						ret.DateTime.Add(getCCRDate(o.ObsTime, true));
				}
				if (o.ServiceID != null && !String.IsNullOrEmpty(o.ServiceID.Name)) {
					ret.Description = getCCRCodedDescType(o.ServiceID.Name);
					ret.Description.Code = new List<CCR.CodeType>();
					// The service code keeps its own coding system rather than a fixed one.
					if (o.ServiceID.Code != null && !String.Empty.Equals(o.ServiceID.Code)) {
						ret.Description.Code.Add(getCCRCodeType(o.ServiceID.Code, o.ServiceID.CodingSystem));
					}
				}
				ret.Test = new List<CCR.TestType>();
				foreach (ObservationResult obs in o.Results) {

					string name = String.Empty;
					string code = String.Empty;
					if (obs.ObsID != null) {
						if (!String.IsNullOrEmpty(obs.ObsID.Name))
							name = obs.ObsID.Name;
						if (!String.IsNullOrEmpty(obs.ObsID.Code))
							code = obs.ObsID.Code;
					}



					// Name and code default to empty strings. A test whose observation lacks an ID
					// therefore gets no description and an ID entry with an empty value.
					CCR.TestType rr = this.getCCRTest(name, obs.Value, obs.Units != null ? obs.Units.Code : null, obs.ReferenceRange, obs.AllAbnormalFlags, source, null);
					rr.Status = getCCRCodedDescType(obs.Status);

					rr.IDs = new List<CCR.IDType>();
					CCR.IDType cid = new CCR.IDType();
					cid.ID = code;
					cid.Source = new List<CCR.SourceType>();
					if (source == null || String.Empty.Equals(source.ActorObjectID)) cid.Source.Add(new CCR.SourceType()); else cid.Source.Add(getCCRSource(source));
					rr.IDs.Add(cid);

					rr.Source = new List<CCR.SourceType>();
					if (source == null || String.Empty.Equals(source.ActorObjectID)) rr.Source.Add(new CCR.SourceType()); else rr.Source.Add(getCCRSource(source));
					ret.Test.Add(rr);
				}
				ret.Source = new List<CCR.SourceType>();
				if (source == null || String.Empty.Equals(source.ActorObjectID)) ret.Source.Add(new CCR.SourceType()); else ret.Source.Add(getCCRSource(source));

				if (save) this.saveDiagTest(ret);

				if (this.ccr.Body == null)
					this.ccr.Body = createCCRBodyShell();
				if (this.ccr.Body.Results == null)
					this.ccr.Body.Results = new List<CCR.ResultType>();
				this.ccr.Body.Results.Add(ret);
			}
		}
		/// <summary>
		/// Builds a lab result with a single observation request from one CCR result; a null input
		/// gives an empty LabResult. The request time is taken from the last date entry that
		/// parses, and each test copies it. The service ID passes through two conversions, coded
		/// description to SelectableItem and back to HL7CodeType, so only the last code in the list
		/// survives.
		/// </summary>
		public static LabResult extractLab(CCR.ResultType rt) {
			LabResult ret = new LabResult();

			if (rt != null) {
				ret.ObservationRequests = new List<ObservationRequest>();

				ObservationRequest obr = new ObservationRequest();
				ret.ObservationRequests.Add(obr);

				foreach (CCR.DateTimeType dt in rt.DateTime) {
					DateTime? ddt = extractCCRDateTime(dt);
					if (ddt.HasValue) {
						obr.ObsTime = ddt.Value;
						obr.ObsTimeSpecified = true;
					}
				}
				// The service ID is read only when Description has both text and a code list.
				if (rt.Description != null && rt.Description.Code != null && !String.IsNullOrEmpty(rt.Description.Text))
					obr.ServiceID = extractCode(extractCode(rt.Description));

				if (rt.Test != null && rt.Test.Count > 0) {
					obr.Results = new List<ObservationResult>();

					foreach (CCR.TestType tt in rt.Test) {
						ObservationResult or = new ObservationResult();
						obr.Results.Add(or);
						if (obr.ObsTimeSpecified) {
							or.ObsTime = obr.ObsTime;
							or.ObsTimeSpecified = true;
						}

						SelectableItem stat = extractCode(tt.Status);
						or.Status = stat.Text;

						or.ObsID = new HL7CodeType();
						// The test code and its coding system come from the first code only.
						if (tt.TestResult.Code != null && tt.TestResult.Code.Count > 0) {
							or.ObsID.Code = tt.TestResult.Code[0].Value;
							or.ObsID.CodingSystem = tt.TestResult.Code[0].CodingSystem;
						}
						SelectableItem desc = extractCode(tt.Description);
						or.ObsID.Name = desc.Text;

						if (tt.TestResult != null) {
							if (!String.IsNullOrEmpty(tt.TestResult.Value))
								or.Value = tt.TestResult.Value;
							if (tt.TestResult.Units != null && !String.IsNullOrEmpty(tt.TestResult.Units.Unit)) {
								or.Units = new HL7CodeType();
								or.Units.Name = tt.TestResult.Units.Unit;
							}
						}

						// With several normal ranges, the last value wins.
						if (tt.NormalResult != null) {
							foreach (CCR.NormalType nt in tt.NormalResult)
								or.ReferenceRange = nt.Value;
						}

						// Flags are gathered into a list made on the first add; each flag's text
						// becomes one HL7_ID value.
						if (tt.Flag != null) {
							List<HL7_ID> l = null;
							foreach (CCR.CodedDescriptionType cdt in tt.Flag) {
								HL7_ID abnormalflag = new HL7_ID();
								abnormalflag.value = cdt.Text;
								ValneVo.AddValue<HL7_ID>(ref l, abnormalflag);
							}
							or.AbnormalFlags = l;
						}


					}
				}

			}
			return ret;
		}
		/// <summary>
		/// Copies the text, then each code in turn onto the same item, so with codes A then B the
		/// result holds B and B's system. Null input gives an empty item.
		/// </summary>
		public static SelectableItem extractCode(CCR.CodedDescriptionType cdt) {
			SelectableItem ret = new SelectableItem();
			if (cdt != null) {
				if (!String.IsNullOrEmpty(cdt.Text))
					ret.Text = cdt.Text;
				if (cdt.Code != null) {
					foreach (CCR.CodeType cd in cdt.Code) {
						((SelectableObject)ret).Code = cd.Value;
						((SelectableObject)ret).CodingSystem = cd.CodingSystem;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// Copies only a non-empty name, code and system, leaving the other fields at the item's
		/// defaults.
		/// </summary>
		public static SelectableItem extractCode(ICodeType ict) {
			SelectableItem ret = new SelectableItem();
			if (ict != null) {
				if (!String.IsNullOrEmpty(ict.Name))
					ret.Text = ict.Name;
				if (!string.IsNullOrEmpty(ict.Code))
					((SelectableObject)ret).Code = ict.Code;
				if (!String.IsNullOrEmpty(ict.CodingSystem))
					((SelectableObject)ret).CodingSystem = ict.CodingSystem;
			}
			return ret;
		}
		/// <summary>
		/// Uses the same mapping as the ICodeType overload, applied to HL7CodeType.
		/// </summary>
		public static SelectableItem extractCode(HL7CodeType ict) {
			SelectableItem ret = new SelectableItem();
			if (ict != null) {
				if (!String.IsNullOrEmpty(ict.Name))
					ret.Text = ict.Name;
				if (!string.IsNullOrEmpty(ict.Code))
					((SelectableObject)ret).Code = ict.Code;
				if (!String.IsNullOrEmpty(ict.CodingSystem))
					((SelectableObject)ret).CodingSystem = ict.CodingSystem;
			}
			return ret;
		}
		/// <summary>
		/// Reverse mapping. A null item gives an empty HL7CodeType, and empty fields are copied as
		/// they are.
		/// </summary>
		public static HL7CodeType extractCode(SelectableItem s) {
			HL7CodeType ret = new HL7CodeType();
			if ((object)s != null) {
				ret.Code = ((SelectableObject)s).Code;
				ret.CodingSystem = ((SelectableObject)s).CodingSystem;
				ret.Name = s.Text;
			}
			return ret;
		}

		/// <summary>
		/// Maps one observation onto the string overload with no test name or test LOINC, so the
		/// test carries no description. ObsID and Units must be non-null.
		/// </summary>
		public void addCCRResult(ObservationResult r, CCR.ActorType source, bool save) {
			this.addCCRResult(r.ValueType, r.ObsID.Code, r.ObsID.Name, r.ReferenceRange, r.Value, r.Units.Code, r.ObsTime, r.AllAbnormalFlags, source, save, null, null);
		}
		/// <summary>
		/// Builds a Result with one Test. name and code describe the result, under LOINC, while
		/// testname and testloinc describe the test itself. Result IDs share the Result counter
		/// with the LabResult overload, so saveDiagTest treats both as new. A missing source falls
		/// back to the record's provider for the result, but the test's source is built from a as
		/// given and may be empty.
		/// </summary>
		public void addCCRResult(string type, string code, string name, string normal, string value, string units, DateTime? date, List<HL7_ID> abnormalFlagList, CCR.ActorType a, bool save, string testloinc, string testname) {
			CCR.ResultType r = new CCR.ResultType();
			r.CCRDataObjectID = "Result" + numLab++;

			r.DateTime = new List<CCR.DateTimeType>();
			if (date != null && date.Value != DateTime.MinValue) {
				r.DateTime.Add(getCCRDate(date.Value, true));
			}
			if (!String.IsNullOrEmpty(name)) {
				r.Description = getCCRCodedDescType(name);
				r.Description.Code = new List<CCR.CodeType>();
				if (!System.String.IsNullOrEmpty(code)) {
					r.Description.Code.Add(getCCRCodeType(code, "LOINC"));
				}
			}
			if (!String.IsNullOrEmpty(type)) {
				r.Type = getCCRCodedDescType(type);
			}
			r.Test = new List<CCR.TestType>();
			r.Test.Add(getCCRTest(testname, value, units, normal, abnormalFlagList, a, testloinc));
			r.Source = new List<CCR.SourceType>();
			if (a == null) r.Source.Add(this.getCCRSource(this.getProvider())); else r.Source.Add(this.getCCRSource(a));

			if (this.ccr.Body == null)
				this.ccr.Body = createCCRBodyShell();
			if (this.ccr.Body.Results == null)
				this.ccr.Body.Results = new List<CCR.ResultType>();

			this.ccr.Body.Results.Add(r);
			if (save) this.saveDiagTest(r);
		}
		/// <summary>
		/// Test IDs come from the shared Test counter. Units and the LOINC code are attached only
		/// when a value exists, since they hang off TestResult. The normal range is added
		/// regardless of the value. Empty flag values are skipped, and Flag stays null when no flag
		/// has text.
		/// </summary>
		private CCR.TestType getCCRTest(string name, string value, string units, string normal, List<HL7_ID> abnormalFlagList, CCR.ActorType a, string test_loinc) {
			CCR.TestType t = new CCR.TestType();
			t.CCRDataObjectID = "Test" + numTest++;

			t.Source = new List<CCR.SourceType>();
			t.Source.Add(this.getCCRSource(a));

			if (!string.IsNullOrEmpty(name)) {
				t.Description = getCCRCodedDescType(name);
			}

			//do not use MeasureTYpeUnits in CCRv1.0
			if (!String.IsNullOrEmpty(value)) {
				t.TestResult = new CCR.TestResultType();
				t.TestResult.Value = value;
				if (!String.IsNullOrEmpty(units)) {
					t.TestResult.Units = new CCR.RateTypeUnits();
					t.TestResult.Units.Unit = units;
				}
				if (!String.IsNullOrEmpty(test_loinc)) {
					t.TestResult.Code = new List<CCR.CodeType>();
					t.TestResult.Code.Add(getCCRCodeType(test_loinc, "LOINC"));
				}
			}
			if (!String.IsNullOrEmpty(normal)) {
				t.NormalResult = new List<CCR.NormalType>();
				CCR.NormalType ct = this.getCCRResultNormal(normal, units, a);
				t.NormalResult.Add(ct);
			}

			if (ValneVo.NotNullOrEmpty<HL7_ID> (abnormalFlagList)) {

				foreach (HL7_ID abnormalflag in abnormalFlagList) {
					if (String.IsNullOrEmpty(abnormalflag.value))
						continue;
					if (t.Flag == null)
						t.Flag = new List<CCR.CodedDescriptionType>();
					t.Flag.Add(getCCRCodedDescType(abnormalflag.value));
				}
			}

			return t;
		}
		/// <summary>
		/// Units start as an empty unit string and are replaced by a new object when units are
		/// given, so Units is never null.
		/// </summary>
		private CCR.NormalType getCCRResultNormal(string normal, string units, CCR.ActorType a) {
			CCR.NormalType n = new CCR.NormalType();
			n.Value = normal;
			n.Units = new CCR.RateTypeUnits();
			n.Units.Unit = "";
			n.Source = new List<CCR.SourceType>();

			n.Source.Add(this.getCCRSource(a));

			if (!String.IsNullOrEmpty(units)) {
				n.Units = new CCR.RateTypeUnits();
				n.Units.Unit = units;
			}
			return n;
		}
		#endregion
		/// <summary>
		/// Null or error-flagged immunizations are skipped. Any exception while reading the parts,
		/// such as a missing ID, Units, Manufacturer or start time, is swallowed, and the
		/// immunization is left out.
		/// </summary>
		public void addCCRImmunization(Immunization i) {
			if (i == null) return;
			if (!i.ContainsErrors) {
				try {
					this.addCCRImmunization(i.ID.Code, i.ID.Name, i.Amount, i.Units.Code, i.StartTime.Value, i.Lot, i.Manufacturer.Name, i.Manufacturer.Code);
				} catch (Exception) { }
			}
		}
		/// <summary>
		/// Immunization IDs run Immunization0, Immunization1 and so on. The manufacturer is linked
		/// from the product only when it has both a name and a code, because an actor without an ID
		/// yields no reference. The date is always written as exact UTC, and the source is always
		/// the record's provider.
		/// </summary>
		public void addCCRImmunization(string code, string name, string amount, string units, DateTime date, string lot, string manufacturername, string manufacturercode) {
			CCR.StructuredProductType pvax = new CCR.StructuredProductType();
			pvax.CCRDataObjectID = "Immunization" + numImmunization++;

			pvax.Product = new List<CCR.StructuredProductTypeProduct>();
			CCR.ActorType m;
			m = getCCROrganizationActor(manufacturername, manufacturercode);
			pvax.Product.Add(getCCRImmunProduct(name, code, lot, getCCRActorReference(m)));

			pvax.DateTime = new List<CCR.DateTimeType>();
			pvax.DateTime.Add(getCCRDate(date, true));

			if (!String.IsNullOrEmpty(amount)) {
				pvax.Directions = new List<CCR.Direction>();
				pvax.Directions.Add(getCCRMedDirection(amount, units, null, null));
			}
			pvax.Source = new List<CCR.SourceType>();
			pvax.Source.Add(this.getCCRSource(this.getProvider()));
			if (this.ccr.Body == null)
				this.ccr.Body = createCCRBodyShell();
			if (this.ccr.Body.Immunizations == null)
				this.ccr.Body.Immunizations = new List<CCR.StructuredProductType>();
			this.ccr.Body.Immunizations.Add(pvax);
		}
		/// <summary>
		/// The CVX code and the lot number are stored as two codes under the product name, with
		/// systems HL7 CVX and Lot, and only when a name exists. The IDs list is always created
		/// empty.
		/// </summary>
		private static CCR.StructuredProductTypeProduct getCCRImmunProduct(string name, string code, string lot, CCR.ActorReferenceType manu) {
			CCR.StructuredProductTypeProduct ret = new CCR.StructuredProductTypeProduct();
			if (!String.IsNullOrEmpty(name)) {
				ret.ProductName = getCCRCodedDescType(name);
				if (!String.IsNullOrEmpty(code)) {
					if (ret.ProductName.Code == null)
						ret.ProductName.Code = new List<CCR.CodeType>();
					ret.ProductName.Code.Add(getCCRCodeType(code, "HL7 CVX"));
				}
				if (!String.IsNullOrEmpty(lot)) {
					if (ret.ProductName.Code == null)
						ret.ProductName.Code = new List<CCR.CodeType>();
					ret.ProductName.Code.Add(getCCRCodeType(lot, "Lot"));
				}
			}
			if (manu != null) {
				ret.Manufacturer = manu;
			}
			ret.IDs = new List<CCR.IDType>();
			return ret;
		}
		/// <summary>
		/// Maps a billed transaction to a completed procedure coded in CPT. The performing employee
		/// comes from in_empid, the location text is the company address, and the record's provider
		/// is the source. A missing invoice date becomes MinValue, which is still written as an
		/// exact date.
		/// </summary>
		public void addCCRProcedure(Trans t) {
			Employee emp = NORMETOAdmin.Admin.getEmployee(t.in_empid);
			this.addCCRProcedure(null, t.invoicedt.GetValueOrDefault(), t.Code, "CPT", t.Description, this.Company.getAddress(), this.createCCRProvider(emp), null, null, null, null, "Completed", this.getProvider());
		}
		/// <summary>
		/// Procedure IDs run Procedure0, Procedure1 and so on. The date is always written as exact
		/// UTC. The physician is referenced only inside a location, so with no location the
		/// physician is not linked. With a location, the physician appears both as practitioner and
		/// as the location actor with role Practicioner. Body is used as is here; it exists on the
		/// Load path because loadCCR sets it first.
		/// </summary>
		public void addCCRProcedure(string type, DateTime date, string code, string codingsystem, string description, string location, CCR.ActorType physician, string substance, string method, string position, string site, string status, CCR.ActorType source) {
			CCR.ProcedureType p = new CCR.ProcedureType();
			p.CCRDataObjectID = "Procedure" + numProcedures++;

			p.DateTime = new List<CCR.DateTimeType>();
			p.DateTime.Add(getCCRDate(date, true));
			p.Description = getCCRCodedDescType(description);
			if (!String.IsNullOrEmpty(code)) {
				p.Description.Code = new List<CCR.CodeType>();
				CCR.CodeType c = new CCR.CodeType();
				c.Value = code;
				c.CodingSystem = codingsystem;
				p.Description.Code.Add(c);
			}

			if (!String.IsNullOrEmpty(location)) {
				p.Locations = new List<CCR.Location>();
				CCR.Location l = new CCR.Location();
				l.Description = getCCRCodedDescType(location);
				if (physician != null) {
					p.Practitioners = new List<CCR.ActorReferenceType>();
					p.Practitioners.Add(getCCRActorReference(physician));
					l.Actor = getCCRActorReference(physician);
					if (l.Actor != null) {
						l.Actor.ActorRole = new List<CCR.CodedDescriptionType>();
						l.Actor.ActorRole.Add(getCCRCodedDescType("Practicioner"));
					}
				}
				p.Locations.Add(l);
			}
			if (!String.IsNullOrEmpty(method)) {
				p.Method = new List<CCR.MethodType>();
				CCR.MethodType m = new CCR.MethodType();
				m.Text = method;
				p.Method.Add(m);
			}
			if (!String.IsNullOrEmpty(position)) {
				p.Position = new List<CCR.PositionType>();
				CCR.PositionType l = new CCR.PositionType();
				l.Text = position;
				p.Position.Add(l);
			}
			if (!String.IsNullOrEmpty(substance)) {
				p.Products = new List<CCR.StructuredProductType>();
				CCR.StructuredProductType s = new CCR.StructuredProductType();
				s.Product = new List<StructuredProductTypeProduct>();
				CCR.StructuredProductTypeProduct sp = new CCR.StructuredProductTypeProduct();

				sp.ProductName = getCCRCodedDescType(substance);
				s.Product.Add(sp);
				p.Products.Add(s);
			}
			if (!String.IsNullOrEmpty(site)) {
				p.Site = new List<CCR.SiteType>();
				CCR.SiteType s = new CCR.SiteType();
				s.Text = site;
				p.Site.Add(s);
			}
			if (!String.IsNullOrEmpty(status))
				p.Status = getCCRCodedDescType(status);
			if (!String.IsNullOrEmpty(type))
				p.Type = getCCRCodedDescType(type);

			p.Source = new List<CCR.SourceType>();
			if (source == null) p.Source.Add(this.getCCRSource(this.getProvider())); else p.Source.Add(this.getCCRSource(source));
			if (this.ccr.Body.Procedures == null)
				this.ccr.Body.Procedures = new List<CCR.ProcedureType>();
			this.ccr.Body.Procedures.Add(p);
		}

		// Save, or Add, a CCR Med to the database
		public void saveMed(CCR.StructuredProductType med) {
			// Entries that still carry a generated Medication ID are inserted as file kind 4. Any
			// other ID is taken as a stored file number, as set in loadMedHistory, and parsed with
			// int.Parse to update that file. An ID that is neither throws FormatException.
			if (med.CCRDataObjectID.StartsWith("Medication")) {
				this.addToDatabase(med);
			} else {
				this.updateDatabase(med);
			}
		}
		/// <summary>
		/// Kind 4 matches the case that loadMedHistory reads back as a CCR medication.
		/// </summary>
		private void addToDatabase(CCR.StructuredProductType med) {
			this.addToDatabase(4, NORMETOAdmin.Serialize<CCR.StructuredProductType>(med), med, NORMETOAdmin.DataViewType.None);
		}
		private void updateDatabase(CCR.StructuredProductType med) {
			NORMETOAdmin.Admin.updateEhrFile(int.Parse(med.CCRDataObjectID), StrToByteArray(NORMETOAdmin.Serialize<CCR.StructuredProductType>(med)), 0, NORMETOAdmin.DataViewType.None, this.acctid);
		}
		/// <summary>
		/// Returns the first code whose system is exactly RxNorm. Otherwise it asks
		/// DBManagerService for an RXCUI for each code in turn and returns the first hit. Any
		/// exception, including one from the service, gives null.
		/// </summary>
		private static string getRXNorm(CCR.StructuredProductTypeProduct prod) {
			try {
				DBManagerService dbms = new DBManagerService();
				String[] rxcuis = null;
				if (prod.ProductName != null && prod.ProductName.Code != null) {
					for (int i = 0; i < prod.ProductName.Code.Count; i++) {
						if (prod.ProductName.Code[i].CodingSystem == "RxNorm")
							return prod.ProductName.Code[i].Value;
					}
					for (int i = 0; i < prod.ProductName.Code.Count; i++) {
						rxcuis = dbms.findRxcuiById(prod.ProductName.Code[i].CodingSystem, prod.ProductName.Code[i].Value);

						if (rxcuis != null && rxcuis.Length > 0)
							return rxcuis[0];
					}
				}
			} catch (Exception) { }
			return null;
		}
		/// <summary>
		/// First scans every product's name codes for one coded exactly RxNorm. Failing that, each
		/// description code is sent to the lookup service; a failure on one code is ignored, so
		/// later codes are still tried. Null means nothing was found.
		/// </summary>
		private static string getRXNorm(CCR.StructuredProductType prod) {
			try {
				if (prod == null) return null;
				if (prod.Product != null && prod.Product.Count > 0) {
					for (int i = 0; i < prod.Product.Count; i++)
						if (prod.Product[i].ProductName != null && prod.Product[i].ProductName.Code != null) {
							for (int j = 0; j < prod.Product[i].ProductName.Code.Count; j++)
								if (prod.Product[i].ProductName.Code[j].CodingSystem == "RxNorm")
									return prod.Product[i].ProductName.Code[j].Value;
						}
				}

				DBManagerService dbms = new DBManagerService();
				String[] rxcuis = null;
				if (prod.Description != null && prod.Description.Code != null) {
					for (int i = 0; i < prod.Description.Code.Count; i++) {
						try {
							rxcuis = dbms.findRxcuiById(prod.Description.Code[i].CodingSystem, prod.Description.Code[i].Value);
							if (rxcuis != null && rxcuis.Length > 0)
								return rxcuis[0];
						} catch (Exception) { }
					}
				}
			} catch (Exception) { }
			return null;
		}
		/// <summary>
		/// Builds an order from a CCR medication: the drug via extractMed, then one SIG per
		/// direction, then the fill amount and refills. Type, Directions, Quantity and Refills are
		/// read without null checks, so the medication must carry all of them.
		/// </summary>
		public static MedicationOrder convertMedOrder(CCR.StructuredProductType medication) {
			MedicationOrder mo = new MedicationOrder();
			mo.Drug = extractMed(medication);
			mo.Type = medication.Type.Text;

			foreach (CCR.Direction direction in medication.Directions) {
				MedOrderSIG sig = new MedOrderSIG();
				sig.PeriodicAmount = new Amount();
				sig.Duration = new TimePeriod();
				sig.Rate = new TimePeriod();
				sig.FreeText = direction.Description.Text;
				// The route is written onto the drug, not the SIG. The CCD route list is tried
				// first and the general list second; with several routes, the last wins.
				foreach (CCR.DirectionRoute route in direction.Route) {
					mo.Drug.Route = SelectableItem.getCode(SelectableItem.medroutesccd, route.Text);
					if (String.IsNullOrEmpty(mo.Drug.Route))
						mo.Drug.Route = SelectableItem.getCode(SelectableItem.medroutes, route.Text);
				}
				foreach (CCR.DurationType dur in direction.Duration) {
					// A non-numeric duration leaves Occurances at 0 but still sets the period.
					try { sig.Duration.Occurances = Int32.Parse(dur.Value); } catch (FormatException) { }
					sig.Duration.Period = SelectableItem.getCode(SelectableItem.times, dur.Units.Unit);
				}
				// TryParse leaves 0 for text such as BID, so such a frequency keeps zero
				// occurrences, with the units, if any, as its period.
				foreach (CCR.FrequencyType frequ in direction.Frequency) {
					try {
						int i = 0;
						int.TryParse(frequ.Value, out i);
						sig.Rate.Occurances = i;
						if (frequ.Units != null)
							sig.Rate.Period = frequ.Units.Unit;
					} catch (FormatException) {
						//single-character occurances
						foreach (object o in SelectableItem.times) {
							SelectableItem si = (SelectableItem)o;
							if (((SelectableObject)si).Code.Equals(frequ.Value, StringComparison.OrdinalIgnoreCase)) {
								sig.Rate.Period = frequ.Value;
								sig.Rate.Occurances = 1;
								break;
							}

						}

					}
				}

				mo.Directions.Add(sig);
			}
			// With several quantities, the last parseable value and the last units win.
			foreach (CCR.QuantityType quantity in medication.Quantity) {
				try { mo.FillAmount.Value = Decimal.Parse(quantity.Value); } catch (FormatException) { }
				mo.FillAmount.Units = SelectableItem.getCode(SelectableItem.unitsRxNorm, quantity.Units.Unit);
			}
			// Refills take the last parseable number across all refill entries.
			foreach(CCR.StructuredProductTypeRefill refill in medication.Refills){
				
				foreach (string str in refill.Number) {
					try { mo.Refills = Int32.Parse(str); } catch (FormatException) { }
				}
				
				
			}

			return mo;
		}
		/// <summary>
		/// Resolves an RxNorm code in this order: RxNorm codes on products together with a service
		/// lookup of description codes, then description codes marked RxNorm, then each product in
		/// turn. For each product, a code makes a new medication through
		/// NORMETORxNormPanel.createMed, so with several products the last one's medication is
		/// returned. Null input, or no products, gives null.
		/// </summary>
		public static Medication extractMed(CCR.StructuredProductType medication) {
			if (medication == null) return null;
			string rx = null;
			string desc=null;
			if (medication!=null && medication.Description!=null)
				desc=medication.Description.Text;
			rx = getRXNorm(medication);

			if (rx == null)
				if (medication != null && medication.Description != null && medication.Description.Code != null) {
					for (int i = 0; rx == null && i < medication.Description.Code.Count; i++)
						if (medication.Description.Code[i].CodingSystem == "RxNorm")
							rx = medication.Description.Code[i].Value;
				}

			Medication m = null;

			foreach (CCR.StructuredProductTypeProduct prod in medication.Product) {
				if (rx == null) {
					rx = getRXNorm(prod);
				}

				if (!string.IsNullOrEmpty(rx))
					m = NORMETORxNormPanel.createMed(rx);

				if (m == null)
					m = new Medication();
				
				if (String.IsNullOrEmpty(m.RxCode))
					m.RxCode = rx;

				// The medication's own description text is preferred as the brand name. The
				// product name is used only when there is no description and the brand is exactly
				// empty.
				if(!String.IsNullOrEmpty(desc))
					m.BrandName = desc;
				else if (prod.ProductName != null && String.Empty.Equals(m.BrandName)) {
					m.BrandName = prod.ProductName.Text;
				}

				// Form is filled only while still empty, and the last form entry wins.
				if (prod.Form != null && (m.Form == null || String.Empty.Equals(m.Form))) {
					foreach (CCR.StructuredProductTypeProductForm form in prod.Form)
						m.Form = form.Text;
				}

				if (prod.Strength != null) {
					foreach (CCR.StructuredProductTypeProductStrength str in prod.Strength) {
						if (String.IsNullOrEmpty(str.Value) || m.Strength == null)
							continue;
						// When the whole text is not a number, the catch counts leading digits:
						// for 20mg, k stops at 2 and 20 is kept. Other exceptions are ignored, and
						// the units are read afterwards in every case.
						try {
							m.Strength.Value = Decimal.Parse(str.Value);
						} catch (FormatException) {
							//str.Value here is actually something like 20mg
							int k = 0;
							char[] nums = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
							while (str.Value.IndexOfAny(nums, k) == k) {
								k++;
							}
							Decimal d;
							if (Decimal.TryParse(str.Value.Substring(0, k), out d))
								m.Strength.Value = d;
						} catch (Exception) { }
						m.Strength.Units = SelectableItem.getCode(SelectableItem.unitsRxNorm, str.Units.Unit);
					}
				}
			}

			if (m != null) {
				// The route from directions is used only when the panel gave none. Each route text
				// is mapped through findMedRoute, and the last wins.
				if (m.Route == null || String.Empty.Equals(m.Route)) {
					foreach (CCR.Direction d in medication.Directions) {
						foreach (CCR.DirectionRoute dr in d.Route) 
							m.Route = NORMETORxNormPanel.findMedRoute(dr.Text);
					}
				}
			}




			return m;
		}
		/// <summary>
		/// Converts every body medication with extractMed, dropping entries that give null, such as
		/// those with no product.
		/// </summary>
		public List<Medication> listCNImeds() {
			List<Medication> arr = new List<Medication>();
			foreach (CCR.StructuredProductType p in this.ccr.Body.Medications) {
				Medication m = extractMed(p);
				if (m != null)
					arr.Add(m);
			}
			return arr;
		}
		// Save, or Add, a CCR Diag to the database
		public void saveDiagTest(CCR.ResultType r) {
			// Same split as saveMed: a generated Result ID means insert as file kind 5, which
			// loadMedHistory reads back as a CCR result. A stored file number means update that
			// file.
			if (r.CCRDataObjectID.StartsWith("Result")) {
				this.addToDatabase(r);
			} else {
				this.updateDatabase(r);
			}
		}
		private void addToDatabase(CCR.ResultType r) {
			this.addToDatabase(5, NORMETOAdmin.Serialize<CCR.ResultType>(r), r, NORMETOAdmin.DataViewType.None);
		}
		private void updateDatabase(CCR.ResultType r) {
			NORMETOAdmin.Admin.updateEhrFile(int.Parse(r.CCRDataObjectID), StrToByteArray(NORMETOAdmin.Serialize<CCR.ResultType>(r)), 0, NORMETOAdmin.DataViewType.None, this.acctid);
		}

		/// <summary>
		/// Only uppercase M and F are recognised. Any other character, including lowercase m or f,
		/// gives Unknown.
		/// </summary>
		public static String getGenderDisplay(char sex) {
			switch (sex) {
				case 'M':
					return "Male";
				case 'F':
					return "Female";
				default:
					return "Unknown";
			}
		}
		/// <summary>
		/// Returns the first entry whose exact text parses, skipping approximate dates and
		/// unparseable text. Returns null when none parses or the list is empty.
		/// </summary>
		public static DateTime? convertDateTime(List<CCR.DateTimeType> times) {
			foreach (CCR.DateTimeType time in times) {
				try {
					if (!String.IsNullOrEmpty(time.ExactDateTime))
						return DateTime.Parse(time.ExactDateTime);
				} catch (Exception) { }
			}
			return null;
		}
		#endregion
	}
}
