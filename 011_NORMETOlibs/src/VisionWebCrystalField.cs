/*
 * Loads a list of index, value and pattern triples from a text file that holds one tagged entry
 * per line.
 */
using System;
using System.IO;
using System.Collections;
using normeto.libs;

namespace normeto.libs
{
	public class VisionWebCrystalField
	{
		public int index;
		public string pattern;
		public string value;
		public VisionWebCrystalField(int _index, string _value, string _pattern)
		{
			this.index=_index;
			this.value= _value;
			this.pattern=_pattern;
		}
		public static VisionWebCrystalField[] readFile(string file)
		{
			// Any failure, such as an unreadable file or a bad line, discards whatever was already
			// read and returns an empty array.
			try
			{
				StreamReader reader= new StreamReader(file);
				ArrayList vwc= new ArrayList();
				string line= reader.ReadLine();
				int i=0;
				while(line != null)
				{
					vwc.Add(readLine(line));
					line= reader.ReadLine();
					i++;
				}
				if(reader != null)
					reader.Close();
				// The typed ToArray overload is needed so the ArrayList's contents can be cast to
				// the field array.
				return (VisionWebCrystalField[])vwc.ToArray(Type.GetType("normeto.libs.VisionWebCrystalField"));
			}
			catch(Exception)
			{
			}
			return new VisionWebCrystalField[0];
		}
		public static VisionWebCrystalField readLine(string line)
		{
			int index=CNIcomponent.getIntFromXML(line,"i");
			string val=CNIcomponent.getStrFromXML(line,"v");
			return new VisionWebCrystalField(index,val, CNIcomponent.getStrFromXML(line,"p"));
		}
	}
}
