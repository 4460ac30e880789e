/*
 * Turns a batch of insurance claim records into one ANSI X12 837 professional claim file in the
 * 4010 layout, with '*' between elements, ':' between sub-elements and '~' after each segment.
 * getClaim drives everything: it writes the interchange, group and transaction headers once, then
 * for each record the billing and pay-to provider loops, the submitting subscriber with an
 * optional dependent, the claim with its diagnoses, other providers and payers, and the service
 * lines, and finally the trailers. Each segment is first built as a string array by a small
 * virtual builder, turned into text by formatSegment and appended through segmentAdd to the shared
 * segments list, whose order is the file order. The current record (data), the control number and
 * the static HL counter are shared state that the process methods read and advance, so they rely
 * on getClaim setting them first. Records are validated up front by getErrors, and names too long
 * for NM1 are caught and split into an extra N2 segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insurance837 
{
	/// <summary>
	/// Provides methods for dividing claim data up between "who paid what" and reformatting
	/// all the data using the segments/element definition of ANSI 837. 
	/// The end result is a claim file that can be sent to an EDI receiver.
	/// </summary>
	public class Ins837_4010: Ins837 
	{
		/// <summary>
		/// Separators are static, so every instance and subclass shares them; formatSegment swaps
		/// any '*' or '~' found inside an element value for '°' or '≈' so a value cannot split an
		/// element or end a segment early.
		/// </summary>
		protected static char dataElementSeperator = '*';
		protected static char subElementSeperator = ':';
		protected static char repetitionSeperator = '^';
		protected static char segmentTerminator = '~';
		/// <summary>
		/// Running HL counter, static and so shared by all instances; getClaim resets it to 0,
		/// hierarchy increments it before use, and the subscriber and dependent builders pass its
		/// current value as their parent, so HL ids come out 1, 2, 3 in creation order.
		/// </summary>
		protected static int hierarchies = 0;
		/// <summary>
		/// Format code for money values: 12.5m becomes "12.50", using the current culture's decimal
		/// separator.
		/// </summary>
		protected static string decimalFormattingCode = "F2";

		/// <summary>
		/// The claim record being written; getClaim sets it before each patient, and the process
		/// methods read it instead of taking it as a parameter.
		/// </summary>
		private IInsuranceDataSource data;
		private List<IInsuranceDataSource> list;

		protected int numsegs = 0;
		/// <summary>
		/// Stays -1 until getClaim takes the next control id; that one number is then reused in
		/// ISA, GS, ST, BHT and all three trailers.
		/// </summary>
		protected int control = -1;
		/// <summary>
		/// Length limits: a last or first name above lastlength or firstlength makes personName or
		/// organizationName throw, which callers catch to move the overflow into an N2 segment;
		/// middle name, prefix and suffix are cut silently; extranamelength caps N2 text and
		/// referencelength caps REF ids.
		/// </summary>
		protected int lastlength = 35;
		protected int firstlength = 25;
		protected int milength = 25;
		protected int prefixlength = 10;
		protected int suffixlength = 10;
		protected int extranamelength = 60;
		protected int referencelength = 30;
		
		/// <summary>
		/// Formatted segments in output order, without terminators; TransactionSetTrailer derives
		/// the SE count from the size of this list.
		/// </summary>
		protected List<string> segments = new List<string>();

		/// <summary>
		/// Set by processNonSubmittingSubscribers while claim segments are written, and read
		/// afterwards when getClaim calls processServiceLineSegments; it is not reset between
		/// patients in the batch, so once set it stays true for the later records.
		/// </summary>
		private bool sendPaymentInfo = false;	//"Pay to" or Payee reporting of "Payment Information" 

		public Ins837_4010(IInsuranceDataSource[] data)
		{
			// The array is copied into list; a null array makes the List constructor throw
			// ArgumentNullException.
			list = new List<IInsuranceDataSource>(data);
		}

		#region utilities
		/// <summary>
		/// Any exception while reading NORMETOAdmin.DebugMode counts as production (false), so
		/// ISA15 and REF*87 then get production values.
		/// </summary>
		protected static bool isTesting()
		{
			try
			{
				return NORMETOAdmin.DebugMode;
			}
			catch (Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// Maps null and empty to string.Empty so later Length and Substring calls never see null;
		/// most element builders run their inputs through it.
		/// </summary>
		protected static string notNull( string s)
		{
			if(string.IsNullOrEmpty(s)) return string.Empty;
            // The text "null", as judged by NORMETOAdmin.areEqual, also counts as empty.
            if (NORMETOAdmin.areEqual(s, "null")) return string.Empty;
            return s;
		}
		/// <summary>
		/// Right-pads with spaces to a fixed width without cutting longer input: ("AB", 5) gives
		/// "AB   ". Used for the fixed-width ISA fields and the IEA control number.
		/// </summary>
		protected static string spacepad( string s, int length)
		{
			string temp = notNull(s);
			return temp.PadRight(length);
		}
		protected static string zeropad( string s, int length)
		{
			return zeropad(s, length, true);
		}
		/// <summary>
		/// With prefix true, ("42", 9) gives "000000042"; with prefix false it gives "420000000".
		/// Input already longer than length is returned whole.
		/// </summary>
		protected static string zeropad( string s, int length, bool prefix)
		{
			string temp = notNull(s);
			if (prefix)	return temp.PadLeft(length, '0');
			return temp.PadRight(length, '0');
		}
		/// <summary>
		/// Drops every whitespace character anywhere in the text: " 12 34 " becomes "1234".
		/// </summary>
		protected static string removewhitespace(string s)
		{
			StringBuilder sb = new StringBuilder();
			char[] c = notNull(s).ToCharArray();
			for( int ci = 0; ci < c.Length; ci++)
				if(!char.IsWhiteSpace(c[ci])) sb.Append(c[ci]);
			return sb.ToString();
		}
		/// <summary>
		/// Joins with the element separator without trimming trailing empties or escaping
		/// separators, unlike formatSegment: {"A", null, "B"} gives "A**B".
		/// </summary>
		protected static string format(string[] str)
		{
			if(str == null || str.Length == 0) return string.Empty;
			StringBuilder sb = new StringBuilder(notNull(str[0]));
			for(int i = 1; i < str.Length; i++)
				sb.Append(dataElementSeperator).Append(notNull(str[i]));
			return sb.ToString();
		}
		protected static string format(List<string> str)
		{
			return format(str.ToArray());
		}
		/// <summary>
		/// CCYYMMDD form, the form the D8 date qualifier expects.
		/// </summary>
		protected static string format(DateTime dt)
		{
			return dt.ToString("yyyyMMdd");
		}
		protected static string formatTime(DateTime dt)
		{
			return dt.ToString("HHmmss");
		}
		/// <summary>
		/// Keeps letters and digits only, so "12345-6789" becomes "123456789" and "K1A 0B1" becomes
		/// "K1A0B1".
		/// </summary>
		public static string formatZipcodes(string s)
		{
			StringBuilder sb = new StringBuilder();
			char[] c = notNull(s).ToCharArray();
			for( int ci = 0; ci < c.Length; ci++)
				if(char.IsLetterOrDigit(c[ci])) sb.Append(c[ci]);
			return sb.ToString();
		}
		/// <summary>
		/// Keeps digits only: "(555) 010-0199" becomes "5550100199"; used for phone numbers,
		/// extensions and SY references.
		/// </summary>
		public static string formatRemoveNonDigits(string s)
		{
			StringBuilder sb = new StringBuilder();
			char[] c = notNull(s).ToCharArray();
			for( int ci = 0; ci < c.Length; ci++)
				if(char.IsDigit(c[ci])) sb.Append(c[ci]);
			return sb.ToString();
		}
		/// <summary>
		/// This function formats the amount with two decimal places so it is ready to be sent.  
		/// Change in subclasses as needed.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		protected virtual string formatMoney(decimal s)
		{
			// two decimal places
			string str = s.ToString(Ins837_4010.decimalFormattingCode);
			// The F2 text is handed to the string overload, which subclasses may override; in the
			// base class 0.18m comes out as "0.18".
			return formatMoney(str);
		}
		/// <summary>
		/// Unused test function for testing money formatting.
		/// </summary>
		/// <param name="args"></param>
		public static void Main(string[] args)
		{
			Ins837_5010_Availity format = new Ins837_5010_Availity((IInsuranceDataSource[])null);
			string result1 = format.formatMoney(0.18m);
			string result2 = format.formatMoney("0.18");
			string return3 = removeLeadingZeros("0001100.18000");
		}
		/// <summary>
		/// This function removes leading zeros from numbers in decimal form.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		protected static string removeLeadingZeros(string s)
		{
			// Text without '.' is returned as is; otherwise zeros are dropped until the first
			// other character, so "0001100.18000" gives "1100.18000" and "0.18" gives ".18".
			// Trailing zeros stay.
			if(s.IndexOf('.') < 0) return s;
			StringBuilder sb = new StringBuilder();
			char[] c = notNull(s).ToCharArray();
			for( int ci = 0; ci < c.Length; ci++)
				if( !'0'.Equals(c[ci]) || sb.Length > 0) sb.Append(c[ci]);
			return sb.ToString();
		}
		/// <summary>
		/// This function returns the string passed in with any whitespace removed.  
		/// Change in subclasses as needed.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		protected virtual string formatMoney(string s)
		{
			// The base version only strips whitespace; no rounding or digit check happens on
			// string amounts here.
			return removewhitespace(s);
		}
		/// <summary>
		/// Turns an element array into one segment string without its terminator. Trailing null or
		/// empty elements are dropped, while empty ones in the middle keep their place: {"N3","1
		/// MAIN ST","",""} gives "N3*1 MAIN ST". A null array returns null and an all-empty array
		/// returns "", both of which segmentAdd ignores.
		/// </summary>
		protected static string formatSegment(string[] s)
		{
			if(s == null) return null;
			int last = s.Length;
			for(; last > 0; last--)
				if(!string.IsNullOrEmpty(s[last-1])) break;
			StringBuilder sb = new StringBuilder();
			if(last > 0)
				sb.Append(s[0].Replace(Ins837_4010.dataElementSeperator,'°').
					Replace(Ins837_4010.segmentTerminator,'≈').
					Replace(Environment.NewLine," "));
			for(int i = 1; i < last; i++)
				sb.Append(dataElementSeperator).
					Append(s[i].Replace(Ins837_4010.dataElementSeperator,'°').
					Replace(Ins837_4010.segmentTerminator,'≈').
					Replace(Environment.NewLine," "));
			return sb.ToString();
		}
		/// <summary>
		/// Appends the segment terminator after every segment, the last included, with no line
		/// breaks: {"ST*837*000000001","BHT*0019"} gives "ST*837*000000001~BHT*0019~".
		/// </summary>
		protected static string formatData(string[] segments)
		{
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < segments.Length; i++)
				sb.Append(segments[i]).Append(segmentTerminator);
			return sb.ToString();
		}
		/// <summary>
		/// Removes the * and . formatting characters
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		protected static string formatDiagCode(string d)
		{
			// Strips '.' and '*' from a diagnosis code, so "A12.3" becomes "A123"; d must not be
			// null, as ToCharArray is called on it directly.
			StringBuilder sb = new StringBuilder();
			char[] c = d.ToCharArray();
			for( int ci = 0; ci < c.Length; ci++)
				if(!'.'.Equals(c[ci]))
					if(!'*'.Equals(c[ci])) sb.Append(c[ci]);
			return sb.ToString();
		}
		/// <summary>
		/// Removes any whitespace
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static string formatID(string d)
		{
			return removewhitespace(d);
		}
		protected virtual void segmentAdd( string segment)
		{
			// Null or empty input is skipped, which is how builders that yield null or an empty
			// array (LineAdjustment on an empty group, referenceIdentification on a null item)
			// drop out of both the file and the SE count.
			if(string.IsNullOrEmpty(segment)) return;
			segments.Add(segment);
			Logger.Write(LoggingLevel.VERBOSE, "ANSI Claim segment: ", segment);
		}
		/// <summary>
		/// Builds an HL segment; the counter is incremented before it is read, so the first HL of a
		/// file gets id 1. An empty parentid leaves HL02 empty, as for the top provider level.
		/// </summary>
		protected virtual string[] hierarchy(string parentid, string levelCode, string childCode)
		{
			string hl = "HL";
			hierarchies++;
			string id = hierarchies.ToString();
			string parent = notNull(parentid);
			string level = notNull(levelCode);
			string child = notNull(childCode);

			return new string[] {hl, id, parent, level, child};
		}
		/// <summary>
		/// Builds PER*IC with the name cut to 60 characters and up to three qualifier/value pairs
		/// in the fixed order TE, EX, EM, padding with empties that formatSegment later trims.
		/// Phone and extension keep digits only. The phone test uses the digit-only phone, while
		/// the extension and email tests use the raw arguments.
		/// </summary>
		protected virtual string[] contactSegment(string name, string phone, string extension, string email)
		{
			string per = "PER";
			string ic = "IC";
			int size = notNull(name).Length;
			if (size > 60) size = 60; 
			string contact = notNull(name).Substring(0,size);
			string perTEPhone = "TE";
			string phone1 = formatRemoveNonDigits(phone);
			string perEXPhoneExt = "EX";
			string ext = formatRemoveNonDigits(extension);
			string perEMEmail = "EM";
			string em = notNull(email);
			List<string> strlist = new List<string>();
			strlist.Add(per);
			strlist.Add(ic);
			strlist.Add(contact);
			// if no phone number, then must have email only
			// if no phone AND no email, barf
			if (string.IsNullOrEmpty(phone1))
			{
				// no phone, can't have an extension
				if (string.IsNullOrEmpty(extension))
				{
					// no phone, email only
					if (string.IsNullOrEmpty(email)) throw new ApplicationException("Insurance submitter contact infomation missing");
					// Example: no phone, no extension, email "a@b" gives PER*IC*name*EM*a@b once
					// the empty slots are trimmed.
					strlist.Add(perEMEmail);
					strlist.Add(em);
					strlist.Add(string.Empty);
					strlist.Add(string.Empty);
					strlist.Add(string.Empty);
					strlist.Add(string.Empty);
				}
				else
					throw new ApplicationException("Insurance submitter has extension with no phone number.");
			}
			else
			{
				// submitter has a phone number but no extension
				if (string.IsNullOrEmpty(extension))
				{
					if (string.IsNullOrEmpty(email))
					{
						strlist.Add(perTEPhone);
						strlist.Add(phone1);
						strlist.Add(string.Empty);
						strlist.Add(string.Empty);
						strlist.Add(string.Empty);
						strlist.Add(string.Empty);
					}
					else
					{
						strlist.Add(perTEPhone);
						strlist.Add(phone1);
						strlist.Add(perEMEmail);
						strlist.Add(em);
						strlist.Add(string.Empty);
						strlist.Add(string.Empty);
					}
				}
				else
				{
					// submitter has both an extension and a phone number
					if (string.IsNullOrEmpty(email))
					{
						// Whenever an extension is present it follows TE as the EX pair, which
						// pushes EM, if any, into the third pair.
						strlist.Add(perTEPhone);
						strlist.Add(phone1);
						strlist.Add(perEXPhoneExt);
						strlist.Add(ext);
						strlist.Add(string.Empty);
						strlist.Add(string.Empty);
					}
					else
					{
						strlist.Add(perTEPhone);
						strlist.Add(phone1);
						strlist.Add(perEXPhoneExt);
						strlist.Add(ext);
						strlist.Add(perEMEmail);
						strlist.Add(em);
					}
				}
			}
			// Extra trailing empty element; formatSegment trims it along with any unused pair
			// slots.
			strlist.Add(string.Empty);

			return strlist.ToArray();
		}
		/// <summary>
		/// Builds NM1 with entity type "2": the name goes into the last-name element and the first,
		/// middle and suffix elements stay empty. A name longer than lastlength (35) throws instead
		/// of being cut, so callers catch it and write the first 35 characters here and the rest in
		/// an N2 segment.
		/// </summary>
		protected virtual string[] organizationName(string code, string name, string id, string idqual)
		{
			if(notNull(name).Length > lastlength) 
			{
				throw new ApplicationException("Too many characters in Name");
			}
			string nm1 = "NM1";
			string entitycode = notNull(code);
			string type = "2";
			string lastname = notNull(name);
			string firstname = string.Empty;
			string miname = string.Empty;
			string suffixname = string.Empty;
			string idq = notNull(idqual);
			string idcode = notNull(id);
			return new string[]{nm1, entitycode, type, lastname, firstname, miname, suffixname, string.Empty, idq, idcode};
		}
		protected string[] personName(string relationship, InsName name, string qualifier, string id)
		{
			// name must not be null; its parts are handed on unchanged.
			return personName( relationship, name.Last, name.First, name.Middle, name.Prefix, name.Suffix, qualifier, id);
		}
		/// <summary>
		/// Builds NM1 with entity type "1". A last name over 35 or first name over 25 characters
		/// throws so the caller can fall back; the middle name (25), prefix and suffix (10 each)
		/// are cut instead. The id is stripped of whitespace, and when that leaves it empty the
		/// qualifier is dropped too, so the segment carries neither.
		/// </summary>
		protected virtual string[] personName(string relationship, string last, string first, string mi, string prefix, string suffix, string qualifier, string id)
		{
			if(notNull(last).Length > lastlength || notNull(first).Length > firstlength) 
			{
				throw new ApplicationException("Too many characters in Name");
			}
			string nm1 = "NM1";
			string entityrelationship = notNull(relationship);
			string type = "1";
			string lastname = notNull(last);
			string firstname = notNull(first);
			
			int len = notNull(mi).Length;
			if(len > milength) len = milength; 
			string miname = notNull(mi).Substring(0, len);

			len = notNull(prefix).Length;
			if(len > prefixlength) len = prefixlength; 
			string prefixname = notNull(prefix).Substring(0, len);

			len = notNull(suffix).Length;
			if(len > suffixlength) len = suffixlength; 
			string suffixname = notNull(suffix).Substring(0, len);

			string idq = notNull(qualifier);
			string idcode = formatID(notNull(id));
			if(string.IsNullOrEmpty(idcode)) idq = string.Empty;

			return new string[]{nm1, entityrelationship, type, lastname, firstname, miname, prefixname, suffixname, idq, idcode};
		}
		/// <summary>
		/// Builds an N2 segment for name text that did not fit in NM1. Text of up to 60 characters
		/// (extranamelength) goes whole into the first element with the second left empty; name
		/// must not be null, as its Length is read directly.
		/// </summary>
		protected virtual string[] name2(string name)
		{
			string strng = "N2";
			int size = name.Length;
			string extra = string.Empty;
			if(size > extranamelength) 
			{
				if(size > extranamelength*2) size = extranamelength;
				extra = notNull(name.Substring(extranamelength, size));
				size = extranamelength;
			}
			string part1 = notNull(name.Substring(0, size));
			return new string[]{strng, part1, extra};
		}
		/// <summary>
		/// Builds N3: each street line is cut to 55 characters and trimmed, and the second line is
		/// added only when something is left, so a one-line address gives a two-element segment.
		/// </summary>
		protected virtual string[] addressStreet(string street1, string street2)
		{
			
			List<string> list = new List<string>();
			string n3 = "N3";
			int size = notNull(street1).Length;
			if (size>55) size=55;
			string addr1 = notNull(street1).Substring(0,size).Trim();
			size = notNull(street2).Length;
			if (size>55) size=55;
			string addr2 = notNull(street2).Substring(0, size).Trim();
			list.Add(n3);
			list.Add(addr1);
			if(!string.IsNullOrEmpty(addr2)) list.Add(addr2);
			return list.ToArray();
		}

		/// <summary>
		/// Derives a two-letter state or province code from a spelled-out name. The text is
		/// trimmed, uppercased and reduced to letters and spaces; anything shorter than 4
		/// characters is returned as is, so "N.Y." comes back as "NY". Longer names are told apart
		/// by the first letter and then by the letter at index 1, 3 or 4. Unmatched names return an
		/// empty string, or in a few branches the cleaned name itself.
		/// </summary>
		protected virtual string getStateCodeFromName(string statename)
		{
			if (string.IsNullOrEmpty(statename)) return string.Empty;
			string st=statename.Trim().ToUpper();
			StringBuilder sb = new StringBuilder();
			char[] c = notNull(st).ToCharArray();
			for( int ci = 0; ci < c.Length; ci++)
				if(char.IsLetter(c[ci]) || char.IsWhiteSpace(c[ci])) sb.Append(c[ci]);
			st = sb.ToString();
			char[] c1 = st.Trim().ToCharArray();
			// check for two letter abbreviations
			if (c1.Length<4)
			{
				return st;
			}

			// Examples: "CALIFORNIA" has 'I' at index 3 and gives "CA"; "COLORADO" has 'O' there
			// and gives "CO"; "CONNECTICUT" has 'N' and gives "CT".
			switch (c1[0])
			{
				case 'A': // AL,AS,AK,AZ,AE,AR,AA
					switch (c1[3])
					{
						case 'B': return "AL";
						case 'S': return "AK";
						case 'Z': return "AZ";
						case 'A': return "AR";
						case 'E': return "AB";
						default: return string.Empty;
					}
				case 'B': // BC
					return "BC";
				case 'C':
					if (c1[3]=='I') return "CA";
					if (c1[3]=='O') return "CO";
					if (c1[3]=='N') return "CT";
					return string.Empty;
				case 'D':
					return "DE";
				case 'F':
					return "FL";
				case 'G':
					return "GA";
				case 'H':
					return "HI";
				case 'I':
					if (c1[1]=='D') return "ID";
					if (c1[1]=='O') return "IA";
					if (c1[1]=='L') return "IL";
					if (c1[1]=='N') return "IN";
					return string.Empty;
				case 'K':
					if (c1[1]=='E') return "KY";
					if (c1[1]=='A') return "KS";
					return string.Empty;
				case 'L':
					if (c1[1]=='O') return "LA";
					if (c1[1]=='A') return "NF";
					return string.Empty;
				case 'M':
					if (c1[3]=='N')
					{
						if (c1[1]=='I') return "MN";
						if (c1[1]=='A') return "ME";
						return string.Empty;
					}
					if (c1[3]=='Y') return "MD";
					if (c1[3]=='S')
					{
						if (c1[1]=='A') return "MA";
						if (c1[4]=='I') return "MS";
						if (c1[4]=='O') return "MO";
						return st;
					}
					if (c1[3]=='H') return "MI";
					if (c1[3]=='T') return "MT";
					if (c1[3]=='I') return "MB";
					return st;
				case 'N':
					if (c1[3]=='R') return "NE";
					if (c1[3]=='A')
					{
						if (c1[1]=='E') return "NV";
						if (c1[1]=='O') return "NS";
						return st; 
					}
					if (c1[3]=='F') return "NF";
					// get first two letters of New Hampshire, New Jersey, New Mexico, New York, North Carolina, North Dakota
					// includes "N.C." if string is split
					if (c1[3]=='T')
					{
						// "NORTH CAROLINA" has 'T' at index 3, "NEW YORK" a space; splitting on
						// spaces and taking "N" plus the second word's first letter gives "NC" and
						// "NY".
						string[] strs=st.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
						return "N"+strs[1].Substring(0,1);
					}
					if (c1[3]==' ')
					{
						string[] strs=st.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
						return "N"+strs[1].Substring(0,1);
					}
					return string.Empty;
				case 'O':
					// First two letters: "OHIO" gives "OH", "OREGON" gives "OR".
					return c1[0].ToString()+c1[1].ToString();
				case 'P':
					if (c1[1]=='E') return "PA";
					if (c1[1]=='R') return "PE";
					return string.Empty;
				case 'Q':
					return "QC";
				case 'R':
					return "RI";
				case 'S':
					if (c1[1]=='O')
					{
						// A two-word name yields "S" plus the second word's first letter, so
						// "SOUTH DAKOTA" gives "SD"; any other word count returns the cleaned
						// name.
						string[] strs=st.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
						if (strs.Length!=2) return st;
						return "S"+strs[1].Substring(0,1);
					}
					if (c1[1]=='A') return "SK";
					return string.Empty;
				case 'T':
					// First and third letters: "TEXAS" gives "TX", "TENNESSEE" gives "TN".
					return c1[0].ToString()+c1[2].ToString();
				case 'U':
					return "UT";
				case 'V':
					// First and last letters: "VERMONT" gives "VT", "VIRGINIA" gives "VA".
					return c1[0].ToString()+c1[c1.Length-1].ToString();
				case 'W':
					if (c1[1]=='A') return "WA";
					if (c1[1]=='E') return "WV";
					if (c1[1]=='Y') return "WY";
					if (c1[1]=='I') return "WI";
					return string.Empty;
			}
			return string.Empty;
		}
		/// <summary>
		/// Maps a two-letter code to "US" for the states, DC, territories and military codes
		/// listed, to "CA" for the Canadian provinces and territories, and to an empty string for
		/// anything else; the switch is case-sensitive, so lower-case input also gives empty.
		/// </summary>
		protected virtual string getCountryCodeFromStateCode(string statecode)
		{
			switch (statecode)
			{
					// US states
				case "AL":
				case "AK":
				case "AZ":
				case "AR":
				case "CA":
				case "CO":
				case "CT":
				case "DE":
				case "FL":
				case "GA":
				case "HI":
				case "ID":
				case "IL":
				case "IN":
				case "IA":
				case "KS":
				case "KY":
				case "LA":
				case "ME":
				case "MD":
				case "MA":
				case "MI":
				case "MN":
				case "MO":
				case "MS":
				case "MT":
				case "NE":
				case "NV":
				case "NH":
				case "NJ":
				case "NM":
				case "NY":
				case "NC":
				case "ND":
				case "OH":
				case "OK":
				case "OR":
				case "PA":
				case "RI":
				case "SC":
				case "SD":
				case "TN":
				case "TX":
				case "UT":
				case "VT":
				case "VA":
				case "WA":
				case "WV":
				case "WI":
				case "WY":
				case "DC":
				case "PR":
				case "AS":
				case "FM":
				case "GU":
				case "MP":
				case "VI":
				case "AA":
				case "AE":
				case "AP":
					return "US";
					// canadian provinces and territories
				case "AB":
				case "BC":
				case "MB":
				case "NB":
				case "NL":
				case "NT":
				case "NS":
				case "NU":
				case "ON":
				case "PE":
				case "QC":
				case "SK":
				case "YT":
					return "CA";
			}
			return string.Empty;
		}
		/// <summary>
		/// Only "CA" and "US" map to a currency; any other country gives empty, which
		/// processProviderBillingSegments treats as no CUR segment.
		/// </summary>
		protected virtual string getCurrencyCodeFromCountryCode(string countrycode)
		{
			switch (countrycode)
			{
				case "CA":
					return "CAN";
				case "US":
					return "USD";
			}
			return string.Empty;
		}
		/// <summary>
		/// Builds N4 with the city cut to 30 characters. A state of two characters or fewer is used
		/// as given after trimming and uppercasing; a longer one goes through getStateCodeFromName,
		/// so "Ontario" becomes "ON". When that yields nothing, the first two characters of the raw
		/// argument are used.
		/// </summary>
		protected virtual string[] addressCity(string city, string statecode, string postalcode, string country)
		{
			string n4 = "N4";
			int size = notNull(city).Length;
			if (size>30) size=30;
			string ctycode = notNull(city).Substring(0,size);
			string stcode = string.Empty;
			string st=notNull(statecode).Trim().ToUpper();
			switch (st.Length.CompareTo(2))
			{
					// not a valid state code, so test for partial string
				case -1: stcode=st; // assume set by user
					break;	// skip
					// should be 2 characters (correct size)
				case 0: stcode=st; // assume set correctly
					break;	// skip
					// 3 characters or more (more than two)
				case 1: stcode=getStateCodeFromName(st); // convert into a valid 2 character code
					break;	// try something else
			}
			if (string.IsNullOrEmpty(stcode) && !string.IsNullOrEmpty(statecode)) stcode=statecode.Substring(0,2);
			// Postal code keeps letters and digits only, at most 15 of them.
			string pc = formatZipcodes(postalcode);
			size = pc.Length;
			if(size > 15) size = 15;
			string zip = pc.Substring(0,size);
			// Country is cut to 3 characters; if empty it is derived from the state code, and a
			// result of "US" is blanked so US addresses carry no country element. Example: state
			// "ON" with no country gives country "CA"; state "TX" gives none.
			size = notNull(country).Length;
			if (size>3) size=3;
			string cntrycode = notNull(country).Substring(0,size);
			if (string.IsNullOrEmpty(cntrycode)) cntrycode=getCountryCodeFromStateCode(stcode);
			if (cntrycode.Equals("US")) cntrycode=string.Empty;
			return new string[] {n4, ctycode, stcode, zip, cntrycode};
		}
		/// <summary>
		/// Builds PAT with only the relationship code; the other locals are not placed in the
		/// result.
		/// </summary>
		protected virtual string[] patientInfo(string relationship)
		{
			string pat = "PAT"; // patient segment constant
			string code = notNull(relationship); // who is patient to subscriber?
			string ind = string.Empty;
			string dt = string.Empty;
			string cu = string.Empty;
			string no = string.Empty;
			string quan = string.Empty;
			string qual = string.Empty;
			string be = string.Empty;
			// return what data we have
			return new string[] {pat, code};
		}
		/// <summary>
		/// DMG with a D8 (CCYYMMDD) birth date; an empty gender becomes "U". Empty marital status
		/// and race are trimmed off by formatSegment.
		/// </summary>
		protected virtual string[] demographics(DateTime birthdate, string gender, string maritalStatus, string race)
		{
			string dmg = "DMG";
			string code = "D8";
			string dob = format(birthdate);
			string sex = notNull(gender);
			if(string.IsNullOrEmpty(sex)) sex = "U";
			string mar = notNull(maritalStatus);
			string ra = notNull(race);
			return new string[] {dmg, code, dob, sex, mar, ra};
		}
		/// <summary>
		/// REF with the number cut to 30 characters before whitespace is removed, so spaces still
		/// count toward the limit and the final id can come out shorter than 30.
		/// </summary>
		protected virtual string[] referenceIdentification(string type, string number)
		{
			string reference = "REF";
			string typecode = notNull(type);
			string no = string.Empty;
			if (notNull(number).Length>referencelength) no = notNull(number).Substring(0,referencelength);
			else no=notNull(number);
			return new string[] {reference, typecode, formatID(no)};
		}
		protected virtual string[] referenceIdentification(SelectableItem item)
		{
			// A null item gives a null array, which formatSegment passes on as null and segmentAdd
			// skips. item.Text must not be null, as its Length is read directly.
			if (item==null) return null;
			string reference = "REF";
			string typecode = notNull(item.Code);
			int size = item.Text.Length;
			if (size > referencelength) size = referencelength; 
			string no = notNull(item.Text.Substring(0,size));
			return new string[] {reference, typecode, formatID(no)};
		}
		/// <summary>
		/// Used when qualifier for a date is a string of arbitrary length
		/// </summary>
		/// <param name="qualifier"></param>
		/// <returns></returns>
		protected virtual string[] dateTimePeriod(string qualifier, string datetime)
		{
			// DTP is always qualified D8, so datetime is expected as CCYYMMDD; the DateTime
			// overload produces that form.
			string dtp = "DTP";
			string code = "D8";
			return new string[] {dtp, notNull(qualifier), code, notNull(datetime)};
		}
		/// <summary>
		/// Used when qualifier for a date is a string of arbitrary length
		/// </summary>
		/// <param name="qualifier"></param>
		/// <returns></returns>
		protected virtual string[] dateTimePeriod(string qualifier, DateTime date)
		{
			return dateTimePeriod(qualifier, date.ToString("yyyyMMdd"));
		}
		/// <summary>
		/// Used when qualifier for a date is a SelectableObject with a qualifier and a date
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		protected virtual string[] dateTimePeriod(SelectableObject date)
		{
			// date.Data must hold a boxed DateTime; any other type makes the cast throw
			// InvalidCastException.
			return dateTimePeriod(date.Code, (DateTime)date.Data);
		}
		protected virtual string[] amount(string qualifier, string amount, string creditflag)
		{
			// AMT with the qualifier cut to 3 characters, the amount to 18 and the credit flag to
			// 1; the amount text is not reformatted here, so callers pass formatMoney output.
			string amt = "AMT";
			int size = notNull(qualifier).Length;
			if(size > 3) size = 3;
			string qual = notNull(qualifier).Substring(0, size);
			size = notNull(amount).Length;
			if(size > 18) size = 18; // must be 15.2	not comma and no leading zeros required
			string am = notNull(amount).Substring(0, size);
			size = notNull(creditflag).Length;
			if(size > 1) size = 1;
			string credit = notNull(creditflag).Substring(0, size);
			return new string [] {amt, qual, am, credit};
		}
		/// <summary>
		/// Returns the first item whose Code equals code exactly, or a new empty item when the list
		/// is null or has no match, so callers can read Text without a null check. Each item's Code
		/// before the match must be non-null.
		/// </summary>
		protected virtual SelectableItem findIn(SelectableItem[] list, string code)
		{
			if(list != null) 
				foreach(SelectableItem item in list)
					if(item.Code.Equals(code)) return item;
			return new SelectableItem(string.Empty, string.Empty);
		}
		/// <summary>
		/// Only the relationship code "18" counts; a null subscriber or relationship gives false.
		/// </summary>
		protected virtual bool PatientIsSubscriber(InsSubscriber s)
		{
			if(s == null) return false;
			if(s.PtRelationship2Insured == null) return false;
			return s.PtRelationship2Insured.Equals("18");
		}
		#endregion

		#region segment Formating
		#region header segments
		protected virtual string[] InterchangeControlHeader(bool testing, string control, string sender, string receiver)
		{
			// ISA elements are fixed width: the authorization and security fields are blanks of 2,
			// 10, 2 and 10 characters, sender and receiver are right-padded to 15, and the control
			// number to 9 with spaces. The date is YYMMDD and the time HHMM from the local clock,
			// and ISA16 carries the sub-element separator.
			Logger.Write(LoggingLevel.VERBOSE, "ANSI Claim: Entered InterchangeControlHeader("+ testing.ToString()+", ", new string[]{control,sender,receiver});
			string isa = "ISA";
			string auth = spacepad(string.Empty, 2);
			string autinfo = spacepad(string.Empty, 10);
			string sec = spacepad(string.Empty, 2);
			string secinfo = spacepad(string.Empty, 10);
			string senqual = "ZZ";
			string from = spacepad(sender, 15);
			string recqual = "ZZ";
			string to = spacepad(receiver, 15);
			string date = DateTime.Today.ToString("yyMMdd"); 
			string time = DateTime.Now.ToString("HHmm");
			string repeats = "U";
			string version = "00401";	// semi-constant
			string idcontrol = spacepad(control, 9);	// no leading zeros for this message
			string ackrequest = "0";// no need for ack at this time
			string testflag = "P"; // for testing or production, P - production, T-testing
			if (testing) testflag = "T"; // for testing or production, P - production, T-testing
			string subdelimiter = subElementSeperator.ToString(); // must be 1 byte unicode
			return new string[] {isa, auth, autinfo, sec, secinfo, senqual, from, recqual, to,
									 date, time, repeats, version, idcontrol,
									 ackrequest, testflag, subdelimiter};
		}
		protected virtual string[] FunctionalGroupHeader(string control, string sender, string receiver)
		{
			// GS with the date as CCYYMMDD and the time as HHmmss followed by "00", eight digits
			// in all. The control number is passed unpadded, and GE repeats it in the same form.
			Logger.Write(LoggingLevel.VERBOSE, "ANSI Claim: Entered FunctionalGroupHeader(", new string[]{control,sender,receiver});
			string segment = "GS";
			string type = "HC";
			string from = notNull(sender);
			string to = notNull(receiver);
			DateTime dt = DateTime.Now;
			string date = dt.ToString("yyyyMMdd");
			string time = dt.ToString("HHmmss")+"00";
			string gcontrol = control;
			string code = "X";
			string version = "004010X098";
			return new string[] {segment, type, from, to, date, time, gcontrol, code, version};
		}
		protected virtual string[] TransactionSetHeader(string control)
		{
			Logger.Write(LoggingLevel.VERBOSE, "ANSI Claim: Entered TransactionSetHeader(", control);
			string segment = "ST";
			string type = "837";
			// The control number is zero-padded to 9: 42 gives "000000042".
			return new string[] {segment, type, zeropad(notNull(control), 9)};
		}
		/// <summary>
		/// You are filling out an original/new claim or an adjustment claim?
		/// </summary>
		/// <param name="original">True for an original claim, false for a reissue</param>
		/// <param name="control">Control number for final ANSI file</param>
		/// <returns></returns>
		protected virtual string[] HeirarchicalTransactionBeginning(bool original, string control)
		{
			// BHT03 reuses the zero-padded control number; the cycle date and time are read
			// separately from the clock.
			Logger.Write(LoggingLevel.VERBOSE, "ANSI Claim: Entered HeirarchicalTransactionBeginning("+ original.ToString() +", " , control);
			string segment = "BHT";
			string hrc = "0019";	// header method return sub-hierarchal = 0019
			string purpose = "18";	// 18=reissue
			if(original) purpose = "00";
			string refid = zeropad(notNull(control), 9);
			string cycledt = format(DateTime.Now);
			string cycletm = formatTime(DateTime.Now);
			string type = "CH"; // CH= Chargeable
			return new string[]{segment, hrc, purpose, refid, cycledt, cycletm, type};
		}
		/// <summary>
		/// Testing or production, and a description
		/// </summary>
		/// <param name="testing"></param>
		/// <returns></returns>
		protected virtual string[] TransmissionTypeID(bool testing, string description)
		{
			// REF*87 carries the version string, with "D" appended in test mode; an empty
			// description and the trailing empty element are trimmed by formatSegment.
			Logger.Write(LoggingLevel.VERBOSE, "ANSI Claim: Entered TransmissionTypeID("+ testing.ToString() +", " , description);
			string reference = "REF";
			string qual = "87";
			string code = "004010X098";
			if(testing) code = "004010X098D";
			if(string.IsNullOrEmpty(description)) description = string.Empty;
			return new string[]{reference, qual, code, description, string.Empty};
		}
		#endregion

		#region non-provider (billing) segments
		/// <summary>
		/// This sends company sending "batch". It is only required for claims filed electonically.
		/// </summary>
		/// <param name="name">Name or abbreviation for Company</param>
		/// <param name="id">ID should be ETIN of the sender</param> 
		/// <returns></returns>
		protected virtual string[] SubmitterName(InsName name, string id)
		{
			// Only the last-name part of the name is sent, as an organization name.
			return SubmitterName(name.Last, id);
		}
		/// <summary>
		/// This sends company sending "batch". It is only required for claims filed electonically.
		/// </summary>
		/// <param name="name">Name or abbreviation for Company</param>
		/// <param name="id">ID should be ETIN of the sender</param> 
		/// <returns></returns>
		protected virtual string[] SubmitterName(string name, string id)
		{
			// NM1*41 with the sender's id under qualifier 46; a name over 35 characters throws,
			// which processHeaderSegments catches to split the name into NM1 plus N2.
			string entitycode = "41"; // submitter;. Patient = QC, Provider=85,PT,x82,,... 41=Submitter
			string idqual = "46";
			return organizationName(entitycode, name, id, idqual);
		}
		/// <summary>
		/// This sends contact information. It is only required for claims filed electonically.
		/// </summary>
		/// <returns></returns>
		protected virtual string[] SubmitterEDIContact(string name, string phone, string extension, string email)
		{
			// Delegates to contactSegment, so it throws when neither a phone nor an email is
			// given, or when an extension comes without a phone.
			return contactSegment(name, phone, extension, email);
		}
		protected virtual string[] ReceiverName(string name, string id)
		{
			// Same shape as SubmitterName, with entity code 40 for the receiver.
			string entitycode = "40"; // receiver; Patient = QC, Provider=85,PT,x82,,...
			string idqual = "46";
			return organizationName(entitycode, name, id, idqual);
		}
		/// <summary>
		/// BILling OR "PAY-TO-PROVIDER" as principle provider in hierarchy, are first -LOOP 7
		/// </summary>
		/// <returns></returns>
		protected virtual string[] ProviderHierarchicalLevel()
		{
			// Top HL of each patient block: no parent, level 20 and child flag 1. Each call takes
			// the next counter value.
			string id = string.Empty; // null as this is first provider segment
			string code = "20"; // provider level
			string child = "1"; // is a subscriber, 0=subscriber is patient
			return hierarchy(id, code, child);
		}
		protected virtual string[] providerInfo(string code, string refnum)
		{
			// PRV with reference qualifier ZZ and the taxonomy code; callers pass the provider
			// type, "PE" or "RF" as the first element.
			string prv = "PRV";
			string billcode = notNull(code); // should be 85 for billing information
			string quality = "ZZ";
			string taxonomy = notNull(refnum);
			return new string[] {prv, billcode, quality, taxonomy};
		}
		protected virtual string[] currencyInfo(string qualifier, string currencycode)
		{
			string cur = "CUR";
			string cql = notNull(qualifier);
			string cocd = notNull(currencycode);
			return new string[] {cur, cql, cocd};
		}
		protected virtual string[] BillingEntityName(string code, InsName name, SelectableItem[] references)
		{
			// name info
			string prvcode = code; // should be 85 for billing information
			// The NM1 identifier comes from the references: "XX" first, then "34", then "24", each
			// tried only when the previous lookup returns null. The base findIn returns an empty
			// item rather than null, so a missing match leaves qualifier and id empty. A null name
			// gives an organization NM1 with an empty name, otherwise a person NM1.
			SelectableItem item = findIn(references, "XX");
			if (item == null)
			{
				item = findIn(references, "34");
			}
			if (item == null)
			{
				item = findIn(references, "24");
			}
			if(item == null) item = new SelectableItem();
			if (name == null)
				return organizationName(prvcode, string.Empty, item.Text, item.Code);
			else
				return personName(prvcode, name.Last, name.First, name.Middle, name.Prefix, name.Suffix, item.Code, item.Text);
		}
		protected virtual string[] BillingEntityName(string code, string name, SelectableItem[] references)
		{
			// name info
			string prvcode = code; // should be 85 for billing information
			// Organization-only variant, used when the provider has no first name; the same
			// reference choice applies.
			SelectableItem item = findIn(references, "XX");
			if (item == null)
			{
				item = findIn(references, "34");
			}
			if (item == null)
			{
				item = findIn(references, "24");
			}
			if(item == null) item = new SelectableItem();
			return organizationName(prvcode, name, item.Text, item.Code);
		}
		/// <summary>
		/// REF with the given qualifier and id passed through without cutting or whitespace
		/// removal.
		/// </summary>
		protected virtual string[] providerID(string qual, string id)
		{
			string reference = "REF";
			string npiq = notNull(qual); // qualifier for npi, fedid, stateid, blueid, ....
			string npi = notNull(id);
			return new string[] {reference, npiq, npi};
		}
		#endregion
		#endregion

		#region subscriber methods
		protected virtual string[] SubscriberHeirarchy(bool patientIsSubscriber, int parentId)
		{
			// HL at level 22 under parentId; callers pass the current counter, the id of the HL
			// written just before. The child flag is 0 when the patient is the subscriber and 1
			// when a dependent HL follows.
			string id = parentId.ToString();
			string code = "22"; // subscriber level
			string child = "1"; // is a subscriber, 0=subscriber is patient
			if (patientIsSubscriber) child = "0";
			return hierarchy(id, code, child);
		}
		protected virtual string[] SubscriberInfo(InsSubscriber sub)
		{
			// Builds SBR. Payer order maps through the codes array: Order 0 gives "P", 1 "S", 2
			// "T", and any order of 10 or more falls back to the last code. For the submitting
			// subscriber the relationship goes out only as "18", otherwise empty, and a group
			// number of "NONE" becomes empty.
			string sbr = "SBR";

			// Primary, Secondary, Tertiary,...
			string[] codes = { "P", "S", "T", "A", "B", "C", "D", "E", "F", "G" };
			string order = codes[codes.Length-1];
			if (sub.Order < codes.Length) order=codes[sub.Order]; 

			string person = notNull(sub.PtRelationship2Insured);
			if(sub.Submitter) {
				if(!"18".Equals(person))
					person = string.Empty;
			}
			string group = notNull(sub.Payer.Group);	// group number *ONLY* 
			if("NONE".Equals(group)) group=string.Empty;
			string groupname = string.Empty;	// group name
			string releaseInfo = string.Empty;
			string claimFilingType = sub.Payer.ClaimFilingType; // "MEDI", "WCOMP", "VISION", ...
			// For an Order above 0 with filing type "MB", the payer's InsuranceType is required
			// and goes into SBR05; without it the build stops with an exception, matching the
			// check in getErrors.
			if (sub.Order > 0				// This is a secondary insurance form
				&& (!string.IsNullOrEmpty(claimFilingType)	// And claim info possibly required 
				&& "MB".Equals(claimFilingType)))							// MB=Medicare...
			{
				if(string.IsNullOrEmpty(sub.Payer.InsuranceType)) // but no reason is selected!!!
					throw new ApplicationException("When Medicare is not primary, select from the bottom list on ANSI window.");
				releaseInfo = sub.Payer.InsuranceType;
			}
			string pcode = string.Empty;
			string messages = string.Empty;
			string claimcode = string.Empty;
			return new string[] {sbr, order, person, 
									 group, groupname, 
									 releaseInfo, messages, pcode, claimcode, claimFilingType};
		}
		protected virtual string[] SubscriberName(string last, string first, string mi, string prefix, string suffix, string policy)
		{
			// NM1*IL for a person, with the policy or member number under qualifier MI.
			string nm1 = "IL"; // subscriber
			string idqual = "MI"; // postive identification number
			return personName(nm1, last, first, mi, prefix, suffix, idqual, policy);
		}
		/// <summary>
		/// Other insurance coverage information
		/// </summary>
		/// <returns></returns>
		protected virtual string[] otherInsuranceInfo(string assignment, string patsig, string release)
		{
			// OI with the assignment, patient signature and release indicators in elements 3, 4
			// and 6; elements 1, 2 and 5 stay empty.
			string segment = "OI";
			string benefits = string.Empty;
			string co = string.Empty;
			string paid = notNull(assignment); // answer Y or N do they accept assignment
			string sig = notNull(patsig); // did patient sign Y or N?
			string no = string.Empty;
			string rel = notNull(release); // release of medical info
			return new string[] {segment, benefits, co, paid, sig, no, rel};
		}
		#endregion

		#region dependant patient methods
		/// <summary>
		/// This segment or group is only required when Patient is not the subscriber
		/// </summary>
		/// <returns></returns>
		protected virtual string[] DependentHeirarchy(int parentId)
		{
			// HL at level 23 under parentId, always with child flag 0.
			string id = parentId.ToString();
			string code = "23"; // dependent level
			string child = "0"; // is not a subscriber, NO children allowed
			return hierarchy(id, code, child);
		}
		/// <summary>
		/// This segment or group is only required when Patient is not the subscriber
		/// </summary>
		/// <returns></returns>
		protected virtual string[] DependentInfo(string relationship)
		{
			// Delegates to patientInfo, so only PAT01 is filled.
			return patientInfo(relationship);
		}
		protected virtual string[] PatientName(InsName name, string qualifier, string idnum)
		{
			return PatientName( name.Last, name.First, name.Middle, name.Prefix, name.Suffix, qualifier, idnum);
		}
		protected virtual string[] PatientName(string last, string first, string mi, string prefix, string suffix, string qualifier, string idnum)
		{
			// NM1*QC for the patient with no identifier: personName gets an empty qualifier and id
			// whatever is passed in, so the segment ends at the last non-empty name part.
			string pt = "QC"; // patient
			string idqual = notNull(qualifier);
			string pid = notNull(idnum);
			return personName(pt, last, first, mi, prefix, suffix, string.Empty, string.Empty);
		}
		#endregion

		#region claims information methods &
		protected virtual string[] ClaimInfo(string claimid, string amt, string sigOnFile, string facilitycode, 
			string provAssignment, string benefitsAuthorized, string releaseCode, string signatureCode, 
			string relatedCode1, string relatedCode2, string relatedCode3, 
			string state, string country, string specialProgram, string particpationAgreement, 
			string delayReason, string typecode)
		{
			// Builds CLM. The claim id is cut to 38 characters and the amount to 18. CLM05 is the
			// composite facility:frequency:type with the frequency always empty, so empty inputs
			// give "11::1". processClaimSegments feeds AcceptAssignment, AuthAssignment, Release
			// and PatientSig into elements 7 to 10 in that order.
			string clm = "CLM";
			int size = notNull(claimid).Length;
			if(size > 38) size = 38;
			string id = notNull(claimid).Substring(0, size);
			size = notNull(amt).Length;
			if(size > 18) size = 18; 
			string amount = notNull(amt).Substring(0, size);
			string qty = string.Empty; // not used with professionals
			string unit = string.Empty;
			
			// professional claim
			string facility = notNull(facilitycode);
			if(string.IsNullOrEmpty(facility)) facility = "11";
			string frequency = string.Empty;
			string type = notNull(typecode);
			if(string.IsNullOrEmpty(type)) type = "1";
			string code = facility+subElementSeperator+frequency+subElementSeperator+type;
			
			string sig = notNull(sigOnFile);
			string approval = notNull(provAssignment);
			string exchange = notNull(benefitsAuthorized);
			string release = notNull(releaseCode);
			string referral = notNull(signatureCode);
			string related1 = notNull(relatedCode1);  // external injury code #1
			string related2 = notNull(relatedCode2);  // external injury code #2
			string related3 = notNull(relatedCode3);  // external injury code #3
			string stateCode = notNull(state);
			string countryCode = notNull(country);
			StringBuilder causedby = new StringBuilder();
			// Related causes go into CLM11 as one composite, written only when the first cause is
			// set. With a state the three cause slots are always kept, then the state and an
			// optional country: cause "R1" with state "NY" gives "R1:::NY", plus ":CA" when a
			// country is set. Without a state the three causes are joined, so "R1" alone gives
			// "R1::".
			if(!string.IsNullOrEmpty(related1))
			{
				if(!string.IsNullOrEmpty(stateCode)) 
				{
					causedby.Append(related1);
					causedby.Append(subElementSeperator).Append(related2); // may be empty
					causedby.Append(subElementSeperator).Append(related3); // may be empty 
					causedby.Append(subElementSeperator).Append(stateCode);
					if(!string.IsNullOrEmpty(countryCode)) causedby.Append(subElementSeperator).Append(countryCode);
				}
				else
					causedby.Append(string.Join(subElementSeperator.ToString(), 
						new string[]{related1, related2,related3})); // may be empty
			}
			string special = notNull(specialProgram);
			string facparticipant = string.Empty;
			string benefitassignment = string.Empty;
			string giveShowPhoneNumber = string.Empty;
			string participant = notNull(particpationAgreement);
			string pobox = string.Empty;
			string recurring = string.Empty;
			string funkyPaymentDueCode = string.Empty;
			string notused = string.Empty;
			string delay = notNull(delayReason);
			return new string[] {clm, id, amount, qty, unit, code, sig, approval, exchange, release, referral, causedby.ToString(),
							special, facparticipant, benefitassignment, giveShowPhoneNumber, participant, pobox, recurring, funkyPaymentDueCode, delay};
		}

		protected virtual string[] SupplementalPaperwork(string type, string transmissionCode, string qualifier, string control)
		{
			string seg = "PWK";	// identifies the supplemental documents, or supplies fill in paperwork id
			// PWK with report type and transmission code, two empty elements, then the control
			// qualifier and number.
			return new string[] {seg, notNull(type), notNull(transmissionCode), string.Empty, string.Empty, notNull(qualifier), notNull(control)};
		}
		protected virtual string[] ContractInformation(string type, string amount, string percent, string refid, string discount, string version)
		{
			return new string[] {"CN1", type, amount, percent, refid, discount, version};
		}
		protected virtual string[] ServiceAuthException(string id)
		{
			// REF qualified 4N through referenceIdentification, so the id is cut to 30 characters
			// and stripped of whitespace.
			return referenceIdentification("4N", id); 
		}
		protected virtual string[] Notes(string notes)
		{
			// NTE*ADD with the text as given; processNotesSegments splits long notes into
			// 80-character pieces before calling this.
			string seg = "NTE";	// identifies notes if any
			string qual = "ADD";	// additional information
			return new string[] {seg, qual, notNull(notes)};
		}
		protected virtual string[] PriorAuthorization(string id)
		{
			// REF qualified G1, with the same 30-character cut and whitespace removal.
			return referenceIdentification("G1", id); 
		}
		/// <summary>
		/// Referral # or NDC code for drug
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		protected virtual string[] ReferralNumber(string id)
		{
			// REF qualified 9F, with the same 30-character cut and whitespace removal.
			return referenceIdentification("9F", id); 
		}
		protected virtual string[] Condition(string category, bool responseCode, string[] condition)
		{
			// CRC with Y or N from responseCode, followed by each condition code in order; a null
			// list leaves only the three leading elements.
			List <string> list = new List<string>();
			string crc = "CRC";
			string seg = notNull(category);
			string yn = "N";
			if(responseCode) yn = "Y";
			list.AddRange(new string[]{crc,seg,yn});
			if(condition != null) foreach(string str in condition) list.Add(str);
			return list.ToArray();
		}
		/// <summary>
		/// Fill in the diagnosis codes.  If number of diagnosis codes available = 8 or less, then
		/// this is the only segment that is printed.  Otherwise, extra segments are printed on later
		/// occurrences of this segment.
		/// </summary>
		/// <param name="diagcodes"></param>
		/// <param name="diagType"></param>
		protected virtual void processDiagnosis(string[] diagcodes, DiagCode.diagType diagType)
		{
			// We must take 8 Dx and place them into segments until all dx are used.
			int MAX_CODES = 8;
			// Codes already written; a code repeated later in the list is skipped, and only the
			// very first written code gets the BK prefix.
			List<string> used = new List<string>();
			List<string[]> dxSegments = new List<string[]>();
			// Cuts the list into chunks of 8, making Length/8+1 chunks: 10 codes give chunks of 8
			// and 2, while exactly 16 give two full chunks and an empty third one, which adds no
			// segment because it holds only "HI".
			for(int i = 0; i < diagcodes.Length/MAX_CODES+1; i++)
			{
				string[] temp = new string[MAX_CODES];
				dxSegments.Add(temp);
				if((i+1)*temp.Length < diagcodes.Length)
					for(int j = 0; j < temp.Length; j++) temp[j] = diagcodes[i*temp.Length+j];
				else
					for(int j = 0; i*temp.Length+j < diagcodes.Length; j++)
						temp[j] = diagcodes[i*temp.Length+j];
			}
			foreach(string[] temp in dxSegments)
			{
				List<string> data = new List<string>();
				data.Add("HI");
				foreach(string dx in temp)
				{
					if(!string.IsNullOrEmpty(dx) && !used.Contains(dx))
					{
						string pre = "BF";
						// The first code written gets "BK" and every later one "BF"; when
						// NORMETOAdmin.codeType is icd10 an "A" goes in front, giving "ABK" and
						// "ABF". Each entry is prefix, sub-element separator, then the code
						// without dots or asterisks, such as "BK:A123".
						if(used.Count == 0) pre = "BK";
						if(NORMETOAdmin.codeType.Equals(DiagCode.diagType.icd10)) pre = 'A'+pre;
						data.Add(pre+subElementSeperator+formatDiagCode(dx));
					}
					used.Add(dx);
				}
				// An HI holding no codes, because all were empty or repeats, is not written.
				if(data.Count > 1) segmentAdd( formatSegment(data.ToArray()) );
			}
		}
		/// <summary>
		/// good practice to put service lines in a loopable group.
		/// </summary>
		/// <returns></returns>
		protected virtual string[] Line(int num)
		{
			// LX with the running line number from processServiceLineSegments, starting at 1.
			return new string[] {"LX", num.ToString()};
		}
		/// <summary>
		/// This fills in service lines that are related to the Claims Next Dx POINTERS
		/// </summary>
		/// <returns></returns>
		protected virtual string[] ServiceLine(string cptcode, string[] cptmodifiers, string cptdesc, string amount, string quantity,
			string[] diagpointers, bool emergency, bool copayExempt, string epsdt)
		{
			string seg = "SV1";
			// SV101 slots: 0 is "HC", 1 the procedure code, 2 to 5 up to four modifiers (more are
			// ignored), 6 the description cut to 80 characters. Trailing empty slots are dropped
			// but middle ones keep their separator, so code 12345 with modifier AB gives
			// "HC:12345:AB", and with a description but no modifiers "HC:12345:::::desc".
			// cptmodifiers must not be null, as its Length is read.
			string[] busys = new string[7];
			busys[0] = "HC"; // what kind of code
			busys[1] = notNull(cptcode);
			for(int i = 2; i < 6; i++) 
				if(i-2 < cptmodifiers.Length)
					busys[i] = cptmodifiers[i-2];
			if(!string.IsNullOrEmpty(cptdesc))
				if(cptdesc.Length < 81) busys[6] = cptdesc; else busys[6] = cptdesc.Substring(0, 80);
			int first = busys.Length;
			for(; first > 0; first--)
				if(!string.IsNullOrEmpty(busys[first-1])) break;
			StringBuilder code = new StringBuilder();
			for(int i = 0; i < first; i++)
			{
				if(i > 0) code.Append(subElementSeperator);
				code.Append(busys[i]);
			}
			// The charge text goes through formatMoney(string), which in the base class only
			// strips whitespace.
			string charge = formatMoney(amount);
			string thru = "UN"; // Unit basis
			string quant = notNull(quantity);
			string fac = string.Empty; // not used
			string facqual = string.Empty; // not used
			string pointers = string.Empty;
			// Diagnosis pointers become one composite: {"1","3"} gives "1:3".
			if(diagpointers != null && diagpointers.Length != 0)
			{
				StringBuilder hold = new StringBuilder(diagpointers[0]);
				for(int i = 1; i < diagpointers.Length; i++) hold.Append(subElementSeperator).Append(diagpointers[i]);
				pointers = hold.ToString();
			}
			string nv = string.Empty; // not used
			string em = string.Empty;
			// Emergency and EPSDT become "Y" or stay empty, and a copay exemption becomes "0". The
			// EPSDT value is the claim-level one, so every line of the claim gets the same
			// indicator.
			if(emergency) em = "Y";
			string ema = string.Empty; // not used
			string epq = string.Empty;
			if (!string.IsNullOrEmpty(epsdt)) epq="Y";
			string ope = string.Empty; // not used
			string tooth = string.Empty; // not used
			string convert = string.Empty; // not used
			string copyexemption = string.Empty;
			if(copayExempt) copyexemption = "0";
			return new string[]{seg, code.ToString(), charge, thru, quant, fac, facqual, pointers, nv, em, ema, 
						epq, ope, tooth, convert, copyexemption};
		}

		/// <summary>
		/// This allows the claim processor to call out the claim amounts.
		/// </summary>
		/// <returns></returns>
		protected virtual string[] LineAdjudication(string payer, string amount, string cptcode, string[] cptmodifiers, string quantity)
		{
			// SVD with the prior payer's id, the paid amount, an "HC:" procedure composite with
			// every modifier appended (none are cut here), an empty element and the quantity,
			// which defaults to "1".
			string seg = "SVD";
			string payerID = notNull(payer);
			string amountPaid = formatMoney(notNull(amount));
			string procCode = "HC" + subElementSeperator + notNull(cptcode);
			if (cptmodifiers!=null && cptmodifiers.Length>0) procCode = procCode + subElementSeperator + String.Join(subElementSeperator.ToString(), cptmodifiers);
			string qty = notNull(quantity);
			if (string.IsNullOrEmpty(qty)) qty = "1";
			return new string[] { seg, payerID, amountPaid, procCode, string.Empty, qty };
		}

		/// <summary>
		/// Writes one CAS per distinct Group, in order of first appearance. detailsList shrinks as
		/// each group is written, so a later detail whose group is already done finds nothing and
		/// yields an empty CAS that segmentAdd drops. Example: groups CO, PR, CO give one CAS for
		/// CO holding both CO details, then one for PR. Each Group must be non-null, as Equals is
		/// called on it.
		/// </summary>
		protected virtual void processLineAdjustments(InsPaymentDetail[] details)
		{
			// payment details are grouped so that each group is written in one CAS segment

			List<InsPaymentDetail> detailsList = new List<InsPaymentDetail>(details);
			foreach (InsPaymentDetail detail in details)
			{
				List<InsPaymentDetail> dlist = new List<InsPaymentDetail>();
				foreach (InsPaymentDetail d in detailsList)
					if (detail.Group.Equals(d.Group)) dlist.Add(d);
				segmentAdd(formatSegment(LineAdjustment(dlist.ToArray())));
				foreach(InsPaymentDetail d in dlist) detailsList.Remove(d);
			}
		}

		/// <summary>
		/// Writes one adjustment group; nothing is encoded for an empty group.
		/// </summary>
		/// <param name="singleGroup"></param>
		/// <returns></returns>
		protected virtual string[] LineAdjustment(InsPaymentDetail[] singleGroup)
		{
			List<string> list = new List<string>();
			if(singleGroup != null && singleGroup.Length != 0)
			{
				// Layout: the group once, then a reason, amount and empty quantity triple per
				// detail, so two CO details give "CAS*CO*R1*10.00**R2*5.00" once formatSegment
				// drops the last empty element.
				list.Add("CAS");
				int i = 0;
				list.Add(notNull(singleGroup[i].Group));
				while (i < singleGroup.Length)
				{
					list.Add(notNull(singleGroup[i].Reason));
					list.Add(formatMoney(singleGroup[i].Amount));
					list.Add(notNull(string.Empty));
					i++;
				}
			}
			return list.ToArray();
		}
		#endregion

		#region terminator/trailer segments
		/// <summary>
		/// must terminate each transaction set (because of loops) with a segment count
		/// </summary>
		/// <returns></returns>
		protected virtual string[] TransactionSetTrailer(string control)
		{
			// SE01 counts ST through SE. segments already holds ISA and GS ahead of ST, and SE
			// itself is not yet added, so Count - 1 equals that span: ISA, GS, ST, BHT and 20 more
			// give Count 24 and SE01 23.
			return new string[] {"SE", (segments.Count-1).ToString(), notNull(control)};
		}
		/// <summary>
		/// Functional Group trailer
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		protected virtual string[] FunctionalGroupTrailer(string control)
		{
			// GE01 is fixed at 1, as getClaim writes a single ST/SE transaction set per group.
			return new string[] {"GE", "1", notNull(control)};
		}
		/// <summary>
		/// Interchange control trailer
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		protected virtual string[] InterchangeControlTrailer(string control)
		{
			// The control is padded with spaces to 9, the same way as ISA13, so the two match;
			// IEA01 is 1 for the single functional group.
			return new string[] {"IEA", "1", spacepad(control, 9)};
		}
		#endregion

		#region public main method
		/// <summary>
		/// Note that account number on claims is Patient class property AccountNumber.
		/// </summary>
		/// <returns></returns>
		public virtual string getClaim(InsBiller biller)
		{
			// Builds the whole file in one pass and returns it as one string. Header segments are
			// written once, from the first record's billing (BI) or else pay-to (PT) provider;
			// then each record adds its provider, subscriber, claim and service-line loops under
			// the same ST, and the trailers close the file. A record with missing data throws from
			// preprocessErrors and stops the whole batch.
			Logger.Write(LoggingLevel.INFO, "ANSI Claim: Entered getClaim(biller)", biller);
			// Resets the shared HL counter so HL ids start at 1 for this file.
			hierarchies = 0;
			// An empty batch returns a plain message instead of a file.
			if(list.Count < 1)
			{
				Logger.Write(LoggingLevel.ERROR, "ANSI Claims: No Claims found to process", true, false);
				return "No claims to process";
			}
			data = list.ToArray()[0]; // data is used to walk the file c/o global variables
			// One control number serves ISA, GS, ST, BHT, the trailers and every record's
			// ClaimControlNumber.
			control = NORMETOAdmin.Admin.getNextUniqueControlID();
			InsProvider provider = null;
			// Find the provider for the entire group
			foreach(InsProvider inProv in data.Providers) // find billing provider
				if("BI".Equals(inProv.Type)) provider = inProv; // search for BIllingProvider
			// A BI provider wins over PT; with several BI providers the last one found is used.
			if(provider == null)
				foreach(InsProvider inProv in data.Providers) // find billing provider
					if("PT".Equals(inProv.Type)) provider = inProv; // search for PayTo provider
			if(provider == null)
                throw new ApplicationException("Missing a Billing Provider! Cannot create claim file without a billing or \"pay to\" provider.");
            processHeaderSegments(biller, provider);
			// Payer ETINs in this list, matched against the submitting subscriber's payer, set
			// clinicUsesMedicare, which like a DK provider makes every service line carry
			// ordering-provider segments.
			List<string> taxIDs = new List<string>();
			taxIDs.Add("16003");
			taxIDs.Add("DMERA"); // electronically filed through medicare?
			taxIDs.Add("17003");
			taxIDs.Add("DMERB"); // electronically filed through medicare?
			taxIDs.Add("18003");
			taxIDs.Add("DMERC"); // electronically filed through medicare?
			taxIDs.Add("19003");
			taxIDs.Add("DMERD"); // electronically filed through medicare?

			foreach(IInsuranceDataSource datum in list)
			{
				Logger.Write(LoggingLevel.INFO, "ANSI Claims: Starting new Patient", true, false);
				data = datum; // walk the objects
				data.ClaimControlNumber = control;
				bool clinicUsesMedicare = false;
				bool providerUsesMedicare = false;
				string mainMedicareID = string.Empty;
				
				// preprocess errors
				preprocessErrors();
				
				// providers...must always go in group 
				InsProvider billingProvider = null; // BI-x21 -LOOP 7
				InsProvider renderingProvider = null; // x85-x82-LOOP 7
				InsProvider payToProvider = null; // 87-LOOP 7
				// Classifies providers by type, keeping the last one of each type; a DK provider
				// is not kept but only sets providerUsesMedicare.
				foreach(InsProvider inProv in data.Providers) // find billing provider
				{
					switch(inProv.Type)
					{
						case "BI": billingProvider = inProv; break; // 85
						case "82": renderingProvider = inProv; break; // 82
						case "PT": payToProvider = inProv; break; // 87
						case "DK": providerUsesMedicare = true; break;
					}
				}
				// if billing, check to see if billing is same as the single provider
				if (billingProvider != null)
				{
					// When billing and rendering are the same person, the billing provider takes
					// the rendering taxonomy and either one's signature; processClaimSegments then
					// skips the separate rendering loop for that provider.
					if(billingProvider.RefersToSamePerson(renderingProvider))
					{
						billingProvider.TaxonomyCode = renderingProvider.TaxonomyCode;
						billingProvider.SigOnFile = renderingProvider.SigOnFile || billingProvider.SigOnFile;
					}
					processProviderBillingSegments(billingProvider); // z85
				}
				// if pay to, check to see if the there is a billing and compare...
				if (payToProvider != null)
				{
					// if the payto provider is the same person as the billing, then blank out the payto name
					if (billingProvider!=null)
					{
						// A pay-to provider with the same name as the billing one gets an empty
						// name, and references equal in both code and text are removed, so the
						// pay-to loop repeats only what differs. These changes are made on the
						// record's own objects.
						if (payToProvider.Name.Equals(billingProvider.Name)) payToProvider.Name=new InsName();
						List<SelectableItem> refs = new List<SelectableItem>(payToProvider.References);
						foreach (SelectableItem x in payToProvider.References)
							foreach (SelectableItem y in billingProvider.References)
								if (x.Code.Equals(y.Code) && x.Text.Equals(y.Text)) refs.Remove(x);
						payToProvider.References=refs.ToArray();
					}
					processProviderPayToSegments(payToProvider); // 87
				}
				// Only the submitting subscriber gets its HL 22 loop here; among the others, the
				// one with Order 0 supplies mainMedicareID, the payer ETIN later used in the SVD
				// segments.
				foreach(InsSubscriber sub in data.Subscribers) // check for submitter, assume only one submitter at a time
					if(sub.Submitter) { 
						processSubmittingSubscriberSegments(sub);
						if (taxIDs.Contains(sub.Payer.ETIN)) clinicUsesMedicare=true;
					} else if(sub.Order == 0) mainMedicareID=sub.Payer.ETIN;

				// Order matters: processClaimSegments runs processNonSubmittingSubscribers, which
				// may set sendPaymentInfo before it is read for the service lines.
				processClaimSegments();
				processServiceLineSegments(clinicUsesMedicare||providerUsesMedicare, sendPaymentInfo, control.ToString(), data.Patient.AccountNumber, mainMedicareID);
			}
			// Trailers follow the last record; formatData then puts '~' after every segment.
			processTrailerSegments();
			return formatData(segments.ToArray());
		}
		/// <summary>
		/// Stops processing when the current patient's data is not complete.
		/// </summary>
		protected virtual void preprocessErrors()
		{
			// The message carries the patient's last and first name followed by every problem line
			// from getErrors.
			string res = getErrors(data);
			if (!string.IsNullOrEmpty(res))
			{
				throw new ApplicationException(data.Patient.Name.Last+", "+data.Patient.Name.First+" is not ready.\n"+res);
			}
		}
		/// <summary>
		/// Collects every missing or invalid item as one line of text, without throwing, so the
		/// caller sees all problems at once; an empty result means the record can be written.
		/// </summary>
		public static string getErrors(IInsuranceDataSource data)
		{
			StringBuilder errors = new StringBuilder();
			#region Check for necessary information for a ANSI 4010 claim
			InsPatient p = data.Patient;
			if(string.IsNullOrEmpty(p.Name.First)) errors.AppendLine("Patient does not have a first name.");
			if(string.IsNullOrEmpty(p.Name.Last)) errors.AppendLine("Patient does not have a last name.");
			// Birth dates must lie strictly between DateTime.MinValue and today, so an unset date
			// or today's date fails.
			if(!(p.DOB > DateTime.MinValue && p.DOB < DateTime.Today)) 
				errors.AppendLine("Patient has invalid Date of Birth.");
			// Gender must be exactly "M", "F" or "U".
			if(string.IsNullOrEmpty(p.Gender) || 
				(!"M".Equals(p.Gender) && !"F".Equals(p.Gender) && !"U".Equals(p.Gender)))
				errors.AppendLine("Patient has invalid gender.");
			InsLineOfService[] ls = data.Services;
			// A diagnosis is required only when the claim has service lines.
			if (ls.Length!=0 && data.ICD9DiagCodes.Length < 1)
				errors.AppendLine("Patient does not have a diagnosis.");
			string temp = getErrors(p.Address, "Patient address");
			if(!string.IsNullOrEmpty(temp)) errors.Append(temp);

			foreach(InsSubscriber s in data.Subscribers)
			{
				if(string.IsNullOrEmpty(s.PtRelationship2Insured)) 
					errors.AppendLine(s.Name.ToString()+" is missing a relationship to Patient.");
				else
				{
				// A subscriber address is checked only when the relationship is "18"; a missing
				// relationship is reported instead and skips the address check.
				string temp3 = getErrors(s.Address, "Address for "+s.Name.ToString());
				if (s.PtRelationship2Insured.Equals("18"))
					if(!string.IsNullOrEmpty(temp3)) errors.Append(temp3);
				}
				if(!(s.DOB > DateTime.MinValue && s.DOB < DateTime.Today)) 
					errors.AppendLine(s.Name.ToString()+" has invalid Date of Birth.");
				if(string.IsNullOrEmpty(s.Gender) || 
					(!"M".Equals(s.Gender) && !"F".Equals(s.Gender) && !"U".Equals(s.Gender)))
					errors.AppendLine(s.Name.ToString()+" has invalid gender.");
				// payer: Insurance to be billed...
				InsPayer pay = s.Payer;
				// Mirrors SubscriberInfo: a non-primary payer with filing type "MB" needs
				// InsuranceType.
				if(s.Order > 0 && !string.IsNullOrEmpty(pay.ClaimFilingType) && "MB".Equals(pay.ClaimFilingType))
					if(string.IsNullOrEmpty(pay.InsuranceType)) // need to know why Medicare isn't primary
						errors.AppendLine("When Medicare is not primary, you must tell why.  Select from the " + 
							"bottom dropdown list for "+pay.Name);
				if(string.IsNullOrEmpty(pay.ClaimFilingType))
					errors.AppendLine(pay.Name+" does not specify the type of insurance.");
				if(string.IsNullOrEmpty(pay.ETIN))
					errors.AppendLine(pay.Name+" does not have an Insurance Payer ID.");
				// A member id counts only when a reference coded "MI" holds non-empty string data;
				// non-string Data makes the cast throw.
				bool memberIDFound=false;
				foreach (SelectableObject obj in s.References)
					if ("MI".Equals(obj.Code) && obj.Data!=null && !string.IsNullOrEmpty((string)obj.Data)) memberIDFound=true;
				if (!memberIDFound) errors.AppendLine(pay.Name+" missing member ID for "+s.Name.ToString()+".");
			}
			foreach(InsLineOfService l in ls)
			{
				if(string.IsNullOrEmpty(l.CPTcode))
					errors.AppendLine("Missing CPT code on charge item.");
				if(l.ICD9codes.Length < 1)
					errors.AppendLine("Missing Diagnostic codes for "+
						(string.IsNullOrEmpty(l.CPTcode)? "charge item": l.CPTcode)+".");
				if (l.Payment!=null && l.Payment.Length>0)
					foreach (InsPayment pay in l.Payment)
					{
						// Each prior payment's date is validated by getErrors(InsPayment).
						string te = getErrors(pay, string.Empty);
						if (!string.IsNullOrEmpty(te)) errors.AppendLine(te);
					}
			}
			// check for signature on file
			bool anyS = false;
			InsProvider payTo = null;
			foreach(InsProvider eachProv in data.Providers) 
			{
				// The provider label is the display text for the provider type, or "A Provider"
				// when none is found.
				string msg = SelectableObject.ToString(Ins837.providertypeItems, eachProv.Type);
				if(string.IsNullOrEmpty(msg)) msg="A Provider";
				string errms = getErrors(eachProv, msg);
				// At least one rendering (82) or billing (BI) provider must have a signature on
				// file.
				if (eachProv.SigOnFile && ("82".Equals(eachProv.Type) || "BI".Equals(eachProv.Type))) anyS=true;
				if(!string.IsNullOrEmpty(errms)) errors.Append(errms);
				// Same search as getClaim: a BI provider, otherwise a PT one, must exist.
				if ("BI".Equals(eachProv.Type)) payTo=eachProv;
			}
			if(payTo == null) 
				foreach(InsProvider inProv in data.Providers) // find billing provider
					if("PT".Equals(inProv.Type)) payTo = inProv; // search for PayTo provider
			if(payTo == null)
				errors.AppendLine("Missing a Billing Provider! Cannot create claim file without a billing or \"pay to\" provider.");
			if (!anyS) errors.AppendLine("No providers have a signature on file.");
			#endregion
			return errors.ToString();
		}

		protected static string getErrors(InsProvider p, string msg)
		{
			StringBuilder errors = new StringBuilder();
			string label = msg;
			if(string.IsNullOrEmpty(msg)) label = "A Provider";
			// Every provider needs a type, and all but PT and 77 need a name; address errors are
			// ignored for DN. An "XX" reference counts as NPI and "EI" or "SY" as tax id.
			// Rendering (82) also needs a signature and taxonomy, billing (BI) needs NPI and tax
			// id, PT and 77 need nothing more, and any other type needs an NPI.
			if(string.IsNullOrEmpty(p.Type))
				errors.AppendLine(label+" is missing a type.");
			if (!"PT".Equals(p.Type) && !"77".Equals(p.Type))
				if(string.IsNullOrEmpty(p.Name.ToString()))
					errors.AppendLine(label+" is missing a name.");
			string temp = getErrors(p.Address, msg);
			if ("DN".Equals(p.Type)) temp=string.Empty;
			if(!string.IsNullOrEmpty(temp)) errors.Append(temp);
			bool tin=false;
			bool npi=false;
			foreach (SelectableObject obj in p.References)
			{
				if (obj!=null)
				{
					if ("XX".Equals(obj.Code)) npi=true;
					else if ("EI".Equals(obj.Code) || "SY".Equals(obj.Code)) tin=true;
				}
			}
			switch(p.Type)
			{
				case "82": 
					if (!npi) errors.AppendLine(msg+" is missing a NPI number.");
					if (!p.SigOnFile) errors.AppendLine(msg+" is missing a signature.");
					if (string.IsNullOrEmpty(p.TaxonomyCode)) errors.AppendLine(msg+" is missing a taxonomy code.");
					break;
				case "BI":
					if (!npi) errors.AppendLine(msg+" is missing a group NPI number.");
					if (!tin) errors.AppendLine(msg+" is missing a tax ID (EIN).");
					break;
				case "PT":
				case "77":
					break;
				default:
					if (!npi) errors.AppendLine(msg+" is missing a NPI number.");
					break;
			}
			// combine all errors and return
			return errors.ToString();
		}
		protected static string getErrors(InsAddress a, string msg)
		{
			StringBuilder errs = new StringBuilder();
			// Each of street, city, state and postal code that is missing adds one line prefixed
			// with msg; a must not be null.
			if(string.IsNullOrEmpty(a.Street1)) errs.AppendLine(msg+" is missing a street address.");
			if(string.IsNullOrEmpty(a.City)) errs.AppendLine(msg+" is missing a city name.");
			if(string.IsNullOrEmpty(a.State)) errs.AppendLine(msg+" is missing a state.");
			if(string.IsNullOrEmpty(a.Zip)) errs.AppendLine(msg+" is missing a postal code.");
			return errs.ToString();
		}
		protected static string getErrors(InsPayment p, string msg)
		{
			StringBuilder errs = new StringBuilder();
			// PayDate.Data must hold a boxed DateTime. The date passes when it is above MinValue
			// and its date part is before now, so today's date passes and any later day fails.
			DateTime dt = (DateTime)p.PayDate.Data;
			if (!(dt > DateTime.MinValue && dt.Date < DateTime.Now))
				errs.AppendLine("Primary insurance payment has an invalid date.");
			return errs.ToString();
		}

		protected virtual void processAddress(InsAddress a)
		{
			// Writes N3 only when Street1 is set and N4 only when City is set; a null address
			// writes nothing.
			if(a != null)
			{
				if(!string.IsNullOrEmpty(a.Street1)) segmentAdd(formatSegment(addressStreet(a.Street1, a.Street2)));
				if(!string.IsNullOrEmpty(a.City)) segmentAdd(formatSegment(addressCity(a.City, a.State, a.Zip, a.Country)));
			}
		}
		protected virtual void processAddress(InsAddress a, InsName n)
		{
			if(a != null)
			{
				// When Street1 matches the name's last part per NORMETOAdmin.areEqual, Street2
				// moves up and is cleared, changing the caller's address object, so the name is
				// not written again as a street line.
				if(n!=null && NORMETOAdmin.areEqual(a.Street1,n.Last))
				{
					a.Street1=a.Street2;
					a.Street2=string.Empty;
                }
				processAddress(a);
			}
		}

		protected virtual void processHeaderSegments(InsBiller biller, InsProvider billingProv)
		{
			// Writes the file header in fixed order: ISA, GS, ST, BHT, REF*87, the submitter NM1
			// with N2 for a long name, PER, and the receiver NM1 with N2. Names over 35 characters
			// make the NM1 builders throw; the catch writes the first 35 characters in NM1 and the
			// rest in N2. billingProv is only logged here.
			Logger.Write(LoggingLevel.INFO, "ANSI Claim: Entered processHeaderSegments(biller, billingProv)", biller.ToString()+billingProv.ToString());
			segmentAdd(formatSegment(InterchangeControlHeader(isTesting(), control.ToString(), biller.SenderETIN, biller.ReceiverETIN)));
			segmentAdd(formatSegment(FunctionalGroupHeader(control.ToString(), biller.SenderETIN, biller.ReceiverETIN)));
			segmentAdd(formatSegment(TransactionSetHeader(control.ToString())));
			segmentAdd(formatSegment(HeirarchicalTransactionBeginning(true, control.ToString())));
			segmentAdd(formatSegment(TransmissionTypeID(isTesting(), string.Empty)));
			// name and contact info of EDI "Batch" submitter ////////////////////
			try {
				segmentAdd(formatSegment(SubmitterName(biller.SenderName, biller.SenderETIN)));
			} 
			catch(ApplicationException) 
			{
				segmentAdd(formatSegment(SubmitterName(biller.SenderName.Substring(0, lastlength), biller.SenderETIN)));
				segmentAdd(formatSegment(name2(biller.SenderName.Substring(lastlength))));
			}
			// The TE entry may hold several lines; the backward loop leaves phone holding the
			// first non-empty line, so "555-0100\r\n555-0199" gives "555-0100". Without a TE entry
			// findIn returns an empty item and phone stays empty.
			string[] contactinfo = findIn(biller.SenderContactInfo, "TE").Text.Split(new char[] {'\r','\n'}, StringSplitOptions.RemoveEmptyEntries);
			string phone=string.Empty;
			for (int i=contactinfo.Length-1; i>=0; i--)
				phone=contactinfo[i];
			string person=biller.SenderContact;
			// The contact person is left out when it repeats the sender name.
			if (biller.SenderName.Equals(person)) person=string.Empty;
			segmentAdd(formatSegment(SubmitterEDIContact(person, phone, findIn(biller.SenderContactInfo, "EX").Text, findIn(biller.SenderContactInfo, "EM").Text)));
			// receiver is Insurance clearinghouse ///////////////////////////////
			//receiver name information
			try {
				segmentAdd(formatSegment(ReceiverName(biller.ReceiverName, biller.ReceiverETIN)));
			} 
			catch(ApplicationException) 
			{
				segmentAdd(formatSegment(ReceiverName(biller.ReceiverName.Substring(0, lastlength), biller.ReceiverETIN)));
				segmentAdd(formatSegment(name2(biller.ReceiverName.Substring(lastlength))));
			}
		}
		protected virtual void processReferenceIDs(SelectableItem[] items)
		{
			// One REF per item that has both a code and text; items must not be null.
			foreach (SelectableItem ri in items) 
				if (!string.IsNullOrEmpty(ri.Code) && !string.IsNullOrEmpty(ri.Text))
					segmentAdd(formatSegment(referenceIdentification(ri.Code, ri.Text)));
		}
		protected virtual void processSecondaryReferenceIDs(SelectableItem[] items, string[] ignore)
		{
			// Writes REF segments for every item whose code is not in ignore; with a null or empty
			// ignore list only "XX" is left out. A null item list writes nothing.
			List<string> ignored = new List<string>();
			if (ignore!=null && ignore.Length>0) ignored.AddRange(ignore); else ignored.Add("XX");
			List<SelectableItem> refs = new List<SelectableItem>();
			if (items != null)
				foreach(SelectableItem item in items)
				{
					if (ignored.Contains(item.Code))
						continue;
					refs.Add(item);
				}
			processReferenceIDs(refs.ToArray());
		}
		protected virtual void processProviderBillingSegments(InsProvider p)
		{
			Logger.Write(LoggingLevel.INFO, "ANSI Claims: Entered processProviderBILLingSegments(",p);
			// Billing loop: HL 20, PRV when a taxonomy is set (with the provider type as PRV01),
			// CUR when the address maps to a currency other than USD, NM1 with N2 if long, N3/N4,
			// then REFs except XX, 1G and ZZ.
			segmentAdd(formatSegment(ProviderHierarchicalLevel()));	//00x85
			if(!string.IsNullOrEmpty(p.TaxonomyCode)) segmentAdd(formatSegment(providerInfo(p.Type, p.TaxonomyCode)));//85
			string cur = string.Empty;
			// Currency comes from the country, or from the state when no country is given: state
			// "ON" gives "CA" and then "CAN", producing CUR*85*CAN.
			if (string.IsNullOrEmpty(p.Address.Country))
				cur=getCurrencyCodeFromCountryCode(getCountryCodeFromStateCode(p.Address.State));
			else cur=getCurrencyCodeFromCountryCode(p.Address.Country);
			if (!string.IsNullOrEmpty(cur) && !cur.Equals("USD")) segmentAdd(formatSegment(currencyInfo("85", cur))); // Country must be listed with non-US states...
			processProviderSegments(p, "85", string.Empty);
			processAddress(p.Address, p.Name);
			processSecondaryReferenceIDs(p.References, new string[] {"XX","1G","ZZ"});
		}
		protected virtual void processProviderPayToSegments(InsProvider p)
		{
			Logger.Write(LoggingLevel.INFO, "ANSI Claims: Entered processProviderBILLingSegments(",p);
			string stateAbbr = string.Empty;
			// Pay-to loop: NM1 with entity code 87, the address, and REFs except XX, 0B and 1G; no
			// HL or PRV.
			processProviderSegments(p, "87", string.Empty);
			processAddress(p.Address, p.Name);
			processSecondaryReferenceIDs(p.References, new string[] {"XX","0B","1G"});
		}
		protected virtual void processFacilitySegments(InsProvider p)
		{
			string stateAbbr = string.Empty;
			// NM1 with entity code 77 and the address; no reference segments.
			processProviderSegments(p, "77", string.Empty);
			processAddress(p.Address, p.Name);
		}
		protected virtual void processProviderRenderingSegments(InsProvider p)
		{
			Logger.Write(LoggingLevel.INFO, "ANSI Claims: Entered processProviderRENDEringSegments(",p);
			// NM1*82, then PRV*PE when a taxonomy is set, then REFs except XX, 0B, 1G, SY, EI and
			// ZZ; no address.
			processProviderSegments(p, "82", string.Empty);
			if(!string.IsNullOrEmpty(p.TaxonomyCode)) segmentAdd(formatSegment(providerInfo("PE", p.TaxonomyCode)));
			processSecondaryReferenceIDs(p.References, new string[] {"XX","0B","1G","SY","EI","ZZ"});
		}
		protected virtual void processProviderOrderingSegments(InsProvider p)
		{
			Logger.Write(LoggingLevel.INFO, "ANSI Claims: Entered processProviderORDEringSegments(",p);
			// NM1 with entity code DK and REFs; no address or PRV.
			processProviderSegments(p, "DK", string.Empty);
			processSecondaryReferenceIDs(p.References, new string[] {"XX","0B","1G","SY","EI","ZZ"});
		}
		protected virtual void processProviderOtherSegments(InsProvider p)
		{
			Logger.Write(LoggingLevel.INFO, "ANSI Claims: Entered processProviderORDEringSegments(",p);
			// Uses the provider's own type as the NM1 entity code.
			processProviderSegments(p, p.Type, string.Empty);
			processSecondaryReferenceIDs(p.References, new string[] {"XX","0B","1G","SY","EI","ZZ"});
		}
		protected virtual void processProviderReferringSegments(InsProvider p)
		{
			Logger.Write(LoggingLevel.INFO, "ANSI Claims: Entered processProviderREFERringSegments(",p);
			// NM1*DN, PRV*RF when a taxonomy is set, then REFs.
			processProviderSegments(p, "DN", string.Empty);
			if(!string.IsNullOrEmpty(p.TaxonomyCode)) segmentAdd(formatSegment(providerInfo("RF", p.TaxonomyCode)));
			processSecondaryReferenceIDs(p.References, new string[] {"XX","0B","1G","SY","EI","ZZ"});
		}
		protected virtual void processProviderSegments(InsProvider p, string code, string type)
		{
			try {
				// A provider without a first name is written as an organization from Name.Last
				// only, otherwise as a person. When NM1 throws for a long name, the catch writes
				// the first 35 characters of the last name plus an N2 holding up to the next 60: a
				// 50-character name gives 35 and 15.
				if(string.IsNullOrEmpty(p.Name.First))
					segmentAdd(formatSegment(BillingEntityName(code, p.Name.Last, p.References)));
				else segmentAdd(formatSegment(BillingEntityName(code, p.Name, p.References)));
			} 
			catch(ApplicationException) // NM1 has last name limited to 35 characters.
			{
				int remaining = p.Name.Last.Length-lastlength;
				if(remaining > extranamelength) remaining=extranamelength;
				segmentAdd(formatSegment(BillingEntityName(code, p.Name.Last.Substring(0, lastlength), p.References)));
				segmentAdd(formatSegment(name2(p.Name.Last.Substring(lastlength, remaining))));
			}
		}
		protected virtual void processSubmittingSubscriberSegments(InsSubscriber s)
		{
			Logger.Write(LoggingLevel.INFO, "ANSI Claims: Entered processSubmittingSubscriberSegments(",s);
			// Writes the HL 22 loop: HL whose parent is the current counter (the billing HL just
			// written), SBR, name and payer, then the dependent HL 23 loop unless the patient is
			// the subscriber.
			if(s != null)
			{
				if(s.PtRelationship2Insured != null)
					segmentAdd(formatSegment(SubscriberHeirarchy(s.PtRelationship2Insured.Equals("18"), hierarchies)));
				if(s.Payer != null) segmentAdd(formatSegment(SubscriberInfo(s)));
				// write subscriber name information out
				processSubscriberNameSegments(s);
				if(!PatientIsSubscriber(s))
					processDependentPatientSegments(data.Patient, s);
			}
		}
		protected virtual void processNonSubmittingSubscribers(InsSubscriber[] subs, InsClaim c, InsLineOfService[] lines)
		{
			int lowest = 0;
			// lowest is the submitting subscriber's order, the last one's if several. Other
			// subscribers of the same or higher order are written without payments; those ranking
			// ahead get the service lines passed along and set sendPaymentInfo. Example: submitter
			// Order 1 and another at Order 0 mean the Order 0 payer is written with its payments.
			foreach(InsSubscriber s in subs) if(s.Submitter) lowest=s.Order;
			foreach(InsSubscriber s in subs) if(!s.Submitter)
				if(s.Order >= lowest) processNonSubmittingSubscriberSegments(s, c, null); // ignore payments made (adjustment codes)...
				else 
				{
					processNonSubmittingSubscriberSegments(s, c, lines); // service lines that are paid...
					sendPaymentInfo = true;
				}
		}
		protected virtual void processNonSubmittingSubscriberSegments(InsSubscriber s, InsClaim c, InsLineOfService[] lines)
		{
			Logger.Write(LoggingLevel.INFO, "ANSI Claims: Entered processNonSubmittingSubscriberSegments(",s);
			if(s != null)
			{
				// Writes SBR, then the claim-level paid amount when any line has a payment with
				// details or amounts, then OI and the name and payer segments. The loop over
				// payments only decides whether processSubscriberPaid runs.
				if(s.Payer != null) segmentAdd(formatSegment(SubscriberInfo(s)));
				bool foundpayment=false;
				if (lines!=null)
				{
					foreach (InsLineOfService l in lines)
						if (l.Payment!=null && l.Payment.Length>0 && l.Payment[0]!=null)
						{
							Logger.Write(LoggingLevel.INFO, "ANSI Claims: Line Payments  ", l.Payment.Length);
							foreach (InsPayment pay in l.Payment)
							{
								if (pay.PaymentDetails.Count<1 && pay.Amounts.Count<1) continue;
								Logger.Write(LoggingLevel.INFO, "ANSI Claims: Payment found.  ", pay);
								foundpayment=true;
							}
						}
				}
				if (foundpayment)
				{
					processSubscriberPaid(lines);
				}
				segmentAdd(formatSegment(otherInsuranceInfo(c.AuthAssignment, c.PatientSig, c.Release)));
				// write subscriber name information out
				processSubscriberNameSegments(s);
			}
		}
		protected virtual void processSubscriberNameSegments(InsSubscriber s)
		{
			try {
				// The MI reference supplies the NM1 member id and is removed from the REF list. An
				// SY reference is kept only for filing types WC and AM, with its text cut to
				// digits on the subscriber's own object; an SY with no digits is removed.
				List<SelectableItem> refs=new List<SelectableItem>(s.References);
				string membernumber=string.Empty;
				List<SelectableItem> stuff = new List<SelectableItem>();
				foreach (SelectableItem x in s.References)
				{
					if (x.Code.Equals("MI"))
					{
						membernumber=x.Text;
						stuff.Add(x);
					}
					if (x.Code.Equals("SY")) // because of the types of payers, only some get SY numbers
					{
						if (string.IsNullOrEmpty(formatRemoveNonDigits(x.Text))) stuff.Add(x); // remove null SYs
						if ("WC".Equals(s.Payer.ClaimFilingType) || "AM".Equals(s.Payer.ClaimFilingType)) // Only payer type/s that accept(s) SY
							x.Text=formatRemoveNonDigits(x.Text);
						else stuff.Add(x);
					}
				}
				foreach (SelectableItem x in stuff)
					refs.Remove(x);
				if (s.Name!=null)
				{
					try {
						segmentAdd(formatSegment(SubscriberName(s.Name.Last, s.Name.First, s.Name.Middle, s.Name.Prefix, s.Name.Suffix,
							membernumber)));
					} catch(ApplicationException) 
					{
						// The fallback cuts the last name to 35 and the first to 25, uses the
						// payer's Policy as the id, and writes the rest of the last name in N2.
						segmentAdd(formatSegment(SubscriberName(s.Name.Last.Substring(0, lastlength),s.Name.First.Substring(0, firstlength),s.Name.Middle,s.Name.Prefix, s.Name.Suffix,
							s.Payer.Policy)));
						segmentAdd(formatSegment(name2(s.Name.Last.Substring(lastlength))));
					}
				}
				// Address and DMG are written here only when the patient is the subscriber, and
				// DMG only for the submitting one.
				if(PatientIsSubscriber(s))
				{
					processAddress(s.Address);
					if(s.Submitter)
						segmentAdd(formatSegment(demographics(s.DOB, s.Gender, string.Empty, string.Empty)));
				}
				processReferenceIDs(refs.ToArray());
				processPayerSegments(s.Payer);//subscriber/payer
			} catch(Exception exc)
			{
				// Any exception here, including the missing Payer ID one from
				// processPayerSegments, is shown through Logger.MessageBoxShow and not rethrown,
				// so the file goes on without the rest of this subscriber's segments.
				Logger.MessageBoxShow(exc);
			}
		}
		protected virtual void processPayerSegments(InsPayer p)
		{
			if(p != null)
			{
				// Writes NM1*PR with the ETIN under qualifier PI, splitting a name over 35
				// characters into NM1 plus N2, then the payer address. An empty ETIN throws.
				if(string.IsNullOrEmpty(p.ETIN))
					throw new ApplicationException("A Payer ID is required to submit an electronic claim."+
						Environment.NewLine+data.Patient.Name.Last+", "+data.Patient.Name.First+
						" is missing a Payer ID."+Environment.NewLine+
						"Please remove this patient from the batch and try again.");
				try {
					segmentAdd(formatSegment(organizationName("PR", p.Name, p.ETIN, "PI")));
				} catch(ApplicationException) 
				{
					segmentAdd(formatSegment(organizationName("PR", p.Name.Substring(0, lastlength), p.ETIN, "PI")));
					segmentAdd(formatSegment(name2(p.Name.Substring(lastlength))));
				}
				processAddress(p.Address);
			}
		}
		protected virtual void processDependentPatientSegments(InsPatient p, InsSubscriber s)
		{
			// HL 23 whose parent is the current counter, the subscriber HL just written; then PAT
			// with the relationship, NM1*QC, the address and DMG.
			segmentAdd(formatSegment(DependentHeirarchy(hierarchies)));
			segmentAdd(formatSegment(DependentInfo(s.PtRelationship2Insured)));
			try {
				segmentAdd(formatSegment(PatientName(p.Name, s.Payer.ClaimFilingType, p.AccountNumber)));
			} catch(ApplicationException) 
			{
				segmentAdd(formatSegment(PatientName(p.Name.Last.Substring(0, lastlength),
					p.Name.First.Substring(0, firstlength), p.Name.Middle, p.Name.Prefix, p.Name.Suffix,s.Payer.ClaimFilingType, 
					p.AccountNumber)));
				segmentAdd(formatSegment(name2(p.Name.Last.Substring(lastlength))));
			}
			// patient information out
			processAddress(p.Address);
			segmentAdd(formatSegment(demographics(p.DOB, p.Gender, string.Empty, string.Empty)));
		}
		/// <summary>
		/// Claim level segments
		/// </summary>
		protected virtual void processClaimSegments()
		{
			// Writes claim-level segments in order: CLM, DTP dates, PWK, AMT F5, REF, NTE, CRC,
			// HI, then the referring, rendering, other (DQ) and facility provider loops, and last
			// the other subscribers.
			Logger.Write(LoggingLevel.INFO, "ANSI Claims: Entered processClaimSegments()", true, false);
			string abuse = "11"; // default
			// claim services
			InsLineOfService[] services = data.Services;
			// The facility code of the first service line stands for the whole claim; without
			// services "11" is kept.
			if(services != null && services.Length > 0) abuse = services[0].Facility; // claim sent in for the first service type
			// look for a provider with a signature on file
			bool claimhassignature = false;
			bool claimhassigninfo = false;
			InsProvider[] providers = data.Providers;
			// Signature for CLM06: a lone provider decides it; otherwise the first rendering (82)
			// provider does; and if there is none, the last billing (BI) provider found.
			if(providers.Length == 1)
			{
				claimhassignature=providers[0].SigOnFile;
				claimhassigninfo=true;
			}
			else
			{
				foreach(InsProvider prov in providers)
					if("82".Equals(prov.Type))
					{
						claimhassignature=prov.SigOnFile;
						claimhassigninfo=true;
						break;
					}
			}
			if (!claimhassigninfo)
			{
				foreach(InsProvider prov in providers)
					if("BI".Equals(prov.Type))
						claimhassignature=prov.SigOnFile;
			}
			InsClaim claim = data.Claim;
			string[] accidentcodes = {string.Empty, string.Empty, string.Empty};
			int cycle = 0;
			// claim.AccidentCodes may hold at most three codes, the size of accidentcodes.
			foreach(string code in claim.AccidentCodes)
				accidentcodes[cycle++] = code;
			// AccidentState is split on comma, colon, space, semicolon or dash: "NY" gives a state
			// only, "ON-CA" gives state "ON" and country "CA".
			string[] accidentStates = claim.AccidentState.Split(new char[] {',',':',' ',';','-'}, StringSplitOptions.RemoveEmptyEntries);
            segmentAdd(formatSegment(ClaimInfo(data.Patient.AccountNumber, claim.TotalClaimAmount, claimhassignature?"Y":"N", 
                abuse, claim.AcceptAssignment, claim.AuthAssignment, claim.Release, claim.PatientSig, 
				accidentcodes[0], accidentcodes[1], accidentcodes[2], 
				accidentStates.Length==0?string.Empty:accidentStates[0], // add country with optional state code
                accidentStates.Length>1?accidentStates[1]:string.Empty, claim.SpecialProgram,
                claim.ParAgreement, claim.DelayReason, claim.SubmissionCode)));

			// print order and referral dates.
			foreach(SelectableObject dt in claim.OrderDates)
			{
				segmentAdd(formatSegment(dateTimePeriod(dt)));
			}

			// processPaperwork/supply dates.
			processPaperwork(claim.Paperwork);
	
			decimal amt = 0.0M;
			// AMT F5 is written only for a parsable amount above zero, reformatted with two
			// decimals: "15" gives "15.00".
			if (!string.IsNullOrEmpty(claim.AmountPatientPaid) && decimal.TryParse(claim.AmountPatientPaid, out amt) && amt > 0)
				segmentAdd(formatSegment(amount("F5", formatMoney(amt), string.Empty))); // patient portion

			processReferenceIDs(claim.ClaimReference);

			processNotesSegments(claim.Notes);

			// Each non-empty reason list becomes one CRC with response Y.
			if (claim.ReasonForNewLenses.Length > 0) segmentAdd(formatSegment(Condition("E1", true, claim.ReasonForNewLenses)));
			if (claim.ReasonForNewContacts.Length > 0) segmentAdd(formatSegment(Condition("E2", true, claim.ReasonForNewContacts)));
			if (claim.ReasonForNewFrames.Length > 0) segmentAdd(formatSegment(Condition("E3", true, claim.ReasonForNewFrames)));

			if (!string.IsNullOrEmpty(claim.EPSDT)) segmentAdd(formatSegment(Condition("ZZ", true, new string[]{claim.EPSDT})));

			// Must fill in the diagnosis codes based on the order the codes are found on
			// the (order based) list of services
			if(data.ICD9DiagCodes != null && data.ICD9DiagCodes.Length > 0)
				processDiagnosis(data.ICD9DiagCodes, claim.DiagType);

			//refering provider...
			foreach(InsProvider p in providers)
				if("DN".Equals(p.Type)) processProviderReferringSegments(p);
			// rendering provider, unless it is the billing provider
			foreach(InsProvider p in providers)
				if("82".Equals(p.Type)) 
				{
					// The rendering loop is skipped when a BI provider refers to the same person;
					// with several BI providers only the last one checked decides.
					bool ProviderUsedSameAsLastTime=false; 
					foreach(InsProvider p2 in providers)
						if("BI".Equals(p2.Type)) 
							ProviderUsedSameAsLastTime=p2.RefersToSamePerson(p); 
						if (!ProviderUsedSameAsLastTime)
							processProviderRenderingSegments(p);
				}
			foreach(InsProvider p in providers)
				if("DQ".Equals(p.Type))
					processProviderOtherSegments(p);
			foreach(InsProvider p in providers)
				if("77".Equals(p.Type))
					processFacilitySegments(p); // facility

			// Payers and subscribers
			processNonSubmittingSubscribers(data.Subscribers, claim, data.Services);
		}
		protected virtual void processPaperwork(InsPaperwork[] paperwork)
		{
			// One PWK per paperwork entry; null writes nothing.
			if (paperwork!=null)
			{
				foreach (InsPaperwork pw in paperwork)
					segmentAdd(formatSegment(SupplementalPaperwork(pw.ReportCode, pw.TransmitCode, pw.ControlQualifier, pw.ControlNumber)));
			}
		}
		protected virtual void processNotesSegments(string notes)
		{
			// Splits notes into NTE segments of at most 80 characters: 170 characters give pieces
			// of 80, 80 and 10.
			if (!string.IsNullOrEmpty(notes))
			{
				int cur=0;
				int max=80;
				while (cur<notes.Length)
				{
					int remain = notes.Length-cur;
					segmentAdd(formatSegment(this.Notes(notes.Substring(cur,remain>max?max:remain))));
					cur+=max;
				}
			}
		}
		protected virtual void processServiceLineSegments(bool sendOrdering, bool sendPayments, string control, string acctid, string insid)
		{
			// Writes each service line: LX, SV1 with diagnosis pointers, DTP dates, REF*6R when
			// the line has a control, LIN and CTP for medication, NTE notes, ordering-provider
			// loops when sendOrdering, and prior-payment segments when sendPayments. insid becomes
			// the payer id in SVD.
			Logger.Write(LoggingLevel.INFO, "ANSI Claims: Entered processServiceLineSegments(" + sendOrdering.ToString()+")", true, false);
			int count = 1;
			foreach(InsLineOfService line in data.Services)
			{
				segmentAdd(formatSegment(Line(count++)));
				List<string> pointers = new List<string>();
					// Pointers are 1-based positions in the claim's diagnosis list. With one
					// diagnosis every line points to 1; otherwise each line code is looked up and
					// codes missing from the claim list are skipped. Example: claim list A, B, C
					// and line codes C, A give "3:1".
					if(1 == data.ICD9DiagCodes.Length) pointers.Add("1");
					else
					{
						for(int i = 0; i < line.ICD9codes.Length; i++)
						{
							for(int j = 0; j < data.ICD9DiagCodes.Length; j++)
								if(data.ICD9DiagCodes[j].Equals(line.ICD9codes[i]))
								{
									pointers.Add((j+1).ToString());
									break;
								}
						}
					}
				segmentAdd(formatSegment(ServiceLine(
					line.CPTcode, line.CPTcodeModifiers, line.CPTDescription, line.UnitCost, line.Quantity, pointers.ToArray(), line.Emergency, line.CoPayWaived, data.Claim.EPSDT)));
				foreach(SelectableObject sdate in line.Dates) segmentAdd(formatSegment(dateTimePeriod(sdate)));

				// Claim ID + line number
				if (!string.IsNullOrEmpty(line.Control)) // this is the Claim ID
					segmentAdd(formatSegment(referenceIdentification("6R", line.Control+"-"+count.ToString())));

				if (line.Medication!=null)
				{
					// Medication goes out as LIN with the NDC under qualifier N4, and CTP with
					// quantity and unit in elements 4 and 5.
					segmentAdd(formatSegment(new string[] { "LIN", "", "N4", line.Medication.NDC }));
					segmentAdd(formatSegment(new string[] { "CTP", "", "", "", line.Medication.quant, line.Medication.units }));
				}
				if(!string.IsNullOrEmpty(line.Note)) processNotesSegments(line.Note);

				InsProvider[] providers = data.Providers;
					// Ordering-provider choice: a lone provider; else every DK provider; if none,
					// every rendering (82) provider; if none, every billing (BI) provider.
					if(sendOrdering) 
					{
						bool usedPrescribingProvider = false;
						if(providers.Length == 1) 
						{
							processProviderOrderingSegments(providers[0]);
							usedPrescribingProvider = true;
						}
						else
							foreach(InsProvider p in providers)
								if("DK".Equals(p.Type)) 
								{
									processProviderOrderingSegments(p);
									usedPrescribingProvider = true;
								}
						if(!usedPrescribingProvider)
							foreach(InsProvider p in providers)
								if("82".Equals(p.Type)) 
								{
									processProviderOrderingSegments(p);
									usedPrescribingProvider = true;
								}
						if(!usedPrescribingProvider)
							foreach(InsProvider p in providers)
								if("BI".Equals(p.Type)) 
								{
									processProviderOrderingSegments(p);
								usedPrescribingProvider=true;
							}
					}
				if (sendPayments)
					if (line.Payment!=null && line.Payment.Length>0)
					{
						// Each prior payment writes its AMT, SVD, CAS and DTP segments through
						// processPriorPaymentSegments.
						foreach(InsPayment pay in line.Payment)
						{
							processPriorPaymentSegments(pay, line, insid);
						}
					}
			}
		}
		/// <summary>
		/// Sums the payment details of all lines by group and reason and writes the adjustments.
		/// </summary>
		/// <param name="lines"></param>
		protected virtual void processPriorClaimTotals(InsLineOfService[] lines)
		{
			// Merging adds each later amount into the first detail with the same group and reason,
			// so those first InsPaymentDetail objects are changed in place. Example: CO/R1 10.00
			// and CO/R1 5.00 leave one CO/R1 entry of 15.00.
			List<InsPaymentDetail> list = new List<InsPaymentDetail>();
			foreach(InsLineOfService l in lines)
				if (l.Payment!=null && l.Payment.Length>0)
					foreach (InsPayment pay in l.Payment)
					{
						foreach (InsPaymentDetail pd in pay.PaymentDetails)
						{
							bool found = false;
							foreach (InsPaymentDetail pdthis in list)
								if (pdthis.Group.Equals(pd.Group) && pdthis.Reason.Equals(pd.Reason))
								{
									found=true;
									decimal x = pd.Amount+pdthis.Amount;
									pdthis.Amount=x;
								}
							if (!found)
								list.Add(pd);
						}
					}
			processLineAdjustments(list.ToArray());
		}
		protected virtual void processPriorPaymentSegments(InsPayment pay, InsLineOfService line, string insid)
		{
			// A payment without amounts writes nothing, even if it has details. Otherwise AMT
			// segments go out in the fixed order T, AAE, F4 whatever their order in Amounts, then
			// SVD, CAS by group and the payment DTP. Amount Data must hold boxed decimals.
			if (pay.Amounts.Count>0)
			{
				foreach (SelectableObject sel in pay.Amounts)
					if (sel.Code.Equals("T")) segmentAdd(formatSegment(amount(sel.Code, formatMoney((decimal)sel.Data),string.Empty)));
				foreach (SelectableObject sel in pay.Amounts)
					if (sel.Code.Equals("AAE")) segmentAdd(formatSegment(amount(sel.Code, formatMoney((decimal)sel.Data),string.Empty)));
				foreach (SelectableObject sel in pay.Amounts)
					if (sel.Code.Equals("F4")) segmentAdd(formatSegment(amount(sel.Code, formatMoney((decimal)sel.Data),string.Empty)));
				segmentAdd(formatSegment(LineAdjudication(insid, formatMoney(pay.PaidAmount), line.CPTcode, line.CPTcodeModifiers, line.Quantity)));
				processLineAdjustments(pay.PaymentDetails.ToArray()); // adjustment segment
				segmentAdd(formatSegment(dateTimePeriod(pay.PayDate)));
			}
		}
		protected virtual void processSubscriberPaid(InsLineOfService[] lines)
		{
			// Sums amounts by code across all payments on all lines, adding into the first
			// SelectableObject seen for each code, which is changed in place; only the "D" total
			// is written as AMT. Example: D 40.00 on one line and D 25.00 on another give
			// AMT*D*65.00.
			SelectableObject paydate = null;
			List<SelectableObject> amounts = new List<SelectableObject>(); // pay tag T1 T2, F4, AAE, D, A8 
			foreach (InsLineOfService l in lines)
				if (l.Payment!=null && l.Payment.Length>0)
					foreach (InsPayment pay in l.Payment)
					{
						foreach (SelectableObject am in pay.Amounts)
						{
							bool found = false;
							foreach (SelectableObject thisam in amounts)
								if (thisam.Code.Equals(am.Code))
								{
									found=true;
									decimal d = (decimal)am.Data+(decimal)thisam.Data;
									thisam.Data=d;
								}
							if (!found)
								amounts.Add(am);
						}
						if (pay.PayDate!=null && paydate==null)
							paydate=pay.PayDate;
					}
			foreach (SelectableObject so in amounts)
				if (so.Code.Equals("D"))
				{
					segmentAdd(formatSegment(amount(so.Code, formatMoney((decimal)so.Data), string.Empty)));
				}
		}
		protected virtual void processTrailerSegments()
		{
			Logger.Write(LoggingLevel.INFO, "ANSI Claim: Entered processTrailerSegments()", true, false);
			// SE must come first, as its count is taken from segments before GE and IEA are added.
			segmentAdd(formatSegment(TransactionSetTrailer(control.ToString())));
			segmentAdd(formatSegment(FunctionalGroupTrailer(control.ToString())));
			segmentAdd(formatSegment(InterchangeControlTrailer(control.ToString())));

		}
		#endregion
	}
}
