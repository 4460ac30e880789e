using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs {
	/// <summary>
	/// A collection of Market Preset objects. Preset will by extension apply to bill, charge and diag, so it could be easily broken up.
	/// </summary>

	[Serializable]
	[XmlType("mkpcoll")]
	[XmlRoot("mkpcoll")]
	public class MarketPresetCollection {
		[XmlElement("n")]
		public string Name {
			get {return name;}
			set { name = value;}
		}
		private string name;
		[XmlElement("id")]
		public long PresetId {
			get { return presetId; }
			set { presetId = value; }
		}
		private long presetId;
		[XmlArray("mkpl")]
		[XmlArrayItem("mkp")]
		public List<MarketPreset> MarketPresetList {
			get { return marketPresetList; }
			set { marketPresetList = value; }
		}
		private List<MarketPreset> marketPresetList;
		
		public MarketPresetCollection() {
            marketPresetList = new List<MarketPreset>();
        }
		/// <summary>
		/// Keeps the given list reference, so a null list stays null. The parameterless constructor
		/// always creates an empty list instead.
		/// </summary>
		public MarketPresetCollection(string name, long presetId, List<MarketPreset> marketPresetList) {
            this.name = name;
            this.presetId = presetId;
            this.marketPresetList = marketPresetList;
		}
		/// <summary>
		/// Name may be null, so this can return null.
		/// </summary>
		public override string ToString() {
			return Name;
		}
	}
}
