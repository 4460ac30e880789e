using System;
using System.Collections;



using System.Windows.Forms;

using normeto.opti.utilities;
using normeto.opti.aims;
using normeto.opti.topconrdx;

using HL7Listener;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using normeto.opti.allscript;
using BRIBERO;

namespace normeto.libs
{
  /// <summary>
  /// Link between a frame order and VSP.
  /// </summary>
  [Serializable]
  public class frameForVSP
  {
    /// <summary>
    /// frame order ID
    /// </summary>
    public int fpid;

    /// <summary>
    /// VSP link ID
    /// </summary>
    public int ffv;

    /// <summary>
    /// account ID
    /// </summary>
    public int acctid;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public frameForVSP()
    {
    }

    /// <summary>
    /// Construct a new frameForVSP object with below parameters.
    /// </summary>
    /// <param name="_ffv">VSP link ID</param>
    /// <param name="_fpid">frame order ID</param>
    /// <param name="_acctid">account ID</param>
    public frameForVSP(int _ffv, int _fpid, int _acctid)
      : this()
    {
      ffv = _ffv; fpid = _fpid; acctid = _acctid;
    }
  }

  /// <summary>
  /// Frame device log.
  /// </summary>
  [Serializable]
  public class Frame_Log: ICloneable
  {
    /// <summary>
    /// account ID
    /// </summary>
    public int acctid;

    /// <summary>
    /// date
    /// </summary>
    public DateTime? day;

    /// <summary>
    /// device date and time
    /// </summary>
    public DateTime? dtime;

    /// <summary>
    /// employee ID
    /// </summary>
    public int empid;

    /// <summary>
    /// frame order ID
    /// </summary>
    public int fpid;

    /// <summary>
    /// log ID
    /// </summary>
    public int logid;

    /// <summary>
    /// notes of log
    /// </summary>
    public string notes;

    /// <summary>
    /// type of log
    /// </summary>
    public short type;

	  /// <summary>
	  /// Construct a new Frame_Log object with below parameters.
	  /// </summary>
	  /// <param name="_fpid">frame order ID</param>
	  /// <param name="_acctid">account ID</param>
	  /// <param name="_day">date</param>
	  /// <param name="_dtime">device date and time</param>
	  /// <param name="_type">type of log</param>
	  /// <param name="_notes">notes of log</param>
	  /// <param name="_empid">employee ID</param>
	  /// <param name="_logid">log ID</param>
	  public Frame_Log(int _fpid, int _acctid, DateTime? _day, DateTime? _dtime, short _type, string _notes, int _empid, int _logid)
    {
      fpid = _fpid; acctid = _acctid; day = _day; dtime = _dtime; type = _type; notes = _notes; empid = _empid; logid = _logid;
    }

    /// <summary>
    /// Create a shallow copy of the current object.
    /// https://msdn.microsoft.com/en-us/library/system.object.memberwiseclone(v=vs.110).aspx
    /// </summary>
    /// <returns>A new object identical to the current object.</returns>
    public object Clone()
    {
      // The copy is shallow, but every field is a value type or an immutable string, so the clone
      // shares nothing it can change.
      return this.MemberwiseClone();
    }
  }

  /// <summary>
  /// Insurance data of a patient for an insurance claim form.
  /// </summary>
  public class HCFA
  {
    /// <summary>
    /// invoice
    /// </summary>
    public Invoice @in;

    /// <summary>
    /// prefix of the patient's matching insurance tags
    /// </summary>
    public char ins;

    /// <summary>
    /// patient
    /// </summary>
    public Patient p;

    /// <summary>
    /// insurance id
    /// </summary>
    public int insid;


    /// <summary>
    /// Default constructor.
    /// Determine which insurance of the specific patient (p) matches with the insurance id.
    /// </summary>
    /// <param name="insid">insurance id</param>
    /// <param name="p">specific patient object</param>
    /// <param name="in">invoice specific to the patient</param>
    public HCFA(int insid, Patient p, Invoice @in)
    {
      this.p = p;
      this.insid = insid;

      // A blank stays as the prefix when no slot matches. The getters then read tags such as " e".
      ins = ' ';

      // There are twelve insurance slots with prefixes 'a' to 'l'. Slot 2, for example, has prefix
      // 'c' and is matched on tags "ca" and "cu". The first matching slot wins, and a null patient
      // throws here.
      for (int i = 0; i < 12; i++)
      {
        char ch = (char)('a' + i);
        int  p1 = p.getIntValue("" + ch + "a");
        int  p2 = p.getIntValue("" + ch + "u"); // denotes invoice

        if (p1 == insid || p2 == insid)
        {
          ins = ch;
          break;
        }
      }

      // HCFA_chiro passes null here, so in may be null.
      this.@in = @in;
    }

    /// <summary>
    /// Get the patient's insurance address.
    /// </summary>
    /// <returns> 
    /// The patient's own address if the XML's Boolean insurance address tag is true.
    /// Otherwise returns the XML's string insurance address tag.
    /// </returns>
    public virtual string getInsAddress()
    {
      // The prefix+"e" flag picks the source. When it is true, address, city, state, zip and phone
      // come from the patient record, while birthday, gender, employer, relationship and signature
      // come from the slot's tags. When it is false, each getter takes the other source. With
      // prefix 'c' the flag tag is "ce" and the address tag is "cg". The two patient address lines
      // are joined with four spaces.
      if (CNIcomponent.getBoolFromXML(p.xml, "" + ins + "e"))
        return p.patient_address1 + "    " + p.patient_address2;

      return p.getValue("" + ins + "g");
    }

    /// <summary>
    /// Get the patient's insurance birthday.
    /// </summary>
    /// <returns>The XML's insurance birthday tag if the XML's Boolean insurance address tag is true. Otherwise returns the patient's birthday.</returns>
    public virtual DateTime? getInsBDay()
    {
      // When the flag is true, the slot's "l" tag is read as a date, and a false flag falls back
      // to the patient's birthday.
      if (CNIcomponent.getBoolFromXML(p.xml, "" + ins + "e"))
      {
        return NORMETOAdmin.readDate(p.getValue("" + ins + "l"));
      }

      return p.birthday;
    }

    /// <summary>
    /// Get the patient's insurance city.
    /// </summary>
    /// <returns>
    /// The patient's city if the XML's Boolean insurance address tag is true.
    /// Otherwise returns the XML's string insurance city tag.
    /// </returns>
    public virtual string getInsCity()
    {
      if (CNIcomponent.getBoolFromXML(p.xml, "" + ins + "e"))
      {
        return p.patient_city;
      }

      return p.getValue("" + ins + "h");
    }

    /// <summary>
    /// Get co-payment amount (e.g., $15 -> 15).
    /// </summary>
    /// <returns>co-payment amount</returns>
    public virtual string getInsCopay()
    {
      return p.getValue("" + ins + "d");
    }

    /// <summary>
    /// Get the patient's employer.
    /// </summary>
    /// <returns>
    /// The XML's insurance employer tag if the XML's Boolean insurance address tag is true.
    /// Otherwise returns the XML's insurance group tag.
    /// </returns>
    public virtual string getInsEmployer()
    {
      if (CNIcomponent.getBoolFromXML(p.xml, "" + ins + "e"))
      {
        return p.getValue("" + ins + "n");
      }

      // "q" carries no slot prefix, so this fallback is the same for every insurance.
      return p.getValue("q");
    }

    /// <summary>
    /// Get patient's insurance id.
    /// </summary>
    /// <returns>patient's insurance id</returns>
    public virtual int getInsid()
    {
      return insid;
    }

    /// <summary>
    /// Get the patient's insurance id number.
    /// </summary>
    /// <returns>insurance id number tag value</returns>
    public virtual string getInsIDNum()
    {
      return p.getValue("" + ins + "b");
    }

    /// <summary>
    /// Get the patient's insurance gender.
    /// </summary>
    /// <returns>
    /// The XML's insurance gender tag if the XML's Boolean insurance address tag is true.
    /// Otherwise returns the patient's gender character (e.g., 'M' or 'F').
    /// </returns>
    public virtual char getInsMale()
    {
      if (CNIcomponent.getBoolFromXML(p.xml, "" + ins + "e"))
      {
        return p.getCharValue("" + ins + "m");
      }

      return p.patient_sex;
    }

    /// <summary>
    /// Get the patient's insurance phone number.
    /// </summary>
    /// <returns>
    /// The patient's home phone number if the XML's Boolean insurance address tag is true.
    /// Otherwise returns the XML's string insurance phone tag.
    /// </returns>
    public virtual string getInsPhone()
    {
      if (CNIcomponent.getBoolFromXML(p.xml, "" + ins + "e"))
      {
        return p.patient_home_phone;
      }

      return p.getValue("" + ins + "k");
    }

    /// <summary>
    /// Get the insurance policy number.
    /// </summary>
    /// <returns>insurance policy tag value</returns>
    public virtual string getInsPolicyGroup()
    {
      return p.getValue("" + ins + "c");
    }

    /// <summary>
    /// Get the patient's insurance relation status.
    /// In order to compensate for the report, the function increments the relation status indicator,
    /// which shows the offset of choice list with 1 (0 for not applicable in the app).
    /// </summary>
    /// <returns> 
    /// the relation status indicator's value + 1 if the XML's Boolean insurance address tag is true. Otherwise returns 0.
    /// </returns>
    public virtual int getInsRelationship()
    {
      if (CNIcomponent.getBoolFromXML(p.xml, "" + ins + "e"))
      {
        // The stored choice index is shifted by one, so 0 becomes 1 and 2 becomes 3. This keeps 0
        // for a false flag.
        return p.getIntValue("" + ins + "o") + 1;
      }

      return 0;
    }

    /// <summary>
    /// Get the patient's insurance signiture.
    /// </summary>
    /// <returns>
    /// the XML's insurance signiture tag if the XML's Boolean insurance address tag is true.
    /// Otherwise returns the XML's patient signiture tag.
    /// </returns>
    public virtual string getInsSigned()
    {
      if (CNIcomponent.getBoolFromXML(p.xml, "" + ins + "e"))
      {
        return p.getValue("" + ins + "p");
      }

      // "W" carries no slot prefix, so this fallback is the same for every insurance.
      return p.getValue("W");
    }

    /// <summary>
    /// Get the patient's insurance state.
    /// </summary>
    /// <returns>
    /// The patient's state if the XML's Boolean insurance address tag is true.
    /// Otherwise returns the XML's string insurance state tag.
    /// </returns>
    public virtual string getInsState()
    {
      if (CNIcomponent.getBoolFromXML(p.xml, "" + ins + "e"))
      {
        return p.patient_state;
      }

      return p.getValue("" + ins + "i");
    }

    /// <summary>
    /// Get the patient's insurance zip code.
    /// </summary>
    /// <returns>
    /// The patient's zip code if the XML's Boolean insurance address tag is true.
    /// Otherwise returns the XML's string insurance zip tag.
    /// </returns>
    public virtual string getInsZip()
    {
      if (CNIcomponent.getBoolFromXML(p.xml, "" + ins + "e"))
      {
        return p.patient_zip;
      }

      return p.getValue("" + ins + "j");
    }
  }

  /// <summary>
  /// Insurance claim form data with a list of transactions.
  /// </summary>
  public class HCFA_chiro: HCFA
  {
    /// <summary>
    /// transactions
    /// </summary>
    public ArrayList trans;

    /// <summary>
    /// Default constructor.
    /// Call the base class constructor (HCFA).
    /// </summary>
    /// <param name="ins_num">insurance id</param>
    /// <param name="p">patient data</param>
    /// <param name="trans">transactions</param>
    public HCFA_chiro(int ins_num, Patient p, ArrayList trans)
      : base(ins_num, p, null)
    {
      // No invoice is passed to the base, so in stays null for this type.
      this.trans = trans;
    }
  }
}
