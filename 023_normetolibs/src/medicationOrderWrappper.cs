using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace normeto.libs {
	/// <summary>
	/// Wraps a medicationOrder such that the string functions are protected
	/// </summary>
	public class medicationOrderWrappper {
		public MedicationOrder m;
        public medicationOrderWrappper(MedicationOrder m) { this.m = m; }
        public override string ToString() { return m.ToString(); }
        public string directionString() { return m.directionString(); }
        public string fillString() { return m.fillString(); }
		/// <summary>
		/// This function takes a string and returns a given type. Useful for the input of XML serializations
		/// </summary>
		public static T Deserialize<T>(string xmlstring) {
			try {
				// An empty string returns default(T) without building a serializer. Null is not
				// handled here and reaches StringReader.
				if (xmlstring == "") return default(T);
				using (System.IO.TextReader textReader = new System.IO.StringReader(xmlstring)) {
					System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
					return (T)xmlSerializer.Deserialize(textReader);
				}
			} catch (InvalidOperationException ioe) {
				MessageBox.Show(ioe.Message + "\r\n" + ioe.InnerException.Message);
				return default(T);
			}
		}
	}
}
