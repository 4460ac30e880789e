/*
 * Holds one insurance claim form for a single invoice and insurer as a flat xml string, and turns
 * it into structured claim objects: claim, providers, biller, subscribers, patient, diagnoses and
 * service lines. The xml's keys are mostly form field numbers. Each structured property except
 * Biller first looks for a serialized copy under an x-prefixed key such as xClaim. Without that
 * copy it derives the object from the raw field keys, filling gaps from NORMETOAdmin lookups of
 * the company, insurance, patient, employees and invoice. Setters serialize back into the same
 * xml, and regenerate deletes the cached copies so the next reads rebuild from the fields. Static
 * helpers build provider records, write field values into a StringBuilder, parse dates and
 * charges, and switch diagnosis pointers between the two form versions.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using static normeto.libs.NORMETOAdmin;
using static normeto.libs.CNIcomponent;

namespace normeto.libs

{
    /// <summary>
    /// The public fields identify the invoice, insurance, employee, location and account the claim
    /// belongs to. Everything else is carried in xml.
    /// </summary>
    [Serializable]
    public class HCFA_data : normeto.libs.IInsuranceDataSource, ICloneable
	{
		public bool batch;
		public DateTime? day;
		public int empid;
		public int insid;
		public int invoiceid;

		public int locid;
		public bool	printed;
		/// <summary>
		/// The whole form state. It holds field values keyed by form field number or by short names
		/// such as acctid, version, n15 and n16. It also holds serialized copies under xClaim,
		/// xProviders, xSubscribers, xPatient, xICD9DiagCodes, xServices and xBiller. Every
		/// property getter and setter reads or rewrites this string.
		/// </summary>
		public string xml;
		/// <summary>
		/// Account id used for the EA claim reference in loadDefaults and for the patient lookup in
		/// the Patient getter. The form converters read a separate acctid key from the xml instead.
		/// </summary>
		public int acctid;
		/// <summary>
		/// Static, so the constructor's assignment from the admin debug level switches tracing for
		/// every instance and for the static helpers alike.
		/// </summary>
		static bool debug = false;
		/// <summary>
		/// Null unless the xml holds a prof_refrl_id above zero. getFromXml and setXml keep it in
		/// step with the xml.
		/// </summary>
		public long? profRefrlId;
		/// <summary>
		/// This field and p, b, s, pt, dc and svc hold the last object each property produced or
		/// was given. The getters overwrite them on every read rather than returning them as a
		/// cache.
		/// </summary>
		private InsClaim c;
		/// <summary>
		/// Filled on the first call to getInsurance and reused afterwards, even if insid changes
		/// later.
		/// </summary>
		private Insurance _insurance;
		private InsProvider[] p;
		private InsBiller b;
		private InsSubscriber[] s;
		private InsPatient pt;
		private string[] dc;
		private InsLineOfService[] svc;
		/// <summary>
		/// Zero means not yet known. ClaimControlNumber then loads it from the xml or allocates a
		/// new one.
		/// </summary>
		private int ccn = 0;
		/// <summary>
		/// Running sums built by getInsLines. copay adds each included transaction's pat_bal; total
		/// adds ins_bal plus pat_bal. loadDefaults formats both into the claim amounts after
		/// getInsLines has run.
		/// </summary>
		private long copay = 0;
		private long total = 0;

		public enum hcfa_fields
		{
			rend_name = 2,
			ins_sig = 4,
			pat_sig_date = 6,
			pat_sig = 7,
			cpt6_npi = 8,
			cpt5_npi = 9,
			cpt4_npi = 10,
			cpt3_npi = 11,
			cpt2_npi = 12,
			cpt1_npi = 13,
			box33_address = 14,
			cpt6_charge_cents = 18,
			cpt6_charge_dollar = 19,
			cpt5_charge_cents = 20,
			cpt5_charge_dollar = 21,
			cpt4_charge_cents = 22,
			cpt4_charge_dollar = 23,
			cpt3_charge_cents = 24,
			cpt3_charge_dollar = 25,
			cpt2_charge_cents = 26,
			cpt2_charge_dollar = 27,
			cpt1_charge_cents = 28,
			cpt1_charge_dollar = 29,
			cpt2_mod4 = 54,
			cpt5_mod4 = 55,
			cpt4_mod4 = 56,
			cpt3_mod4 = 57,
			cpt6_mod4 = 58,
			cpt1_mod4 = 59,
			cpt6_code = 60,
			cpt5_code = 61,
			cpt4_code = 62,
			cpt3_code = 63,
			cpt2_code = 64,
			cpt1_code = 65,
			cpt6_mod = 66,
			cpt5_mod = 67,
			cpt4_mod = 68,
			cpt3_mod = 69,
			cpt2_mod = 70,
			cpt1_mod = 71,
			cpt6_edatey = 84,
			cpt6_edated = 85,
			cpt6_edatem = 86,
			cpt5_edatey = 87,
			cpt5_edated = 88,
			cpt5_edatem = 89,
			cpt4_edatey = 90,
			cpt4_edated = 91,
			cpt4_edatem = 92,
			cpt3_edatey = 93,
			cpt3_edated = 94,
			cpt3_edatem = 95,
			cpt2_edatey = 96,
			cpt2_edated = 97,
			cpt2_edatem = 98,
			cpt1_edatey = 99,
			cpt1_edated = 100,
			cpt1_edatem = 101,
			cpt6_sdatey = 102,
			cpt6_sdated = 103,
			cpt6_sdatem = 104,
			cpt5_sdatey = 105,
			cpt5_sdated = 106,
			cpt5_sdatem = 107,
			cpt4_sdatey = 108,
			cpt4_sdated = 109,
			cpt4_sdatem = 110,
			cpt3_sdatey = 111,
			cpt3_sdated = 112,
			cpt3_sdatem = 113,
			cpt2_sdatey = 114,
			cpt2_sdated = 115,
			cpt2_sdatem = 116,
			cpt1_sdatey = 117,
			cpt1_sdated = 118,
			cpt1_sdatem = 119,
			total_charge_cent = 124,
			total_charge_dollar = 125,
			authorization	= 126,
			diagD = 131,
			diagC = 132,
			diagB = 133,
			diagA = 134,
			ref_misc_text = 137,
			ref_name_text = 138,
			sec_ins_plan = 160,
			ins_plan = 162,
			ins_doby = 164,
			ins_dobd = 165,
			ins_dobm = 166,
			pat_bdayy = 167,
			pat_bdayd = 168,
			pat_bdaym = 169,
			ins_pg = 171,
			ins_zip = 172,
			ins_state = 174,
			ins_city = 175,
			ins_addr = 176,
			sec_ins_name = 177,
			sec_ins_pg = 178,
			pat_zip = 181,
			pat_state = 182,
			pat_city = 183,
			pat_addr = 184,
			ins_name = 185,
			pat_name = 186,
			ins_id = 187,
			sec_ins_off = 195,
			sec_ins_on = 196,
			ins_genderf = 197,
			ins_genderm = 198,
			relationship_other = 213,
			relationship_spouse = 214,
			relationship_child = 215,
			relationship_self = 216,
			genderf = 217,
			genderm = 218,
			type_other = 219,
			type_feca = 220,
			type_group = 221,
			type_champ = 222,
			type_tri = 223,
			type_medicaid = 224,
			type_medicare = 225,
			ref_npi = 234,
			box33_ph_phone = 235,
			box33_ph_area = 236,
			cpt1_ptr = 237,
			cpt2_ptr = 238,
			cpt3_ptr = 239,
			cpt4_ptr = 240,
			cpt5_ptr = 241,
			cpt6_ptr = 242,
			cpt1_mod2 = 243,
			cpt2_mod2 = 244,
			cpt3_mod2 = 245,
			cpt4_mod2 = 246,
			cpt5_mod2 = 247,
			cpt6_mod2 = 248,
			cpt1_mod3 = 249,
			cpt2_mod3 = 250,
			cpt3_mod3 = 251,
			cpt4_mod3 = 252,
			cpt5_mod3 = 253,
			cpt6_mod3 = 254,
			ref_misc_id = 255,

			cpt7_sdatem = 275,
			cpt7_sdated = 276,
			cpt7_sdatey = 277,
			cpt7_edatem = 278,
			cpt7_edated = 279,
			cpt7_edatey = 280,
			cpt7_code = 283,
			cpt7_mod = 284,
			cpt7_mod2 = 285,
			cpt7_mod3 = 286,
			cpt7_mod4 = 287,
			cpt7_ptr = 288,
			cpt7_charge_dollar = 289,
			cpt7_charge_cents = 290,
			cpt7_npi = 296,

			cpt8_sdatem = 298,
			cpt8_sdated = 299,
			cpt8_sdatey = 300,
			cpt8_edatem = 301,
			cpt8_edated = 302,
			cpt8_edatey = 303,
			cpt8_code = 306,
			cpt8_mod = 307,
			cpt8_mod2 = 308,
			cpt8_mod3 = 309,
			cpt8_mod4 = 310,
			cpt8_ptr = 311,
			cpt8_charge_dollar = 312,
			cpt8_charge_cents = 313,

			/// <summary>
			/// These values are above 1000, so setXML stores them under n followed by the value
			/// minus 1000 rather than under the plain number.
			/// </summary>
			diagE = 10004,
			diagF = 10005,
			diagG = 10006,
			diagH = 10007,

			ref_name_id = 10015
		}

		/// <summary>
		/// Selects how convertODates qualifies the order dates and which pointer style convert
		/// writes. getVersion returns v5010 for a missing or unrecognised version key.
		/// </summary>
		public enum version { v5010 = 0, v0212 = 1 };

		public HCFA_data()
		{
		}

		/// <summary>
		/// Copies the identifiers and raw xml, then pulls the professional referral id out of the
		/// xml. The static debug flag is reset here for all instances.
		/// </summary>
		public HCFA_data(int _invoiceid, int _insid, DateTime? _day, string _xml, bool _batch, int empid, int _locid) : this()
		{
			invoiceid = _invoiceid;
			locid = _locid;
			insid = _insid;
			day = _day;
			xml = _xml;
			batch = _batch;
			this.empid = empid;
			getFromXml();
			debug = NORMETOAdmin.getDebugVal() > 3;
		}

		public object Clone()
		{
			// MemberwiseClone is shallow, so the copy shares the cached arrays and objects. The
			// xml string is immutable, though, so later setter calls on either instance change
			// only that instance's xml.
			return this.MemberwiseClone();
		}

		private static void Output(string s)
		{
			// Called only behind the debug flag in this class, to trace which source a default was
			// loaded from.
			normeto.opti.utilities.Logger.Write(s);
		}

		public void getFromXml()
		{
			// Zero or a negative value leaves profRefrlId null, so callers can test HasValue
			// instead of comparing with zero.
			long refId = getLongFromXML(xml, "prof_refrl_id");
			if(refId > 0)
				profRefrlId = refId;
			else
				profRefrlId = null;
		}

		public void setXml()
		{
			if(xml == null)
				xml = "";
			// With no referral, an empty string is written under prof_refrl_id. getFromXml reads
			// that back as null again.
			string refId = "";
			if(profRefrlId.HasValue)
				refId = profRefrlId.Value.ToString();
			xml = updateXML(xml, "prof_refrl_id", refId);
		}

		private void loadDefaults(NORMETOAdmin admin, Company c)
		{
			// Builds the structured claim from database records instead of form fields, writing
			// each piece through the property setters into xml. Order matters: Services must be
			// set before AmountPatientPaid and TotalClaimAmount, because getInsLines is what fills
			// copay and total.
			if(debug)
				Output("loading defaults");
			List<AuditLog_RecordAction.AddWrapper> invalw = null;
			// Loads the invoice with its transactions. When auditing is on, the returned audit
			// wrappers are logged as a copy into the claim data.
			Invoice inv = admin.getInvoiceWithTrans(invoiceid, out invalw);
			if(AuditLog_Status.auditLogIsEnabled())
				AuditLog_RecordAction.convertAndAdd2(invalw, NORMETOAdmin.DataActionType.Copy, "Copying", "details into HCFA data");
			Claim = new InsClaim();
			// Takes a fresh control number from the admin, replacing any number already stored in
			// xml.
			ClaimControlNumber = admin.getNextUniqueControlID();
			Insurance insu = admin.getInsurance(insid);
			Biller = getInsBiller(c);
			// The tax id comes from the company for the invoice's location, unless the
			// claims-provider employee (reached by following claimsProvider links) has a tax id of
			// its own.
			string taxid = c.getTaxID(inv.locid);
			Employee emp = getEmployeeUsingClaimsProviderIfAvailable(empid);
			if(emp != null && !string.IsNullOrEmpty(emp.taxid))
				taxid = emp.taxid;
			string taxtype;
			string taxnum;
			// A leading asterisk marks an SSN-style id. For example, "*123456789" becomes type SY
			// with number 123456789; anything else is type EI with the text unchanged.
			if(taxid.StartsWith("*"))
			{
				taxtype = "SY";
				taxnum = taxid.Substring(1);
			}
			else
			{
				taxtype = "EI";
				taxnum = taxid;
			}
			// Only the billing provider and the service facility are set here. Both get the tax
			// reference built above as their first reference.
			Providers = new InsProvider[] { getBillingProvider(c, insu, new SelectableItem(taxtype, taxnum)), getServiceFacility(c, insu, new SelectableItem(taxtype, taxnum)) };
			Claim.AcceptAssignment = "A";
			Claim.AuthAssignment = "Y";
			AuditLog_RecordAction.AddWrapper patalw = null;
			normeto.libs.Patient pat = admin.getPatientFromInvoice(invoiceid, out patalw);
			this.Patient = getInsPatient(pat);
			Subscribers = getInsured(pat);
			this.Services = getInsLines(inv, insid);
			Claim.AmountPatientPaid = NORMETOAdmin.displayMoney(copay, false);
			Claim.TotalClaimAmount = NORMETOAdmin.displayMoney(total, false);
			ICD9DiagCodes = getICD9Codes(inv);
			// A location-specific prefix wins over the company-wide one. The EA reference is the
			// prefix followed by the account id, so prefix AB and account 42 give AB42.
			string acctprefix = Company.getLocVal(c.ansiLocPrefix, locid);
			if(string.IsNullOrEmpty(acctprefix))
				acctprefix = c.ansiprefix;
			Claim.ClaimReference = new SelectableItem[] { new SelectableItem("EA", acctprefix + acctid.ToString()) };
			Claim.AccidentState = string.Empty;
			Claim.OrderDates = new SelectableObject[0];
			Claim.ReasonForNewContacts = new string[0];
			Claim.ReasonForNewFrames = new string[0];
			Claim.ReasonForNewLenses = new string[0];
			Claim.EPSDT = string.Empty;
			Claim.Release = "Y";
		}

		public version getVersion()
		{
			// Only an exact v0212 value selects that version; null, empty or any other text gives
			// v5010.
			string v = getStrFromXML(xml, "version");
			if(v != null && v.Equals(version.v0212.ToString()))
				return version.v0212;
			return version.v5010;
		}

		public static string getName(normeto.libs.Patient patient, bool noCommaBetweenFirstAndMI)
		{
			// Formats the name as Last Suffix, First, Middle. Empty parts are skipped, but the
			// comma after the last-name part is always written, and Trim strips the trailing
			// space. With parts L, Jr, F and M the result is "L Jr, F, M", or "L Jr, F M" when
			// noCommaBetweenFirstAndMI is true. All parts empty gives ",".
			StringBuilder sb = new StringBuilder();
			if(!string.IsNullOrEmpty(patient.patient_last_name))
				sb.Append(patient.patient_last_name);
			if(!string.IsNullOrEmpty(patient.patient_suffix))
				sb.Append(' ').Append(patient.patient_suffix);
			sb.Append(',').Append(' ');
			if(!string.IsNullOrEmpty(patient.patient_first_name))
				sb.Append(patient.patient_first_name);
			if(!string.IsNullOrEmpty(patient.patient_middle_name))
			{
				if(!noCommaBetweenFirstAndMI)
					sb.Append(',');
				sb.Append(' ').Append(patient.patient_middle_name);
			}
			return sb.ToString().Trim();
		}

		public virtual readyStatus getReady()
		{
			// Field 269 holds the numeric ready state and is cast straight to readyStatus. A
			// stored value outside 0-2 becomes an undefined member, which getClaimStatus reports
			// as Unknown.
			return (readyStatus)getIntFromXML(xml, "269");
		}

		public int ClaimControlNumber
		{
			// Reading can change the object. When neither ccn nor the xClaimControlNumber key
			// gives a non-zero number, a new id is taken from the admin and written into xml
			// through the setter.
			get
			{
				if(ccn == 0)
				{
					try
					{
						// A missing or non-numeric stored value throws here and is swallowed. ccn
						// stays zero, so the next step allocates a number.
						ccn = int.Parse(getStrFromXML(xml, "xClaimControlNumber"));
					}
					catch(Exception)
					{
					}
				}
				if(ccn == 0)
					ClaimControlNumber = Admin.getNextUniqueControlID();
				return ccn;
			}
			set
			{
				ccn = value;
				xml = updateXML(xml, "xClaimControlNumber", ccn.ToString());
			}
		}
		
		public InsClaim Claim
		{
			// Uses the serialized xClaim copy when present. Otherwise it derives the claim from
			// the form fields and appends its serialization to xml, so later reads deserialize
			// that copy instead of deriving again.
			get
			{
				string tmp = NORMETOAdmin.notNull(getStrFromXML(xml, "xClaim"));
				if(!string.IsNullOrEmpty(tmp))
				{
					c = Deserialize<InsClaim>(tmp);
				}
				else
				{
					c = new InsClaim();
					c.AccidentCodes = convertAccidentCodes(xml);
					c.AccidentState = NORMETOAdmin.notNull(getStrFromXML(xml, "170"));
					// Box 190 checked means assignment accepted (A); unchecked gives C.
					if(getBoolFromXML(xml, "190"))
						c.AcceptAssignment = "A";
					else
						c.AcceptAssignment = "C";

					// Key n16 holds the diagnosis code set. Only the text 9 selects ICD-9; every
					// other value selects ICD-10.
					string diagType = getStrFromXML(xml, "n16", true);
					if(diagType.Equals("9"))
						c.DiagType = DiagCode.diagType.icd9;
					else
						c.DiagType = DiagCode.diagType.icd10;

					c.AuthAssignment = bool2String(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)HCFA_data.hcfa_fields.ins_sig).ToString()))); //Insured Authorized Signature
					c.Release = bool2String(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)HCFA_data.hcfa_fields.pat_sig).ToString()))); //Patient Authorized Signature
					// Dollars and cents are joined with a dot: 125 and 50 give 125.50. When both
					// boxes are missing the result is just a dot.
					c.TotalClaimAmount = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)HCFA_data.hcfa_fields.total_charge_dollar).ToString())) + "." + NORMETOAdmin.notNull(getStrFromXML(xml, ((int)HCFA_data.hcfa_fields.total_charge_cent).ToString()));

					// Fields 123 and 122 are the dollar and cent parts of the amount the patient
					// paid, joined the same way.
					c.AmountPatientPaid = NORMETOAdmin.notNull(getStrFromXML(xml, "123")) + "." + NORMETOAdmin.notNull(getStrFromXML(xml, "122"));
					c.OrderDates = convertODates(xml);
					c.Notes = getStrFromXML(xml, "5");
					c.ReasonForNewLenses = new string[0];
					c.ReasonForNewContacts = new string[0];
					c.ReasonForNewFrames = new string[0];
					// Text in any of fields 42 to 47 sets EPSDT to ST. Otherwise EPSDT keeps
					// InsClaim's default.
					if(!string.IsNullOrEmpty(getStrFromXML(xml, "47")) || !string.IsNullOrEmpty(getStrFromXML(xml, "46")) || !string.IsNullOrEmpty(getStrFromXML(xml, "45")) ||
						!string.IsNullOrEmpty(getStrFromXML(xml, "44")) || !string.IsNullOrEmpty(getStrFromXML(xml, "43")) || !string.IsNullOrEmpty(getStrFromXML(xml, "42")))
						c.EPSDT = "ST";
					Company comp = normeto.libs.NORMETOAdmin.Admin.getComp();
					c.ClaimReference = convertClaimRefs(xml, comp);
					string hcfa_22 = getStrFromXML(xml, "130");
					// Only the first character of field 130 becomes the submission code.
					if(!string.IsNullOrEmpty(hcfa_22) && hcfa_22.Length > 0)
						c.SubmissionCode = hcfa_22.Substring(0, 1);
					Insurance ins = getInsurance();
					// An insurance flagged to ignore that box forces submission code 1, whatever
					// the form says.
					if(ins != null && ins.getBoolValue(locid, Insurance.ifields.ignore_hcfa_22))
						c.SubmissionCode = "1";

					// Appending makes later reads take the deserialize branch above.
					this.xml += makexml(Serialize(c), "xClaim");
				}
				return c;
			}
			set
			{
				c = value as InsClaim;
				string serialized = XmlSerializeToString(c);
				this.xml = updateXML(this.xml, "xClaim", serialized);
			}
		}

		public Insurance getInsurance()
		{
			if(_insurance == null)
				_insurance = normeto.libs.NORMETOAdmin.Admin.getInsurance(insid);
			return _insurance;
		}

		public InsProvider[] Providers
		{
			// Unlike Claim, the derived list is not written back to xml. Each read without
			// xProviders rebuilds it and repeats every lookup.
			get
			{
				string tmp = NORMETOAdmin.notNull(getStrFromXML(xml, "xProviders"));
				if(!string.IsNullOrEmpty(tmp))
				{
					List<InsProvider> iprovs = NORMETOAdmin.Deserialize<List<InsProvider>>(tmp);
					p = iprovs.ToArray();
					return p;
				}
				else
				{
                    // The rendering employee is matched from the NPIs on the service lines,
                    // falling back to the invoice's employee.
                    Employee e = getRenderingProviderFromForm();
                    Company comp = NORMETOAdmin.Admin.getComp();
					Insurance insu = getInsurance();

					// No tax item is passed in, so the billing provider's tax id comes only from
					// the form or the insurance settings.
					InsProvider bilp = getBillingProvider(comp, insu, null);

					//EDI Guide indicates the Org ID of the Service Facility the claim is billed for must be in one of the reference ids of the Billing Provider
					bool oidFound = false;
					foreach(SelectableItem q in bilp.References)
						if("XX".Equals(q.Code))
						{
							oidFound = true;
							break;
						}
					if(!oidFound) //add ORGANIZATION ID reference into the BIL provider
					{
						List<SelectableItem> references = new List<SelectableItem>(bilp.References);
						references.Add(new SelectableItem("XX", e.npi)); //xx is organization id
						bilp.References = references.ToArray();
					}

					InsProvider facp = getServiceFacility(comp, insu, null);
					InsProvider rendp = getRenderingProvider(comp, e, null);
					// A referring provider is built only when box 17's name text (field 138) is
					// filled.
					InsProvider refp = null;
					{
						string tmpRef = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.ref_name_text).ToString()));
						if(!string.IsNullOrEmpty(tmpRef))
						{
							refp = getReferringProvider();
						}
					}
					// Resulting order: billing, then referring, then rendering, service facility
					// and pay-to. Each of the last three is added only when it differs from the
					// billing provider in the way tested below.
					List<InsProvider> ips = new List<InsProvider>();
					ips.Add(bilp);
					if(refp != null)
						ips.Add(refp);
					
					// When billing and rendering refer to the same person, only the billing entry
					// is kept. It takes the rendering side's taxonomy and signature flag wherever
					// the two differ.
					if(!bilp.RefersToSamePerson(rendp))
					{
						ips.Add(rendp);
					}
					else //we need to copy the same data from one to the other if one is missing the data
					{
						if(!NORMETOAdmin.areEqual(bilp.TaxonomyCode, rendp.TaxonomyCode))
							bilp.TaxonomyCode = rendp.TaxonomyCode;
						if(!NORMETOAdmin.areEqual(bilp.SigOnFile, rendp.SigOnFile))
							bilp.SigOnFile = rendp.SigOnFile;
					}
					// The facility is listed only when its address differs from the billing
					// address.
					if(!NORMETOAdmin.areEqual(bilp.Address, facp.Address))
						ips.Add(facp);

					// A pay-to entry (type PT) is added when the company has a location-specific
					// address with a street or city that differs from the billing address. The
					// location used is Admin.locid, not this claim's locid.
					InsAddress tmpadr = comp.getLocSpecANSIInsAddress(Admin.locid);
					if(!string.IsNullOrEmpty(tmpadr.Street1) || !string.IsNullOrEmpty(tmpadr.City))
						if(!NORMETOAdmin.areEqual(bilp.Address, tmpadr))
						{
							InsProvider payp = new InsProvider();
							payp.Type = "PT";
							payp.Address = tmpadr;
							ips.Add(payp);
						}
					return ips.ToArray();
				}
			}
			set
			{
				// p takes the new value even if serialization fails. In that case the error is
				// shown in a message box and xml is left unchanged.
				p = value;
				List<InsProvider> ips = new List<InsProvider>(p);
				try
				{
					string serialized = XmlSerializeToString(ips);
					this.xml = updateXML(this.xml, "xProviders", serialized);
				}
				catch(Exception e)
				{
					MessageBox.Show(e.Message + Environment.NewLine + (e.InnerException == null ? string.Empty : e.InnerException.Message));
				}
			}
		}

        private static Employee getEmployeeUsingClaimsProviderIfAvailable(int empid)
        {
            // Follows each employee's claimsProvider link until reaching one whose link is zero,
            // and returns that last employee. Returns null as soon as an id in the chain is not
            // found.
            Employee inv1PartLoadedEmp = NORMETOAdmin.Admin.getEmployee(empid);
            if (inv1PartLoadedEmp == null) return null;
            if (inv1PartLoadedEmp.claimsProvider == 0) return inv1PartLoadedEmp;
            return getEmployeeUsingClaimsProviderIfAvailable(inv1PartLoadedEmp.claimsProvider);
        }

        private Employee getRenderingProviderFromForm()
        {
            string renderingNPI = getValue(((int)hcfa_fields.cpt1_npi).ToString());
            if (string.IsNullOrEmpty(renderingNPI)) renderingNPI = getValue(((int)hcfa_fields.cpt2_npi).ToString());
            if (string.IsNullOrEmpty(renderingNPI)) renderingNPI = getValue(((int)hcfa_fields.cpt3_npi).ToString());
            if (string.IsNullOrEmpty(renderingNPI)) renderingNPI = getValue(((int)hcfa_fields.cpt4_npi).ToString());
            if (string.IsNullOrEmpty(renderingNPI)) renderingNPI = getValue(((int)hcfa_fields.cpt5_npi).ToString());
            if (string.IsNullOrEmpty(renderingNPI)) renderingNPI = getValue(((int)hcfa_fields.cpt6_npi).ToString());
            Employee inv1PartLoadedEmp = getEmployeeUsingClaimsProviderIfAvailable(empid);
            if (string.Equals(inv1PartLoadedEmp.npi, renderingNPI) || string.IsNullOrEmpty(renderingNPI))
            {
                return inv1PartLoadedEmp;
            }
            Employee[] allEmps = normeto.libs.NORMETOAdmin.Admin.getAllEmps(false);
            foreach(Employee e in allEmps)
                if(e.active && string.Equals(e.npi, renderingNPI))
                    return e;

            foreach (Employee e in allEmps)            
                if (string.Equals(e.npi, renderingNPI))
                    return e; 

            return inv1PartLoadedEmp;
        }

        public InsBiller Biller
		{
			get
			{	
				// Each read rebuilds the biller from the form's box 33 fields and stores it
				// through the setter. xBiller is therefore refreshed on every read, and a value
				// assigned earlier is replaced.
				Biller = convertInsBiller(xml);
				return b;
			}
			set
			{
				b = value;
				string serialized = XmlSerializeToString(b);
				this.xml = updateXML(this.xml, "xBiller", serialized);
			}
		}

		public InsSubscriber[] Subscribers
		{
			get
			{
				// Without a cached copy, subscribers are derived by convertInsured, and that
				// result is not stored.
				string tmp = NORMETOAdmin.notNull(getStrFromXML(xml, "xSubscribers"));
				if(!string.IsNullOrEmpty(tmp))
				{
					List<InsSubscriber> isubs = NORMETOAdmin.Deserialize<List<InsSubscriber>>(tmp);
					s = isubs.ToArray();
				}
				else
					s = convertInsured(xml);
				return s;
			}
			set
			{
				s = value;
				List<InsSubscriber> isubs = new List<InsSubscriber>(s);
				string serialized;
				try
				{
					// A serialization failure stores an empty string, which makes the next read
					// fall back to convertInsured.
					serialized = XmlSerializeToString(isubs);
				}
				catch(Exception)
				{
					serialized = string.Empty;
				}
				this.xml = updateXML(this.xml, "xSubscribers", serialized);
			}
		}

		public InsPatient Patient
		{
			get
			{
				// Without a cached xPatient, demographics come from the form fields. References
				// (the SSN item) are then taken from the patient record for acctid, when that
				// record exists.
				string tmp = NORMETOAdmin.notNull(getStrFromXML(xml, "xPatient"));
				if(!string.IsNullOrEmpty(tmp))
					pt = Deserialize<InsPatient>(tmp);
				else
				{
					pt = convertInsPatient(xml);
					AuditLog_RecordAction.AddWrapper tmpalw = null;
					normeto.libs.Patient _p = normeto.libs.NORMETOAdmin.Admin.getPatient(acctid, out tmpalw);
					if(_p != null)
					{
						InsPatient tmpipt = getInsPatient(_p);
						pt.References = tmpipt.References;
					}
				}
				return pt;
			}
			set
			{
				pt = value;
				string serialized;
				try
				{
					// As with Subscribers, a failed serialization stores an empty string, so the
					// next read derives the patient again.
					serialized = XmlSerializeToString(pt);
				}
				catch(Exception)
				{
					serialized = string.Empty;
				}
				this.xml = updateXML(this.xml, "xPatient", serialized);
			}
		}
		public string[] ICD9DiagCodes
		{
			get
			{
				// The derived list comes from convertDiags: boxes A-D, then keys n4-n11, with
				// empties and repeats skipped.
				string tmp = NORMETOAdmin.notNull(getStrFromXML(xml, "xICD9DiagCodes"));
				if(!string.IsNullOrEmpty(tmp))
				{
					List<string> _dc = NORMETOAdmin.Deserialize<List<string>>(tmp);
					dc = _dc.ToArray();
				}
				else
					dc = convertDiags(xml);
				return dc;
			}
			set
			{
				dc = value;
				List<string> ldc = new List<string>(dc);
				string serialized = XmlSerializeToString(ldc);
				this.xml = updateXML(this.xml, "xICD9DiagCodes", serialized);
			}
		}

		public InsLineOfService[] Services
		{
			get
			{
				// The derived lines come from convertInsLines, which also loads the invoice to
				// attach payments from earlier EOBs.
				string tmp = NORMETOAdmin.notNull(getStrFromXML(xml, "xServices"));
				if(!string.IsNullOrEmpty(tmp))
				{
					List<InsLineOfService> ins = NORMETOAdmin.Deserialize<List<InsLineOfService>>(tmp);
					svc = ins.ToArray();
				}
				else
				{
					InsLineOfService[] _svc = this.convertInsLines(xml);
					svc = _svc;
				}
				return svc;
			}
			set
			{
				svc = value;
				List<InsLineOfService> lss = new List<InsLineOfService>(svc);
				string serialized = XmlSerializeToString(lss);
				this.xml = updateXML(this.xml, "xServices", serialized);
			}
		}

		public void regenerate()
		{
			// Deletes every cached serialized object, so the next read of each property rebuilds
			// it from the form fields. xBiller and xClaimControlNumber are left in place.
			this.xml = removeXML(this.xml, "xServices");
			this.xml = removeXML(this.xml, "xICD9DiagCodes");
			this.xml = removeXML(this.xml, "xPatient");
			this.xml = removeXML(this.xml, "xSubscribers");
			this.xml = removeXML(this.xml, "xProviders");
			this.xml = removeXML(this.xml, "xClaim");
		}

		private InsProvider getBillingProvider(Company c, Insurance insu, SelectableItem s)
		{
			// Box 191 is tested after 192, so EI wins when both are checked. With neither checked,
			// the type stays empty unless the static overload takes one from the insurance
			// settings.
			string taxtype = string.Empty;
			if(getBoolFromXML(xml, "192"))
				taxtype = "SY";
			if(getBoolFromXML(xml, "191"))
				taxtype = "EI";
			return getBillingProvider(locid, getStrFromXML(xml, ((int)hcfa_fields.box33_address).ToString()), getBoolFromXML(xml, "group"), getStrFromXML(xml, "128"), taxtype, empid, getStrFromXML(xml, "16"), getStrFromXML(xml, "17"), c, insu, s);
		}

		public static InsProvider getBillingProvider(int locid, string addrss, bool group, string taxid, string taxtype, int empid, string billerNPI, string formBox33b, Company c, Insurance insu, SelectableItem s)
		{
			// Builds the billing provider (type BI) in layers. It starts from the company address,
			// then uses the form's box 33 text or the insurance's hcfa_33 value, whose first line
			// is the provider name. References are gathered in order: the passed-in tax item, the
			// XX NPI, a ZZ taxonomy, then the tax id. Later items repeating an earlier code are
			// dropped.
			if(debug)
				Output("loading billing provider");

            Employee inv1Prt1LoadedEmp = getEmployeeUsingClaimsProviderIfAvailable(empid);

            InsProvider p = new InsProvider();

			if(c != null) //Retrieve base provider info from the Company
			{
				if(!string.IsNullOrEmpty(c.address))
				{
					InsAddress insadr = parseAddress(c.address.Trim());
					p.Address = insadr;
				}
			}

			if(insu != null)
			{
				if(string.IsNullOrEmpty(addrss)) //does the invoice have an override for this? No, Insurance record has the address.
				{
					if(debug)
						Output("loading address from Admin->Insurance");
					addrss = insu.getInsValue(locid, Insurance.ifields.hcfa_33);
				}
				// The first address line is really the name. For a group it becomes Last
				// unchanged. Otherwise it is split as last-comma-first when it contains a comma,
				// or as first-middle-last when it does not. Street2 then moves up into Street1.
				if(!string.IsNullOrEmpty(addrss))
				{
					p.Address = parseAddress(addrss);
					if(group)
						p.Name.Last = p.Address.Street1;
					else if(p.Address.Street1 != null)
					{
						if(p.Address.Street1.Contains(","))
							p.Name = parseName(p.Address.Street1, NameSplitOption.LastCommaFirstMiddleCommaSuffix);
						else
							p.Name = parseName(p.Address.Street1, NameSplitOption.PreFirstMiddleLastSuffix);
					}
					p.Address.Street1 = p.Address.Street2;
					p.Address.Street2 = string.Empty;
				}
				else if(debug)
					Output("loading address from Admin->Company");
			}
			else
			{
				// Without an insurance, the company name is the billing name, and an address line
				// repeating that name is dropped.
				p.Name.Last = c.name;
				if(NORMETOAdmin.areEqual(p.Address.Street1, p.Name.Last))
				{
					p.Address.Street1 = p.Address.Street2;
					p.Address.Street2 = string.Empty;
				}
			}

			List<SelectableItem> sis = new List<SelectableItem>();
			if(s != null)
				sis.Add(s);
			if(insu != null)
			{
				// NPI precedence: form field 16, then the insurance's hcfa_pin, then the NPI of
				// the employee reached through claimsProvider links.
				if(string.IsNullOrEmpty(billerNPI))
					billerNPI = insu.getInsValue(locid, Insurance.ifields.hcfa_pin);
				if(string.IsNullOrEmpty(billerNPI))
					billerNPI = inv1Prt1LoadedEmp.npi;
				if(!string.IsNullOrEmpty(billerNPI))
					sis.Add(new SelectableItem("XX", billerNPI));

				string grp = insu.getInsValue(locid, Insurance.ifields.hcfa_grp);

				// A non-empty hcfa_grp template becomes the ZZ reference. A leading ZZ is dropped
				// and the placeholders are filled, so ZZ[taxonomy] with employee taxonomy T gives
				// T.
				if(!string.IsNullOrEmpty(grp))
				{
					if(grp.StartsWith("ZZ"))
						grp = grp.Substring("ZZ".Length);
					if(grp.Contains("[taxonomy]"))
                        grp = grp.Replace("[taxonomy]", (getEmployeeUsingClaimsProviderIfAvailable(empid).taxonomy));
                    // [grouptax] goes through one-argument convert2Group, which returns the same
                    // constant whatever the taxonomy. It reads the employee directly rather than
                    // through claimsProvider links.
                    if (grp.Contains("[grouptax]"))
                        grp = grp.Replace("[grouptax]", convert2Group(Admin.getEmployee(empid).taxonomy));
					if(grp.Contains("[other1]"))
                        grp = grp.Replace("[other1]", (getEmployeeUsingClaimsProviderIfAvailable(empid).other1));
					if(grp.Contains("[other2]"))
                        grp = grp.Replace("[other2]", (getEmployeeUsingClaimsProviderIfAvailable(empid).other2));
                    sis.Add(new SelectableItem("ZZ", grp));
				}
				else
				{
					// Without hcfa_grp, a ZZ item is added only when hcfa_24i is exactly ZZ. Its
					// value is the box 33b text (field 17, passed in by the instance overload) or
					// a fixed default code.
					string provtype = insu.getInsValue(locid, Insurance.ifields.hcfa_24i);
					if(!string.IsNullOrEmpty(provtype) && "ZZ".Equals(provtype)) //we only work with ZZ
					{ //val + ZZ means make it ZZ value
						grp = formBox33b;
						if(string.IsNullOrEmpty(grp))
							grp = "152W00000X";
						if(grp.StartsWith(provtype))
							grp = grp.Substring(provtype.Length);
						sis.Add(new SelectableItem(provtype, grp));
					}
				}
			}
			// With no tax id on the form, the insurance's hcfa_25 settings supply it and its type;
			// the SSN flag is checked after the EIN flag, so it wins. The company tax id for the
			// location is the last fallback, always typed EI.
			if(string.IsNullOrEmpty(taxid))
			{
				taxid = insu.getInsValue(locid, Insurance.ifields.hcfa_25_id);
				if(insu.getInsValue(locid, Insurance.ifields.hcfa_25_ein) == "1")
					taxtype = "EI";
				if(insu.getInsValue(locid, Insurance.ifields.hcfa_25_ssn) == "1")
					taxtype = "SY";
				if(string.IsNullOrEmpty(taxid))
				{
					taxid = c.getTaxID(locid);
					taxtype = "EI";
				}
			}
			if(!string.IsNullOrEmpty(taxid))
				sis.Add(new SelectableItem(taxtype, NORMETOAdmin.formatRemoveNonDigits(taxid)));

			// removeDuplicates edits sis in place, so the later assignment from sis carries the
			// same deduplicated items.
			p.References = removeDuplicates(sis).ToArray();


			p.Type = "BI";
			p.References = sis.ToArray();
			
			return p;
		}
		public static 	List<SelectableItem> removeDuplicates(List<SelectableItem> refs)
		{
			// Keeps the first item for each Code and removes the later ones from the list passed
			// in, which is also returned. XX a, EI b, XX c leaves XX a, EI b. Looping over a
			// ToArray copy is what allows removing from refs during the loop.
			List<string> specs = new List<string>();
			foreach(SelectableItem si in refs.ToArray())
				if(!specs.Contains(si.Code))
					specs.Add(si.Code);
				else
					refs.Remove(si);
			return refs;
		}

		private InsProvider getRenderingProvider(Company comp, Employee e, SelectableItem s)
		{
			// Signature on file is true when the rendering name box (field 2) has text.
			return getRenderingProvider(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.rend_name).ToString())), comp, e, s);
		}
		public static InsProvider getRenderingProvider(bool sigonfile, Company comp, Employee e, SelectableItem s)
		{
			// Builds the rendering provider (type 82). It uses the company address unless the
			// employee has a city, in which case the employee's own address replaces it.
			// References are the XX NPI, the passed item and a ZZ taxonomy with a fixed fallback
			// code, deduplicated by code.
			InsProvider p = new InsProvider();
			p.Address = parseAddress(comp.address.Trim());
			if(!string.IsNullOrEmpty(e.city))
			{
				p.Address.City = e.city;
				p.Address.State = e.state;
				p.Address.Street1 = e.address;
				p.Address.Street2 = string.Empty;
				p.Address.Zip = e.zip;
			}
			p.Name.Last = e.last;
			p.Name.First = e.first;
			p.Name.Middle = string.Empty;
			List<SelectableItem> sis = new List<SelectableItem>();
			if(!string.IsNullOrEmpty(e.npi))
				sis.Add(new SelectableItem("XX", e.npi));
			if(s != null)
				sis.Add(s);

			p.SigOnFile = sigonfile;
			if(!string.IsNullOrEmpty(e.taxonomy))
				sis.Add(new SelectableItem("ZZ", e.taxonomy));
			else
				sis.Add(new SelectableItem("ZZ", "152W00000X"));

			p.Type = "82";

			p.References = removeDuplicates(sis).ToArray();
			return p;
		}

		private InsProvider getServiceFacility(Company comp, Insurance insu, SelectableItem s)
		{
			// Field 15 holds the facility address text and field 233 its NPI.
			string address = NORMETOAdmin.notNull(getStrFromXML(xml, "15"));
			string facNPI = NORMETOAdmin.notNull(getStrFromXML(xml, "233"));
			return getServiceFacility(locid, address, facNPI, comp, insu, s);
		}
		public static InsProvider getServiceFacility(int locid, string hcfa_32, string npi, Company comp, Insurance insu, SelectableItem s)
		{
			// Address precedence: the form text, then the insurance's hcfa_32, then the company
			// address; the value _ keeps the company address. As with billing, the first parsed
			// line becomes the facility name, falling back to the company name when empty (type
			// 77).
			InsProvider p = new InsProvider();
			List<SelectableItem> sis = new List<SelectableItem>();

			p.Address = NORMETOAdmin.parseAddress(comp.address.Trim());
			if(string.IsNullOrEmpty(hcfa_32) && insu != null)
				hcfa_32 = insu.getInsValue(locid, Insurance.ifields.hcfa_32);
			if(string.IsNullOrEmpty(npi) && insu != null)
				npi = insu.getInsValue(locid, Insurance.ifields.hcfa_32a);
			if(!string.IsNullOrEmpty(hcfa_32) && !hcfa_32.Equals("_"))
				p.Address = NORMETOAdmin.parseAddress(hcfa_32);

			if(!string.IsNullOrEmpty(npi))
				sis.Add(new SelectableItem("XX", npi));

			p.Name.Last = p.Address.Street1;
			p.Address.Street1 = p.Address.Street2;
			p.Address.Street2 = string.Empty;
			if(string.IsNullOrEmpty(p.Name.Last))
				p.Name.Last = comp.name;

			if(s != null)
				sis.Add(s);
			p.Type = "77";
			p.References = sis.ToArray();

			return p;
		}

		private InsProvider getReferringProvider()
		{
			// Reads box 17's name (field 138), the referring NPI (field 234) and the qualifier key
			// n15.
			string box17 = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)HCFA_data.hcfa_fields.ref_name_text).ToString()));
			string npi = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.ref_npi).ToString()));
			string type = NORMETOAdmin.notNull(getStrFromXML(xml, "n15"));
			return getReferringProvider(box17, npi, type);
		}

		public static InsProvider getReferringProvider(string box17, string npi, string type)
		{
			// Looks up the box 17 name or the NPI in the professional referral list (row 6 of the
			// patient defaults) to fill name and address. Without a match, only the name split
			// from box 17 is used, and the address stays as InsProvider created it.
			InsProvider p = new InsProvider();

			List<SelectableItem> sis = new List<SelectableItem>();
			if(!string.IsNullOrEmpty(npi))
				sis.Add(new SelectableItem("XX", npi));

			p.Type = type;
			// An empty qualifier defaults to DN.
			if(string.IsNullOrEmpty(p.Type))
				p.Type = "DN";
			p.References = sis.ToArray();
			
			string[][] _proref = normeto.libs.NORMETOAdmin.Admin.readPatientDefaults();
			bool found = false;
			foreach(string e in _proref[6])
			{
				string tmp = getStrFromXML(e, "o");
				// A referral's display name is its Box17 value, else PrintedName1, else Name.
				tmp = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Box17, e);
				string tmpnpi = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.NPI, e);
				if(string.IsNullOrEmpty(tmp))
					tmp = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.PrintedName1, e);
				if(string.IsNullOrEmpty(tmp))
					tmp = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Name, e);
				if(NORMETOAdmin.areEqual(tmp, box17) || npi.Equals(tmpnpi))
				{
					InsName iname = new InsName();
					if("1".Equals(ProfessionalReferral.getField(ProfessionalReferral.proRefFields.isGroup, e)))
					{
						iname.Last = tmp;
					}
					else
					{
						// splitName returns prefix, first, middle, last and suffix at indexes 0 to
						// 4. A comma-separated name whose split yields no first name is retried
						// with its commas turned into spaces.
						string[] name = NORMETOAdmin.splitName(tmp, (tmp.IndexOf(',') > 0 ? NameSplitOption.LastCommaFirstMiddleCommaSuffix : NameSplitOption.PreFirstMiddleLastSuffix));
						if(tmp.IndexOf(',') > 0 && string.IsNullOrEmpty(name[1]))
							name = NORMETOAdmin.splitName(tmp.Replace(',',' '), NameSplitOption.FirstMiddleLastSuffix);
						iname.Last = name[3];
						iname.First = name[1];
						iname.Middle = name[2];
						iname.Prefix = name[0];
						iname.Suffix = name[4];
					}
					p.Name = iname;
					p.Address.Zip = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Zip, e);
					p.Address.State = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.State, e);
					p.Address.City = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.City, e);
					p.Address.Street1 = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Address1, e);
					p.Address.Street2 = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Address2, e);
					found = true;
					break;
				}
			}
			if(!found)
			{
				InsName n = new InsName();
				string[] name = NORMETOAdmin.splitName(box17, (box17.IndexOf(',') > 0 ? NameSplitOption.LastCommaFirstMiddleCommaSuffix : NameSplitOption.PreFirstMiddleLastSuffix));
				n.Last = name[3];
				n.First = name[1];
				n.Middle = name[2];
				n.Prefix = name[0];
				n.Suffix = name[4];
				p.Name = n;
			}
			return p;
		}

		private InsBiller getInsBiller(Company c)
		{
			// The company name serves as both sender name and contact, with its phone as the TE
			// contact item. Sender and receiver ETINs come from the company's ANSI settings.
			InsBiller b = new InsBiller();
			
			b.SenderContact = c.name;
			b.SenderContactInfo = new SelectableItem[] { new SelectableItem("TE", c.phone) };
			b.SenderName = c.name;
			b.SenderETIN = c.ansisiteid;
			b.ReceiverName = c.ansireceiver;
			b.ReceiverETIN = c.ansireceiverid;
			return b;
		}

		private InsPatient getInsPatient(normeto.libs.Patient p)
		{
			// Maps the patient record directly. A missing birthday becomes DateTime's default
			// value, and signature on file is true only for Y.
			InsPatient ip = new InsPatient();
			ip.AccountNumber = p.acctid.ToString();
			ip.Address.City = p.patient_city;
			ip.Address.State = p.patient_state;
			ip.Address.Zip = p.patient_zip;
			ip.Address.Street1 = p.patient_address1;
            ip.Address.Street2 = p.patient_address2;

			ip.DOB = p.birthday.GetValueOrDefault();
			ip.Gender = p.patient_sex.ToString();
			ip.Name.First = p.patient_first_name;
			ip.Name.Last = p.patient_last_name;
			ip.Name.Middle = p.patient_middle_name;
			ip.Name.Prefix = string.Empty;
			ip.Name.Suffix = p.patient_suffix;
			ip.Phone = p.patient_home_phone;
			ip.SigOnFile = p.getSig_On_File().Equals("Y");
			List<SelectableItem> sis = new List<SelectableItem>();
			//ssnitems
			string tmp = NORMETOAdmin.formatRemoveNonDigits(p.ssn);
			// The SSN item is added only when at least one digit remains after stripping
			// non-digits, but the value stored is the unformatted SSN.
			if(!string.IsNullOrEmpty(tmp))
				sis.Add(new SelectableItem("SY", p.ssn));
			ip.References = sis.ToArray();
			return ip;
		}

		private InsSubscriber[] getInsured(normeto.libs.Patient p)
		{
			// Builds one subscriber for each insurance slot on the patient record, logging an
			// audit copy entry per slot when auditing is on. used holds slot indexes already
			// handled, so a slot reached through more than one insurance entry yields one
			// subscriber.
			List<InsSubscriber> his = new List<InsSubscriber>();
			
			normeto.libs.Insurance[] _i = normeto.libs.NORMETOAdmin.Admin.getPatientIns(p);
			List<int> used = new List<int>();

			for(int i = 0; i < _i.Length; i++)
			{
				normeto.libs.Insurance ins = _i[i];
				int[] pindexes = p.getInsuranceIndex(ins.insid);
				foreach(int pidx in pindexes)
				{
					if(!used.Contains(pidx))
					{
						AuditLog_RecordAction tmpar = null;
						if(AuditLog_Status.auditLogIsEnabled())
						{
							tmpar = new AuditLog_RecordAction(p.acctid, null, false, null, null,
								"patients", 0, null, NORMETOAdmin.DataType.Patient,
								NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Copy, false, null, null, null);
							tmpar.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[]
							{NORMETOAdmin.SubDataType.Demographics});
							tmpar.description = "Copying Patient Demographics to insurance subscriber data";
						}
						AuditLog_RecordAction tmpar2 = null;
						// For a non-primary slot whose insured account id parses to a positive
						// number, the audit entry is duplicated for that insured's own account.
						if(!p.getIsPrimary(pidx)) //Secondary Insurance
						{
							string tmpinsuredid = p.getInsuredAcctid(pidx);
							int tmpinsuredacctid = -1;
							if(AuditLog_Status.auditLogIsEnabled() && int.TryParse(tmpinsuredid, out tmpinsuredacctid)) //if insured is not self
							{
								if(tmpinsuredacctid > 0)
								{
									tmpar2 = tmpar.MakeCopy<AuditLog_RecordAction>();
									tmpar2.acctid = tmpinsuredacctid;
								}
							}
						}
						if(AuditLog_Status.auditLogIsEnabled())
						{
							AuditLog_RecordAction.add(tmpar);
							AuditLog_RecordAction.add(tmpar2);
						}
						InsSubscriber insub = new InsSubscriber();
						insub.Address.City = p.getInsuredCity(pidx);
						insub.Address.State = p.getInsuredState(pidx);
						insub.Address.Zip = p.getInsuredZip(pidx);
						insub.Address.Street1 = p.getInsuredAddress(pidx);
						insub.Address.Street2 = string.Empty;
						// An insured DOB that fails to parse is ignored, leaving InsSubscriber's
						// default.
						try {
							insub.DOB = DateTime.Parse(p.getInsuredDOB(pidx));
						}
						catch(Exception)
						{
						}
						insub.Gender = p.getInsuredSex(pidx);

						AuditLog_RecordAction.AddWrapper namealw = null;
						insub.Name.Last = p.getInsuredName(pidx, out namealw);
						insub.Phone = p.getInsuredPhone(pidx);
						insub.PtRelationship2Insured = p.getPatientRelation(pidx);
						List<SelectableItem> sss = new List<SelectableItem>();
						// The insured's SSN is the only reference, stored as given.
						sss.Add(new SelectableItem("SY", p.getInsuredSSN(pidx)));
						insub.References = sss.ToArray();
						// Signature on file is true when the slot has any insured signature date
						// text.
						insub.SigOnFile = !string.IsNullOrEmpty(p.getInsSigDate(pidx));

						insub.Payer.Address.City = ins.City;
						insub.Payer.Address.State = ins.State;
						insub.Payer.Address.Zip = ins.Zip;
						insub.Payer.Address.Street1 = ins.Street;
						insub.Payer.Address.Street2 = ins.Street2;
						insub.Payer.ETIN = ins.Account;
						insub.Payer.Group = ins.Group;
						insub.Payer.Name = ins.Name;
						insub.Payer.Policy = p.getGroupId(pidx);
						// The payer is foreign currency when the insurance has a currency that
						// differs from the company's. No currency counts as domestic.
						if(ins.Currency == null)
							insub.Payer.IsForeignCurrency = false;
						else
							insub.Payer.IsForeignCurrency = !ins.Currency.Equals(normeto.libs.NORMETOAdmin.Admin.getComp().currency);
						// Claim type codes map to filing codes: 0 CI, 1 MB, 2 MC, 3 CH, 4 VA, 5
						// OF, 7 BL. Code 6 and any unknown value give an empty code.
						switch(ins.getClaimType())
						{
							case "0":
								insub.Payer.ClaimFilingType = "CI";
								break;
							case "1":
								insub.Payer.ClaimFilingType = "MB";
								break;
							case "2":
								insub.Payer.ClaimFilingType = "MC";
								break;
							case "3":
								insub.Payer.ClaimFilingType = "CH";
								break;
							case "4":
								insub.Payer.ClaimFilingType = "VA";
								break;
							case "5":
								insub.Payer.ClaimFilingType = "OF";
								break;
							case "7":
								insub.Payer.ClaimFilingType = "BL";
								break;
							default:
								insub.Payer.ClaimFilingType = string.Empty;
								break;
						}
						// Order 0 for the primary slot and 1 for any other drives the sort below.
						if(p.getIsPrimary(pidx))
							insub.Order = 0;
						else
							insub.Order = 1;
						his.Add(insub);
						used.Add(pidx);
					}
				}
			}
			his.Sort(byPrimary);
			return his.ToArray();
		}

		private static int byPrimary(InsSubscriber x, InsSubscriber y)
		{
			// Comparison for List.Sort. Null entries come first; otherwise lower Order comes
			// first, so primary precedes secondary.
			if(x == null)
			{
				if(y == null)
					return 0;
				else 
					return -1;
			}else
			{
				if(y == null)
					return 1;
				else
					return x.Order.CompareTo(y.Order);
			}
		}

		private InsLineOfService[] getInsLines(Invoice inv, int insid)
		{
			List<InsLineOfService> ils = new List<InsLineOfService>();
			bool insIsThisTransPayer = false;
            total = 0;
			Ins835_Claim_Payment[] eobs;

			// If this insurance made a payment of type 6 or 8 on the invoice, every non-tax,
			// non-void transaction is billed to it. Otherwise only transactions assigned to this
			// insurance are billed.
			for(int i = 0; i < inv.pays.Count; i++)
			{
				TransP pay = inv.pays[i];
				if(pay.insid == insid && (pay.type == 6 || pay.type == 8))
					insIsThisTransPayer = true;
			}

			for(int i = 0; i < inv.trans.Count; i++)
			{
				Trans t = inv.trans[i];
				if(t.isTax() || t.isTax2())
					continue; //Ignore Tax Charges
				if(t.isVoid())
					continue;

				if(insIsThisTransPayer || t.insid == insid)
				{
                    // Amounts are counted even for transactions whose billing code has no bill
                    // record; those produce no service line.
                    copay += t.pat_bal;
					total += t.ins_bal + t.pat_bal;
					Billing bill = NORMETOAdmin.Admin.getBill(t.bc);
					if(bill != null)
					{
						InsLineOfService uu = new InsLineOfService();
						uu.Facility = bill.place;
						uu.Emergency = !string.IsNullOrEmpty(bill.types);

						uu.CPTcode = NORMETOAdmin.notNull(getStrFromXML(t.xml, "b"));
						// Modifiers are comma separated, so 25,59 gives two entries. An empty
						// value still gives one empty entry from Split.
						string mods = NORMETOAdmin.notNull(getStrFromXML(t.xml, "j"));//"MM20,SQ")
						uu.CPTcodeModifiers = mods.Split(new char[] { ',' });

                        uu.ICD9codes = getDiags(t);

                        uu.UnitCost = getLongFromXML(t.xml, "g").ToString();
						uu.Quantity = t.getQuant().ToString() ?? "";
						uu.Note = string.Empty;
						// Every line's service date (qualifier 472) is the invoice date, or
						// DateTime's default when the invoice has none.
						uu.Dates = new SelectableObject[] { new SelectableObject("472", inv.date.GetValueOrDefault()) };

						ils.Add(uu);
					}
				}
			}

            // Earlier payments from the invoice's EOBs are attached by CPT code. EOBs from this
            // insurance's own payer id (hcfa_10d) are skipped.
            eobs = inv.getEOBinfo();
            if(eobs != null && eobs.Length > 0)
            {
                string payerid = getInsurance().getInsValue(locid, Insurance.ifields.hcfa_10d);
                foreach(InsLineOfService ils1 in ils)
                {
                    InsPayment[] payments = getPayments(payerid, ils1.CPTcode, eobs);
                    if(payments != null && payments.Length > 0)
                        ils1.Payment = payments;
                }
            }
            return ils.ToArray();
		}

        private string[] getDiags(Trans t)
        {
            // Maps each diagnosis reference character to a key in the transaction xml. Characters
            // below D use k plus the character's position in the string; others use d followed by
            // the character code. References AB give keys k and l, and E at position 0 gives d69.
            List<string> diags = new List<string>();
            char[] diagrefs = t.getDiagRef(true).ToCharArray();
            for (int i = 0; i < diagrefs.Length; i++)
            {
                string diagcolumn = string.Empty;
                if (diagrefs[i] < 'D')
                    diagcolumn = ((char)('k' + i)).ToString();
                else
                    diagcolumn = "d" + (int)diagrefs[i];
                string icd10 = notNull(getStrFromXML(t.xml, diagcolumn));
                if (!string.IsNullOrEmpty(icd10))
                    diags.Add(icd10);
            }
            return diags.ToArray();
        }

        private string[] getICD9Codes(Invoice i)
		{
			// Reads up to four diagnosis entries from invoice keys 0-3. Each is a nested xml whose
			// a key holds the code. Empty entries are skipped, so later codes shift down.
			List<string> ils = new List<string>();
			string tmp = getStrFromXML(i.xml, "0");
			if(!string.IsNullOrEmpty(tmp))
				ils.Add(getStrFromXML(tmp, "a"));
			tmp = getStrFromXML(i.xml, "1");
			if(!string.IsNullOrEmpty(tmp))
				ils.Add(getStrFromXML(tmp, "a"));
			tmp = getStrFromXML(i.xml, "2");
			if(!string.IsNullOrEmpty(tmp))
				ils.Add(getStrFromXML(tmp, "a"));
			tmp = getStrFromXML(i.xml, "3");
			if(!string.IsNullOrEmpty(tmp))
				ils.Add(getStrFromXML(tmp, "a"));
			return ils.ToArray();
		}

		private InsBiller convertInsBiller(string xml)
		{
			// Uses the first non-empty line of box 33 as both sender name and contact. The box 33
			// area code and number, joined without separators, become the TE item.
			InsBiller ib = new InsBiller();

			string tmp = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.box33_address).ToString()));
			string[] lines = tmp.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			ib.SenderName = lines[0];

			List<SelectableItem> sis = new List<SelectableItem>();
			sis.Add(new SelectableItem("TE", NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.box33_ph_area).ToString())) + NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.box33_ph_phone).ToString()))));
			ib.SenderContactInfo = sis.ToArray();

			ib.SenderContact = lines[0];
			Company comp = normeto.libs.NORMETOAdmin.Admin.getComp();
			ib.SenderETIN = comp.ansisiteid;
			ib.ReceiverName = comp.ansireceiver;
			ib.ReceiverETIN = comp.ansireceiverid;
			return ib;
		}

		private InsPatient convertInsPatient(string xml)
		{
			InsPatient ip = new InsPatient();

			ip.AccountNumber = NORMETOAdmin.notNull(getStrFromXML(xml, "127"));

			string tmp = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.pat_addr).ToString()));
			string[] lines = tmp.Split(new string[] { "    " }, StringSplitOptions.RemoveEmptyEntries);

			if(lines.Length > 0)
				ip.Address.Street1 = lines[0];
			if(string.IsNullOrEmpty(ip.Address.Street1))
				ip.Address.Street1 = string.Empty;
			if(lines.Length > 1)
				ip.Address.Street2 = lines[1];
			if(string.IsNullOrEmpty(ip.Address.Street2))
				ip.Address.Street2 = string.Empty;

			ip.Address.City = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.pat_city).ToString()));
			ip.Address.State = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.pat_state).ToString()));
			ip.Address.Zip = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.pat_zip).ToString()));

			// getDateTime takes year, month and day keys in that order. An incomplete or invalid
			// date comes back as DateTime.MaxValue.
			ip.DOB = getDateTime(xml, ((int)hcfa_fields.pat_bdayy), ((int)hcfa_fields.pat_bdaym), ((int)hcfa_fields.pat_bdayd));
			// Only the male box is tested, so a form with neither box checked reads as F.
			if(getBoolFromXML(xml, ((int)hcfa_fields.genderm).ToString()))
				ip.Gender = "M";
			else
				ip.Gender = "F";
			// With the company's 0212 setting the name uses parseName's default split; otherwise
			// it is split as last, first, middle.
			if(Admin.getComp().use0212)
				ip.Name = parseName(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)HCFA_data.hcfa_fields.pat_name).ToString()))); 
			else
				ip.Name = parseName(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)HCFA_data.hcfa_fields.pat_name).ToString())), NameSplitOption.LastCommaFirstCommaMIddle);
			// The phone is written as (area)number from fields 180 and 179, giving () when both
			// are empty.
			ip.Phone = "(" + NORMETOAdmin.notNull(getStrFromXML(xml, "180")) + ")" + NORMETOAdmin.notNull(getStrFromXML(xml, "179"));
			ip.SigOnFile = !string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.pat_sig).ToString()));

			// References stay empty here; the Patient getter replaces them from the patient
			// record.
			List<SelectableItem> lims = new List<SelectableItem>();
			ip.References = lims.ToArray();
			return ip;
		}

		private InsSubscriber[] convertInsured(string xml)
		{
			// Builds the primary subscriber from the insured boxes. When the secondary checkbox
			// (196) is on, it also builds a second subscriber from the other-insured boxes,
			// completed from the patient's insurance list. It reads this.Patient, so the patient
			// must be derivable before the subscribers are.
			List<InsSubscriber> iss = new List<InsSubscriber>();

			InsSubscriber issub = new InsSubscriber();
            issub.Submitter = true;
			Company comp = normeto.libs.NORMETOAdmin.Admin.getComp();
			if(comp.use0212)
				issub.Name = parseName(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)HCFA_data.hcfa_fields.ins_name).ToString()))); 
			else
				issub.Name = parseName(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)HCFA_data.hcfa_fields.ins_name).ToString())), NameSplitOption.LastCommaFirstCommaMIddle);

			issub.Address.Street1 = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.ins_addr).ToString()));
			issub.Address.Street2 = string.Empty;
			issub.Address.City = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.ins_city).ToString()));
			issub.Address.State = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.ins_state).ToString()));
			issub.Address.Zip = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.ins_zip).ToString()));
			issub.DOB = getDateTime(xml, ((int)hcfa_fields.ins_doby), ((int)hcfa_fields.ins_dobm), ((int)hcfa_fields.ins_dobd));
			if(getBoolFromXML(xml, ((int)hcfa_fields.ins_genderm).ToString()))
				issub.Gender = "M";
			else if(getBoolFromXML(xml, ((int)hcfa_fields.ins_genderf).ToString()))
				issub.Gender = "F";
			// Gender falls back to U when neither insured box is checked.
			if(string.IsNullOrEmpty(issub.Gender))
				issub.Gender = "U";
			// The insured id (field 187) serves both as the MI reference and, further down, as the
			// payer policy.
			issub.References = new SelectableItem[] { new SelectableItem("MI", NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.ins_id).ToString()))) };
			issub.Phone = "(" + NORMETOAdmin.notNull(getStrFromXML(xml, "173")) + ")" + NORMETOAdmin.notNull(getStrFromXML(xml, "188"));
			issub.SigOnFile = !string.IsNullOrEmpty(getStrFromXML(xml, "165"));
			
			issub.PtRelationship2Insured = string.Empty;
			// Relationship boxes are tested in the order other, spouse, child, self, so a later
			// checked box overrides an earlier one and self wins. With none checked the code is
			// G8.
			if(getBoolFromXML(xml, ((int)hcfa_fields.relationship_other).ToString()))
				issub.PtRelationship2Insured = "G8";
			if(getBoolFromXML(xml, ((int)hcfa_fields.relationship_spouse).ToString()))
				issub.PtRelationship2Insured = "19";
			if(getBoolFromXML(xml, ((int)hcfa_fields.relationship_child).ToString()))
				issub.PtRelationship2Insured = "01";
			if(getBoolFromXML(xml, ((int)hcfa_fields.relationship_self).ToString()))
				issub.PtRelationship2Insured = "18";
			if(string.IsNullOrEmpty(issub.PtRelationship2Insured))
				issub.PtRelationship2Insured = "G8";

			InsPatient ips = this.Patient;
			// For self (18), the insured's name, address, DOB, gender and references are taken
			// from the patient, overwriting what the insured boxes gave.
			if(issub.PtRelationship2Insured.Equals("18"))
			{
				issub.Name = ips.Name;
				issub.Address = ips.Address;
				issub.DOB = ips.DOB;
				issub.Gender = ips.Gender;
				issub.addReferences(ips.References);
			}

			issub.Payer.Group = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.ins_pg).ToString()));
			issub.Payer.Policy = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.ins_id).ToString()));
			issub.Payer.ETIN = NORMETOAdmin.notNull(getStrFromXML(xml, "3"));
			issub.Payer.ClaimFilingType = convertClaimType(xml);
			issub.Payer.InsuranceType = string.Empty;

			string tmo = NORMETOAdmin.notNull(getStrFromXML(xml, "0"));
			string[] lines = tmo.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

			if(lines.Length > 0)
				issub.Payer.Name = lines[0];
			if(lines.Length >= 5 && !lines[4].Equals("") && string.IsNullOrEmpty(issub.Payer.ETIN))
				issub.Payer.ETIN = lines[4];
			if(lines.Length >= 2 && !lines[1].Equals(""))
				issub.Payer.Address.Street1 = lines[1];
			if(lines.Length >= 3 && !lines[2].Equals(""))
			{
				// City is the text before the first comma, or before the first space if there is
				// no comma. State is the text between that point and the last space, and zip is
				// the rest. "Town,ST 12345" gives Town, ST and 12345.
				string lastLine = lines[2];
				int commaIndex = lastLine.IndexOf(",");
				if(commaIndex == -1)
					commaIndex = lastLine.IndexOf(" ");
				int lastIndex = lastLine.LastIndexOf(" ");
				if(commaIndex > 0)
					issub.Payer.Address.City = lastLine.Substring(0, commaIndex);
				// These checks skip state and zip when the line has only one separator or ends at
				// the comma.
				if(commaIndex != -1 && lastIndex != -1 && commaIndex != lastIndex && !(commaIndex == lastLine.Length - 1))
				{
					if((lastIndex - commaIndex - 1) > 0)
						issub.Payer.Address.State = lastLine.Substring(commaIndex + 1, lastIndex - commaIndex - 1);
					issub.Payer.Address.Zip = lastLine.Substring(lastIndex + 1);
				}
			}
			iss.Add(issub);

			if(getBoolFromXML(xml, ((int)hcfa_fields.sec_ins_on).ToString()))
			{//secondary ins		
				InsSubscriber issub2 = new InsSubscriber();
				issub2.Order = 1;
				issub2.Name = parseName(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.sec_ins_name).ToString())));
				// Keys 157, 159 and 158 are the other insured's year, month and day.
				issub2.DOB = getDateTime(xml, 157, 159, 158);
				if(getBoolFromXML(xml, "200"))
					issub2.Gender = "M";
				else if(getBoolFromXML(xml, "199"))
					issub2.Gender = "F";
				if(string.IsNullOrEmpty(issub2.Gender))
					issub2.Gender = "U";
				issub2.References = new SelectableItem[0];
				// The payer name starts as the plan name box and is replaced by the first line of
				// key second when that key is filled.
				issub2.Payer.Name = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.sec_ins_plan).ToString()));
				string tmpIns = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.sec_ins_pg).ToString()));
				if(!string.IsNullOrEmpty(tmpIns))
					issub2.References = new SelectableItem[] { new SelectableItem("MI", tmpIns) };

				string tmpsecond = NORMETOAdmin.notNull(getStrFromXML(xml, "second"));
				if(!string.IsNullOrEmpty(tmpsecond))
				{
					string[] secondlines = tmpsecond.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

					issub2.Payer.Name = secondlines[0];
					if(secondlines.Length >= 5 && !string.IsNullOrEmpty(secondlines[4].Trim()))
						issub2.Payer.ETIN = secondlines[4];
					if(secondlines.Length >= 2 && !string.IsNullOrEmpty(secondlines[1].Trim()))
						issub2.Payer.Address.Street1 = secondlines[1];
					if(secondlines.Length >= 3 && !string.IsNullOrEmpty(secondlines[2].Trim()))
					{
						string lastLine = secondlines[2];
						int commaIndex = lastLine.IndexOf(",");
						if(commaIndex == -1)
							commaIndex = lastLine.IndexOf(" ");
						int lastIndex = lastLine.LastIndexOf(" ");
						if(commaIndex > 0)
							issub2.Payer.Address.City = lastLine.Substring(0, commaIndex);
						if(commaIndex != -1 && commaIndex != lastIndex)
						{
							if((lastIndex - commaIndex - 1) > 0)
								issub2.Payer.Address.State = lastLine.Substring(commaIndex + 1, lastIndex - commaIndex - 1);
							issub2.Payer.Address.Zip = lastLine.Substring(lastIndex + 1);
						}
					}
				}

				// With an account id above zero, the patient's insurances are searched by payer
				// name. Each match fills the ETIN, group, plan, filing type and address that are
				// still empty.
				int accttmp = getIntFromXML(xml, "acctid");
				if(accttmp > 0)
				{
					NORMETOAdmin admin = NORMETOAdmin.Admin;
					AuditLog_RecordAction.AddWrapper patalw = null;
					Patient p = admin.getPatient(accttmp, out patalw);
					Insurance[] tmpinsarr = admin.getPatientIns(p);
					for(int i = 0; i < tmpinsarr.Length; i++)
						if(NORMETOAdmin.areEqual(tmpinsarr[i].Name, issub2.Payer.Name))
						{
							if(string.IsNullOrEmpty(issub2.Payer.ETIN))
								issub2.Payer.ETIN = NORMETOAdmin.notNull(tmpinsarr[i].getInsValue(locid, normeto.libs.Insurance.ifields.hcfa_10d));
							if(string.IsNullOrEmpty(issub2.Payer.Group))
							{
								if(AuditLog_Status.auditLogIsEnabled())
								{
									AuditLog_RecordAction.convertAndAdd(patalw, NORMETOAdmin.DataActionType.Copy,
										"Copying Patient's particular Insurance group ID", new List<NORMETOAdmin.SubDataType>(), null);
								}
								// Index i follows getPatientIns's order and is used as the
								// patient's insurance slot for the group id.
								issub2.Payer.Group = NORMETOAdmin.notNull(p.getGroupId(i));
							}
								
							if(string.IsNullOrEmpty(issub2.Payer.Group))
								issub2.Payer.Group = NORMETOAdmin.notNull(tmpinsarr[i].Group);
							if(string.IsNullOrEmpty(issub2.Payer.PlanID))
								issub2.Payer.PlanID = NORMETOAdmin.notNull(tmpinsarr[i].PlanName);
							if(string.IsNullOrEmpty(issub2.Payer.ClaimFilingType))
							{
								string cft = tmpinsarr[i].getInsValue(locid, Insurance.ifields.hcfa_type);
								// Same code mapping as in getInsured, except that unknown codes
								// give ZZ instead of an empty code.
								switch(cft)
								{
									case "1":
										issub2.Payer.ClaimFilingType = "MB";
										break;
									case "2":
										issub2.Payer.ClaimFilingType = "MC";
										break;
									case "3":
										issub2.Payer.ClaimFilingType = "CH";
										break;
									case "4":
										issub2.Payer.ClaimFilingType = "VA";
										break;
									case "0":
										issub2.Payer.ClaimFilingType = "CI";
										break;
									case "5":
										issub2.Payer.ClaimFilingType = "OF";
										break;
									case "7":
										issub2.Payer.ClaimFilingType = "BL";
										break;
									default:
										issub2.Payer.ClaimFilingType = "ZZ";
										break;
								}
								issub2.Payer.InsuranceType = string.Empty;
							}
							if(string.IsNullOrEmpty(issub2.Payer.Address.City))
							{
								// If the insurance has no top-box text, its separate address
								// fields are used. Otherwise its lines are parsed like the header
								// block above.
								tmpsecond = tmpinsarr[i].getInsValue(locid, Insurance.ifields.hcfa_top_box);
								if(string.IsNullOrEmpty(tmpsecond))
								{
									issub2.Payer.Address.Street1 = NORMETOAdmin.notNull(tmpinsarr[i].getInsValue(locid, Insurance.ifields.addr));
									issub2.Payer.Address.City = NORMETOAdmin.notNull(tmpinsarr[i].getInsValue(locid, Insurance.ifields.city));
									issub2.Payer.Address.State = NORMETOAdmin.notNull(tmpinsarr[i].getInsValue(locid, Insurance.ifields.state));
									issub2.Payer.Address.Zip = NORMETOAdmin.notNull(tmpinsarr[i].getInsValue(locid, Insurance.ifields.zip));
								}
								else
								{
									string[] secondlines = tmpsecond.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
									if(secondlines.Length >= 2 && !string.IsNullOrEmpty(secondlines[1].Trim()))
										issub2.Payer.Address.Street1 = secondlines[1];
									if(secondlines.Length >= 3 && !string.IsNullOrEmpty(secondlines[2].Trim()))
									{
										string lastLine = secondlines[2];
										int commaIndex = lastLine.IndexOf(",");
										if(commaIndex == -1)
											commaIndex = lastLine.IndexOf(" ");
										int lastIndex = lastLine.LastIndexOf(" ");
										if(commaIndex > 0)
											issub2.Payer.Address.City = lastLine.Substring(0, commaIndex);
										if(commaIndex != -1 && commaIndex != lastIndex)
										{
											if((lastIndex - commaIndex - 1) > 0)
												issub2.Payer.Address.State = lastLine.Substring(commaIndex + 1, lastIndex - commaIndex - 1);
											issub2.Payer.Address.Zip = lastLine.Substring(lastIndex + 1);
										}
									}
								}
							}
							// Takes the first slot the patient has for this insurance, or -1 if
							// there is none.
							int piindx = -1;
							int[] tmpiiarr = p.getInsuranceIndex(tmpinsarr[i].insid);
							for(int j = 0; j < tmpiiarr.Length; j++)
							{
								int tmppi = tmpiiarr[j];
								piindx = tmppi;
								break;
							}

							// When that slot is the patient's primary, the secondary insured is
							// the patient (relationship 18). Otherwise the slot's relation codes
							// 1, 2 and 3 map to 01, 19 and G8, and 0 leaves the code unchanged.
							if(p.getIsPrimary(piindx))
							{
								issub2.Address = ips.Address;
								issub2.DOB = ips.DOB;
								issub2.Gender = ips.Gender;
								issub2.Name = ips.Name;
								issub2.Phone = ips.Phone;
								issub2.SigOnFile = ips.SigOnFile;
								issub2.PtRelationship2Insured = "18";
							}
							else switch(p.getPatientRelation(piindx))
								{
									case "0":
										break;
									case "1":
										issub2.PtRelationship2Insured = "01";
										break;
									case "2":
										issub2.PtRelationship2Insured = "19";
										break;
									case "3":
										issub2.PtRelationship2Insured = "G8";
										break;
								}
							// If there is still no city, the insured's address, phone and
							// signature come from the patient record slot.
							if(string.IsNullOrEmpty(issub2.Address.City))
							{
								issub2.Address.Street1 = p.getInsuredAddress(piindx);
								issub2.Address.Street2 = string.Empty;
								issub2.Address.City = p.getInsuredCity(piindx);
								issub2.Address.State = p.getInsuredState(piindx);
								issub2.Address.Zip = p.getInsuredZip(piindx);
								issub2.Phone = p.getInsuredPhone(piindx);
								issub2.SigOnFile = !string.IsNullOrEmpty(p.getInsSigDate(piindx));
							}
						} //end 2nd ins finder
				}
				iss.Add(issub2);
			}

			return iss.ToArray();
		}

		private int removePrefix(string prefix, string s)
		{
			// Strips every occurrence of prefix, not only a leading one, then parses. Prefix ZZ
			// and text ZZ12 give 12; unparseable text gives 0.
			int val = 0;
			int.TryParse(s.Replace(prefix, string.Empty), out val);
			return val;
		}

		private InsLineOfService[] convertInsLines(string xml)
		{
            return convertInsLines(xml, invoiceid, insid, locid, getInsurance());
        }
        public static InsLineOfService[] convertInsLines(string xml, int invoiceid, int insid, int locid, Insurance insu)
        {

            // Reads service lines from the form: six fixed lines, each present only when its
            // start-date month has text, then any further lines from the 23-key blocks starting at
            // 274. Each line's control value is the xml acctid and the invoice id, such as
            // 42-1001. Afterwards each line gets matching payments from earlier payers' EOBs.
            int acctid = getIntFromXML(xml, "acctid");
            List<InsLineOfService> ils = new List<InsLineOfService>();
			if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt1_sdatem).ToString())))
			{
				InsLineOfService uu = new InsLineOfService();
				uu.CoPayWaived = false;
				uu.CPTDescription = getStrFromXML(xml, "cd1");
				uu.CPTcode = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt1_code).ToString()));
				List<string> mods = new List<string>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt1_mod).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt1_mod).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt1_mod2).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt1_mod2).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt1_mod3).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt1_mod3).ToString())));	
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt1_mod4).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt1_mod4).ToString())));
				uu.CPTcodeModifiers = mods.ToArray();
				uu.Emergency = !string.IsNullOrEmpty(getStrFromXML(xml, "82"));
				uu.Facility = NORMETOAdmin.notNull(getStrFromXML(xml, "83"));
				uu.Note = NORMETOAdmin.notNull(getStrFromXML(xml, "226"));
				// A note starting with N4 is parsed as drug data. Once parsing returns, the note
				// is cleared and a non-empty drug name replaces the description. A parse exception
				// keeps the note as it was.
				if(uu.Note.StartsWith("N4")) {
					try {
						uu.Medication = InsMedication.fromCMSText(uu.Note);
						uu.Note = "";
						if(uu.Medication != null && !string.IsNullOrEmpty(uu.Medication.medName))
							uu.CPTDescription = uu.Medication.medName;
					}catch(Exception) {}
				}
				uu.Quantity = NORMETOAdmin.notNull(getStrFromXML(xml, "53"));
				// Unit cost joins the dollar and cent boxes: 40 and 00 give 40.00.
				uu.UnitCost = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt1_charge_dollar).ToString())) + "." + NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt1_charge_cents).ToString()));

                List<string> diags = new List<string>();
                // Pointers may be digits 1-4 or letters A-L. Diagnoses are added in A-to-L order,
                // not pointer order, so 31 gives A then C. Letters E-L read keys n4 to n11.
                string diagpointers = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt1_ptr).ToString()));
                if (!string.IsNullOrEmpty(diagpointers))
                {
                    if (diagpointers.Contains("1") || diagpointers.Contains("A"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagA).ToString())));
                    if (diagpointers.Contains("2") || diagpointers.Contains("B"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagB).ToString())));
                    if (diagpointers.Contains("3") || diagpointers.Contains("C"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagC).ToString())));
                    if (diagpointers.Contains("4") || diagpointers.Contains("D"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagD).ToString())));
                    for (int i = 4; i < 12; i++)
                        if (diagpointers.Contains(((char)('A' + i)).ToString()))
                            diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, "n" + i)));
                }
                uu.ICD9codes = diags.ToArray();
                List<SelectableObject> dates = new List<SelectableObject>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt1_sdatem).ToString())))
					dates.Add(new SelectableObject("472", getDateTime(xml, ((int)hcfa_fields.cpt1_sdatey), ((int)hcfa_fields.cpt1_sdatem), ((int)hcfa_fields.cpt1_sdated))));
				else
					dates.Add(new SelectableObject("472", System.DateTime.Today));
				uu.Dates = dates.ToArray();
				uu.Control = acctid.ToString() + "-" + invoiceid.ToString();
				ils.Add(uu);
			}

			if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt2_sdatem).ToString())))
			{
				InsLineOfService uu = new InsLineOfService();
				uu.CoPayWaived = false;
				uu.CPTcode = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt2_code).ToString()));
				uu.CPTDescription = getStrFromXML(xml, "cd2");
				List<string> mods = new List<string>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt2_mod).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt2_mod).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt2_mod2).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt2_mod2).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt2_mod3).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt2_mod3).ToString())));	
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt2_mod4).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt2_mod4).ToString())));
				uu.CPTcodeModifiers = mods.ToArray();
				uu.Emergency = !string.IsNullOrEmpty(getStrFromXML(xml, "80"));
				uu.Facility = NORMETOAdmin.notNull(getStrFromXML(xml, "81"));
				uu.Note = NORMETOAdmin.notNull(getStrFromXML(xml, "227"));
				if(uu.Note.StartsWith("N4")) {
					try {
						uu.Medication = InsMedication.fromCMSText(uu.Note);
						uu.Note = "";
						if(uu.Medication != null && !string.IsNullOrEmpty(uu.Medication.medName))
							uu.CPTDescription = uu.Medication.medName;
					}catch(Exception) {}
				}
				uu.Quantity = NORMETOAdmin.notNull(getStrFromXML(xml, "52"));
				uu.UnitCost = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt2_charge_dollar).ToString())) + "." + NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt2_charge_cents).ToString()));

                List<string> diags = new List<string>();
                string diagpointers = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt2_ptr).ToString()));
                if (!string.IsNullOrEmpty(diagpointers))
                {
                    if (diagpointers.Contains("1") || diagpointers.Contains("A"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagA).ToString())));
                    if (diagpointers.Contains("2") || diagpointers.Contains("B"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagB).ToString())));
                    if (diagpointers.Contains("3") || diagpointers.Contains("C"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagC).ToString())));
                    if (diagpointers.Contains("4") || diagpointers.Contains("D"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagD).ToString())));
                    for (int i = 4; i < 12; i++)
                        if (diagpointers.Contains(((char)('A' + i)).ToString()))
                            diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, "n" + i)));
                }
                uu.ICD9codes = diags.ToArray();
                List<SelectableObject> dates = new List<SelectableObject>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt2_sdatem).ToString())))
					dates.Add(new SelectableObject("472", getDateTime(xml, ((int)hcfa_fields.cpt2_sdatey), ((int)hcfa_fields.cpt2_sdatem), ((int)hcfa_fields.cpt2_sdated))));
				else
					dates.Add(new SelectableObject("472", System.DateTime.Today));
				uu.Dates = dates.ToArray();
				uu.Control = acctid.ToString() + "-" + invoiceid.ToString();
				ils.Add(uu);
			}

			if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt3_sdatem).ToString())))
			{
				InsLineOfService uu = new InsLineOfService();
				uu.CoPayWaived = false;
				uu.CPTcode = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt3_code).ToString()));
				uu.CPTDescription = getStrFromXML(xml, "cd3");
				List<string> mods = new List<string>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt3_mod).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt3_mod).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt3_mod2).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt3_mod2).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt3_mod3).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt3_mod3).ToString())));	
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt3_mod4).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt3_mod4).ToString())));
				uu.CPTcodeModifiers = mods.ToArray();
				uu.Emergency = !string.IsNullOrEmpty(getStrFromXML(xml, "78"));
				uu.Facility = NORMETOAdmin.notNull(getStrFromXML(xml, "79"));
				uu.Note = NORMETOAdmin.notNull(getStrFromXML(xml, "228"));
				if(uu.Note.StartsWith("N4")) {
					try {
						uu.Medication = InsMedication.fromCMSText(uu.Note);
						uu.Note = "";
						if(uu.Medication != null && !string.IsNullOrEmpty(uu.Medication.medName))
							uu.CPTDescription = uu.Medication.medName;
					}catch(Exception) {}
				}
				uu.Quantity = NORMETOAdmin.notNull(getStrFromXML(xml, "51"));
				uu.UnitCost = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt3_charge_dollar).ToString())) + "." + NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt3_charge_cents).ToString()));

                List<string> diags = new List<string>();
                string diagpointers = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt3_ptr).ToString()));
                if (!string.IsNullOrEmpty(diagpointers))
                {
                    if (diagpointers.Contains("1") || diagpointers.Contains("A"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagA).ToString())));
                    if (diagpointers.Contains("2") || diagpointers.Contains("B"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagB).ToString())));
                    if (diagpointers.Contains("3") || diagpointers.Contains("C"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagC).ToString())));
                    if (diagpointers.Contains("4") || diagpointers.Contains("D"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagD).ToString())));
                    for (int i = 4; i < 12; i++)
                        if (diagpointers.Contains(((char)('A' + i)).ToString()))
                            diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, "n" + i)));
                }
                uu.ICD9codes = diags.ToArray();
                List<SelectableObject> dates = new List<SelectableObject>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt3_sdatem).ToString())))
					dates.Add(new SelectableObject("472", getDateTime(xml, ((int)hcfa_fields.cpt3_sdatey), ((int)hcfa_fields.cpt3_sdatem), ((int)hcfa_fields.cpt3_sdated))));
				else
					dates.Add(new SelectableObject("472", System.DateTime.Today));
				uu.Dates = dates.ToArray();
				uu.Control = acctid.ToString() + "-" + invoiceid.ToString();
				ils.Add(uu);
			}

			if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt4_sdatem).ToString())))
			{
				InsLineOfService uu = new InsLineOfService();
				uu.CoPayWaived = false;
				uu.CPTcode = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt4_code).ToString()));
				uu.CPTDescription = getStrFromXML(xml, "cd4");
				List<string> mods = new List<string>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt4_mod).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt4_mod).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt4_mod2).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt4_mod2).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt4_mod3).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt4_mod3).ToString())));	
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt4_mod4).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt4_mod4).ToString())));
				uu.CPTcodeModifiers = mods.ToArray();
				uu.Emergency = !string.IsNullOrEmpty(getStrFromXML(xml, "76"));
				uu.Facility = NORMETOAdmin.notNull(getStrFromXML(xml, "77"));
				uu.Note = NORMETOAdmin.notNull(getStrFromXML(xml, "229"));
				if(uu.Note.StartsWith("N4")) {
					try {
						uu.Medication = InsMedication.fromCMSText(uu.Note);
						uu.Note = "";
						if(uu.Medication != null && !string.IsNullOrEmpty(uu.Medication.medName))
							uu.CPTDescription = uu.Medication.medName;
					}catch(Exception) {}
				}
				uu.Quantity = NORMETOAdmin.notNull(getStrFromXML(xml, "50"));
				uu.UnitCost = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt4_charge_dollar).ToString())) + "." + NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt4_charge_cents).ToString()));

                List<string> diags = new List<string>();
                string diagpointers = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt4_ptr).ToString()));
                if (!string.IsNullOrEmpty(diagpointers))
                {
                    if (diagpointers.Contains("1") || diagpointers.Contains("A"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagA).ToString())));
                    if (diagpointers.Contains("2") || diagpointers.Contains("B"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagB).ToString())));
                    if (diagpointers.Contains("3") || diagpointers.Contains("C"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagC).ToString())));
                    if (diagpointers.Contains("4") || diagpointers.Contains("D"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagD).ToString())));
                    for (int i = 4; i < 12; i++)
                        if (diagpointers.Contains(((char)('A' + i)).ToString()))
                            diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, "n" + i)));
                }
                uu.ICD9codes = diags.ToArray();
                List<SelectableObject> dates = new List<SelectableObject>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt4_sdatem).ToString())))
					dates.Add(new SelectableObject("472", getDateTime(xml, ((int)hcfa_fields.cpt4_sdatey), ((int)hcfa_fields.cpt4_sdatem), ((int)hcfa_fields.cpt4_sdated))));
				else
					dates.Add(new SelectableObject("472", System.DateTime.Today));
				uu.Dates = dates.ToArray();
				uu.Control = acctid.ToString() + "-" + invoiceid.ToString();
				ils.Add(uu);
			}

			if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt5_sdatem).ToString())))
			{
				InsLineOfService uu = new InsLineOfService();
				uu.CoPayWaived = false;
				uu.CPTcode = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt5_code).ToString()));
				uu.CPTDescription = getStrFromXML(xml, "cd5");
				List<string> mods = new List<string>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt5_mod).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt5_mod).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt5_mod2).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt5_mod2).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt5_mod3).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt5_mod3).ToString())));	
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt5_mod4).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt5_mod4).ToString())));
				uu.CPTcodeModifiers = mods.ToArray();
				uu.Emergency = !string.IsNullOrEmpty(getStrFromXML(xml, "74"));
				uu.Facility = NORMETOAdmin.notNull(getStrFromXML(xml, "75"));
				uu.Note = NORMETOAdmin.notNull(getStrFromXML(xml, "230"));
				if(uu.Note.StartsWith("N4")) {
					try {
						uu.Medication = InsMedication.fromCMSText(uu.Note);
						uu.Note = "";
						if(uu.Medication != null && !string.IsNullOrEmpty(uu.Medication.medName))
							uu.CPTDescription = uu.Medication.medName;
					}catch(Exception) {}
				}
				uu.Quantity = NORMETOAdmin.notNull(getStrFromXML(xml, "49"));
				uu.UnitCost = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt5_charge_dollar).ToString())) + "." + NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt5_charge_cents).ToString()));

                List<string> diags = new List<string>();
                string diagpointers = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt5_ptr).ToString()));
                if (!string.IsNullOrEmpty(diagpointers))
                {
                    if (diagpointers.Contains("1") || diagpointers.Contains("A"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagA).ToString())));
                    if (diagpointers.Contains("2") || diagpointers.Contains("B"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagB).ToString())));
                    if (diagpointers.Contains("3") || diagpointers.Contains("C"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagC).ToString())));
                    if (diagpointers.Contains("4") || diagpointers.Contains("D"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagD).ToString())));
                    for (int i = 4; i < 12; i++)
                        if (diagpointers.Contains(((char)('A' + i)).ToString()))
                            diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, "n" + i)));
                }
                uu.ICD9codes = diags.ToArray();
                List<SelectableObject> dates = new List<SelectableObject>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt5_sdatem).ToString())))
					dates.Add(new SelectableObject("472", getDateTime(xml, ((int)hcfa_fields.cpt5_sdatey), ((int)hcfa_fields.cpt5_sdatem), ((int)hcfa_fields.cpt5_sdated))));
				else
					dates.Add(new SelectableObject("472", System.DateTime.Today));
				uu.Dates = dates.ToArray();
				uu.Control = acctid.ToString() + "-" + invoiceid.ToString();
				ils.Add(uu);
			}

			if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt6_sdatem).ToString())))
			{
				InsLineOfService uu = new InsLineOfService();
				uu.CoPayWaived = false;
				uu.CPTcode = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt6_code).ToString()));
				uu.CPTDescription = getStrFromXML(xml, "cd6");
				List<string> mods = new List<string>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt6_mod).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt6_mod).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt6_mod2).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt6_mod2).ToString())));
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt6_mod3).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt6_mod3).ToString())));	
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt6_mod4).ToString())))
					mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt6_mod4).ToString())));
				uu.CPTcodeModifiers = mods.ToArray();
				uu.Emergency = !string.IsNullOrEmpty(getStrFromXML(xml, "72"));
				uu.Facility = NORMETOAdmin.notNull(getStrFromXML(xml, "73"));
				uu.Note = NORMETOAdmin.notNull(getStrFromXML(xml, "231"));
				if(uu.Note.StartsWith("N4")) {
					try {
						uu.Medication = InsMedication.fromCMSText(uu.Note);
						uu.Note = "";
						if(uu.Medication != null && !string.IsNullOrEmpty(uu.Medication.medName))
							uu.CPTDescription = uu.Medication.medName;
					}catch(Exception) {}
				}
				uu.Quantity = NORMETOAdmin.notNull(getStrFromXML(xml, "48"));
				uu.UnitCost = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt6_charge_dollar).ToString())) + "." + NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt6_charge_cents).ToString()));

                List<string> diags = new List<string>();
                string diagpointers = NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.cpt6_ptr).ToString()));
                if (!string.IsNullOrEmpty(diagpointers))
                {
                    if (diagpointers.Contains("1") || diagpointers.Contains("A"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagA).ToString())));
                    if (diagpointers.Contains("2") || diagpointers.Contains("B"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagB).ToString())));
                    if (diagpointers.Contains("3") || diagpointers.Contains("C"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagC).ToString())));
                    if (diagpointers.Contains("4") || diagpointers.Contains("D"))
                        diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagD).ToString())));
                    for (int i = 4; i < 12; i++)
                        if (diagpointers.Contains(((char)('A' + i)).ToString()))
                            diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, "n" + i)));
                }
                uu.ICD9codes = diags.ToArray();
                List<SelectableObject> dates = new List<SelectableObject>();
				if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt6_sdatem).ToString())))
					dates.Add(new SelectableObject("472", getDateTime(xml, ((int)hcfa_fields.cpt6_sdatey), ((int)hcfa_fields.cpt6_sdatem), ((int)hcfa_fields.cpt6_sdated))));
				else
					dates.Add(new SelectableObject("472", System.DateTime.Today));
				uu.Dates = dates.ToArray();
				uu.Control = acctid.ToString() + "-" + invoiceid.ToString();
				ils.Add(uu);
			}

			int startAtFieldIdx = 274;
			// Description keys continue from cd7, one per block.
			int lastLetter = 7;

			while(!string.IsNullOrEmpty(getStrFromXML(xml, (startAtFieldIdx + 2).ToString())))
			{
				InsLineOfService uu = new InsLineOfService();
				uu.CoPayWaived = false;
				uu.Note = NORMETOAdmin.notNull(getStrFromXML(xml, (startAtFieldIdx++).ToString()));

				if(uu.Note.StartsWith("N4"))
				{
					uu.Medication = InsMedication.fromCMSText(uu.Note);
					// The note is cleared only when a medication object comes back.
					if(uu.Medication != null)
					{
						uu.Note = "";
						if(!string.IsNullOrEmpty(uu.Medication.medName))
							uu.CPTDescription = uu.Medication.medName;
					}
				}
				List<SelectableObject> dates = new List<SelectableObject>();
				string smonth = NORMETOAdmin.notNull(getStrFromXML(xml, (startAtFieldIdx++).ToString()));
				string sday = NORMETOAdmin.notNull(getStrFromXML(xml, (startAtFieldIdx++).ToString()));
				string syear = NORMETOAdmin.notNull(getStrFromXML(xml, (startAtFieldIdx++).ToString()));
				if(!string.IsNullOrEmpty(smonth))
					dates.Add(new SelectableObject("472", getDateTime(syear, smonth, sday)));
				else
					dates.Add(new SelectableObject("472", System.DateTime.Today));
				uu.Dates = dates.ToArray();
				startAtFieldIdx++; //ALLOW THE EDATE TO BE BLANK
				startAtFieldIdx++;
				startAtFieldIdx++;
				uu.Facility = NORMETOAdmin.notNull(getStrFromXML(xml, (startAtFieldIdx++).ToString()));
				uu.Emergency = !string.IsNullOrEmpty(getStrFromXML(xml, (startAtFieldIdx++).ToString()));

				uu.CPTcode = NORMETOAdmin.notNull(getStrFromXML(xml, (startAtFieldIdx++).ToString()));
				uu.CPTDescription = getStrFromXML(xml, "cd" + lastLetter.ToString());
				List<string> mods = new List<string>();

				for(int i = 0; i < 4; i++)
				{
					if(!string.IsNullOrEmpty(getStrFromXML(xml, startAtFieldIdx.ToString())))
					{
						mods.Add(NORMETOAdmin.notNull(getStrFromXML(xml, startAtFieldIdx.ToString())));
					}
					startAtFieldIdx++;
				}
				uu.CPTcodeModifiers = mods.ToArray();

				List<string> diags = new List<string>();
				string diagpointers = NORMETOAdmin.notNull(getStrFromXML(xml, (startAtFieldIdx++).ToString()));
				if(!string.IsNullOrEmpty(diagpointers))
				{
					if(diagpointers.Contains("1") || diagpointers.Contains("A"))
						diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagA).ToString())));
					if(diagpointers.Contains("2") || diagpointers.Contains("B"))
						diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagB).ToString())));
					if(diagpointers.Contains("3") || diagpointers.Contains("C"))
						diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagC).ToString())));
					if(diagpointers.Contains("4") || diagpointers.Contains("D"))
						diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, ((int)hcfa_fields.diagD).ToString())));
					for(int i = 4; i < 12; i++)
						if(diagpointers.Contains(((char)('A' + i)).ToString()))
							diags.Add(NORMETOAdmin.notNull(getStrFromXML(xml, "n" + i)));
				}
				uu.ICD9codes = diags.ToArray();
				string tmp = NORMETOAdmin.notNull(getStrFromXML(xml, (startAtFieldIdx++).ToString()));
				string tmp2 = NORMETOAdmin.notNull(getStrFromXML(xml, (startAtFieldIdx++).ToString()));
				uu.UnitCost = NORMETOAdmin.notNull(tmp) + "." + NORMETOAdmin.notNull(tmp2);
				uu.Quantity = NORMETOAdmin.notNull(getStrFromXML(xml, (startAtFieldIdx++).ToString()));
				startAtFieldIdx++;
				startAtFieldIdx++;
				startAtFieldIdx++;
				startAtFieldIdx++;
				startAtFieldIdx++;
				uu.Control = acctid.ToString() + "-" + invoiceid.ToString();
				ils.Add(uu);
				lastLetter++;
			}

			List<AuditLog_RecordAction.AddWrapper> altempwrap = null;
			// If the invoice cannot be loaded, an error box is shown and no lines are returned,
			// discarding those already read from the form.
			Invoice inv = normeto.libs.NORMETOAdmin.Admin.getInvoiceWithTrans(invoiceid, out altempwrap);
			if(inv == null)
			{
				normeto.opti.utilities.CustomMessageBox.ShowBox("Error", "Failed to retrieve invoice with ID: " + invoiceid.ToString(), true);
				return new InsLineOfService[0];
			}
			if(AuditLog_Status.auditLogIsEnabled())
			{
				int tmpacctid = inv.acctid;
				bool withdocs = false;
				AuditLog_RecordAction tmpar = new AuditLog_RecordAction(tmpacctid, null, withdocs, inv.invoice,
					null, "invoice", 0, null,
					NORMETOAdmin.DataType.Invoice, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Copy, false, null, null, null);
				tmpar.description = "Copying Invoice data to Insurance 835 Claim Payment";
				AuditLog_RecordAction.add(tmpar);
			}
			Ins835_Claim_Payment[] eobs = inv.getEOBinfo();

			if(normeto.opti.utilities.NORMETOArray.NotNullOrEmpty(eobs))
			{
				// EOBs from this insurance's own payer id are excluded, so only earlier payers'
				// payments are attached.
				string payerid = insu.getInsValue(locid, Insurance.ifields.hcfa_10d);
				foreach(InsLineOfService ils1 in ils)
                {
                    InsPayment[] payments = getPayments(payerid, ils1.CPTcode, eobs);
                    if(payments != null && payments.Length > 0)
                        ils1.Payment = payments;
				}
			}

            return ils.ToArray();
		}

		private static InsPayment[] getPayments(string ignorepayerid, string cptcode, Ins835_Claim_Payment[] payments)
		{
			// Collects payments from every EOB service whose CPT code matches, except EOBs whose
			// payer id equals ignorepayerid. An empty CPT code gives an empty array.
			List<InsPayment> ieps = new List<InsPayment>();
			if(!string.IsNullOrEmpty(cptcode))
			{
				foreach(Ins835_Claim_Payment cp in payments)
				{
					if(!string.IsNullOrEmpty(ignorepayerid))
						if(ignorepayerid.Equals(cp.PaymentInfo.PayerID))
							continue; //ignore particualar payer's EOB

					foreach(InsLineOfService s in cp.Services)
						if(NORMETOAdmin.areEqual(cptcode, s.CPTcode))
							ieps.AddRange(s.Payment);

				}
			}
			return ieps.ToArray();
		}

		private string[] convertDiags(string xml)
		{
			// Collects boxes A-D, then keys n4 to n11, skipping empty values and codes already
			// listed, so position in the result can differ from the box letter.
			List<string> lidc = new List<string>();
			string tmp = getStrFromXML(xml, ((int)hcfa_fields.diagA).ToString());
			if(!string.IsNullOrEmpty(tmp))
				lidc.Add(tmp);
			tmp = getStrFromXML(xml, ((int)hcfa_fields.diagB).ToString());
			if(!string.IsNullOrEmpty(tmp) && !lidc.Contains(tmp))
				lidc.Add(tmp);
			tmp = getStrFromXML(xml, ((int)hcfa_fields.diagC).ToString());
			if(!string.IsNullOrEmpty(tmp) && !lidc.Contains(tmp))
				lidc.Add(tmp);
			tmp = getStrFromXML(xml, ((int)hcfa_fields.diagD).ToString());
			if(!string.IsNullOrEmpty(tmp) && !lidc.Contains(tmp))
				lidc.Add(tmp);
			for(int i = 4; i < 12; i++)
			{
				tmp = getStrFromXML(xml, "n" + i.ToString());
				if(!string.IsNullOrEmpty(tmp) && !lidc.Contains(tmp))
					lidc.Add(tmp);
			}
			return lidc.ToArray();
		}

		private SelectableObject[] convertSDates(string xml)
		{
			List<SelectableObject> ios = new List<SelectableObject>();
			if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.cpt1_sdatem).ToString())))
				ios.Add(new SelectableObject("472", getDateTime(xml, ((int)hcfa_fields.cpt1_sdatey), ((int)hcfa_fields.cpt1_sdatem), ((int)hcfa_fields.cpt1_sdated))));
			else
				ios.Add(new SelectableObject("472", System.DateTime.Today));
			return ios.ToArray();
		}

		private SelectableObject[] convertODates(string xml)
		{
			// Builds claim-level dates from the form. Under 5010, the date at keys 154-156 is
			// qualified 439 when box 204 or 202 is checked and 454 otherwise, and the date at
			// 151-153 is qualified 431. Under 0212, both dates take their qualifier from keys n2
			// and n3. Four more fixed qualifiers follow in either version.
			List<SelectableObject> ios = new List<SelectableObject>();

			version v = getVersion();
			if(v == version.v5010)
			{
				bool prein = getBoolFromXML(xml, "204");
				bool withb = getBoolFromXML(xml, "202");
				// Each date's presence is judged by its month key alone; getDateTime still returns
				// MaxValue when the day or year is missing.
				if(!string.IsNullOrEmpty(getStrFromXML(xml, "156")))
					if(prein | withb)
						ios.Add(new SelectableObject("439", getDateTime(xml, 154, 156, 155)));
					else
						ios.Add(new SelectableObject("454", getDateTime(xml, 154, 156, 155)));
			
				if(!string.IsNullOrEmpty(getStrFromXML(xml, "153")))
					ios.Add(new SelectableObject("431", getDateTime(xml, 151, 153, 152)));
			}
			else if(v == version.v0212)
			{
				string tmp = getStrFromXML(xml, "n2");
				if(!string.IsNullOrEmpty(tmp))
					ios.Add(new SelectableObject(tmp, getDateTime(xml, 154, 156, 155)));
				tmp = getStrFromXML(xml, "n3");
				if(!string.IsNullOrEmpty(tmp))
					ios.Add(new SelectableObject(tmp, getDateTime(xml, 151, 153, 152)));
			}

			if(!string.IsNullOrEmpty(getStrFromXML(xml, "150")))
				ios.Add(new SelectableObject("297", getDateTime(xml, 148, 150, 149)));
			if(!string.IsNullOrEmpty(getStrFromXML(xml, "147")))
				ios.Add(new SelectableObject("296", getDateTime(xml, 145, 147, 146)));
			if(!string.IsNullOrEmpty(getStrFromXML(xml, "141")))
				ios.Add(new SelectableObject("435", getDateTime(xml, 139, 141, 140)));
			if(!string.IsNullOrEmpty(getStrFromXML(xml, "144")))
				ios.Add(new SelectableObject("096", getDateTime(xml, 142, 144, 143)));
			
			return ios.ToArray();
		}

		private static DateTime getDateTime(string xml, int yearfield, int monthfield, int dayfield)
		{
			// Missing keys become empty strings, which the string overload turns into
			// DateTime.MaxValue.
			string year = NORMETOAdmin.notNull(getStrFromXML(xml, yearfield.ToString()));
			string month = NORMETOAdmin.notNull(getStrFromXML(xml, monthfield.ToString()));
			string day = NORMETOAdmin.notNull(getStrFromXML(xml, dayfield.ToString()));
			return getDateTime(year, month, day);
		}

		public static DateTime getDateTime(string yearfield, string monthfield, string dayfield)
		{
			// Any empty part, non-numeric part or impossible date returns DateTime.MaxValue.
			// Two-digit years pivot on the current year: a value at or below the current two-digit
			// year joins this century, and a larger one joins the previous century. With a current
			// two-digit year of 30, 15 lands in this century and 85 in the previous one.
			try
			{
				if(!yearfield.Equals("") && !monthfield.Equals("") && !dayfield.Equals(""))
				{
					int intyear = int.Parse(yearfield);
					int intmonth = int.Parse(monthfield);
					int intday = int.Parse(dayfield);
					if(intyear < 100)
					{
						// The century prefix is the current four-digit year divided by 100,
						// rounded down.
						int thiscenturyprefix = int.Parse(DateTime.Today.ToString("yyyy"));
						thiscenturyprefix = (int)Math.Floor((decimal)thiscenturyprefix / 100);
						int thiscenturysuffix = int.Parse(DateTime.Today.ToString("yy"));
						if(intyear <= thiscenturysuffix)
							intyear += thiscenturyprefix * 100;
						else
							intyear += (thiscenturyprefix - 1) * 100;
					}
					return new DateTime(intyear, intmonth, intday);
				}
			}
			catch(Exception)
			{
			}
			return DateTime.MaxValue;
		}

		public string getDayOfService()
		{
			return getValue(((int)hcfa_fields.cpt1_sdatem).ToString()) + "/" + getValue(((int)hcfa_fields.cpt1_sdated).ToString()) + "/" + getValue(((int)hcfa_fields.cpt1_sdatey).ToString());
		}

		public static void setXML(StringBuilder sb, string value, string pattern)
		{		
			// Appends one key/value element to sb. These helpers build form xml rather than
			// editing this instance.
			sb.Append(makexml(value, pattern));
		}

		public static void setXML(StringBuilder sb, bool value, hcfa_fields field)
		{		
			// False writes nothing, so readers treat an absent key as unchecked.
			if(value)
				setXML(sb, "1", field);
		}

		public static void setXML(StringBuilder sb, string value, hcfa_fields field)
		{
			// Field values below 1000 become their own number as the key; larger values get n
			// followed by the value minus 1000.
			int idx = (int)field;
			if(idx < 1000)
				setXML(sb, value, idx.ToString());
			else
				setXML(sb, value, "n" + (idx - 1000).ToString());
		}

		public static void setXMLDate(StringBuilder sb, string value, hcfa_fields fieldm, hcfa_fields fieldd, hcfa_fields fieldy)
		{	
			// Writes month/day/year text into three fields. Input that does not split into exactly
			// three parts on / writes nothing.
			string[] split = splitDay(value);
			if(split != null && split.Length == 3)
			{
				setXML(sb, split[0], fieldm);
				setXML(sb, split[1], fieldd);
				setXML(sb, split[2], fieldy);
			}
		}

		public static string[] splitDay(string date)
		{
			// Null or empty input gives an empty array.
			if(string.IsNullOrEmpty(date))
				return new string[] { };
			else
				return date.Split(new char[] { '/' });
		}

		public static void setXMLComma(StringBuilder sb, string value, hcfa_fields[] fields)
		{
			// Comma parts are written to the fields by position. Extra parts or extra fields are
			// ignored, so A,B sent to three fields fills two.
			if(!string.IsNullOrEmpty(value))
			{
				string[] split = value.Split(new char[] { ',' });
				for(int i = 0; i < split.Length && i < fields.Length; i++)
					setXML(sb, split[i], fields[i]);
			}
		}

		public static void setXMLCharge(StringBuilder sb, string value, hcfa_fields dollarid, hcfa_fields centid)
		{
			// Splits an amount text into dollars and cents by position. The last two characters
			// are cents, and the rest with dots removed is dollars, so 125.50 writes cents 50 and
			// dollars 125. A single character goes to cents only; two or three characters write
			// nothing.
			if(!string.IsNullOrEmpty(value))
			{
				if(value.Length < 2)
				{
					setXML(sb, value, centid);
				}
				else if(value.Length > 3)
				{
					setXML(sb, value.Substring(value.Length - 2), centid);
					setXML(sb, value.Substring(0, value.Length - 2).Replace(".", ""), dollarid);
				}
			}
		}

		private string convertClaimType(string xml)
		{
			// Returns the filing code of the first checked insurance-type box, in this order:
			// Medicare MB, Medicaid MC, Tricare CH, Champva VA, group, FECA OF, other ZZ. Group
			// gives BL when the insurance's claim type is 7, else CI. No checked box also gives
			// ZZ.
			if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.type_medicare).ToString())))
				return "MB";
			else if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.type_medicaid).ToString())))
				return "MC";
			else if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.type_tri).ToString())))
				return "CH";
			else if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.type_champ).ToString())))
				return "VA";
			else if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.type_group).ToString())))
			{
				Insurance ins = NORMETOAdmin.Admin.getInsurance(insid);
				if(ins != null && string.Equals("7", ins.getClaimType()))
					return "BL";
				else
					return "CI";
			}
			else if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.type_feca).ToString())))
				return "OF";
			else if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.type_other).ToString())))
				return "ZZ";
			return "ZZ";
		}

		private string bool2String(bool b)
		{
			if(b)
				return "Y";
			else
				return "N";
		}

		private SelectableItem[] convertClaimRefs(string xml, Company c)
		{
			// Collects claim references. Prior authorization (field 126) gets qualifier G1 unless
			// its first space-separated word supplies one, so 9F 123 gives 9F and 123. Field 129
			// becomes F8. EA combines the location or company prefix with the xml acctid. One X4
			// is added per distinct CLIA number among this insurance's non-void transactions.
			List<SelectableItem> ail = new List<SelectableItem>();
			if(!string.IsNullOrEmpty(getStrFromXML(xml, ((int)hcfa_fields.authorization).ToString())))
			{
				string s1 = "G1";
				string s2 = getStrFromXML(xml, ((int)hcfa_fields.authorization).ToString());
				if(s2.Contains(" "))
				{
					s1 = s2.Substring(0, s2.IndexOf(' '));
					s2 = s2.Substring(s2.IndexOf(' ') + 1);
				}
				ail.Add(new SelectableItem(s1, NORMETOAdmin.notNull(s2)));
			}

			if(!string.IsNullOrEmpty(getStrFromXML(xml, "129")))
				ail.Add(new SelectableItem("F8", NORMETOAdmin.notNull(getStrFromXML(xml, "129"))));

			int accountid = getIntFromXML(xml, "acctid");
			// Account ids 0 and 1 add no EA reference.
			if(accountid > 1) //Add account id (eg. patient id) into the HCFA_Data properly
			{
				string acctprefix = Company.getLocVal(c.ansiLocPrefix, locid);
				if(string.IsNullOrEmpty(acctprefix))
					acctprefix = c.ansiprefix;
				ail.Add(new SelectableItem("EA", acctprefix + accountid.ToString()));
			}

			{
				List<AuditLog_RecordAction.AddWrapper> al_wrap = null;
				Invoice inv = NORMETOAdmin.Admin.getInvoiceWithTrans(invoiceid, out al_wrap);
				Billing[] billing = NORMETOAdmin.Admin.getBills();
				// Loads the invoice and all bills on each call to find the lab numbers for the
				// invoice's location.
				for(int i = 0; i < inv.trans.Count; i++)
				{
					Trans t = inv.trans[i];
					if(t.insid != insid || t.isVoid()) //Ignore the void charges too
						continue;
					Billing b = Billing.getBill(billing, t.bc);
					if(b != null)
					{
						string clia = b.getCLIA(inv.locid);
						if(!string.IsNullOrEmpty(clia))
						{
							// A CLIA number already listed as X4 is skipped, so several charges on
							// one lab bill add it once.
							bool dupe = false;
							foreach(SelectableItem item in ail)
								if("X4" == item.Code && clia == item.Text)
								{
									dupe = true; break;
								}
							if(!dupe)
							{
								ail.Add(new SelectableItem("X4", clia));
							}
						}
					}
				}
			}
			return ail.ToArray();
		}

		private string[] convertAccidentCodes(string xml)
		{
			// Boxes 204, 206 and 202 add AA, EM and OA in that order; more than one may be
			// present.
			List<string> ail = new List<string>();
			if(getBoolFromXML(xml, "204"))
				ail.Add("AA");
			if(getBoolFromXML(xml, "206"))
				ail.Add("EM");
			if(getBoolFromXML(xml, "202"))
				ail.Add("OA");
			return ail.ToArray();
		}

		public void convert(version version)
		{
			if(version == version.v5010)
			{
				this.xml = updateXML(this.xml, "version", version.v5010.ToString());
				for(int i = (int)hcfa_fields.cpt1_ptr; i <= (int)hcfa_fields.cpt6_ptr; i++)
				{
					string s = getValue(i.ToString());
					for(int j = 0; j < 12; j++)
						if(j < 4)
							s = s.Replace((char)('A' + j), (char)('1' + j));
						else
							s = s.Replace(((char)('1' + j)).ToString(), "");
					this.xml = updateXML(this.xml, i.ToString(), s);
				}
			}
			else
			{
				this.xml = updateXML(this.xml, "version", version.v0212.ToString());
				for(int i = (int)hcfa_fields.cpt1_ptr; i <= (int)hcfa_fields.cpt6_ptr; i++)
				{
					string s = getValue(i.ToString());
					for(int j = 0; j < 4; j++)
						s = s.Replace((char)('1' + j), (char)('A' + j));
					this.xml = updateXML(this.xml, i.ToString(), s);
				}

				string tmp = getValue("n15");
				// A filled box 17 name (field 138) with no qualifier gets DN.
				if(string.IsNullOrEmpty(tmp) && !string.IsNullOrEmpty(getValue("138")))
					this.xml = updateXML(this.xml, "n15", "DN");

				string tmp16 = getValue("n16");
				// An empty code set is filled from the application-wide code type: 9 for ICD-9 and
				// 0 otherwise, which the Claim getter reads back as ICD-10.
				if(string.IsNullOrEmpty(tmp16))
					if(NORMETOAdmin.codeType == DiagCode.diagType.icd9)
						this.xml = updateXML(this.xml, "n16", "9");
					else
						this.xml = updateXML(this.xml, "n16", "0");
			}
		}

		public string getValue(string pattern)
		{
			// Converts a missing key to an empty string, so callers can concatenate or compare
			// without null checks.
			string s = getStrFromXML(this.xml, pattern);
			if(s == null)
				return "";
			return s;
		}

		public string getProviderNPI()
		{
			return this.getValue(((int)HCFA_data.hcfa_fields.cpt1_npi).ToString());
		}

		public string getPatientInsNum()
		{
			return this.getValue(((int)HCFA_data.hcfa_fields.ins_id).ToString());
		}

		public string getBillingNPI()
		{
			return this.getValue("16");
		}

		public string getBillingTIN()
		{
			return this.getValue("17");
		}

		public string getClaimNotes()
		{
			// Returns getStrFromXML's raw result, without getValue's null-to-empty step.
			return getStrFromXML(this.xml, "cnotes");
		}
		public enum readyStatus { NotReady = 0, Ready = 1, Hold = 2 };

		public static string getClaimStatus(HCFA_data found)
		{
			// A null claim means no form exists for the invoice and insurance.
			if(found == null)
				return "No Claim Form";
			readyStatus rs = found.getReady();
			if(rs == readyStatus.Ready)
				return "Created (Ready)";
			else if(rs == readyStatus.NotReady)
				return "Created (Not Ready)";
			else if(rs == readyStatus.Hold)
				return "On Hold";
			return "Unknown";
		}
		/// <summary>
		/// Returns the claim form matched from the invoice.
		/// </summary>
		/// <param name="inv">The invoice a claim was created from.</param>
		/// <param name="insid">The insurance to check claim for.</param>
		/// <param name="alAddWrap">Output parameter used for audit log action proper processing.</param>
		/// <returns></returns>
		public static HCFA_data getClaim(Invoice inv, int insid, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			// Assigned first so the out parameter is set on the early-return path too.
			alAddWrap = null;
			//Ensure there is insurance associated with this particular invoice.
			bool insuranceExists = false;
			// Returns null without loading claims when no transaction on the invoice carries an
			// insurance id.
			for(int j = 0; j < inv.trans.Count; j++) //Invoice that has non-zero value of insurance transaction
				if(inv.trans[j].insid != 0)
				{
					insuranceExists = true;
					break;
				}
			if(!insuranceExists)
				return null;

			//Get the claim from this invoice.
			HCFA_data[] claims = Admin.getHCFA_data(inv.invoice, out alAddWrap);
			if(claims != null && claims.Length > 0)
			{
				// The first stored claim with a matching insid wins if several share it.
				for(int j = 0; j < claims.Length; j++)
					if(claims[j].insid == insid)
					{
						return claims[j];
					}
			}
			return null;
		}
		/// <summary>
		/// Do not use.  Just use to compare with the costs in the .Trans.Xml/b/e
		/// </summary>
		/// <returns></returns>
		public long getTotalCharges()
		{
			// Combines the total boxes into one integer of hundredths: 125 and 50 give 12550. An
			// unparseable part counts as 0.
			long dollar = 0;
			long.TryParse(getValue(((int)hcfa_fields.total_charge_dollar).ToString()), out dollar);
			long cent = 0;
			long.TryParse(getValue(((int)hcfa_fields.total_charge_cent).ToString()), out cent);
			return dollar * 100 + cent;
		}


		public static string convert2Group(string taxonomy)
		{
			// The single-argument form always returns the same fixed group code.
			return convert2Group(taxonomy, false);
		}
		public static string convert2Group(string taxonomy, bool multipleSpecialty)
		{
			// The taxonomy matters only when multipleSpecialty is true. Then two specific codes
			// are remapped, and every other taxonomy gets the default group code.
			if(!multipleSpecialty)
				return "193400000X";
			else
			{
				switch(taxonomy)
				{ 
					case "152W00000X":
						return "207W00000X";
					case "207W00000X":
						return "193200000X";
				}
				return "193200000X";
			}
		}
	}
}
