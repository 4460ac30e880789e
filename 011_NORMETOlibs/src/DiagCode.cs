/*
 * Holds one diagnosis code with its text, two flags and an xml string, and reads bill-code pairs
 * out of that xml.
 */
using Libraries1;
using System;
using System.Collections;

namespace normeto.libs
{
	public class DiagCode
	{
		public string code;

		public string diag;

		public bool rslip;

		public bool search;

		public string xml;

		public DiagCode(string code, string diag, bool search, bool rslip, string xml)
		{
			this.code = code;
			this.diag = diag;
			this.search = search;
			this.rslip = rslip;
			this.xml = xml;
		}

		/// <summary>
		/// Reads child entries named 0, 1, 2 and so on from xml, and takes each one's "a" and "b"
		/// values as a pair. It stops at the first missing number, so entries 0, 1 and 3 give two
		/// pairs; no entries give an empty array.
		/// </summary>
		public virtual string[][] getBillCodes()
		{
			int num = 0;
			string text = null;
			ArrayList arrayList = null;
			while ((text = CNIcomponent.getStrFromXML(this.xml, new System.Text.StringBuilder().Append(num).Append("").ToString())) != null)
			{
				string text2 = CNIcomponent.getStrFromXML(text, "a");
				string text3 = CNIcomponent.getStrFromXML(text, "b");
				if (arrayList == null)
				{
					arrayList = new ArrayList();
				}
				string[] array = new string[2];
				array[0] = text2;
				array[1] = text3;
				arrayList.Add(array);
				num++;
			}
			string[][] array2;
			if (arrayList == null)
			{
				array2 = new string[0][];
			}
			else
			{
				array2 = (string[][])arrayList.ToArray(Type.GetType("System.String[]"));
			}
			return array2;
		}
	}
}
