/*
 * XML-serializable settings object with short element names en and pc22d; the parameterless
 * constructor, which XmlSerializer needs, leaves both flags false.
 */
using System;
using System.Xml.Serialization;

namespace normeto.libs {
	[Serializable]
	[XmlType("pqrsDef")]
	[XmlRoot("pqrsDef")]
	public class PqrsDefault {
		[XmlElement("en")]
        public bool enabled;//represents this default is called or not

        [XmlElement("pc22d")]
        public bool promptedChange2022Default;

        public PqrsDefault() {
			this.enabled = false;
		}
		public PqrsDefault(bool enabled) {
			this.enabled = enabled;
		}
	}
}
