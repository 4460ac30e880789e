using System.Collections.Generic;
using VelteRix;
using System.Text;
using System;

namespace normeto.libs
{

  /// <summary>
  /// Supplier record (manufacturer, lab or vendor). Contact details are stored as compact xml keyed
  /// by single letters: "a" is name, "b" is id, and "c" to "z" are the fields below.
  /// </summary>
  public class Manufacturer : CNIcomponent
  {
    public string address1, address2, city, contact, contact_fax, contact_num1, contact_num2, fax;
    public int manid;
    public string name, notes, phone1, phone2, publish, publish_fax, publish_watts, state, url, vwid, acctnum, zip;
    public int type;
    public string email, notes_external, notes_internal, solidarID, optiVisionID;

    /// <summary>
    /// Name and id come from "a" and "b"; the xml constructor reads the remaining fields from the
    /// same string.
    /// </summary>
    public static Manufacturer fromXML(string xml)
    {
      return new Manufacturer(getIntFromXML(xml, "b"), getStrFromXML(xml, "a"), xml);
    }

    public enum Type { Unassigned = 0, Manufacturer = 1, Lab = 2, Vendor = 3 }

    public Manufacturer() { }

    public Manufacturer(string name)
    {
      this.name = name;
    }

    public Manufacturer(int manid)
    {
      this.manid = manid;
    }

    public Manufacturer(int manid, int manType)
    {
      this.manid = manid;
      this.type = manType;
    }
    public Manufacturer(int manid, string name, int manType)
    {
      this.manid = manid;
      this.name = name;
      this.type = manType;
    }

    /// <summary>
    /// These tag letters must match getXML exactly, or a saved record will not read back into the
    /// same fields.
    /// </summary>
    public Manufacturer(int manid, string name, string xml)
    {
      this.manid = manid;
      this.name = name;
      this.address1 = getStrFromXML(xml, "c");
      this.address2 = getStrFromXML(xml, "d");
      this.city = getStrFromXML(xml, "e");
      this.state = getStrFromXML(xml, "f");
      this.zip = getStrFromXML(xml, "g");
      this.url = getStrFromXML(xml, "h");
      this.notes = getStrFromXML(xml, "i");

      this.contact = getStrFromXML(xml, "j");
      this.contact_num1 = getStrFromXML(xml, "k");
      this.contact_num2 = getStrFromXML(xml, "l");
      this.contact_fax = getStrFromXML(xml, "m");

      this.phone1 = getStrFromXML(xml, "n");
      this.phone2 = getStrFromXML(xml, "o");
      this.fax = getStrFromXML(xml, "p");

      this.publish = getStrFromXML(xml, "q");
      this.publish_fax = getStrFromXML(xml, "r");
      this.publish_watts = getStrFromXML(xml, "s");
      this.vwid = getStrFromXML(xml, "t");
      this.acctnum = getStrFromXML(xml, "u");
      this.email = getStrFromXML(xml, "v");

      this.notes_external = getStrFromXML(xml, "w");
      this.notes_internal = getStrFromXML(xml, "x");

      this.solidarID = getStrFromXML(xml, "y");
      this.optiVisionID = getStrFromXML(xml, "z");
    }

    /// <summary>
    /// This constructor does not set email, solidarID or optiVisionID, and type stays 0
    /// (Unassigned).
    /// </summary>
    public Manufacturer(int manid, string name, string address1, string address2, string city, string state, string zip, string url,
      string notes, string contact, string contact_num1, string contact_num2, string contact_fax, string phone1, string phone2, string fax,
      string publish, string publish_fax, string publish_watts, string vwid, string acctnum, string notes_external, string notes_internal)
    {
      this.manid = manid;
      this.name = name;
      this.address1 = address1;
      this.address2 = address2;
      this.city = city;
      this.state = state;
      this.zip = zip;
      this.url = url;
      this.notes = notes;

      this.contact = contact;
      this.contact_num1 = contact_num1;
      this.contact_num2 = contact_num2;
      this.contact_fax = contact_fax;

      this.phone1 = phone1;
      this.phone2 = phone2;
      this.fax = fax;

      this.publish = publish;
      this.publish_fax = publish_fax;
      this.publish_watts = publish_watts;

      this.vwid = vwid;
      this.acctnum = acctnum;

      this.notes_external = notes_external;
      this.notes_internal = notes_internal;
    }

    public override string ToString()
    {
      return this.name;
    }

    /// <summary>
    /// Returns the contact's first number ("k"), falling back to the main phone ("n") when "k" is
    /// missing or empty.
    /// </summary>
    public static string getContactNum(string xml)
    {
      string s = getStrFromXML(xml, "k");
      if (s == null || string.Equals(s, "")) return getStrFromXML(xml, "n");
      return s;
    }

    /// <summary>
    /// Only tags "c" to "z" are written. Name and manid are not included, so "a" and "b" must come
    /// from elsewhere for fromXML to recover them.
    /// </summary>
    public virtual string getXML()
    {
      return new StringBuilder().Append(makexml(this.address1, "c"))
        .Append(makexml(this.address2, "d"))
        .Append(makexml(this.city, "e"))
        .Append(makexml(this.state, "f"))
        .Append(makexml(this.zip, "g"))
        .Append(makexml(this.url, "h"))
        .Append(makexml(this.notes, "i"))

        .Append(makexml(this.contact, "j"))
        .Append(makexml(this.contact_num1, "k"))
        .Append(makexml(this.contact_num2, "l"))
        .Append(makexml(this.contact_fax, "m"))

        .Append(makexml(this.phone1, "n"))
        .Append(makexml(this.phone2, "o"))
        .Append(makexml(this.fax, "p"))

        .Append(makexml(this.publish, "q"))
        .Append(makexml(this.publish_fax, "r"))
        .Append(makexml(this.publish_watts, "s"))

        .Append(makexml(this.vwid, "t"))
        .Append(makexml(this.acctnum, "u"))
        .Append(makexml(this.email, "v"))

        .Append(makexml(this.notes_external, "w"))
        .Append(makexml(this.notes_internal, "x"))

        .Append(makexml(this.solidarID, "y"))
        .Append(makexml(this.optiVisionID, "z"))
        .ToString();
    }

    /// <summary>
    /// Returns a new list, so adding or removing entries does not change the sequence returned by
    /// the admin call.
    /// </summary>
    public static List<Manufacturer> getAllManus(NORMETOAdmin admin)
    {
      List<Manufacturer> ll = new List<Manufacturer>();
      ll.AddRange(admin.getManLabVens("cnimanufacturers"));
      return ll;
    }

    [NonSerialized]
    private static IComparer<Manufacturer> TypeAndIdComparer;
    [NonSerialized]
    private static IComparer<Manufacturer> TypeAndNameComparer;

    /// <summary>
    /// Created on first use and reused afterwards. The comparer keeps no state, so all callers
    /// share one instance.
    /// </summary>
    public static System.Collections.Generic.IComparer<Manufacturer> CompareTypeAndID_Helper()
    {
      if (TypeAndIdComparer == null)
        TypeAndIdComparer = new ComparerClasses.CompareTypeAndID();
      return TypeAndIdComparer;
    }

    public static IComparer<Manufacturer> CompareTypeAndName_Helper()
    {
      if (TypeAndNameComparer == null)
        TypeAndNameComparer = new ComparerClasses.CompareTypeAndName();
      return TypeAndNameComparer;
    }

    public class ComparerClasses
    {
      /// <summary>
      /// This class encapsulates logic to compare two Manufacturer objects.
      /// The rules to compare two Manufacturer objects is to first compare types.
      /// If the types are equal, then compare id's.
      /// </summary>
      public class CompareTypeAndID : IComparer<Manufacturer>
      {
        /// <summary>
        /// This function returns a negative value if manA is less than manB and hence should be
        /// before manB.  It returns a zero value if they are equal and the positive value if
        /// manB should be before manA.
        /// </summary>
        public int Compare(Manufacturer manA, Manufacturer manB)
        {
          // Nulls sort before every supplier, and two nulls compare equal.
          if (manA == null)
          {
            if (manB == null)
              return 0;
            else
              return -1;  // anything is greater than a null
          }
          else
          {
            if (manB == null)
              return 1; // anything is greater than a null, so it should be after null
            else
            {
              // Type decides first, so a sorted list is grouped Unassigned, Manufacturer, Lab,
              // Vendor (0 to 3). Ids only break ties within a type.
              int typeCompareResult = manA.type.CompareTo(manB.type);
              if (typeCompareResult != 0)
                return typeCompareResult;
              else
                return manA.manid.CompareTo(manB.manid);
            }
          }
        }
      }

      /// <summary>
      /// This class encapsulates logic to compare two Manufacturer objects.
      /// The rules to compare two Manufacturer objects is to first compare types.
      /// If the types are equal, then compare the names.
      /// </summary>
      public class CompareTypeAndName : IComparer<Manufacturer>
      {
        /// <summary>
        /// This function returns a negative value if manA is less than manB and hence should be
        /// before manB.  It returns a zero value if they are equal and the positive value if
        /// manB should be before manA.
        /// </summary>
        public int Compare(Manufacturer manA, Manufacturer manB)
        {
          // Nulls sort before every supplier, and two nulls compare equal.
          if (manA == null)
          {
            if (manB == null)
              return 0;
            else
              return -1;  // anything is greater than a null
          }
          else
          {
            if (manB == null)
              return 1; // anything is greater than a null, so it should be after null
            else
            {
              // Within one type, names are ordered with culture-sensitive String.CompareTo. manA's
              // name must be non-null to reach that comparison.
              int typeCompareResult = manA.type.CompareTo(manB.type);
              if (typeCompareResult != 0)
                return typeCompareResult;
              else
                return manA.name.CompareTo(manB.name);
            }
          }
        }
      }
    }
  }
}
