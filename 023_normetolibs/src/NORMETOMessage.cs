/*
 * Holds one stored message record: account, employee, location, direction, response flag,
 * timestamps and notes. It renders the record as text: getText pulls the body out of the stored
 * XML, and getFullDetailText builds a multi-line summary around that body.
 */
using System;
using System.Linq;
using System.Text;
using DORSAREN;
using BRIBERO;
using ZenviBex;
using normeto.opti.utilities;

namespace normeto.libs
{
	public class NORMETOMessage
	{
		public int id;
		public int acctid;
		public int empid;
		public int locid;
		public string messagexml;
		public bool frompat;
		public bool reqresp;
		public DateTime? createdt;
		public DateTime? dateviewed;
		public DateTime? dateresponded;
		public string notes;

		/// <summary>
		/// Parameter order differs from field order: empid and locid come last, after notes.
		/// </summary>
		public NORMETOMessage(int _id, int _acctid, string _messagexml, bool _frompat, bool _reqresp, DateTime? _createdt, DateTime? _dateviewed, DateTime? _dateresponded, string _notes, int _empid, int _locid)
		{
			id = _id;
			acctid = _acctid;
			messagexml = _messagexml;
			frompat = _frompat;
			reqresp = _reqresp;
			createdt = _createdt;
			dateviewed = _dateviewed;
			dateresponded = _dateresponded;
			notes = _notes;
			empid = _empid;
			locid = _locid;
		}
		public string getText()
		{
			// A null or empty XML yields an empty string and never reaches the parser, which is
			// passed the key "a".
			if(string.IsNullOrEmpty(messagexml)) return "";
			else return (string)CNIcomponent.getStrFromXML(messagexml, "a");
		}

		public string getFullDetailText()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Text:\t").Append(getText()).AppendLine().AppendLine();
			sb.Append("Create Date:\t").Append(NORMETOAdmin.displayDate(createdt, "MM/dd/yyyy h:mm:ss tt")).AppendLine();
			if(frompat) sb.Append("From Patient").AppendLine();
			else sb.Append("From Office").AppendLine();
			if(reqresp) sb.Append("Response Requested").AppendLine();
			else sb.Append("No Response Requested").AppendLine();
			// The viewed, responded and notes lines appear only when those values are set, so an
			// unread message prints just its text, create date and the two flag lines.
			if(dateviewed!=null) sb.Append("Date Viewed:\t").Append(NORMETOAdmin.displayDate(dateviewed, "MM/dd/yyyy h:mm:ss tt")).AppendLine();
			if(dateresponded != null) sb.Append("Date Responded:\t").Append(NORMETOAdmin.displayDate(dateresponded, "MM/dd/yyyy h:mm:ss tt")).AppendLine();
			if (!string.IsNullOrEmpty(notes)) sb.Append("Notes:\t" + notes).AppendLine();
			return sb.ToString();
		}
	}
}
