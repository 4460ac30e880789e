/*
 * Reads insurance remittance data from three sources into one Ins835_4010 result, then prints a
 * claim's explanation of benefits. The sources are an X12 835 text stream (parseFileData), a
 * text-based PDF remittance (parseVSP_PDF with parsePDFLines), and a fixed-width CRLF file
 * (parseCadData). Each parser fills a PaymentInfo plus a list of Ins835_Claim_Payment objects,
 * each holding persons, services, payments and adjustment details. The parse helpers are static
 * and share the separator fields, which survive between calls. Printing goes through show_EOB,
 * which parks the claim in the static currentPayment. print_EOB then lays out the page and uses
 * the static pageNum and exceptions thrown by advanceLineHeight to split the report across pages.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using System.Drawing.Printing;
using normeto.opti.utilities; 
using normeto.libs; 
using normeto.libs.Canadian_Claim_Integrations.Ontario;
using System.IO;

using System.Text.RegularExpressions;
using PDFParser;

namespace Insurance837 
{ 
	/// <summary>
	/// Holds one parsed remittance: header-level payment information plus every claim payment
	/// found. Instances are created only by the static parse methods because the constructor is
	/// private.
	/// </summary>
	public class Ins835_4010
	{ 
		/// <summary>
		/// Keeps the raw text most recently given to parseFileData; static, so it is shared by all
		/// instances and is overwritten on each parse.
		/// </summary>
		protected static string fileData;
		/// <summary>
		/// Replaced by parseFileData with the fourth character of the input, so after one parse
		/// every later use of the helpers sees that file's separator.
		/// </summary>
		protected static char dataElementSeperator = '*';
		/// <summary>
		/// Used by parseSVC to split composite procedure codes; parseISA may replace it from the
		/// input, and because it is static the new value carries over to later files.
		/// </summary>
		protected static char subElementSeperator = ':';
		protected static char repetitionSeperator = '^';
		/// <summary>
		/// Fixed rather than read from the input, so parseFileData only finds segments when they
		/// end with this character.
		/// </summary>
		protected static char segmentTerminator = '~';

		protected static int hierarchies = 0;
		
		/// <summary>
		/// Backs ClaimPayments; the constructor creates it empty, so it is non-null until the
		/// setter assigns otherwise.
		/// </summary>
		private List<Ins835_Claim_Payment> payments;
		/// <summary>
		/// Backs PaymentInfo; every claim created by the parsers points to this same object through
		/// its PaymentInfo property.
		/// </summary>
		private Ins835_Payment_Info info;

		/// <summary>
		/// The claim that print_EOB draws. show_EOB sets it before opening the preview, and it
		/// stays set afterwards, so print_EOB only falls back to its sender argument while this is
		/// null.
		/// </summary>
		public static Ins835_Claim_Payment currentPayment;

		/// <summary>
		/// Reads element 9 as a date and uses the length of element 2 to pick the layout: 8
		/// characters means four year digits then month and day, 6 means two digits each. The date
		/// is stored only when all three parts parse. A shorter element 9 makes Substring throw,
		/// which parseFileData turns into its generic ApplicationException.
		/// </summary>
		protected static void parseISA(string[] elements, Ins835_Payment_Info insurancePayment)
		{
			int day = 0, month = 0, year = 0;
			
            if (elements.Length > 9 && elements[2].Length == 8)
			{
				if (int.TryParse(elements[9].Substring(0, 4), out year) &&
					int.TryParse(elements[9].Substring(4, 2), out month) &&
					int.TryParse(elements[9].Substring(6, 2), out day))
				 insurancePayment.PaymentDate = new DateTime(year, month , day);
			}

            if (elements.Length > 9 && elements[2].Length == 6)
            {
                if (int.TryParse(elements[9].Substring(0, 2), out year) &&
                    int.TryParse(elements[9].Substring(2, 2), out month) &&
                    int.TryParse(elements[9].Substring(4, 2), out day))
                    insurancePayment.PaymentDate = new DateTime(year, month, day);
            }

			// Only a segment of exactly 17 elements with a non-empty last element can change the
			// sub-element separator, and only its first character is taken; the change lasts for
			// the rest of this parse and for later parses.
			if (elements.Length == 17 && !string.IsNullOrEmpty(elements[16]))
			{
				if (!subElementSeperator.ToString().Equals(elements[16]))
				{
					subElementSeperator = elements[16].ToCharArray()[0];
				}
			}
		}

		/// <summary>
		/// Element 2 becomes PaymentID; a segment with two or fewer elements leaves the ID as it
		/// was.
		/// </summary>
		protected static void parseTRN(string[] elements, Ins835_Payment_Info insurancePayment)
		{
			if (elements.Length > 2)
				insurancePayment.PaymentID = elements[2];
		}

		/// <summary>
		/// The amount is added, not assigned, so several BPR segments in one input accumulate, and
		/// an unparsable amount adds zero. Element 16 in yyyyMMdd form overwrites PaymentDate, so
		/// whichever of ISA or BPR is parsed last decides the date.
		/// </summary>
		protected static void parseBPR(string[] elements, Ins835_Payment_Info insurancePayment)
		{
			decimal paymentAmount = 0;
			if (elements != null && elements.Length > 2)
			{
                decimal.TryParse(elements[2], out paymentAmount);
                insurancePayment.PaymentAmount += paymentAmount;
                   
                if (elements.Length > 4)
				{
					// Stores element 4 as the payment form when the segment has more than four
					// elements.
					insurancePayment.PaymentForm = elements[4] != null?elements[4]:string.Empty;
					if (elements.Length > 16)
					{
						DateTime dt = DateTime.MinValue;
						
						// TryParseExact with the invariant culture accepts only exactly eight
						// digits in year-month-day order; anything else leaves the earlier
						// PaymentDate untouched.
						if(DateTime.TryParseExact(elements[16] ,new string[]{"yyyyMMdd"},
							CultureInfo.InvariantCulture,DateTimeStyles.None,out dt))
						insurancePayment.PaymentDate = dt;
					}
				}
			}
		}

		/// <summary>
		/// Element 1 is the qualifier and element 2 the date. An element 2 that is not exactly
		/// eight digits leaves payDate at DateTime.MinValue, and the matching case still assigns
		/// that value. For example, qualifier 405 followed by eight valid digits sets
		/// info.ProcessDate, while the same qualifier with a six-character date sets it to
		/// MinValue.
		/// </summary>
		protected static void parseDTM(string[] elements, Ins835_Claim_Payment currentClaim, Ins835_Payment_Info info)
		{
			string payFromElement = string.Empty;
			DateTime payDate = DateTime.MinValue;
			
			if (elements.Length > 1)
			{
				payFromElement = elements[1];
				
				if (elements.Length > 2)
				{
					if (elements[2].Length == 8)
					{
						int dtmYear = 0;
						int dtmMonth = 0;
						int dtmDay = 0;
					
						if (int.TryParse(elements[2].Substring(0, 4), out dtmYear) &&
										int.TryParse(elements[2].Substring(4, 2), out dtmMonth) &&
										int.TryParse(elements[2].Substring(6, 2), out dtmDay))
						{
							payDate = new DateTime(dtmYear, dtmMonth, dtmDay);
						}
					}
				}
			}
			// Unknown qualifiers fall through without effect. 472 and 232 both write the claim's
			// ServiceDate, so the later of the two segments in the file wins.
			switch (payFromElement)
			{
				// A DTM with this qualifier before any CLP is ignored because no claim is active
				// yet.
				case "472":
					if (currentClaim == null)
					{
						//no claim currently active
						return;
					}
					currentClaim.ServiceDate = payDate;
					break;
				case "232":
					if (currentClaim != null)
					{
						//this is the claim start date
						currentClaim.ServiceDate = payDate;
					}
					break;
				// Targets the header-level PaymentInfo, not the claim, so this qualifier also
				// works before the first CLP.
				case "405":
					if (info != null)
					{
						info.ProcessDate = payDate;
					}
					break;
			}
		}

		/// <summary>
		/// Needs at least six elements for the money fields. Element 1 is added to the patient as
		/// an "EA" reference, which print_EOB shows as the patient account number. Element 2
		/// becomes ClaimStatus, and elements 3, 4 and 5 become billed, paid and patient amounts; an
		/// unparsable amount becomes 0. parseFileData creates currentClaim just before this call,
		/// so it is never null here.
		/// </summary>
		protected static void parseCLP(string[] elements, Ins835_Claim_Payment currentClaim)
		{
			if (elements.Length > 5)
			{
				// Appended rather than replaced, so later NM1 QC references join this one in the
				// same list.
				currentClaim.Patient.References.Add(new SelectableItem("EA", elements[1]));
				currentClaim.ClaimStatus = elements[2]; 
				
                decimal total;
                total = 0;
                decimal.TryParse(elements[3], out total);
                currentClaim.InsBilledAmt = total;
				
				decimal insPayment;
                insPayment = 0;
                decimal.TryParse(elements[4], out insPayment);
                currentClaim.InsPaidAmt = insPayment;
				
				decimal patientPayment = 0;
                decimal.TryParse(elements[5], out patientPayment);
                currentClaim.PatientAmt = patientPayment;
		   }
			// Element 7 becomes ClaimID whenever present, independent of the amount check above.
			if (elements.Length > 7)
				currentClaim.ClaimID = elements[7];
		}

		/// <summary>
		/// Copies at most four elements, indexes 3 to 6, into the claim's RemarkCodes and stops
		/// early at the end of the segment. For example, a five-element segment adds elements 3 and
		/// 4 only. A MOA before any CLP throws on the null claim, and parseFileData reports that as
		/// a parse error.
		/// </summary>
		protected static void parseMOA(string[] elements, Ins835_Claim_Payment currentClaim)
		{
			//optional remark codes
			if (elements.Length > 2)
			{
				for (int i = 3; i < 7; i++)
				{
					if (i >= elements.Length)
						break;
					currentClaim.RemarkCodes.Add(elements[i]);
				}
			}
		}

		protected static void parsePLB (string[] elements , Ins835_Claim_Payment currentClaim)
		{
		}

		protected static void parsePER(string[] elements)
		{
			
			string payerServTech = elements[1];
			string payerTechAvail = elements[2];
			string payerTechName = elements[3];
			string payerPayorTable = elements[4];
		}

		/// <summary>
		/// Splits element 1 on the sub-element separator. Part 1 is the procedure code and parts 2
		/// onward are modifiers; part 0 is not stored. For "HC:99213:25:59" CPTcode becomes "99213"
		/// and the modifiers become ["25","59"]. If element 6 is present, its part 1 replaces
		/// CPTcode and a note is appended. Elements 2 and 3 then become one payment with a "billed"
		/// amount and a "D" amount.
		/// </summary>
		protected static void parseSVC(string[] elements, InsLineOfService currentService)
		{
			if (elements.Length > 1)
			{
				//dept and proc code
				string[] serviceCodeInfo = elements[1].Split(subElementSeperator);
				if (serviceCodeInfo.Length > 1)
					currentService.CPTcode = serviceCodeInfo[1] != null ? serviceCodeInfo[1] : string.Empty;

				// Only replaces CPTcodeModifiers when at least one modifier exists, otherwise the
				// service keeps whatever modifiers it was constructed with.
				if (serviceCodeInfo.Length > 2)
				{
					List<string> mods = new List<string>();
					for (int i = 2; i < serviceCodeInfo.Length; i++)
						mods.Add(serviceCodeInfo[i]);
					currentService.CPTcodeModifiers = mods.ToArray();
				}
			}
			if (elements.Length > 6)
			{
				//original dept and proc codes
				string originalProc = currentService.CPTcode;

				// The note is built after the replacement, so it names the code from element 6
				// first and the code from element 1 second.
				String[] serviceCodeInfo = elements[6].Split(subElementSeperator);
				if (serviceCodeInfo.Length > 1)
				{
					currentService.CPTcode = serviceCodeInfo[1] != null ? serviceCodeInfo[1] : string.Empty;
					currentService.Note += "Billcode changed by payer from " + currentService.CPTcode + " to " + originalProc;
				}
			}
			// Replaces the whole Payment array with one new payment, so parseCAS and parseAMT that
			// follow add to this payment through Payment[0].
			if (elements.Length > 3)
			{
				InsPayment payment = new InsPayment();

                decimal amount;
                amount = 0;
                decimal.TryParse(elements[2], out amount);
				SelectableObject amt = new SelectableObject("billed", amount);

				payment.Amounts.Add(amt);
				decimal paymentAmount;
                paymentAmount = 0;
                decimal.TryParse(elements[3], out paymentAmount);
				SelectableObject pamt = new SelectableObject("D", paymentAmount);
				payment.Amounts.Add(pamt);
				currentService.Payment = (new InsPayment[] { payment });
			}
		}

		/// <summary>
		/// Reads adjustment triples of group, reason and amount starting at element 1, and adds one
		/// InsPaymentDetail per triple to the service's first payment. A blank group in a later
		/// triple falls back to the first group. For CAS*CO*45*10*PR*2*5 (seven elements), i=0
		/// gives CO/45/10 and i=3 gives PR/2/5; i=6 stops because 9 is not below 7. An unparsable
		/// amount becomes 0.
		/// </summary>
		protected static void parseCAS(string[] elements, InsLineOfService currentService)
		{
			if (currentService == null)
				currentService = new InsLineOfService();
			
			// Guarantees that Payment[0] exists when CAS comes before any SVC amounts were stored.
			if (currentService.Payment.Length < 1)
                currentService.Payment = (new InsPayment[] { new InsPayment() });
			
            if (elements.Length > 3)
			{
				string groupCode = elements[1];
				// The i+3 bound ensures the amount element exists before a triple is read, so a
				// trailing partial triple is skipped.
				for (int i = 0; i + 3 < elements.Length; i += 3)
				{
					InsPaymentDetail details = new InsPaymentDetail();
					currentService.Payment[0].PaymentDetails.Add(details);
					
	                details.Group = !string.IsNullOrEmpty(elements[1 + i])?elements[1 + i]:groupCode;
					details.Reason = !string.IsNullOrEmpty(elements[2 + i])?elements[2 + i]:string.Empty;
                    
					decimal am;
                    am = 0;
                    decimal.TryParse(elements[3 + i], out am);
					
                    details.Amount = am;
				}
			}
		}

		/// <summary>
		/// Adds one SelectableObject coded with element 1 and valued with element 2 to the first
		/// payment's Amounts, creating that payment first if the service has none. The InsPayment
		/// properties that read these amounts by code are defined elsewhere.
		/// </summary>
		protected static void parseAMT(string[] elements, InsLineOfService currentService)
		{
			if (currentService == null)
				currentService = new InsLineOfService();
			
			if (currentService.Payment.Length < 1)
				currentService.Payment = (new InsPayment[] { new InsPayment() });
			
            if (elements.Length > 2)
			{
				SelectableObject amount = new SelectableObject();
				currentService.Payment[0].Amounts.Add(amount);
				
				amount.Code = elements[1] != null ? elements[1] : string.Empty;
				
				decimal am;
                am = 0;
                decimal.TryParse(elements[2], out am);
				
                amount.Data = am;
			}
		}

		/// <summary>
		/// Only two qualifiers are used: "6R" stores element 2 as the service Control and "LU"
		/// stores it as the Facility. Any other qualifier is ignored.
		/// </summary>
		protected static void parseREF(string[] elements, InsLineOfService currentService)
		{
			if (currentService == null)
				currentService = new InsLineOfService();

            if (elements.Length > 2)
            {
                if ("6R".Equals(elements[1]))
                    currentService.Control = elements[2];
                if ("LU".Equals(elements[1]))
                    currentService.Facility = elements[2];
            }
		}

		protected static void parseTS3(string[] elements)
		{
		}

		/// <summary>
		/// Builds a person from one NM1 segment, filling last, first, middle, prefix and suffix in
		/// element order. It returns as soon as the segment runs out, so missing trailing elements
		/// leave those name parts at their defaults. For NM1*QC*1*LAST*FIRST (five elements) only
		/// Last and First are set. Elements 8 and 9 become a reference pair only when both are
		/// present. Fewer than three elements makes the first two reads throw.
		/// </summary>
		protected static Ins835_Person parseNM1(string[] elements)
		{
			Ins835_Person person = new Ins835_Person();
			InsName name = person.Name;

			string nmcode = elements[1] != null ? elements[1] : string.Empty;
			string qulalifier = elements[2] != null ? elements[2] : string.Empty;
			
			if (elements.Length == 3) return person;
			name.Last = elements[3] != null ? elements[3] : string.Empty;
			if (elements.Length == 4) return person;
			name.First = elements[4] != null ? elements[4] : string.Empty;
			if (elements.Length == 5) return person;
			name.Middle = elements[5] != null ? elements[5] : string.Empty;
			if (elements.Length == 6) return person;
			name.Prefix = elements[6] != null ? elements[6] : string.Empty;
			if (elements.Length == 7) return person;
			name.Suffix = elements[7] != null ? elements[7] : string.Empty;
			if (elements.Length == 8) return person;
			string idqualifier = elements[8] != null ? elements[8] : string.Empty;
			if (elements.Length == 9) return person;
			string id = elements[9] != null ? elements[9] : string.Empty;
			person.References.Add(new SelectableItem(idqualifier, id));

			return person;
		}

		/// <summary>
		/// Dispatches on the entity code in element 1. QC updates the patient, IL the subscriber,
		/// 82 the provider and TT the next insurer the claim was forwarded to. Other codes are
		/// ignored.
		/// </summary>
		protected static void parseNM1(string[] elements, Ins835_Claim_Payment currentClaim)
		{
			if (currentClaim == null)
				currentClaim = new Ins835_Claim_Payment();
			
			switch (elements[1])
			{
				// Replaces only the patient's name and appends the references, so the "EA" account
				// reference from CLP is kept.
				case "QC":
					Ins835_Person patient = parseNM1  (elements);
					
                    currentClaim.Patient.Name = patient.Name;
					
                    currentClaim.Patient.References.AddRange(patient.References);
					break;
				case "IL":
					Ins835_Person subscriber = parseNM1(elements);
					//if the subscriber is the same as the patient, keep a single person
					//and add the subscriber ids to the patient

					if (currentClaim.Patient != null && currentClaim.Patient.Name.Equals(currentClaim.Subscriber.Name))
					{
					   currentClaim.Subscriber = currentClaim.Patient;
					   foreach (SelectableItem id in subscriber.References)
						  currentClaim.Patient.References.Add(id);
					}
					else currentClaim.Subscriber = subscriber;
					break;
				case "82":
					currentClaim.Provider = parseNM1(elements);
					break;
				case "TT":
					currentClaim.XferNextInsurance = parseNM1(elements);
					break;
			}
		}

		/// <summary>
		/// Entity code "PR" fills PaymentSender; every other code fills PaymentReceiver. Element 2
		/// is stored as the name's Last part, and elements 3 and 4 become an identifier reference;
		/// a "XV" qualifier also sets PayerID. currentPerson is the same object parseFileData later
		/// passes to N3 and N4, so the address segments that follow end up on the sender or
		/// receiver.
		/// </summary>
		protected static void parseN1(string[] elements, Ins835_Payment_Info insurancePayment, Ins835_Person currentPerson)
		{
			string entityCode = elements[1];
			if ("PR".Equals(entityCode))
			{
				// Assigns by reference, so the N3/N4 updates made later through currentPerson show
				// up on PaymentSender.
				insurancePayment.PaymentSender = currentPerson;
				if (elements.Length > 2)
					insurancePayment.PaymentSender.Name.Last = elements[2];
				if (elements.Length > 4)
				{
					string code = elements[3];
					string val = elements[4];

					if("XV".Equals(code))
						insurancePayment.PayerID = val;
					
                    insurancePayment.PaymentSender.References.Add(new SelectableItem(code, val));
				}
			}
			else
			{
				insurancePayment.PaymentReceiver = currentPerson;
				if (elements.Length > 2)
					insurancePayment.PaymentReceiver.Name.Last = elements[2];
				if (elements.Length > 4)
				{
					string code = elements[3];
					string val = elements[4];
					SelectableItem item = new SelectableItem(code, val);
					insurancePayment.PaymentReceiver.References.Add(item);
				}
			}
		}

		/// <summary>
		/// Element 1 is required; element 2 fills the second street line only when present.
		/// </summary>
		protected static void parseN3(string[] elements, InsAddress a)
		{
			string street1 = elements[1];
			a.Street1 = street1;

			if (elements.Length > 2)
			{
				string street2 = elements[2];
				a.Street2 = street2;
			}
		}

		/// <summary>
		/// Reads city, state and zip from elements 1 to 3 without length checks, so an N4 with
		/// fewer than four elements throws and parseFileData reports a parse error.
		/// </summary>
		protected static void parseN4(string[] elements, InsAddress a)
		{
			string city = elements[1];
			string state = elements[2];
			string zip = elements[3];

			a.City = city;
			a.State = state;
			a.Zip = zip;
		}

		/// <summary>
		/// Appends element 2 to the service's RemarkCodes; an LQ before any SVC throws on the null
		/// service.
		/// </summary>
		protected static void parseLQ(string[] elements, InsLineOfService service)
		{
			string t = elements[1];
			string v = elements[2];
			service.RemarkCodes.Add(v);
		}

		//this parses the known files. They may not always conform to ANSI standard
		public static Ins835_4010 parseVSP_PDF(string pdfFileName)
		{
			// Builds a remittance from the rows that parsePDFLines returns, where each row maps a
			// column index to text. The first 13 rows are header lines at key 0: row 1 holds the
			// check date after six characters, row 2 the payment ID after eight, row 3 the
			// receiver name and row 6 its address. Later rows are recognised by content: the
			// sender row, a "Doctor:" row, a claim row, and service rows with key 4. Service rows
			// attach to the latest claim, and claims carry the latest provider.
			Ins835_4010 parsedEntities = new Ins835_4010();
			// Pre-creating both persons lets header rows set names and addresses without null
			// checks.
			parsedEntities.PaymentInfo.PaymentReceiver = new Ins835_Person();
			parsedEntities.PaymentInfo.PaymentSender = new Ins835_Person();
		
			try
			{
				List<Dictionary<int,string>> pdfText = parsePDFLines(pdfFileName);

				Ins835_Claim_Payment currentClaim = null;
				InsLineOfService currentService = null;
				Ins835_Person patient = null;
				Ins835_Person provider= null;

				// The PDF carries no process date, so the parse day is used.
				parsedEntities.PaymentInfo.ProcessDate = DateTime.Today;
				parsedEntities.PaymentInfo.Source = Ins835_Payment_Info.PaymentInfoSource.ParsedVSP;

				for (int i = 0; i < pdfText.Count; i++)
				{
					Dictionary<int,string> parsed = pdfText[i];
					// The first 13 rows are the header lines that parsePDFLines stored one per row
					// under key 0.
					if (i < 13 )
					{
						string data = parsed[0];
						if (i == 1)
						{
							DateTime Checkdate = DateTime.MinValue;
							// Skips six leading characters before parsing the rest as a date in
							// the current culture; a failed parse keeps PaymentDate unset.
							if (DateTime.TryParse(data.Substring(6), out Checkdate))
							   parsedEntities.PaymentInfo.PaymentDate = Checkdate;
						}
						else if (i == 2)
						{
							parsedEntities.PaymentInfo.PaymentID = data.Substring(8);
						}
						else if (i == 3)
						{
							//receiver - populate from check ,i.e. the provider
							  if (parsedEntities.PaymentInfo.PaymentReceiver == null)
								 parsedEntities.PaymentInfo.PaymentReceiver = new Ins835_Person();
							  parsedEntities.PaymentInfo.PaymentReceiver.Name.Last = data;
						}
						else if (i == 6)
						{
							//receiver address
						  parsedEntities.PaymentInfo.PaymentReceiver.Address = NORMETOAdmin.parseAddress(data);
						}
					}
					else if (parsed.ContainsKey(2) && parsed.ContainsKey(3) 
						       && parsed[2].Equals("VSP") && parsed[3].Equals("Vision Care"))
					{
						parsedEntities.PaymentInfo.PaymentSender = new Ins835_Person();
						parsedEntities.PaymentInfo.PaymentSender.Name.Last  = parsed[2] + " " + parsed[3];

						List<string> addressList = new List<string>();
						addressList.Add(parsed[5]);
						addressList.Add(parsed[7]);
						addressList.Add(parsed[13]);
                        string add = string.Join(" ", addressList.ToArray());

						// Turns every comma except the last into a line break so parseAddress sees
						// street lines and a final city-state line. For "A, B, C, D" the first two
						// commas become Environment.NewLine, giving three lines ending with "C,
						// D". With no comma both indexes are -1 and the loop does not run.
						for (int j = add.IndexOf(','); j < add.LastIndexOf(','); j = add.IndexOf(','))
						{
							add = add.Remove(j, 1);
							add = add.Insert(j, Environment.NewLine);
						}
					   parsedEntities.PaymentInfo.PaymentSender.Address = NORMETOAdmin.parseAddress(add);
					   
					} 
					else if (parsed.ContainsKey(0) && parsed[0].StartsWith("Doctor:"))
					{
						// The provider built here is shared by every claim created after it, until
						// the next "Doctor:" row.
						provider = new Ins835_Person();

						StringBuilder data = new StringBuilder();
						foreach (int k in parsed.Keys)
						   data.Append(parsed[k]).Append(" ");
					 
					   // Each cell was joined with a trailing space, so Substring(8) drops the
					   // "Doctor:" prefix and its space; the length check keeps very short rows
					   // from being parsed as a name.
					   if (data.ToString().Length > 10)
						  provider.Name = NORMETOAdmin.parseName(data.ToString().Substring(8), NORMETOAdmin.NameSplitOption.FirstMiddleLastSuffix);
					}
					else if (parsed.ContainsKey(0) && parsed.Count < 6)
					{
						//start of new claim payment
						patient = new Ins835_Person();

                        currentClaim = new Ins835_Claim_Payment();
						currentClaim.Provider = provider;
						currentClaim.Patient = patient;
						// Every claim from this source gets the fixed status "1" and the shared
						// PaymentInfo.
						currentClaim.ClaimStatus = "1";
						currentClaim.PaymentInfo = parsedEntities.PaymentInfo;
						parsedEntities.ClaimPayments.Add(currentClaim);

						// When column 3 contains the text of column 1, both cells hold the same
						// member number. Column 1 is cut to its first 11 characters and column 3
						// loses its first 11. A column 1 shorter than 11 characters makes Remove
						// throw, and the outer catch shows it.
						if (parsed.ContainsKey(1) && parsed.ContainsKey(3) && parsed[3].Contains(parsed[1]))
						{
						    //if member number is same in both columns
						    parsed[1] = parsed[1].Remove(11);
						    parsed[3] = parsed[3].Substring(11);
						}

						foreach (int k in parsed.Keys)
							switch (k)
							{
								case 0:
								   //already used,ignore
									break;
								case 1:
									//patient ID
									patient.References.Add(new SelectableItem("MI", parsed[k]));
									break;
								case 3:
									//patient name
									patient.Name = NORMETOAdmin.parseName(parsed[k], NORMETOAdmin.NameSplitOption.LastCommaFirstCommaMIddle);
									break;
								case 7:
									//Claim ICN
									currentClaim.ClaimID = parsed[k];
									break;
								case 2:
									//formerly - payment date, ignore
									break;
							}
					}
					else if (parsed.ContainsKey(4))
					{
						//procedure/service
						currentService = new InsLineOfService();
						// A service row before any claim row throws here, and the general catch
						// ends the parse with what has been collected so far.
						currentClaim.Services.Add(currentService);
						
						InsPayment payment = new InsPayment();
						// Every payment is stamped with the check date from the header; the parsed
						// check date must therefore already be set, as it is from header row 1.
						payment.PayDate = new SelectableObject("573", parsedEntities.PaymentInfo.PaymentDate);

						currentService.Payment = (new InsPayment[] { payment });

						foreach (int k in parsed.Keys)
						{
							switch (k)
							{
								// Column 1 on a service row is the wrapped tail of the patient
								// number, so it is appended to the first reference added by the
								// claim row.
								case 1:
									//continuation of the patient number
									if (patient.References.Count > 0)
										patient.References[0].Text += parsed[k];
									break;
								case 2:
									//date of service
									DateTime dt = DateTime.MinValue;
									if (DateTime.TryParse(parsed[k], out dt))
									{
                                        currentClaim.ServiceDate = dt;
                                    }
									break;
								case 3:
									//procedure Code
									currentService.CPTcode = parsed[k];
									break;
								case 4:
									//quantity
									currentService.Quantity = parsed[k];
									break;
								case 5:
									//first department
									currentService.Facility = parsed[k];
									if (parsed.ContainsKey(6))
										//second department
										currentService.Facility = currentService.Facility + " " + parsed[6];
									break;
								case 9:
									//fee charged for procedure
									currentService.UnitCost = parsed[k];
									//v11 - VSP did not provide Retained cost, instead we need to decuce it from totals
									decimal billed = 0;
									if (decimal.TryParse(parsed[k], out billed))
									{
										payment.Amounts.Add(new SelectableObject("billed", billed));
									}
									break;
								// Derives the "D" amount from columns 11, 12 or 13, and 14: column
								// 11 minus column 12 (or 13 when 12 is absent) minus column 14.
								// For columns 11=100, 12=20, 14=10 the amount is 70. Nothing is
								// added when column 14 or both 12 and 13 are missing, or when any
								// value fails to parse.
								case 11:
									//discount
									decimal total = 0;
									decimal retained = 0;
									decimal deductible = 0 ;

									if (parsed.ContainsKey(14) && (parsed.ContainsKey(12) ||
										parsed.ContainsKey(13)))
									{
										if (decimal.TryParse(parsed[k], out total))
											if (decimal.TryParse(parsed[14], out retained))
												if (parsed.ContainsKey(12))
                                                { 
													 if (decimal.TryParse(parsed[12], out deductible))
												         //retained amount = Total - Discount - (Copay or member)
													     payment.Amounts.Add(new SelectableObject("D", (total - deductible - retained)));
                                                }
												else if (decimal.TryParse(parsed[13], out deductible))
													//retained amount = Total - Discount - (Copay or member)
													payment.Amounts.Add(new SelectableObject("D", (total - deductible - retained)));
									}
									break;
								// Columns 12, 14 and 15 each become an adjustment detail with a
								// fixed group and reason, and only when the amount parses and is
								// above zero.
								case 12:
									//member cost
									decimal membercost = 0;
									if (decimal.TryParse(parsed[k], out membercost))
										if (membercost > 0)
										{
											InsPaymentDetail detail = new InsPaymentDetail();
											detail.Amount = membercost;
											detail.Group  = "PR";
											detail.Reason = "3";
											payment.PaymentDetails.Add(detail);
										}
									break;
								case 14:
									//vsp copay
									decimal vsp = 0;
									if (decimal.TryParse(parsed[k], out vsp))
										if (vsp > 0)
										{
											InsPaymentDetail detail = new InsPaymentDetail();
											detail.Amount = vsp;
											detail.Group  = "PR";
											detail.Reason = "96";
											payment.PaymentDetails.Add(detail);
										}
									break;
								case 15:
									//vsp paid amount
									decimal paid = 0;
									if (decimal.TryParse(parsed[k], out paid))
										if (paid > 0)
										{
											InsPaymentDetail detail = new InsPaymentDetail();
											detail.Amount = paid;
											detail.Group  = "PI";
											detail.Reason = "134";
											payment.PaymentDetails.Add(detail);
										}
									break;
								case 18:
									//remark codes
									currentService.RemarkCodes.AddRange(parsed[k].Split(' '));
									break;
							}
						}

						// A missing code on a second or later service becomes an empty string
						// rather than null, so later string operations on CPTcode do not hit null.
						if (string.IsNullOrEmpty(currentService.CPTcode) && currentClaim.Services.Count > 1)
						{
							currentService.CPTcode = string.Empty;
						}

                        // Added after the column loop because it combines the payment's own
                        // derived totals, which depend on the "billed", "D" and detail entries
                        // added above.
                        payment.Amounts.Add(new SelectableObject("B6", payment.PatientAmount + payment.PaidAmount + payment.RetainedFeesAmount));
                    }
				}
			}
			catch (ApplicationException ae)
			{
				// ApplicationException is passed on to the caller; any other exception is only
				// shown, and the partly filled result is still returned.
				throw ae;
			}
			catch (Exception e)
			{
				Logger.MessageBoxShow(e);
			}
            return parsedEntities;
		}
		
		/// <summary>
		/// Walks the content stream of every page and rebuilds table rows from text-positioning
		/// operators. Operands pile up in elements until an operator arrives; each operator either
		/// discards them or consumes them, and the list is then cleared. Text before the first line
		/// starting with "Doctor:" is kept as whole lines in preSvcLines. After it, text is placed
		/// into column cells by comparing its horizontal position with the column boundaries in
		/// verticalCellLines. Rows are then cleaned, and the header lines are put in front.
		/// </summary>
		private static List<Dictionary<int,string>> parsePDFLines(string pdfFileName)
		{
			PdfDocument document = new PdfDocument();

            Dictionary<int, string> currentCell = null;
            bool firstSvc = false;

            List<Dictionary<int,string>> parsedLines = new List<Dictionary<int,string>>();

			// An unreadable file gives an empty list, which parseVSP_PDF turns into a result with
			// no claims.
			if (!document.ReadPdfFile(pdfFileName))
				return parsedLines;

			List<PdfBase> elements = new List<PdfBase>();
			//get all the graphic/content elements of the document
			List<Rectangle> cellLineLocations= new List<Rectangle>();

			//get the horizontal positions of the visual lines that seperate the table columns
			//standard location
			List<int> verticalCellLines = new List<int>(new int[] { 210, 220, 85 });
			
            StringBuilder currentLine = new StringBuilder();

            List<string> preSvcLines = new List<string>();
            float currentLocation = 0;
            float priorLocation = currentLocation;
            // False while reading header lines; a "Doctor:" line switches to column mode for the
            // rest of the document.
            bool paySection = false;


            Dictionary<string, float> columnLocations = new Dictionary<string, float>()
                    {
                        {"Plan",        38.1F},     //first
                        {"InsuredID",   81F},      //second
                        {"PatientName",135F},      //fifth
                        {"ClaimNumber",333.6F},     //ninth
                        {"ServiceDate", 96.3F},     //third
                        {"ProcedureCode",138.6F},    //fourth
                        {"Units",        215.4F},   //sixth
                        {"ServiceDesc",  225F},    //seventh
                        {"BilledAmt",    407.4F},   //tenth
                        {"TotalComp",    462.3F},   //E
                        {"CoPay",        512.7F},   //eleventh
                        {"PatientMaterials",567.6F},//(C,L,M,R)
                        {"PlanMaterials",618.6F},   //eighth
                        {"ProviderPayment", 664.5F} //eighth
                    };
            
            foreach(PdfIndirectObject pageObject in document.PagesArray)
            {
			
			    foreach (PdfBase cell in pageObject.getPageContents())
			    {
				    if (cell.IsInlineImage)
					    //these are not used
					    continue;
				    else
				    {
					    //add this element to a list
					    elements.Add(cell);

					    if (cell.IsOperator)
					    {
						    //associate the events in graphics with operators
						    //we only need content picked up by these operators
						    //Op.Re is a rectangle 
						    //Op.MoveTo marks begin of line; LineTo , c, CloseFillEvenOdd,Rg, W, Ns, S, n, Q are line operators
						    //Op.Q is the end of a graphic
						    //Op.MoveToFirst is the beginning of a series (1st point of many)
						    //Op.BT is between Q and BT; begins text object? other lines of File1 text between EMC and BT are not drawn, instead these graphic ops are followed by Q
						    //Op.Tj is the beginning of page 2-N text; Td seems to be the vertical advance command;
						    if (cell.ToOperator.Equals(Operator.Re) || cell.ToOperator.Equals(Operator.Q) || 
							    cell.ToOperator.Equals(Operator.BT) || cell.ToOperator.Equals(Operator.ET) || cell.ToOperator.Equals(Operator.Tj) || cell.ToOperator.Equals(Operator.q) ||
							    cell.ToOperator.Equals(Operator.Tw))
						    {
							    elements.Clear();
						    }
						    else
						    {
							    string s = cell.ToOperator.ToString();
							    if (cell.ToOperator.Equals(Operator.MoveTo))
							    {
								    //begin a line
								    if (elements.Count == 5)
								    {
									    Rectangle r = new Rectangle((int)elements[0].ToNumber, (int)elements[1].ToNumber, (int)elements[2].ToNumber, (int)elements[3].ToNumber);
									    if (r.Height > 1 && r.Width > 1)
									    {
										    //store the X point a the start of this visual line item
										    if (!verticalCellLines.Contains(r.X))
										    {
											    verticalCellLines.Add(r.X);
											    verticalCellLines.Sort();
										    }
									    }
								    }
							    }
							    else if (cell.ToOperator.Equals(Operator.Tm))
							    {
                                    // Tm starts a new text position, so text gathered so far is
                                    // flushed. Before the payment section it is saved whole in
                                    // preSvcLines; once a "Doctor:" line appears, column mode
                                    // starts from position 0.
                                    if (currentLine.ToString().Length > 0)
                                    {
                                        string lineStr = currentLine.ToString();
                                        if (!paySection)
                                        {
                                            currentLine = new StringBuilder();
                                            preSvcLines.Add(lineStr);
                                        }
                                        
                                        if (lineStr.StartsWith("Doctor:"))
                                        {
                                            if (paySection) preSvcLines.Add(lineStr);
                                            paySection = true;
                                            currentLocation = 0;
                                            priorLocation = currentLocation;
                                        }
                                    }
                                    // The fifth operand of Tm is the horizontal translation, which
                                    // becomes currentLocation and is compared with the column
                                    // boundaries.
                                    if (elements.Count > 6)
								    {
									    string cellY = elements[4].ToString();
									    float yValue = 0;
									    if (float.TryParse(cellY, out yValue))
										    currentLocation = yValue;
								    }
							    }
							    else if (cell.ToOperator.Equals(Operator.Tz))
							    {
								    // Shifts currentLocation by the first operand and adds a
								    // separating space, so text fragments drawn one after another
								    // do not run together.
								    if (elements.Count > 2)
								    {
									   string cellX = elements[0].ToString();
									   float x = 0;
									   if (float.TryParse(cellX, out x))
									   		currentLocation += x;
								    }
                                    if (!string.IsNullOrEmpty(currentLine.ToString().Trim()))
										if (!char.IsWhiteSpace(currentLine[currentLine.Length - 1]))
		                           			currentLine.Append(" ");
                                    
							    }
                                else if (cell.ToOperator.Equals(Operator.T_L))
                                {
                                    // Each collected item except the last (the operator) is a
                                    // string operand whose first and last characters, the string
                                    // delimiters, are stripped.
                                    for (int j = 0; j < elements.Count - 1; j++)
                                    {
                                        string quotedText = elements[j].ToString();
                                        string data = quotedText.Substring(1, quotedText.Length - 2);

                                        if (paySection)
                                        {
                                            if (priorLocation > 0)
                                            {
                                                // Finds the column of the previous text position as
                                                // the first index whose next boundary lies beyond
                                                // it. With boundaries [85, 210, 220, 300], position
                                                // 250 gives index 2 and position 50 gives index 0.
                                                // The text gathered so far is stored in that cell.
                                                int currentCellColIndex = 0;
                                                for (; currentCellColIndex < verticalCellLines.Count - 1; currentCellColIndex++)
                                                    if (verticalCellLines[currentCellColIndex + 1] > priorLocation) break;

                                                currentCell[currentCellColIndex] = currentLine.ToString().TrimEnd();

                                                int newCellColIndex = 0;
                                                for (; newCellColIndex < verticalCellLines.Count - 1; newCellColIndex++)
                                                    if (verticalCellLines[newCellColIndex + 1] > currentLocation) break;
                                                // A change of column starts a new text buffer,
                                                // except when the text ends with a comma, so wrapped
                                                // values such as "Last, First" stay in one cell.
                                                if (currentCellColIndex != newCellColIndex)
                                                    if (!currentLine.ToString().TrimEnd().EndsWith(","))
                                                    currentLine = new StringBuilder();
                                            }
                                            // A position below 40 or a jump back to the left
                                            // starts a new row; the finished row is added to
                                            // parsedLines.
                                            if (currentLocation < 40)
                                            {
                                                if (currentCell != null)
                                                    parsedLines.Add(currentCell);
                                                currentCell = new Dictionary<int,string>();
                                            }
                                            else if(currentLocation < priorLocation)
                                            {
                                                parsedLines.Add(currentCell);
                                                currentCell = new Dictionary<int,string>();
                                            }
                                        }
                                        priorLocation = currentLocation;
                                        currentLine.Append(data);
                                    }
								}
					            elements.Clear();
                            }
					    }
				    } 
			    }
            }

            // Cleans the collected rows. A sender row whose columns 2 and 3 match the checked
            // texts removes itself and the seven rows after it, and the first such row is put back
            // at the front once. A row whose columns 5 and 6 match the totals texts removes itself
            // and every row after it. Fewer than eight rows left at a sender row makes RemoveAt
            // throw, and parseVSP_PDF's general catch handles that.
            for (int i = 0; i < parsedLines.Count; i++)
            {
                Dictionary<int, string> parsed = parsedLines[i];
                if (parsed.ContainsKey(2) && parsed.ContainsKey(3))
                {
                    if (parsed[2].Equals("VSP") && parsed[3].Equals("Vision Care"))
                    {
                        //remove the first payment segment, which is still the prior remit
                        for (int j = 0; j < 8; j++) parsedLines.RemoveAt(i);
                        if (!firstSvc)
                        {
                            parsedLines.Insert(0, parsed);
                            // The insert at 0 shifts every row one place later, so the index moves
                            // forward to stay on the row after the removed block.
                            i++;
                            firstSvc = true;
                        }

                    }
                }
                //remove from subscribers - totals 
                if (parsed.ContainsKey(5) && parsed.ContainsKey(6))
                {
                    if (parsed[5].Equals("TOTAL") && parsed[6].Equals("THIS OFFICE:"))
                        while (i < parsedLines.Count)
                            parsedLines.RemoveAt(i);
                    
                }
            }


            // Inserts the header lines in reverse at index 0 so they end up in their original
            // order, ahead of the sender row. Each becomes a one-entry row under key 0, which
            // parseVSP_PDF counts as its first 13 rows.
            for (int i = preSvcLines.Count - 1; i > -1; i--)
            {
                Dictionary<int, string> prelines = new Dictionary<int,string>();
                prelines[0] = preSvcLines[i];
                parsedLines.Insert(0, prelines);
            }
            return parsedLines;
		}
		//parse often used for displaying remits transmitted in EDI format ,e.g. SOMNI
		public static Ins835_4010 parseFileData(string data)
		{
			// The input must start with "ISA"; its fourth character is the element separator. For
			// "ISA*00*..." that is '*', and for "ISA|00|..." it is '|'. This check is outside the
			// try block, so its own message reaches the caller unchanged.
			if (string.IsNullOrEmpty(data) || data.Length < 4 || !"ISA".Equals(data.Substring(0, 3)))
				throw new ApplicationException("Remit file does not have a recognized structure.");

			dataElementSeperator= data.ToCharArray()[3];
			fileData = data;

			Ins835_4010 parsedEntities = new Ins835_4010();
			try
			{
				// Parsing keeps three pieces of state across segments: currentClaim, set by CLP;
				// currentService, set by SVC and cleared by CLP; and currentPerson, set by N1 and
				// used by N3 and N4. Segments that refer to a missing one throw, and the catch
				// below reports the whole parse as failed.
				string[] segments = data.Split(segmentTerminator);
				Ins835_Claim_Payment currentClaim = null;
				InsLineOfService currentService = null;
				Ins835_Person currentPerson = null;

				foreach (string segment in segments)
				{
					string[] elements = segment.Split(dataElementSeperator);

					// Trim lets line breaks after each terminator still match the segment IDs; the
					// empty piece after the final terminator matches no case.
					switch (elements[0].Trim())
					{
						case "ISA":
							parseISA(elements , parsedEntities.PaymentInfo);
							break;
						case "BPR":
							parseBPR(elements , parsedEntities.PaymentInfo);
							break;
						case "TRN":
							parseTRN(elements , parsedEntities.PaymentInfo);
							break;
						case "DTM":
							parseDTM(elements , currentClaim , parsedEntities.PaymentInfo);
							break;
						case "CLP":
							// Each CLP starts a new claim tied to the shared PaymentInfo and
							// clears the service, so CAS, AMT and REF segments after it apply to
							// the claim's next SVC.
							currentClaim = new Ins835_Claim_Payment();
							currentClaim.PaymentInfo = parsedEntities.PaymentInfo;
							currentService = null;
							parsedEntities.ClaimPayments.Add(currentClaim);
							parseCLP(elements, currentClaim);
							break;
						case "PLB":
							parsePLB(elements, currentClaim);
							break;
						case "SVC":
							currentService = new InsLineOfService();
							currentClaim.Services.Add(currentService);
													
							parseSVC(elements, currentService);
							// Stamps each service payment with the payment date known at this
							// point, or default(DateTime) when neither ISA nor BPR has set one
							// yet.
							foreach (InsPayment payment in currentService.Payment)
							{
								payment.PayDate = new SelectableObject("573", currentClaim.PaymentInfo.PaymentDate.GetValueOrDefault());
							}
							break;
						case "CAS":
							parseCAS(elements, currentService);
							break;
						case "AMT":
							parseAMT(elements, currentService);
							break;
						case "NM1":
							parseNM1(elements, currentClaim);
							break;
						case "N1":
							// A fresh person per N1 keeps the sender and receiver as separate
							// objects, and N3/N4 fill the address of the most recent N1.
							currentPerson = new Ins835_Person();
							parseN1(elements, parsedEntities.PaymentInfo, currentPerson);
							break;
						case "N3":
							parseN3(elements, currentPerson.Address);
							break;
						case "N4":
							parseN4(elements, currentPerson.Address);
							break;
						case "REF":
							parseREF(elements, currentService);
							break;
						case "MOA":
							parseMOA(elements, currentClaim);
							break;
						case "LQ":
							parseLQ(elements, currentService);
							break;
					}
				}
			}
			catch (Exception e)
			{
				// Any failure inside the loop is logged and replaced by one generic
				// ApplicationException, so the caller does not receive a partial result.
				Logger.WriteError(e);
				throw new ApplicationException("Error parsing remit file. Check the file and try again.");
			}
			return parsedEntities;
		}

    	//updated for OHIP Claims
	    public static Ins835_4010 parseCadData(string data, string file)
        {
            // Reads a fixed-width file whose records are separated by CRLF; the character at index
            // 2 gives the record type. Type 1 sets the payment date and uses the file name as
            // PaymentID. Type 4 closes the previous claim and opens a new one from an 8-character
            // claim number that must match an invoice. Type 5 adds a service line to the open
            // claim. Any exception shows a message box and returns null, and a file with no claims
            // also returns null.
            Ins835_4010 parsedEntities = new Ins835_4010();
            parsedEntities.PaymentInfo.PaymentForm = "CHK";
            FileInfo f = new FileInfo(file);
            
			try
            {
                string[] lines = data.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                Ins835_Claim_Payment currentClaim = null;
                InsLineOfService currentService = null;
				bool processClaim = true; //it is processes unless there is a clear negative status 
				bool isClaimStatusAccepted = true; 
				
				int claimId = 0;

				foreach (string line in lines)
				{
					// Records shorter than 50 characters, including the empty piece after a final
					// CRLF, are skipped before any fixed-position Substring is taken.
					if (line.Length < 50 )
					{
						continue;
					}
					string recordType = line.Substring(2, 1);

				    if (recordType == "1")
					{
						DateTime datePaid = DateTime.Today;
						// Characters 21 to 28 hold the date as yyyyMMdd; an invalid value leaves
						// PaymentDate unset.
						if (DateTime.TryParseExact(line.Substring(21, 8).Trim(),
													new string[] { "yyyyMMdd" },
													CultureInfo.InvariantCulture,
													DateTimeStyles.None,
													out datePaid))
						{ 
							parsedEntities.PaymentInfo.PaymentDate = datePaid;
						}
						// The file has no payment number in this record, so the file name (without
						// directory) serves as PaymentID.
						parsedEntities.PaymentInfo.PaymentID = f.Name;
						continue;
				    }
					else if ("4".Equals(recordType)) // recordType=="4" representing new claim
					{
                        //if the claim status was valid, save claim
						if (currentClaim != null) 
						{
							parsedEntities.ClaimPayments.Add(currentClaim);
							if (isClaimStatusAccepted)
							    OhipTransaction.updateStatus(int.Parse(currentClaim.ClaimID), hLinkTransaction.TransStatus.Acknowledged);
						}

						processClaim = true;
						isClaimStatusAccepted = true;

                        // A claim number that is not numeric switches processClaim off, so the
                        // type 5 records after it are ignored until the next type 4.
                        if (!int.TryParse(line.Substring(23, 8).Trim(), out claimId))
                        {
                            //invalid format in file - terminate
                            processClaim = false;
                            currentClaim = null;
                            continue;
                        }

					    currentClaim = new Ins835_Claim_Payment();
                        currentClaim.ClaimStatus = "";
						currentClaim.ClaimID = line.Substring(23, 8).Trim();
						currentClaim.PaymentInfo = parsedEntities.PaymentInfo;

						int patientid = 0;
						AuditLog_RecordAction.AddWrapper auditItem = null;

                        // The claim number is looked up as an invoice; without one the claim is
                        // dropped the same way as a bad number.
                        var inv = NORMETOAdmin.Admin.getInvoice(claimId, out auditItem);
                        if (inv != null)
                            patientid = inv.acctid;
                        else // terminate processing the claim
                        {
                            processClaim = false;
                            currentClaim = null;
                            continue;
                        }
                        
						// The patient's names come from the local record for the invoice's account
						// rather than from the file.
						var patient = NORMETOAdmin.Admin.getPatient(patientid, out auditItem);
						currentClaim.Patient.Name.First = patient.patient_first_name;
						currentClaim.Patient.Name.Last = patient.patient_last_name;


						//status of claim such as paid in full - not used
						string status = line.Substring(69, 4);
					}
					// Service records are used only while processClaim holds; currentClaim is
					// non-null whenever it does.
					if (processClaim && "5".Equals(recordType))
					{
						bool addService = false;
						currentService = new InsLineOfService();
						// Control wraps the claim ID in dashes, for example claim 12345 gives
						// "-12345-".
						currentService.Control = "-" + currentClaim.ClaimID + "-";

						string procedure = line.Substring(25, 5);
                        currentService.CPTcode = procedure;

						// This means it is a new service line. Need to add amounts to the current payment
						string errorcode = line.Substring(44, 2).Trim();
					    // Six digits at positions 37 to 42 become an amount by inserting a point
					    // after the fourth digit: "001234" becomes "0012.34", or 12.34.
					    string paidFee = line.Substring(37, 6).Insert(4, ".");

						// Any error code other than blank or "35" marks the whole claim as not
						// accepted and records the code against the claim; the service line is
						// still added below.
						if (!errorcode.Equals("") && !errorcode.Equals("35"))
						{
							//These are Fatal errors stops processing of claim 
							//63 = too many units,70= MSP/WSIB
							isClaimStatusAccepted = false;
						    OHIPRejection.updateClaimErrors(errorcode, currentClaim.ClaimID);
						}
						else if (errorcode.Equals("35"))
						{
							//partial claim payment, e.g. diagnosis code 80700
							//This is a problem if the provider has 2 different CPT codes with same OHIP 
                            //i.e. multiple versions of same service - remove duplicate service lines

							int pIndex = parsedEntities.ClaimPayments.FindIndex(p => p.ClaimID == currentClaim.ClaimID);
                            if (pIndex>=0)
                            { 
                                 Ins835_Claim_Payment priorpayment = parsedEntities.ClaimPayments[pIndex];
                                 foreach (InsLineOfService iService in priorpayment.Services)
							       if (iService.CPTcode == currentService.CPTcode) addService = true;
                            }
                            //partial payments are denoted by status 35, which means the paid fee will be in different location;
							paidFee = line.Substring(31, 6).Insert(4, ".");
						}

						if (addService)
						{
							// a known this plan duplicates two lines on occasion
							// according to EDT this should be because same procedure coded twice under 2 different plans
						}
						else
						{
                             InsPayment payment = new InsPayment();

							decimal paidFeeValue;
							if (decimal.TryParse(paidFee, out paidFeeValue))
							{
								payment.Amounts.Add(new SelectableObject("D", paidFeeValue));
							}
							
                            currentService.Payment = (new InsPayment[] { payment });

			                decimal billedFeeValue;
							if (decimal.TryParse(line.Substring(31, 6).Insert(4, "."), out billedFeeValue))
							{
								payment.Amounts.Add(new SelectableObject("billed", billedFeeValue));
							}

							// Every stored service gets one detail holding the error code, blank
							// when there is none, with an empty group.
							InsPaymentDetail paymentReason = new InsPaymentDetail();
							paymentReason.Reason = errorcode;
							paymentReason.Group = "";
							payment.PaymentDetails.Add(paymentReason);

							currentClaim.Services.Add(currentService);
						}
					}
				}
				// The last claim has no later type 4 record to add it, so it is added here unless
				// it was dropped or is already present.
				if (!parsedEntities.ClaimPayments.Contains(currentClaim) && currentClaim != null)
					parsedEntities.ClaimPayments.Add(currentClaim);
			}
			catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return null;
			}
			return parsedEntities.ClaimPayments.Count == 0 ? null : parsedEntities;
		}



		public List<Ins835_Claim_Payment> ClaimPayments 
		{
			get { return payments; }
			set { payments = value; }
		}

		public Ins835_Payment_Info PaymentInfo {
			get { return info; }
			set { info = value; }
		}

		/// <summary>
		/// Both collections start empty and non-null, so the parsers can add to them at once.
		/// </summary>
		private Ins835_4010()
		{
			payments = new List<Ins835_Claim_Payment>();
			info = new Ins835_Payment_Info();
		}

        //service EOB printout
		public static void show_EOB(Ins835_Claim_Payment p)
        {
            // Parks the claim in currentPayment, wires print_EOB to the document and opens a print
            // preview only when printer settings for the selected printer are returned. The
            // preview is owned by the main form when called on its thread. Because the handler
            // reads the static field, a later call replaces the claim any open preview is drawing.
            try
            {
                PrintDocument pd = new PrintDocument();
                PrintPreviewDialog pre = new PrintPreviewDialog();

                currentPayment = p;

                pd.PrintPage += new PrintPageEventHandler(print_EOB);

                pre.Document = pd;
                pre.SetBounds(20, 20, 850, 1000);

                // A null result skips the preview entirely, so nothing is shown or printed.
                PrinterSettings p2 = NORMETOAdmin.Admin.getPrinterSettings(
                    NORMETOAdmin.Admin.getSelectPrint(), null, 1);

                if (p2 != null)
                {
                    pd.PrinterSettings = p2;
                    pd.DefaultPageSettings = p2.DefaultPageSettings;

                    pre.ShowIcon = false;
                    pre.BringToFront();
                    if (Utilities.MainForm != null)
                    {
                        if (!Utilities.MainForm.InvokeRequired)
                            pre.ShowDialog(Utilities.MainForm);
                        else
                            pre.ShowDialog();
                    }
                    else
                        pre.ShowDialog();
                }
            }
            catch (System.Drawing.Printing.InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
        }

        /// <summary>
        /// Page counter shared by all print jobs. print_EOB raises it when a page overflows and
        /// puts it back to 1 after the last page.
        /// </summary>
        public static int pageNum = 1;
		
        /// <summary>
        /// Lays out the whole report on every call and relies on the page number to show only one
        /// page. advanceLineHeight throws ApplicationException once the running height passes the
        /// current page's limit. The catch then requests another page and raises pageNum, and on
        /// the next call drawString skips everything that fell on earlier pages. Content runs from
        /// sender and receiver blocks through patient, insured and claim lines, a service table
        /// with totals, remark and reason code lines, and finally code descriptions.
        /// </summary>
        public static void print_EOB(object sender, PrintPageEventArgs e)
        {
            if (currentPayment == null)
            {
                if (sender is Ins835_Claim_Payment)
                    currentPayment = (Ins835_Claim_Payment)sender;
                else return;
            }


            Graphics g = e.Graphics;
            // Positive amounts print with two decimals, negatives in parentheses, zero as 0.00.
            string numfmt = "0.00;(-0.00);0.00";
            NumberFormatInfo usdNum = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
            float scalex = (float)1.000;
            float scaley = (float)1.000;

            // The font chosen to represent the screen text. Times New Roman characters are 
            // to narrow and we lose width towards the end of the page.
            Font line = new Font("Courier New", 10, FontStyle.Regular, GraphicsUnit.Point, 0);
            Font italics = new Font("Courier New", 10, FontStyle.Italic, GraphicsUnit.Point, 0);

            //used to calculate width of characters so that we know how many characters 
            //will fit on a given line of page 
            Font tmp = new Font("Courier", 9, FontStyle.Regular, GraphicsUnit.Inch, 0);
            // The average width of "m" and "i" in a 9-inch font gives a character width for
            // wrapping. pagewidth is the printable width times 100 divided by that width, less 10.
            // With width 800 and avgsz 400 that is 800*100/400-10 = 190 characters.
            int avgsz = (int)((g.MeasureString("m", tmp).Width + g.MeasureString("i", tmp).Width) / 2) + 1;
            int pagewidth = (int)((e.PageSettings.PrintableArea.Width * 100) / avgsz) - 10;
            //used for output - produces a numerically correct output with straight lines on either side
            //(Use of spaces with proportional font caused trailing  digits to run together) 
            Font reportFont = new Font("Courier", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
            avgsz = (int)((g.MeasureString("m", reportFont).Width + g.MeasureString("i", reportFont).Width) / 2) + 1;

            // The margin is the unprintable width plus one; when the printable area equals the
            // paper, the result is 1 and 30 is used instead.
            int margin = (int)(e.PageSettings.PaperSize.Width -
                        e.PageSettings.PrintableArea.Width) + 1;

            if (margin == 1) margin = 30;

            // The unprintable height becomes the top offset of each page and the header height in
            // the paging helpers.
            int reportHeight = (int)(e.PageSettings.PaperSize.Height -
                        e.PageSettings.PrintableArea.Height) + 1;
           

            // Fixed columns are sized from sample strings so the widest expected value fits in the
            // monospaced font.
            int wColDates = (int)(g.MeasureString("00/00/0000 - 00/00/0000  ", reportFont).Width + 1);
            int wColUnits = (int)(g.MeasureString("00.00   ", reportFont).Width + 1);
            int wColCPT = (int)(g.MeasureString("00000 LT RT LT ", reportFont).Width + 1);
            string[] headerCols = {
                                              "Billed",
                                              "Allwd",
                                              "Deduct",
                                              "CoIns",
                                              "Copay",
                                              "Reason Cd" ,
                                              "Paid"};
            // The remaining width is split evenly over the seven money columns. With width 800,
            // margin 31 and fixed columns of 200, 60 and 120, each column gets 389/7 = 55.
            int colSize = (int)((e.PageSettings.PrintableArea.Width - margin - wColDates - wColUnits - wColCPT) / headerCols.Length);
            float reasonIndent = (float).25;

            // The right-hand block starts where the widest sample label would end at the printable
            // edge.
            int provColPos = (int)(e.PageSettings.PrintableArea.Width - g.MeasureString("NPI / Group Provider#: 000050009002", line).Width + 1);
            Brush dotLine = Brushes.Black;
            int reportMargin = margin;
            int currentReportHeight = 0; // eob has no start line
           
			int wr = (int) (e.PageSettings.PrintableArea.Width - margin * 2);
			// hr is the page content limit passed to the paging helpers as maxPageHeight.
			int hr = (int) (e.PageSettings.PrintableArea.Height - 2*margin);

            // Group and reason pairs listed here are left out of the row's reason column and its
            // total; a "*" group or reason in this list would match any value.
            List<InsPaymentDetail> reasonCodes = new List<InsPaymentDetail>();
	        InsPaymentDetail reasoncode = new InsPaymentDetail();
	        reasoncode.Reason = "45";reasoncode.Group="CO";reasonCodes.Add(reasoncode);
	        reasoncode = new InsPaymentDetail();
	        reasoncode.Reason = "2";reasoncode.Group="PR";reasonCodes.Add(reasoncode);
	        reasoncode = new InsPaymentDetail();
	        reasoncode.Reason = "1";reasoncode.Group="PR";reasonCodes.Add(reasoncode);
	        reasoncode = new InsPaymentDetail();
	        reasoncode.Reason = "3";reasoncode.Group="PR";reasonCodes.Add(reasoncode);
            Ins835_Payment_Info pi = currentPayment.PaymentInfo;

            try
            {
                //Print the report as is and ignore the fact that the HCFA is part of the same report.
                //Due to the backwards nature of the logic and ordering of the code processing, this is
                //difficult. Plus the condition of the 'knowledge' is not constant. For instance, some claims
                //are sent out in pages of 12, whereas others are sent as singles. So if the first page is printed from
                //the last set, the page would be printed correctly. However, an additional page, even if consecutive,
                //might not be, because the pagecount = 1. WE need to simplify the problem of haivng to know before a
                //print job is sent whether it is going to be printed...
                if (pageNum == 1)
                    g.DrawString("Explanation of Benefits printed from GarteLix on " + DateTime.Today.ToShortDateString(), line, dotLine, (float)(reportMargin * scalex), (float)(reportHeight * scaley));
                else
                {
                    g.DrawString("Explanation of Benefits printed from GarteLix continued", line, dotLine, (float)(reportMargin * scalex), (float)(reportHeight * scaley));
                    reportHeight += (int)(line.Height * 2);
                }

                currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, line.Height * 2);
                drawString(pageNum, hr, reportHeight, g, pi.PaymentSender.Name.ToString(), line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                drawString(pageNum, hr, reportHeight, g, "Check/EFT#: " + pi.PaymentID, line, dotLine, (float)(provColPos * scalex), (float)(currentReportHeight * scaley));
                currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, line.Height);

				drawString(pageNum, hr, reportHeight, g, pi.PaymentSender.Address.Street1, line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
				drawString(pageNum, hr, reportHeight, g, "Created Date: " + pi.ProcessDate.GetValueOrDefault().ToString("MM/dd/yyyy"), line, dotLine, (float)(provColPos * scalex), (float)(currentReportHeight * scaley));

                if (!string.IsNullOrEmpty(pi.PaymentSender.Address.Street2))
                {
                    currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight, currentReportHeight, line.Height);
                    drawString(pageNum , hr, reportHeight, g, pi.PaymentSender.Address.Street2, line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                }
                currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight, currentReportHeight, line.Height);

                StringBuilder sb = new StringBuilder().Append(pi.PaymentSender.Address.City).Append(", ").Append(pi.PaymentSender.Address.State).Append(" ").Append(pi.PaymentSender.Address.Zip);
                drawString(pageNum , hr, reportHeight, g, sb.ToString(), line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                drawString(pageNum , hr, reportHeight, g, "Check Date: " + pi.PaymentDate.GetValueOrDefault().ToString("MM/dd/yyyy"), line, dotLine, (float)(provColPos * scalex), (float)(currentReportHeight * scaley));
                currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight, currentReportHeight, line.Height);
                
                drawString(pageNum, hr, reportHeight, g, "Check Amt: " + pi.PaymentAmount.ToString(), line, dotLine, (float)(provColPos * scalex), (float)(currentReportHeight * scaley));
                currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, line.Height);
				drawString(pageNum, hr, reportHeight, g, pi.PaymentReceiver.Name.ToString(), line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
				

                currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight, currentReportHeight, line.Height);

                //display store NPI if needed
                string npi = string.Empty;
                // References are read as SelectableObject to get their Code; when several have
                // "XX", the last one wins.
                foreach (SelectableItem item in pi.PaymentReceiver.References)
                    if (((SelectableObject)item).Code.Equals("XX")) npi = item.Text;

                if (!string.IsNullOrEmpty(npi))
                {
                    drawString(pageNum, hr, reportHeight, g, "NPI/Group Provider#: " + npi, line, dotLine, (float)(provColPos * scalex), (float)(currentReportHeight * scaley));
                }

                drawString(pageNum , hr, reportHeight, g, pi.PaymentReceiver.Address.Street1, line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));

                if (!string.IsNullOrEmpty(pi.PaymentReceiver.Address.Street2))
                {
                    currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight, currentReportHeight, line.Height);
                    drawString(pageNum , hr, reportHeight, g, pi.PaymentReceiver.Address.Street2, line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                }
                currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight, currentReportHeight, line.Height);
                sb = new StringBuilder().Append(pi.PaymentReceiver.Address.City).Append(", ").Append(pi.PaymentReceiver.Address.State).Append(" ").Append(pi.PaymentReceiver.Address.Zip);
                drawString(pageNum , hr, reportHeight, g, sb.ToString(), line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight, currentReportHeight, (int)line.Height*2);
                drawString(pageNum , hr, reportHeight, g, "Patient Name: " + currentPayment.Patient.Name.ToString(), line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                
                string acctNum = string.Empty;

                // An "MI" reference is preferred; "HN" is used only when no "MI" exists, and the
                // last match of the chosen code wins.
                foreach (SelectableItem si in currentPayment.Patient.References)
                    if (((SelectableObject)si).Code.Equals("MI"))
                        acctNum = si.Text;
                
                if (String.IsNullOrEmpty(acctNum))
                {
                    foreach (SelectableItem si in currentPayment.Patient.References)
                        if (((SelectableObject)si).Code.Equals("HN"))
                            acctNum = si.Text;
                }

                drawString(pageNum , hr, reportHeight, g, "Member Number: " + acctNum, line, dotLine, (float)(provColPos * scalex), (float)(currentReportHeight * scaley));
                currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight, currentReportHeight, line.Height);

                //subscriber info not available, e.g. from an ohip file
                if (String.IsNullOrEmpty(currentPayment.Subscriber.Name.ToString()))
                {
                    currentPayment.Subscriber = currentPayment.Patient;
                }
                drawString(pageNum , hr, reportHeight, g, "Insured Name: " + currentPayment.Subscriber.Name.ToString(), line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
  

                acctNum = string.Empty;
                
                foreach (SelectableItem si in currentPayment.Subscriber.References)
                    if (((SelectableObject)si).Code.Equals("MI"))
                        acctNum = si.Text;

                //e.g. HICN
                if (String.IsNullOrEmpty(acctNum))
                {
                    foreach (SelectableItem si in currentPayment.Subscriber.References)
                        if (((SelectableObject)si).Code.Equals("HN"))
                            acctNum = si.Text;
                }
                drawString(pageNum , hr, reportHeight, g, "Insured Number: " + acctNum, line, dotLine, (float)(provColPos * scalex), (float)(currentReportHeight * scaley));
                currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight, currentReportHeight, line.Height);

                acctNum = string.Empty;

                foreach (SelectableItem si in currentPayment.Patient.References)
                    if (((SelectableObject)si).Code.Equals("EA"))
                        acctNum = si.Text;

                drawString(pageNum, hr, reportHeight, g, "Patient Account #: " + acctNum, line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                drawString(pageNum, hr, reportHeight, g, "Claim ICN: " + currentPayment.ClaimID, line, dotLine, (float)(provColPos * scalex), (float)(currentReportHeight * scaley));
                currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, line.Height);

                // The null-conditional guards only Name; a claim without a Provider would throw
                // here.
                drawString(pageNum, hr, reportHeight, g, "Renderring Provider: " + (currentPayment.Provider.Name)?.ToString(), line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                
                npi = string.Empty;

                foreach (SelectableItem si in currentPayment.Provider.References)
                    if (((SelectableObject)si).Code.Equals("XX")) npi = si.Text;
                
                drawString(pageNum, hr, reportHeight, g, "Provider NPI: " + npi, line, dotLine, (float)(provColPos * scalex), (float)(currentReportHeight * scaley));

                currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, line.Height);

                // The status code is shown as the text found for it in
                // Ins837_5010.claimStatusCode.
                drawString(pageNum, hr, reportHeight, g, "Status: " + SelectableItem.getText(Ins837_5010.claimStatusCode, currentPayment.ClaimStatus), 
                    line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, line.Height);

                if (currentPayment.XferNextInsurance != null)
                    drawString(pageNum, hr, reportHeight, g, "Status: Forwarded to " + currentPayment.XferNextInsurance.Name.ToString(), 
                    line, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));

                currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, line.Height * 2);

                // The larger font only sets row spacing from here on; the table itself is drawn
                // with reportFont.
                line = new Font("Courier New", 11, FontStyle.Regular, GraphicsUnit.Point, 0);
                // draw insurance details
	            // draw column headers
	            drawString(pageNum, hr, reportHeight, g, "Dates of Service", reportFont , dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
		        drawString(pageNum, hr, reportHeight, g, "Units", reportFont , dotLine, (float)((reportMargin+wColDates) * scalex), (float)(currentReportHeight * scaley));
		        drawString(pageNum, hr, reportHeight, g, "CPT4/Mods", reportFont , dotLine, (float)((reportMargin+wColDates+wColUnits) * scalex), (float)(currentReportHeight * scaley));
            
		        int tempmargin = reportMargin +wColDates+wColUnits+ wColCPT;

		        for (int i = 0; i < headerCols.Length; i++)
		        {
			        drawString(pageNum, hr, reportHeight, g, headerCols[i], reportFont , dotLine, (float)((tempmargin+(colSize * i))*scalex), (float)(currentReportHeight*scaley));
		        }

		        currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight , currentReportHeight, (int)(line.Height * 1.5));
		        drawLine(pageNum, hr, reportHeight, g, new Pen(dotLine), (float)(reportMargin * scalex), (float)(currentReportHeight*scaley), (float)((reportMargin + wr) * scalex));

		        decimal totalBilled = 0;
		        decimal totalAllow = 0;
		        decimal totalDeduct = 0;
		        decimal totalCo = 0;
		        decimal totalCoPay = 0;
		        decimal totalPaid = 0;
		        decimal totalDisc = 0;

		        // Each service row restarts at the left margin and shows the claim's service date
		        // as both ends of the range, since services carry no dates here.
		        foreach (InsLineOfService service in currentPayment.Services)
		        {
                    reportMargin = margin;
			        //write line item
			        currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight , currentReportHeight, (int)(line.Height*1.5) );
			        string sDate = string.Empty;
                    sDate = currentPayment.ServiceDate.GetValueOrDefault().ToString("MM/dd/yyyy");

			        drawString(pageNum, hr, reportHeight, g, sDate + " - " + sDate, reportFont , dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight*scaley));
			        reportMargin += wColDates;
			        decimal quantity =0;
			        // A quantity that is missing or not a number prints as 1.00.
			        if (!Decimal.TryParse(service.Quantity, out quantity)) quantity = Decimal.One;
			        drawString(pageNum, hr, reportHeight, g, quantity.ToString("F2") , reportFont , dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight*scaley));
			        reportMargin += wColUnits;

                    StringBuilder cptWithMods = new StringBuilder( service.CPTcode);
			        foreach (string mod in service.CPTcodeModifiers)
                        cptWithMods.Append(" ").Append(mod);
			        drawString(pageNum, hr, reportHeight, g, cptWithMods.ToString(), reportFont , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
			        reportMargin += wColCPT;
			        // Billed, allowed, deductible, coinsurance and copay go into columns 0 to 4.
			        // Paid is drawn one column further right, in column 6, leaving column 5 for
			        // reason details. The amounts are derived by InsPayment from its amounts and
			        // details.
			        foreach (InsPayment payment in service.Payment)
			        {
				        totalBilled += payment.BilledAmount;
				        //deal with unaligned text because we selected a column as variable width
				        drawString(pageNum, hr, reportHeight, g, payment.BilledAmount.ToString(numfmt , usdNum) , reportFont , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
				        reportMargin += colSize;
				        totalAllow += payment.AllowedAmount;
                        drawString(pageNum, hr, reportHeight, g, payment.AllowedAmount.ToString(numfmt , usdNum) , reportFont , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
                        reportMargin += colSize;
				        totalDeduct += payment.DeductibleAmount;
				
                        drawString(pageNum, hr, reportHeight, g, payment.DeductibleAmount.ToString(numfmt , usdNum) , reportFont , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
				        reportMargin += colSize;
                        totalCo += payment.CoInsuranceAmount;
                        drawString(pageNum, hr, reportHeight, g, payment.CoInsuranceAmount.ToString(numfmt , usdNum) , reportFont , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
				        
                        reportMargin += colSize;
				        totalCoPay += payment.CoPayAmount;
                        drawString(pageNum, hr, reportHeight, g, payment.CoPayAmount.ToString(numfmt , usdNum) , reportFont , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
				        
                        reportMargin += colSize;
				        totalPaid += payment.PaidAmount;
                        drawString(pageNum, hr, reportHeight, g, payment.PaidAmount.ToString(numfmt , usdNum) , reportFont , dotLine, (float)((reportMargin+colSize)*scalex), (float)(currentReportHeight*scaley));
				        bool firstCode =false;

				        // Details not matched by reasonCodes go into column 5. The first shares
				        // the service row, and each further one starts a new line so the money
				        // columns stay clear.
				        foreach (InsPaymentDetail detail in payment.PaymentDetails)
				        {
					        //skip the reason codes that are not printed in the column
					        bool found = false;
					        foreach (InsPaymentDetail code in reasonCodes)
					        {
						        if (detail.Group.Equals(code.Group)||"*".Equals(code.Group))
						        {
							        if ("*".Equals(code.Reason) || detail.Reason.Equals(code.Reason))
							        {
								        found = true;
								        break;
							        }
						        }
					        }
					        if (found) continue;
					
					        //prints onto a fresh line; doesn't have to mess up money columns
					        if (firstCode)
					            currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight, currentReportHeight, reportFont.Height);
					
					        // Pulls reason text a quarter column left of column 5. With colSize 55
					        // that is 13 units.
					        int squeeze = reportMargin - (int)(colSize * reasonIndent);
					        // Only the details printed in the reason column add to totalDisc,
					        // which fills the reason column of the totals row.
					        totalDisc += detail.Amount;
					        //indent reason codes
                            drawString(pageNum, hr, reportHeight, g, detail.Group + detail.Reason + " " + detail.Amount.ToString(numfmt , usdNum) , reportFont , dotLine, (float)(squeeze*scalex), (float)(currentReportHeight*scaley));
					        firstCode = true;
				        }
			        }
		        }

		        //draw total for line items
                reportMargin = margin;
			    // The totals row uses the same column positions as the service rows, with
			    // totalDisc under the reason column and totalPaid in column 6.
			    currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight , currentReportHeight, reportFont.Height*1.5);
		        drawLine(pageNum, hr, reportHeight, g, new Pen(dotLine), (float)(reportMargin*scalex), (float)(currentReportHeight*scaley), (float)((reportMargin+wr)*scalex));
		        currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight , currentReportHeight, line.Height);
		        drawString(pageNum, hr, reportHeight, g, "Totals", italics , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
		        reportMargin += (wColDates+wColUnits+wColCPT);
		        drawString(pageNum, hr, reportHeight, g, totalBilled.ToString(numfmt , usdNum) , italics , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
		        reportMargin += colSize;
		        drawString(pageNum, hr, reportHeight, g, totalAllow.ToString(numfmt , usdNum) , italics , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
		        reportMargin += colSize;
                drawString(pageNum, hr, reportHeight, g, totalDeduct.ToString(numfmt , usdNum) , italics , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
		        reportMargin += colSize;
		        drawString(pageNum, hr, reportHeight, g, totalCo.ToString(numfmt , usdNum) , italics , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
		        reportMargin += colSize;
		        drawString(pageNum, hr, reportHeight, g, totalCoPay.ToString(numfmt , usdNum) , italics , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
		        reportMargin += colSize;
		        drawString(pageNum, hr, reportHeight, g, totalDisc.ToString(numfmt , usdNum) , italics , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
		        reportMargin += colSize;
                drawString(pageNum, hr, reportHeight, g, totalPaid.ToString(numfmt , usdNum) , italics , dotLine, (float)(reportMargin*scalex), (float)(currentReportHeight*scaley));
		        reportMargin = margin;

		        currentReportHeight = advanceLineHeight(pageNum , hr, reportHeight , currentReportHeight, (int)(line.Height*1.5) );
		        drawLine(pageNum, hr, reportHeight, g, new Pen(dotLine), (float)(reportMargin*scalex), (float)(currentReportHeight*scaley), (float)((reportMargin+wr)*scalex));

                if (currentPayment.RemarkCodes.Count > 0)
                {
                    currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, italics.Height);
                    StringBuilder remarks = new StringBuilder("Remark Codes: ");
                    foreach (string rem in currentPayment.RemarkCodes)
                        remarks.Append(rem).Append("; ");
                    drawString(pageNum, hr, reportHeight, g, remarks.ToString(),
                    italics, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                }
                //service level remark codes
                foreach (InsLineOfService servicelevel in currentPayment.Services)
                {
                    StringBuilder svcRemark = new StringBuilder("Reason Codes for " + servicelevel.CPTcode + ": ");
                    bool remarked = false;

                    foreach (InsPayment py in servicelevel.Payment)
                    {
                        foreach (InsPaymentDetail rc in py.PaymentDetails)
                        {
                            svcRemark.Append(rc.Group).Append(rc.Reason).Append("-").Append(rc.Amount.ToString(numfmt, usdNum)).Append("; ");
                            remarked = true;
                        }
                    }
                    if (remarked)
                    {
                        currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, italics.Height);
                        drawString(pageNum, hr, reportHeight, g, svcRemark.ToString(),
                            italics, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                    }
                    //services from other EOBs
                    svcRemark = new StringBuilder("Remark Codes for " + servicelevel.CPTcode + ": ");
                    remarked = false;
                    foreach (string rem in servicelevel.RemarkCodes)
                    {
                        svcRemark.Append(rem).Append("; ");
                        remarked =true;
                    }
                    if (remarked)
                    {
                        currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, italics.Height);
                        drawString(pageNum, hr, reportHeight, g, svcRemark.ToString(),
                        italics, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                    }
                }
   
    
                currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, (int)(line.Height*1.5) );
                drawLine(pageNum, hr, reportHeight, g, new Pen(dotLine), (float)(reportMargin*scalex), (float)(currentReportHeight*scaley), (float)((reportMargin+wr)*scalex));
                //spell out all the remittance codes

                foreach (string code in currentPayment.RemarkCodes)
                {
                    currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, italics.Height );
                    StringBuilder codeBuilder = new StringBuilder();

                    foreach (SelectableItem sitem in Ins837_5010.ansi2320ClaimRemarkCodes)
                    {
                        if (((SelectableObject)sitem).Code.Equals(code))
                            codeBuilder.Append(sitem.Text);
                    }
                    int index = 1;
                    // Wraps the text at each multiple of pagewidth, searching up to 20 characters
                    // ahead for whitespace. That character becomes a tab with a newline inserted
                    // before it. For pagewidth 60 and 130 characters, breaks near 60 and 120 give
                    // three lines, and the loop ends with index 3. The height is then advanced
                    // twice more.
                    while (codeBuilder.Length > index * pagewidth)
                    {
                        int j = 0;
                        while (j < 20 && codeBuilder.Length > (index * pagewidth + j  + 1))
                        {
                            if (Char.IsWhiteSpace(codeBuilder[index * pagewidth + j])) break;
                            j++;
                        }
                        codeBuilder[index * pagewidth + j] = '\t';
                        codeBuilder.Insert(index * pagewidth + j, '\n');
                        index++;
                    }

                    drawString(pageNum,hr, reportHeight, g, codeBuilder.ToString(), reportFont, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                    for (; index > 1; index--)
                        currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, italics.Height);
                }
            
                //remittance codes from other EOBs on same claim
                List<InsPaymentDetail> detailsProcessed = new List<InsPaymentDetail>();
                List<string> remitCodeProcessed = new List<string>();

                foreach (InsLineOfService ser in currentPayment.Services)
                {
                    foreach (string remit in ser.RemarkCodes)
                    {
                        if (remitCodeProcessed.Contains(remit)) continue;
                        else
                        {
                            remitCodeProcessed.Add(remit);
                            StringBuilder codeBuilder = new StringBuilder();

                            foreach (SelectableItem sitem in Ins837_5010.ansi2320ClaimRemarkCodes)
                            {
                                if (remit.Equals(((SelectableObject)sitem).Code))
                                    codeBuilder.Append(sitem.Text);
                            }
                            currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, italics.Height);

                            //this is a very clunky method of inserting a carriage return leff before the page hits the defined width
                            //.net does not allow overriding the space character any longer to force wrap at a white space character :(
                            int index = 1;
                            while (codeBuilder.Length > index * pagewidth)
                            {
                                int j = 0;
                                while (j < 20 && codeBuilder.Length > (index * pagewidth + j + 1))
                                {
                                    if (Char.IsWhiteSpace(codeBuilder[index * pagewidth + j])) break;
                                    j++;
                                }
                                codeBuilder[index * pagewidth + j] = '\t';
                                codeBuilder.Insert(index * pagewidth + j, '\n');
                                index++;
                            }
                            drawString(pageNum, hr, reportHeight, g, codeBuilder.ToString(), reportFont, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                            for (; index > 1; index--)
                                currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, italics.Height);
                        }
                    }
                    foreach (InsPayment InsPay in ser.Payment)
                    {
                        foreach (InsPaymentDetail detail in InsPay.PaymentDetails)
                        {
                            bool processed = false;
                            foreach (InsPaymentDetail dProcessed in detailsProcessed)
                                if (detail.Group.Equals(dProcessed.Group))
                                    if (detail.Reason.Equals(dProcessed.Reason))
                                        processed = true;
                            if (processed) continue;

                            detailsProcessed.Add(detail);
                            StringBuilder codeBuilder = new StringBuilder();

                            // The group text comes from Ins837_5010.claimAmountQualifiers and the
                            // reason text from Ins837_5010.ansi2320ClaimReasonGroup, joined by " -
                            // ".
                            foreach (SelectableItem sitem in Ins837_5010.claimAmountQualifiers)
                            {
                                if (detail.Group.Equals(((SelectableObject)sitem).Code))
                                    codeBuilder.Append(sitem.Text);
                            }
                            codeBuilder.Append(" - ");
                            foreach (SelectableItem sitem in Ins837_5010.ansi2320ClaimReasonGroup)
                            {
                                if (detail.Reason.Equals(((SelectableObject)sitem).Code))
                                    codeBuilder.Append(sitem.Text);
                            }
                            currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, italics.Height);

                            //this is a very clunky method of inserting a carriage return leff before the page hits the defined width
                            //.net does not allow overriding the space character any longer to force wrap at a white space character :(
                            int index = 1;
                            while (codeBuilder.Length > index * pagewidth)
                            {
                                int j = 0;
                                while (j < 20 && codeBuilder.Length > (index * pagewidth + j + 1))
                                {
                                    if (Char.IsWhiteSpace(codeBuilder[index * pagewidth + j])) break;
                                    j++;
                                }
                                codeBuilder[index * pagewidth + j] = '\t';
                                codeBuilder.Insert(index * pagewidth + j, '\n');
                                index++;
                            }
                            drawString(pageNum, hr, reportHeight, g, codeBuilder.ToString(), reportFont, dotLine, (float)(reportMargin * scalex), (float)(currentReportHeight * scaley));
                            for (; index > 1; index--)
                                currentReportHeight = advanceLineHeight(pageNum, hr, reportHeight, currentReportHeight, italics.Height);
                        }
                    }
                }
            }
            catch (ApplicationException)
            {
                e.HasMorePages = true;
                pageNum++;
            }
            // After the last page the counter goes back to 1, so the next job starts on page one.
            if (!e.HasMorePages)
                pageNum = 1;
        }

        //HCFA Print page_print
        private static int advanceLineHeight(int numpages, int maxPageHeight, int headerheight,
                                int currentHeight, double addHeight)
        {
            // Each page adds one header height and one content limit to the budget. With header
            // 50, limit 1000, current 940 and 20 added, page 1 gives 50+960 = 1010 > 1000 and
            // throws. On page 2 the same values give 100+960 = 1060 within 2000. So the layout
            // runs past on the second pass and stops at the next page's limit.
            int totalReportHeight = (int)(headerheight) * numpages +
                  currentHeight + (int)addHeight;

            if (totalReportHeight > maxPageHeight * numpages)
                //Pause to continue to next page
                throw new ApplicationException("next page");

            return currentHeight + (int)addHeight;
        }

        //although this is a long method parameter listing - it works!
        private static void drawString(int pagenum, int maxPageHeight, int headerheight, Graphics g, string s, Font font, Brush brush, float x, float reportHeight)
        {
            // Maps a report position to the current page. Each page shows the limit less the
            // header, and positions within the earlier pages' share are skipped. With limit 1000,
            // header 50 and page 2, the share is 950. A position of 1000 is drawn at 1000-950+50 =
            // 100, and 900 is skipped.
            int displayheight = (int)maxPageHeight - headerheight;
            int prevpageDuties = ((int)pagenum - 1) * displayheight;
            if (reportHeight < prevpageDuties)
                return;
            int hv = ((int)reportHeight) - prevpageDuties + headerheight;
            g.DrawString(s, font, brush, x, (int)hv);
        }

        //long parma listing but it works
        private static void drawLine(int pagenum, int maxPageHeight, int headerheight, Graphics g, Pen pen, float x1, float reportHeight, float x2)
        {
            // Uses the same page mapping as drawString and draws a horizontal line from x1 to x2
            // at the mapped height.
            int displayheight = (int)maxPageHeight - headerheight;
            int prevpageDuties = ((int)pagenum - 1) * displayheight;
            if (reportHeight < prevpageDuties)
                return;
            int hv = ((int)reportHeight) - prevpageDuties + headerheight;
            g.DrawLine(pen, x1, (int)hv, x2, (int)hv);
        }
	}
}
