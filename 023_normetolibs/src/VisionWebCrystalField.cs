/*
 * Loads field definitions from a text file with one record per line, each line holding tagged
 * values i, v and p that readLine turns into index, value and pattern of a VisionWebCrystalField.
 */
using System;
using System.Collections;
using System.IO;
using normeto.libs;

namespace normeto.libs
{
	public class VisionWebCrystalField
	{
		public int index;
		public string value;
		public string pattern;

		public VisionWebCrystalField(int _index, string _value, string _pattern)
		{
			this.index = _index;
			this.value = _value;
			this.pattern = _pattern;
		}

		/// <summary>
		/// Any read or parse failure returns an empty array rather than a partial list.
		/// </summary>
		public static VisionWebCrystalField[] readFile(string file)
		{
			try
			{
				StreamReader fileReader = new StreamReader(file);
				ArrayList arrli = new ArrayList();
				string line;
				int n = 0;
				while ((line = fileReader.ReadLine()) != null)
				{
					arrli.Add(readLine(line));
					++n;
				}
				if (fileReader != null)
				{
					fileReader.Close();
				}
				// The type is looked up by its full name so ArrayList.ToArray builds a typed
				// VisionWebCrystalField array.
				return (VisionWebCrystalField[])arrli.ToArray(System.Type.GetType("normeto.libs.VisionWebCrystalField"));
			}
			catch (Exception) { }
			return new VisionWebCrystalField[0];
		}

		public static VisionWebCrystalField readLine(string line)
		{
			int index = CNIcomponent.getIntFromXML(line, "i");
			string val = CNIcomponent.getStrFromXML(line, "v");
			string pattern = CNIcomponent.getStrFromXML(line, "p");
			return new VisionWebCrystalField(index, val, pattern);
		}
	}
}
