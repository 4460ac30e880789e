/*
 * Compares two XML snapshots of contact rows and turns the differences into timestamped notes for
 * an account. getAuthDataTable loads both snapshots into tables built from a fixed inline XSD.
 * Rows are paired by the text of their first column, First. Each note records a removed row, the
 * changed fields of a kept row, or an added row. getSummary renders notes as date-prefixed lines,
 * and AuthorizedUser simply holds login details for an account.
 */
namespace normeto.libs {
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.IO;
  using System.Text;
  using System.Windows.Forms;

  using normeto.opti.utilities;

  [Serializable]
  public class AuthLog {

    public int acctid;

    /// <summary>
    /// The constructor does not set logid, so it stays 0 unless assigned elsewhere.
    /// </summary>
    public int logid;

    public DateTime? date;

    public string notes;

    public AuthLog(int _acctid, DateTime? _date, string _notes) {
      this.acctid = _acctid;
      this.date = _date;
      this.notes = _notes;
    }

    /// <summary>
    /// Old rows are matched to new rows by column 0, and each matched new row is removed from
    /// newDT. Whatever remains in newDT afterwards is reported as ADDED.
    /// </summary>
    public static AuthLog[] generateAuthLogChanges(int acctid, string newAuth, string oldAuth) {
      List<AuthLog> logs = new List<AuthLog>();

      try {
        DataTable newDT = AuthLog.getAuthDataTable(newAuth, false);

        DataTable oldDT = AuthLog.getAuthDataTable(oldAuth, false);

        for(int i = 0; i < oldDT.Rows.Count; i++) {
          System.Data.DataRow newRow = null;

          // A linear search picks the first new row with the same First value. Because matched
          // rows are removed, duplicate names pair up in order.
          for(int j = 0; j < newDT.Rows.Count; j++)
            if(string.Equals(oldDT.Rows[i][0].ToString(), newDT.Rows[j][0].ToString())) {
              newRow = newDT.Rows[j];

              break;
            }

          if(newRow == null) {
            logs.Add(new AuthLog(acctid, DateTime.Now, oldDT.Rows[i][0].ToString() + " REMOVED"));

            continue;
          }

          StringBuilder changeString = new StringBuilder();

          // Columns 1 through Count-2 are compared, so First and the last column, AddressType, are
          // skipped. For example, First "Ann" with Last changing from Doe to Roe gives "Ann
          // CHANGED: Last:Doe -> Roe".
          for(int j = 1; j < (newDT.Columns.Count - 1); j++)
            if(!string.Equals(oldDT.Rows[i][j].ToString(), newRow[j].ToString()))
              changeString.Append(oldDT.Columns[j].ColumnName + ":" + oldDT.Rows[i][j].ToString() + " -> " + newRow[j].ToString());

          if(changeString.Length > 0)
            logs.Add(new AuthLog(acctid, DateTime.Now, (oldDT.Rows[i][0].ToString() + " CHANGED: " + changeString.ToString())));

          // Removing the match stops it from pairing with a later old row and keeps it out of the
          // ADDED pass.
          newDT.Rows.Remove(newRow);
        }

        for(int i = 0; i < newDT.Rows.Count; i++) 
        {
          StringBuilder changeString = new StringBuilder();

          // This uses the same column range as above, joined by ", ". For example: "Ann ADDED
          // Middle:, Last:Roe, ...".
          for(int j = 1; j < newDT.Columns.Count - 1; j++) 
          {
            if(j > 1)
              changeString.Append(", ");

            changeString.Append(newDT.Columns[j].ColumnName + ":" + newDT.Rows[i][j].ToString());
          }

          logs.Add(new AuthLog(acctid, DateTime.Now, newDT.Rows[i][0].ToString() + " ADDED " + changeString.ToString()));
        }
      }
      catch(Exception) 
      {
        // Any exception is reported in a message box, and the notes collected so far are still
        // returned.
        MessageBox.Show("Unable to save Auth Log");
      }

      return logs.ToArray();
    }

    /// <summary>
    /// Produces one line per note: the date formatted as MM/dd/yyyy hh:mm tt by
    /// Utilities.displayDate, a colon, then the note text.
    /// </summary>
    public static string getSummary(AuthLog[] logs)
    {
      StringBuilder retVal = new StringBuilder();

      for(int i = 0; i < logs.Length; i++)
        retVal.Append(Utilities.displayDate(logs[i].date, "MM/dd/yyyy hh:mm tt")).Append(':').Append(logs[i].notes).AppendLine();

      return retVal.ToString();
    }

    /// <summary>
    /// The inline schema is read first, so every table has the same 19 string columns, or 20 with
    /// AcctID. dataxml is then loaded into it. Empty input yields an empty table with those
    /// columns, and read errors are swallowed.
    /// </summary>
    public static DataTable getAuthDataTable(string dataxml, bool withAcctid) 
    {

      DataTable dataTable = new DataTable();

      byte[] byteArray;

      MemoryStream stream;

      // The schema expects each row as a TABLE element inside a NewDataSet root.
      StringBuilder schemaString = 
        new StringBuilder
        (
        "<?xml version=\"1.0\" standalone=\"yes\"?>" +
        "<xs:schema id=\"NewDataSet\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">" +
        "  <xs:element name=\"NewDataSet\" msdata:IsDataSet=\"true\" msdata:MainDataTable=\"TABLE\" msdata:UseCurrentLocale=\"true\">" +
        "    <xs:complexType>"+
        "      <xs:choice minOccurs=\"0\" maxOccurs=\"unbounded\">" +
        "        <xs:element name=\"TABLE\">" +
        "          <xs:complexType>" +
        "            <xs:sequence>"
        ); 

      string[] cols = new string[] 
      { 
        "First", "Middle", "Last", "NameType", "REL", "Auth", "Kin", "Notes", "Phone", "Phone2", "Email", "PhoneType", 
        "PhoneEType", "Address1", "Address2", "City", "State", "Zip", "AddressType" 
      };

      for(int i = 0; i < cols.Length; i++)
        schemaString.Append("<xs:element name=\"" + cols[i] + "\" type=\"xs:string\" minOccurs=\"0\" />");

      // AcctID is appended last, after AddressType.
      if(withAcctid)
        schemaString.Append("<xs:element name=\"AcctID\" type=\"xs:string\" minOccurs=\"0\" />");

      schemaString.Append
        (
        "            </xs:sequence>" +
        "          </xs:complexType>" +
        "        </xs:element>" +
        "      </xs:choice>" +
        "    </xs:complexType>" +
        "  </xs:element>" +
        "</xs:schema>"
        );

      byteArray = System.Text.Encoding.ASCII.GetBytes(schemaString.ToString());

      stream = new MemoryStream(byteArray);

      dataTable.ReadXmlSchema(stream);

      stream.Close();

      if(!string.IsNullOrEmpty(dataxml))
      {
        try
        {
          // Encoding.ASCII turns any non-ASCII character into '?', so such characters are read
          // back as '?'.
          byteArray = System.Text.Encoding.ASCII.GetBytes(dataxml);

          stream = new MemoryStream(byteArray);

          dataTable.ReadXml(stream);

          // AcceptChanges marks the loaded rows as unchanged.
          dataTable.AcceptChanges();

          stream.Close();
        }
        catch(Exception)
        {
        }
      }

      return dataTable;
    }

    public string getAuthGrid() {
      return null;
    }
  }

  public class AuthorizedUser
  {
    public DateTime? createdate;
    public string username, password, notes;
    public int refid;
    public int acctid;
    public int maxtries;

    public AuthorizedUser(DateTime? _createdate, string _username, string _password, int _acctid, int _refid, string _notes, int _maxtries)
    {
      this.createdate = _createdate;
      this.username = _username;
      this.password = _password;
      this.notes = _notes;
      this.refid = _refid;
      this.acctid = _acctid;
      this.maxtries = _maxtries;
    }
    
  }

}
