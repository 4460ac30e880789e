using System;

namespace normeto.libs
{

	/// <summary>
	/// MedComp is contains the returned results of any medical fields compound query.
	/// This means that it contains 1 medical record from the database, including the
	/// id, date, and all the medical fields ('key' and 'value pairs (2-d))
	/// </summary>
	public class MedComp : CNIcomponent
	{

		//declarations
		public int acctid, empid;
		/// <summary>
		/// Nullable because a record may have no date; ToString passes it on as is.
		/// </summary>
		public System.Nullable<System.DateTime> date;
		public string xml;
		//end declarations

		/// <summary>
		/// Constructor that takes a database id, a key date and an employee id, without an XML string.
		/// </summary>
		/// <param name="acctid">database id</param>
		/// <param name="date">key date (such as date seen)</param>
		/// <param name="empid">the employee id</param>
		public MedComp(int acctid, System.Nullable<System.DateTime> date, int empid) : this(acctid, date, empid, null)
		{
		}

		/// <summary>
		/// full-arg Constructor that takes a database id, a key date, and a '2-d' XML string
		/// containing key/value pairs in XML format. This constructor is used when the object
		/// is deserialized in from the database.
		/// </summary>
		/// <param name="acctid">database id</param>
		/// <param name="date">key date (such as date seen)</param>
		/// <param name="empid">the employee id</param>
		/// <param name="xml">the xml string that contains key, value pairs. This String should follow appropriate
		/// XML convention for sts, but can also abbreviate by using key0, key1... values 0,1, etc.</param>
		public MedComp(int acctid, System.Nullable<System.DateTime> date, int empid, string xml)
		{
			this.acctid = acctid;
			this.date = date;
			// xml is null when the three-argument constructor is used.
			this.xml = xml;
			this.empid = empid;
		}//end MedComp


		/// <summary>
		/// generates a string given multiple items by writing it in XML format.
		/// </summary>
		/// <param name="tabs">the strings to write in xml 'list'. Inside this method it will write the list
		/// in xml format (&lt;st&gt;)</param>
		/// <returns>an xml of the given list
		/// </returns>
		public virtual string generateSTS(string[] tabs)
		{

			// Example: {"A","B"} gives "<sts><numst>2</numst><st0>A</st0><st1>B</st1></sts>", the
			// layout getTabs reads back. Tab text goes in unchanged, and a null array throws.
			string st = "<sts>";
			st += "<numst>" + tabs.Length + "</numst>";
			for(int i = 0; i < tabs.Length; i++)
				st += "<st" + i + ">" + tabs[i] + "</st" + i + ">";
			return st + "</sts>";

		}//end generateSTS

		/// <summary>
		/// returns boolean contained in xml in tag key{0-n}
		/// </summary>
		/// <param name="loc">the index in the sts map of the found item </param>
		/// <returns>boolean contained in xml in tag key{0-n}</returns>
		public virtual bool getBoolValue(int loc)
		{
			// Tags are bare indexes, so loc 2 reads the tag named "2".
			return getBoolFromXML(xml, "" + loc);
		}//end getBoolValue

		/// <summary>
		/// returns all the values in an xml string. ex : WD525,WD800. the comma can be replaced by any character
		/// </summary>
		/// <param name="xml">the xml text</param>
		/// <returns>an array of ints in an xml string.</returns>
		public static int[] getIntsFromXML(string xml)
		{
			if (xml == null)
				return new int [0];

            var al = new System.Collections.ArrayList();

            // Only closing tags are scanned, and the tag name is collected, not the value:
            // "<0>x</0><a>y</a><5>z</5>" gives {0, 5}.
            var n1 = xml.IndexOf("</");
            var n2 = n1 == -1 ? -1 : xml.IndexOf('>', n1);

            while (n1 != -1)
            {
                try
                {
                    try
                    {
                        var num = Libraries1.Strings.DoSubString(xml, (n1 + 2), n2);

                        // Only names starting with a digit are kept, which skips names such as
                        // "sts" or "numst".
                        if(Libraries1.Strings.DoLength(num) > 0)
                        if (Char.IsDigit(Libraries1.Strings.DoCharAt(num, 0)))
                         al.Add(num);
                    }//end try
                    catch (OverflowException)
                    {
                        System.Console.WriteLine("error: " + Libraries1.Strings.DoSubString(xml, n1 + 2, n2));
                    }//end catch

                    // When no further "</" exists, n1 becomes -1 and the next IndexOf call throws.
                    // The empty catch swallows that, and the while test then ends the loop.
                    n1 = xml.IndexOf("</", n2);
                    n2 = xml.IndexOf('>', n1);
                }//end try
                catch (Exception)
                {

                }//end catch

            }//end while

            var nums = new int[al.Count];

            for(int i = 0; i < nums.Length; i++)
                nums[i] = int.Parse(al[i].ToString());

            return nums;

		}//end getIntsFromXML

		/// <summary>
		/// returns all the strings in an xml string. ex : WD525,WD800. the comma can be replaced by any character
		/// </summary>
		/// <param name="xml">the xml text</param>
		/// <returns>an array of strings in an xml string.</returns>
		public static string[] getStrsFromXML(string xml)
		{
			
			if (xml == null)
				return new string[0]{};

            var al = new System.Collections.ArrayList();

            // Same scan as getIntsFromXML, but every closing-tag name is kept: "<0>x</0><a>y</a>"
            // gives {"0","a"}.
            var n1 = xml.IndexOf("</");
            var n2 = n1 == -1 ? -1 : xml.IndexOf('>', n1);

            while (n1 != -1)
            {
                try
                {
                    al.Add(Libraries1.Strings.DoSubString(xml, (n1 + 2), n2));

                    n1 = xml.IndexOf("</", n2);
                    // At the end n1 becomes -1 and this call throws; the catch lets the while test
                    // end the loop.
                    n2 = xml.IndexOf('>', n1);
                }//end try
                catch (Exception)
                {

                }//end 

            }//end while

			// ToArray with the string type builds a string[] underneath, so the cast holds.
			return (string [])al.ToArray(System.Type.GetType("System.String"));
			
		}//end getStrsFromXML

		/// <summary>
		/// creates a comma delimited list of all keys found in an xml string.
		/// </summary>
		/// <returns>a comma delimited list of all keys found in an xml string.</returns>
		public virtual string getSummary()
		{

			// Records without an sts block are summarised from their SP and CL sections. SP0 to
			// SP3 and CL0 to CL2 are listed one-based, so SP0, SP2 and CL1 give "SP 1,SP 3,CL 2".
			string sts = getStrFromXML(xml, "sts");
		
			var sb = new System.Text.StringBuilder();

			if (sts == null)
			{
				string s = getStrFromXML(xml, "SP");
				
				if (s != null)
				{
					for(int i = 0; i < 4; i++)
						if (getStrFromXML(s, "SP" + i) != null)
							sb.Append("SP " + (i+1) + ",");
				}//end if
				
				s = getStrFromXML(xml, "CL");
				
				if (s != null)
				{
					for(int i = 0; i < 3; i++)
						if (getStrFromXML(s, "CL" + i) != null)
							sb.Append("CL " + (i+1) + ",");
				}//end if			

			
			}//end if
			else
			{	
				// With an sts block, the summary is st0 to st{numst-1} in order.
				int num = getIntFromXML(sts, "numst");
				for(int i = 0; i < num; i++)
					sb.Append(getStrFromXML(xml, "st" + i) + ",");
			}//end else

			//delete last comma
			if (sb.Length > 0)
				sb.Length = sb.Length - 1;

			return sb.ToString();

		}//end getSummary

		/// <summary>
		/// gets a list of all the anchors, which is the list between the sts tags in the key=value xml string.
		/// </summary>
		/// <returns>a list of all the anchors, which is the list between the sts tags in the key=value xml string.</returns>
		public virtual string [] getTabs()
		{

			//get sts
			String sts = getStrFromXML(xml, "sts");

			//get number of sts tags
			int num = getIntFromXML(sts, "numst");
			// A count of zero gives an empty array. A negative count would too, since the loop
			// below would not run.
			if (num == 0)
				return new string[0]{};

            var al = new System.Collections.ArrayList();
			for(int i = 0; i < num; i++)
			{
				//get sts[i]
				string tab = getStrFromXML(sts, "st" + i);
				al.Add(tab);
			}//end for

			return (string [])al.ToArray(System.Type.GetType("System.String"));

		}//end getTabs

		/// <summary>
		/// returns string contained in xml in tag key{0-n}
		/// </summary>
		/// <param name="loc">the index in the sts map of the found item </param>
		/// <returns>string contained in xml in tag key{0-n}</returns>
		public virtual string getValue(int loc)
		{
			return getStrFromXML(xml, "" + loc);
		}//end getValue

		/// <summary>
		/// returns string contained in xml in tag {0-n}
		/// </summary>
		/// <param name="loc">the tag of the xml to return</param>
		/// <returns>string contained in xml in tag {0-n}</returns>
		public virtual string getValue(string loc)
		{
			return getStrFromXML(xml, loc);
		}//end getValue

		/// <summary>
		/// initializes the rx for the 3 cl pages.
		/// </summary>
		/// <returns>the rx for the 3 cl pages. [page][type=(sph, tor, mults)][grid=(od,os)][item]
		/// ex for od spherical full-arg ale rx : clRX = new String [3][][][];
		/// ex for od spherical full-arg ale rx : clRX[0][0][0]=new String []{"1st loc 0", "1st loc 1"...}</returns>
		public static string[][][][] initClRX()
		{
            // Shape is [page][type][row][label], with 3 pages and 3 types each. New arrays are
            // built on every call, so a caller may change the result without affecting later
            // calls.
            var clRX = new string[3][][][];
			clRX[0] = new string[][][] {new string[][] {new string[] { "^OD/OS", "!Manufacturer", "!Series", "Base Curve", "Diameter", "Sphere", "Tint" }}, new string[][] {new string[] { "^OD/OS", "!Manufacturer", "!Series", "Base Curve", "Diameter", "Sphere", "Cylinder", "Axis", "Tint" }}, new string[][] {new string[] { "^OD/OS", "!Manufacturer", "!Series", "Base Curve", "Diameter", "Sphere", "Add", "Seg Ht", "%Other", "%Tint" }}};
			clRX[1] = new string[][][] {new string[][] {new string[] { "^OD/OS", "!Manufacturer", "!Series", "Base Curve", "Diameter", "Sphere", "Tint", "Add" }}, new string[][] {new string[] { "^OD/OS", "!Manufacturer", "!Series", "Base Curve", "Diameter", "Sphere", "Cylinder", "Axis", "Tint" }}, new string[][] {new string[] { "^OD/OS", "!Manufacturer", "!Series", "Base Curve", "Diameter", "Sphere", "Add", "Seg Ht", "%Other", "%Tint" }}};
			// Each layout on page 2 spans two rows, both starting "^OD/OS"; pages 0 and 1 have one
			// row per layout.
			clRX[2] = new string[][][] {new string[][] {new string[] { "^OD/OS", "!Manufacturer", "Material", "Base Curve", "Diameter", "Sphere", "2nd Curve", "^X", "2nd Width", "^mm" }, new string[] { "^OD/OS", "Peri Curve", "^X", "Peri Width", "^mm", "Bevel Curve", "^X", "Bevel Width", "^mm", "OZ", "Cent Thick", "Tint", "$Blend/DOT" }}, new string[][] {new string[] { "^OD/OS", "!Manufacturer", "Material", "Base Curve", "Diameter", "Sphere", "OZ", "2nd Curve", "^X", "2nd Width", "^mm" }, new string[] { "^OD/OS", "Peri Curve", "^X", "Peri Width", "^mm", "Bevel Curve", "^X", "Bevel Width", "^mm", "Cent Thick", "Tint", "$Blend/DOT" }}, new string[][] {new string[] { "^OD/OS", "!Manufacturer", "Material", "Base Curve", "Diameter", "Sphere", "Add", "Seg Ht", "Prism", "%BS", "%OZ" }, new string[] { "^OD/OS", "2nd Curve", "^X", "2nd Width", "^mm", "Peri Curve", "^X", "Peri Width", "^mm", "Bevel Curve", "^X", "Bevel Width", "^mm", "Cent Thick", "$Blend/DOT", "%Tint" }}};
			return clRX;
		}//end initClRX

		/// <summary>
		/// Returns a string representation for the date associated with this object.
		/// </summary>
		/// <returns> a string representation for the date associated with this object.</returns>
		public override string ToString()
		{
			return NORMETOAdmin.displayDate(this.date);
		}//end toString
	}//end MedComp
}//end namespace normeto.libs
