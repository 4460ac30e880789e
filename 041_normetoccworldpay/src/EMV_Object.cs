/*
 * Data shapes for chip-card results, signature capture and warnings. Each is a set of get/set
 * properties and has no behaviour.
 */
using System.Collections.Generic;

namespace normeto.cc.worldpay {
	public class Tag {
		public string key { get; set; }
		public string value { get; set; }
	}
	public class Emv {
		public string applicationIdentifier { get; set; }
		public string applicationLabel { get; set; }
		public string applicationPreferredName { get; set; }
		public string applicationTransactionCounter { get; set; }
		public string cryptogram { get; set; }
		/// <summary>
		/// Tags are kept as key/value string pairs in a list, so the same key can appear twice and
		/// finding a key means scanning the list.
		/// </summary>
		public List<Tag> tags { get; set; }
		public string issuerCodeTableIndex { get; set; }
		public bool pinBypassed { get; set; }
	}
	public class Signature {
		public string statusCode { get; set; }
		public string data { get; set; }
		public string format { get; set; }
	}
	public class Warning {
		public string developerMessage { get; set; }
		public string userMessage { get; set; }
	}
}
